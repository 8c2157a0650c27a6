/*
 * Lives across scene loads and handles global keys: F1 toggles fullscreen and sets a resolution,
 * and F2 and F3 lower or raise the master volume.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResolutionSet : MonoBehaviour
{
    private int Yscreen;
    private int coof;
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Yscreen = Display.main.systemHeight;
        // Width for a 4:3 mode from the display height: 1080 gives coof 360, so F1 may set
        // 1440x1080.
        coof = Yscreen / 3;
    }
    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.F1))
        {
            Screen.fullScreen = !Screen.fullScreen;
            if (Screen.fullScreen)
                Screen.SetResolution(640, 480, false);
            else
                Screen.SetResolution(coof * 4, Yscreen, true);
        }
        // GetKey is true on every frame the key is held, so the volume changes by 0.05 per frame.
        if (Input.GetKey(KeyCode.F2))//изменение звука
        {
            AudioListener.volume -= 0.05f;
        }
        if (Input.GetKey(KeyCode.F3))
        {
            AudioListener.volume += 0.05f;
        }
    }
}
