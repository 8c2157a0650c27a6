/*
 * Plays the assigned AudioSource when Unity calls the private PlaySound by name.
 */
using UnityEngine;

public class ManagerAfterDreamOne : MonoBehaviour
{
    public AudioSource _audio;
    private void PlaySound()
    {
        _audio.Play();
    }
}
