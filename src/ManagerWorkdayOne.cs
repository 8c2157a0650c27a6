/*
 * Runs the day's visitors one after another. For each character it publishes the password,
 * triggers "Appear", then waits until the first animator layer is in a state tagged "GoOut" that
 * has finished playing and the dialog bubble is hidden. The fade object is enabled after the last
 * one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManagerWorkdayOne : MonoBehaviour
{
    [SerializeField] GameObject[] characters;
    Animator _currentAnimator;
    DialogManagerEvent dialogManagerEvent;
    public GameObject dialogBubble;
    private CharacterPass CharPass;
    public string _currentCharPass = "-1";

    public GameObject _FadeIn;

    
    private void Awake()
    {
        dialogManagerEvent = FindObjectOfType<DialogManagerEvent>();
    }

    public IEnumerator SequentialAppearance()
    {
        foreach (var character in characters)
        {
            var animator = character.GetComponent<Animator>();

            CharPass = character.GetComponent<CharacterPass>();
            // PlayerInputHandler compares typed input against this public field, so it always
            // holds the current visitor's password.
            _currentCharPass = CharPass.password;
            print(_currentCharPass);
            print(CharPass.password);

            animator.SetTrigger("Appear");
            print("char here!");

            _currentAnimator = animator;


            // All three conditions must hold in the same frame. NextCharacter's "goOut" trigger
            // starts the exit animation that the wait depends on.
            yield return new WaitUntil(() =>
                    animator.GetCurrentAnimatorStateInfo(0).IsTag("GoOut") &&
                    animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f && !dialogBubble.activeInHierarchy);


            print("well done!");
        }
        _FadeIn.SetActive(true);
    }

    public void Start()
    {
        StartCoroutine(SequentialAppearance());
    }

    /// <summary>
    /// This ends the dialog first so the bubble can hide, which the appearance loop also waits for.
    /// </summary>
    public void NextCharacter()
    {
        
        dialogManagerEvent.EndDialog();
        _currentAnimator.SetTrigger("goOut");
    }
}
