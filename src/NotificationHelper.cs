/*
 * Lets the player skip the pop-up animation by clicking it. The click arrives through
 * IPointerClickHandler and jumps the Animator's current state on layer 0 to its last frame. Clicks
 * reach it only through the EventSystem, so the scene needs one and the object needs a UI graphic
 * that receives raycasts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class NotificationHelper : MonoBehaviour, IPointerClickHandler
{
    private Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    /// <summary>
    /// при клике курсора на объекте
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        FinishCurrentAnimation();
    }

    /// <summary>
    /// Проигрывает текущий клип до конца
    /// </summary>
    private void FinishCurrentAnimation()
    {
        if (animator != null && animator.enabled)
        {
            // Получить нынешнее состояние
            AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
            // Установит конечный кадр
            animator.Play(stateInfo.fullPathHash, 0, 1f); // 1f = конец анимации


        }
    }

    
    /// <summary>
    /// Отключет аниматор, кажется без этого тоже работает
    /// </summary>
    IEnumerator DisableAnimatorAfterFrame()
    {
        yield return new WaitForEndOfFrame(); // подождать конца кадра
        animator.enabled = false; // отключет аниматор
    }
}
