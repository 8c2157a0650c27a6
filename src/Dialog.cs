/*
 * Holds one dialog's lines, which may contain two-character '@' event codes, and the scene to load
 * when it ends.
 */
using UnityEngine;

public class Dialog : MonoBehaviour
{
    [TextArea]
    public string[] sentences;
    /// <summary>
    /// -1 keeps the current scene; the managers treat any higher value as a build index to load.
    /// </summary>
    public int _sceneInEnd = -1;
}
