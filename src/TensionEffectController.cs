/*
 * Each call with true raises the post-process volume weight by 0.1, and false resets it to zero.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class TensionEffectController : MonoBehaviour
{
    public PostProcessVolume _volue;
    public void SetTensionEffect(bool isActive)
    {
        if (isActive)
            _volue.weight += 0.1f;
        else
            _volue.weight = 0f;
    }
}
