/*
 * Shows the assigned fade object when Unity calls the private SceneEnds by name.
 */
using UnityEngine;
public class AtHomeAnimManager : MonoBehaviour
{
    public GameObject FadeIn;
    private void SceneEnds()
    {
        FadeIn.SetActive(true);
    } 
}
