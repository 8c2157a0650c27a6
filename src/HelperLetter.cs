/*
 * Freezes the assigned Animator at Start by setting its playback speed to zero.
 */
using UnityEngine;

public class HelperLetter : MonoBehaviour
{
    [SerializeField] private Animator Animator;
    private void Start()
    {
        Animator.speed = 0f;
    }
}
