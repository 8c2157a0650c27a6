/*
 * Lets other code, such as WarnMngr, start this object's dialog, and skips the request while any
 * dialog is already running on DialogManagerEvent.
 */
using UnityEngine;

public class IsPublicStartDialog : MonoBehaviour
{
    private DialogManagerEvent _dialogManager;
    private Dialog _dialogsObjects;

    void Awake()
    {
        _dialogManager = FindObjectOfType<DialogManagerEvent>();
        _dialogsObjects = GetComponent<Dialog>();
    }
    public void StartOnceDialog()
    {
        if (!_dialogManager._IsDialogStarted)
        {
            _dialogManager.StartDialog(_dialogsObjects);
        }
    }
}
