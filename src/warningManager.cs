/*
 * Hides this object when Unity calls the private AnimEnd by name.
 */
using UnityEngine;

public class warningManager : MonoBehaviour
{
    private void AnimEnd()
    {
        gameObject.SetActive(false);
    }
}
