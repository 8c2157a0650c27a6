/*
 * Starts this object's dialog as soon as the scene begins.
 */
using UnityEngine;

public class OnStartStartDialog : MonoBehaviour
{
    private DialogManagerEvent _dialogManager;
    private Dialog _dialogsObjects;

    void Awake()
    {
        _dialogManager = FindObjectOfType<DialogManagerEvent>();
        _dialogsObjects = GetComponent<Dialog>();
    }
    /// <summary>
    /// Start runs after every Awake in the scene, so the manager has already set up its text and
    /// its Movement.
    /// </summary>
    private void Start()
    {
        _dialogManager.StartDialog(_dialogsObjects);
    }
}
