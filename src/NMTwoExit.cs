/*
 * Activates the fade object when any collider enters this trigger.
 */
using UnityEngine;

public class NMTwoExit : MonoBehaviour
{
    public GameObject FadeIn;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        FadeIn.SetActive(true);
    }
}
