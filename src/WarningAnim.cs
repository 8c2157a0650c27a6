/*
 * Switches its own GameObject off when TheEndAnim is invoked.
 */
using UnityEngine;

public class WarningAnim : MonoBehaviour
{
    private void TheEndAnim() // создано для отключения аниматора
    {
        gameObject.SetActive(false);
    }
}
