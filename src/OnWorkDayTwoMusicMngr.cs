/*
 * Plays the ending. StartFinaleNervous, called from MngrMessanger.FinaleWords, raises the
 * post-processing weight and lowers crowd volume and music pitch in small steps every 0.1 seconds
 * until all three limits are met, then waits 10 seconds and shows the fade-in object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class OnWorkDayTwoMusicMngr : MonoBehaviour
{

    [SerializeField] private AudioSource _audioPeople;
    [SerializeField] private AudioSource _audioMusic;
    [SerializeField] private PostProcessVolume _camera;
    [SerializeField] private GameObject _fadeIn;

    public void StartFinaleNervous()
    {
        StartCoroutine(AudioLower());
    }

    /// <summary>
    /// Плавное отключение музыки
    /// </summary>
    private IEnumerator AudioLower()
    {
        while (true)
        {
            print("progress...");
            _camera.weight += 0.01f;
            _audioPeople.volume -= 0.001f;
            _audioMusic.pitch -= 0.001f;
            // All three limits must be met together; starting from 1.0, the crowd volume needs
            // about 900 steps, roughly 90 seconds, and so sets the length.
            if (_audioMusic.pitch <= 0.65f && _audioPeople.volume <= 0.1f && _camera.weight >= 1f) 
            {
                yield return new WaitForSeconds(10);
                print("THIS IT THE END!!!!!!!!!");
                _fadeIn.SetActive(true);
                break; 
            }
            
            yield return new WaitForSeconds(0.1f);
        }
        
    }
}
