/*
 * Animates a speaker icon from DialogManagerEvent's typing state, copying _isTyping into one of
 * two animator bools every frame. _ViktorCrazy picks which bool is used. StartAnimCrazy, which
 * EventManager code 'E' calls, sets it and fires the start trigger, and EndCrazy clears it.
 */
using UnityEngine;

public class Nightmare3Icon : MonoBehaviour
{
    private DialogManagerEvent dialogManagerEvent;
    [SerializeField] private Animator animator;
    public bool _ViktorCrazy;
    private void Start()
    {
        dialogManagerEvent = FindAnyObjectByType<DialogManagerEvent>();
        // This replaces any Animator assigned in the inspector with the one on this object.
        animator = GetComponent<Animator>();
    }
    private void Update()
    {
        if(!_ViktorCrazy)
        {
            if(dialogManagerEvent._isTyping)
            {
                animator.SetBool("_IconTalking", true);
            }
            else
            {
                animator.SetBool("_IconTalking", false);
            }
        }
        else
        {
            if(dialogManagerEvent._isTyping)
            {
                animator.SetBool("_IsCrazyTalking", true);
            }
            else
            {
                animator.SetBool("_IsCrazyTalking", false);
            }
        }
    }
    public void StartAnimCrazy()
    {
        _ViktorCrazy = true;
        animator.SetTrigger("_IsCrazyStart");
    }
    public void EndCrazy()
    {
        _ViktorCrazy = false;
        animator.SetTrigger("_IsCrazyEnd");
    }
}
