/*
 * Starts this object's dialog when its animation reports that it has finished. It can then switch
 * off the Animator so the clip no longer drives the object.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

public class AnimDelayStartDialog : MonoBehaviour
{
    public bool _disableAnimator = true;

    private DialogManagerEvent _dialogManager;
    private Dialog _dialogsObjects;
    private Animator _animator;    
        
    void Awake()
    {
        // Takes the first DialogManagerEvent found in the scene; the Dialog and the Animator must
        // be on this same object.
        _dialogManager = FindObjectOfType<DialogManagerEvent>();
        _dialogsObjects = GetComponent<Dialog>();
        _animator = GetComponent<Animator>();
    }
    public void AnimEnds()
    {
        _dialogManager.StartDialog(_dialogsObjects);
        if (_disableAnimator)
        {
            _animator.enabled = false;
        }
    }
}
