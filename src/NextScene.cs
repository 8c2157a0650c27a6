/*
 * Drives a scene transition: Start sets the Animator speed, changeScene loads build index scene
 * and playSound plays an optional source. The dialog managers write scene when they activate this
 * object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NextScene : MonoBehaviour {

    public int scene;
    public AudioSource audioSource;

    public float _animSpeed = 1f;
    public Animator _anim;

    public void Start()
    {
        _anim = GetComponent<Animator>();
        _anim.speed = _animSpeed;
    }

    public void changeScene ()
    {
        SceneManager.LoadScene(scene);
    }

    public void playSound ()
    {
        if (audioSource != null)
        {
            audioSource.Play();
        }
    }
}
