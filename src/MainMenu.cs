/*
 * Menu button handlers: Play loads the next scene in build order and Exit quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

    public void Play ()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void Exit ()
    {
        Application.Quit();
    }

}
