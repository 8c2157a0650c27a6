/*
 * Keeps one music object alive across scene loads and destroys it on reaching the scene whose
 * build index is _sceneWhereDestroy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class SoundManager : MonoBehaviour
{
    public static SoundManager _instance;
    public AudioSource musicSource;
    public int _sceneWhereDestroy;

    private void Awake()
    {
        // A later copy destroys itself, so only the first one plays. After the first is destroyed,
        // Unity's null comparison treats _instance as null and a new one can take over.
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    private void FixedUpdate()
    {
        if(SceneManager.GetActiveScene().buildIndex == _sceneWhereDestroy)
        {
            Destroy(gameObject);
        }
    }

    public void DestroyMe()
    {
        Destroy(gameObject);
    }

}
