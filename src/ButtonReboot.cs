/*
 * Reboot button timing. While _PerfWork is set, pressing starts a clock, Update streams the
 * running hold time to a LogEventButtons text, and releasing stores the total in _totalHoldTime
 * before calling WorkTwoMiniGames.checkPrefGame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonReboot : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private bool _isButtonHeld = false;
    private float _holdStartTime = 0f;
    public float _totalHoldTime = 0f;

    public LogEventButtons _holdDuration;

    WorkTwoMiniGames _miniGames;

    public bool _PerfWork;

    public int _needToPressedSec;

    private void Awake()
    {
        _miniGames = FindObjectOfType<WorkTwoMiniGames>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (_PerfWork)
        {
            _isButtonHeld = true;
            _holdStartTime = Time.time;
            Debug.Log("Кнопка нажата - начинаем отсчет");
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // A release counts only if the press started while _PerfWork was set, so a press made
        // before the mode turned on is ignored.
        if (_isButtonHeld && _PerfWork)
        {
            _isButtonHeld = false;
            _totalHoldTime = Time.time - _holdStartTime;
            Debug.Log($"Кнопка отпущена. Общее время зажатия: {_totalHoldTime:F2} секунд");
            _miniGames.checkPrefGame();
        }
    }


    void Update()
    {
        if (_isButtonHeld && _PerfWork)
        {
            // Показываем текущее время зажатия
            float currentHoldTime = Time.time - _holdStartTime;

            // The raw float is written every frame, for example "2.53421", with no formatting.
            _holdDuration.UpdateText(currentHoldTime.ToString());
        }
    }
}
