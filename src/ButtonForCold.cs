/*
 * Server cooling button: HighTemp marks the server overheated with a random temperature and status
 * sprite, and each TempDrop press cools it by 2 degrees until it drops below 55. At that point the
 * first sprite is restored and WorkTwoMiniGames.checkServGame is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonForCold : MonoBehaviour
{
    public Text _text;
    public float _temperature = 40f;
    private bool _IsBroken;
    public Image _serverSprite;

    public Sprite[] servImage;
    WorkTwoMiniGames _miniGames;

    private void Awake()
    {
        _miniGames = FindObjectOfType<WorkTwoMiniGames>();
    }
    
    // Для кнопки
    public void TempDrop() 
    {
        if (_IsBroken)
        {
            _temperature -= 2;
            _text.text = $"CPU temp: {_temperature:F1}°C";
        }

        // This check runs even when the server is not overheated, so at the starting 40 a press
        // still reports fine and calls the check. From 100, the 23rd press reaches 54.
        if (_temperature < 55)
        {
            _IsBroken = false;
            _text.text = "Temp is fine!";
            _serverSprite.sprite = servImage[0];
            _miniGames.checkServGame();
        }
    }
    
    // Для Рандомайзера
    public void HighTemp(int status)
    {
        _IsBroken = true;
        switch (status)
        {
            case (1):
                // The integer overload excludes the upper bound, giving 75 to 84 for status 1 and
                // 95 to 104 for status 2.
                _temperature = Random.Range(75, 85);
                break;
            case (2):
                _temperature = Random.Range(95, 105);
                break;
        }
        _serverSprite.sprite = servImage[status];

        _text.text = $"CPU temp: {_temperature:F1}°C";
    }
    
}
