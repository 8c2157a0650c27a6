/*
 * Starts this object's dialog when TimeLineEnds is called, without checking whether a dialog is
 * already running.
 */
using UnityEngine;

public class TimelineDelayStartDialog : MonoBehaviour
{
    private DialogManagerEvent _dialogManager;
    private Dialog _dialogsObjects;

    void Awake()
    {
        _dialogManager = FindObjectOfType<DialogManagerEvent>();
        _dialogsObjects = GetComponent<Dialog>();
    }
    public void TimeLineEnds()
    {
        _dialogManager.StartDialog(_dialogsObjects);
    }
}
