/*
 * Text display for device status. It resets to "Device stat: OK" on Awake, and UpdateText replaces
 * it with any string.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogEventButtons : MonoBehaviour
{
    public string _logStatus = "Device stat: OK";
    Text _text;
    private void Awake()
    {
        _text = GetComponent<Text>();
        _text.text = "Device stat: OK";
    }

    public void UpdateText(string text)
    {
        _text.text = text;
    }
    
}
