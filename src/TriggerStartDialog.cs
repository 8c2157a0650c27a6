/*
 * Starts this object's dialog when any collider enters the trigger, and destroys this object when
 * a collider leaves, so it fires once.
 */
using UnityEngine;

public class TriggerStartDialog : MonoBehaviour
{
    private DialogManagerEvent _dialogManager;
    private Dialog _dialogsObjects;

    void Awake()
    {
        _dialogManager = FindObjectOfType<DialogManagerEvent>();
        _dialogsObjects = GetComponent<Dialog>();
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        _dialogManager.StartDialog(_dialogsObjects);        
    }
    /// <summary>
    /// The dialog keeps running after the object is destroyed, because StartDialog has already
    /// copied the lines into its queue.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        Destroy(gameObject);
    }
}
