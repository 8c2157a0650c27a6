/*
 * Holds the coin count and copies it into the score text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class collectCoins : MonoBehaviour
{
    public Text _scoreCounter;
    public int _coins;

    private void Update()
    {
        _scoreCounter.text = _coins.ToString();
    }
}
