/*
 * Drives the four-system failure loop. The Status coroutine keeps picking one of network, server,
 * database or peripherals at random and raises its status one step, from 0 to 1 and then to 2.
 * Each raise updates that system's tagged icon and asks WorkTwoMiniGames to set up the matching
 * fault. Repairs come back through RepairComplete, which WorkTwoMiniGames calls with a system
 * index and which puts that system back to 0. Every raise runs checkStatus, which freezes time and
 * shows the game-over panel once all four systems reach 2 before the messenger sets _endScene.
 * Status must be started after the main interface is active, and it stops picking once _endScene
 * is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Awake gets an AudioSource and a WorkTwoMiniGames from this same GameObject with GetComponent, so
/// both must sit on it, and a MngrMessanger must exist somewhere in the scene.
/// </summary>
public class MngrMainGame : MonoBehaviour
{
    // нужно чтобы пользователь заполнил значения вручную, сам скрипт можно не трогать
    [Header("GameOver")]
    [SerializeField]
    private GameObject _gameOverPanel;
    [Header("Сылаемые объекты")]
    public GameObject _notification; // рингтон приходящего сообщения
    public RewriteManager _note; // генератор текста заметки
    private WorkTwoMiniGames _miniGames; //менеджер мини-игр
    public AudioClip[] _audioClip; // звуки для привлечения пользователя
    private AudioSource _audioSource; // аудио источник политележки
    // будет записвать исключительно сообщения из мессенжера
    // чтобы лишний раз не вытаскивать объект из дочерних компонентов при смене спрайта
    private GameObject _noteName; // имя документа
    private GameObject _noteDesc; // основное сообщения мессенжера
    private GameObject _noteIcon; // иконкой документа

    // переменные необходимые для правильного поведения мессенжера
    private MngrMessanger mngrMessanger;
    private GameObject _netGameObject;   // сетевое оборудование
    private GameObject _ServGameObject;  // оборудование сервера
    private GameObject _DBGameObject;    // оборудование БД системк
    private GameObject _PerfGameObject;

    
    [Header("Их состояния (должно быть 3 спрайта)")]
    public Sprite[] _netImg;    // их статус сетевого
    public Sprite[] _ServImg;   // сервера
    public Sprite[] _DBImg;     // БД
    public Sprite[] _PerfImg;   // Перефирии

    [Header("Состояние систем")]
    public int _NetStatus;      // Статус сетевого
    public int _ServStatus;  // статус сервера
    public int _DBStatus;    // статус БД
    public int _PerfStatus;    // статус перефирии

    /// <summary>
    /// Set through ChangeWindow; while it is false, a new fault also fires the pop-up in
    /// mainProsses.
    /// </summary>
    public bool _isOnMainWindow = true; // для того чтобы рутина не вызывалась всякий раз при отказе в системе

    private void Awake()
    {
        // FindGameObjectWithTag returns only active objects, so the four icons must be active when
        // this Awake runs.
        _netGameObject = GameObject.FindGameObjectWithTag("NetIcon");        
        _ServGameObject = GameObject.FindGameObjectWithTag("ServIcon");      
        _DBGameObject = GameObject.FindGameObjectWithTag("DBIcon");      
        _PerfGameObject = GameObject.FindGameObjectWithTag("PerfIcon");      
        _noteName = _notification.transform.Find("Name").gameObject;
        _noteDesc = _notification.transform.Find("Desc").gameObject;
        _noteIcon = _notification.transform.Find("Icon").gameObject;
        mngrMessanger = FindAnyObjectByType<MngrMessanger>();
        _audioSource = GetComponent<AudioSource>();
        _miniGames = GetComponent<WorkTwoMiniGames>();
    }


    /// <summary>
    /// Уведомление о том что пора зайти в ManagmentSystem
    /// (Работает только если пользователь не заходил неодобную систему на основной странице)
    /// </summary>
    private void NotificationFromWork()
    {
        // Sets only the pop-up text; mainProsses sets the icon and fires the animation afterwards.
        _noteName.GetComponent<Text>().text = "Managmment System";
        _noteDesc.GetComponent<Text>().text = "Кажется какая-то система отказала в работе! Срочно проверить и исправить!";
    }

    /// <summary>
    /// Отслеживает поломки, проиводит остановку игры.
    /// </summary>
    private void checkStatus() // самый главный метод, работа всех сломанных систем должна быть прерванна
    {
        // All four systems must be at 2 at the same moment, so repairing any one of them keeps the
        // game going; once the messenger has set _endScene, the game can no longer be lost here.
        if (_NetStatus == 2 && _ServStatus == 2 && _DBStatus == 2 && _PerfStatus == 2 && !mngrMessanger._endScene) 
        {
            print("gameOver");
            _gameOverPanel.SetActive(true);
            // WaitForSeconds counts scaled time, so at timeScale 0 both Status and
            // MngrMessanger.MessageDelay stop advancing.
            Time.timeScale = 0; // остановка игры
        }
    }

    /// <summary>
    /// Рестарт игры, за компанию перезагружает тикающие таймера
    /// </summary>
    public void RestartScene()
    {
        // timeScale is global and survives a scene load, so it must be reset to 1 before
        // reloading, or the new scene would start frozen.
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Используется в WorkTwoMiniGames, при починке сервера уведомляет статус отказавшей системы
    /// </summary>
    public void RepairComplete(int _withOne)
    {
        // Index mapping shared with the check methods in WorkTwoMiniGames: 0 network, 1 server, 2
        // database, 3 peripherals; any other value changes nothing. A system at 2 goes straight to
        // 0, not to 1.
        switch (_withOne)
        {
            case 0:
                _NetStatus = 0;
                _netGameObject.GetComponent<Image>().sprite = _netImg[_NetStatus];
                break;
            case 1:
                _ServStatus = 0;
                _ServGameObject.GetComponent<Image>().sprite = _ServImg[_ServStatus];
                break;
            case 2:
                _DBStatus = 0;
                _DBGameObject.GetComponent<Image>().sprite = _DBImg[_DBStatus];
                break;
            case 3:
                _PerfStatus = 0;
                _PerfGameObject.GetComponent<Image>().sprite = _PerfImg[_PerfStatus];
                break;
        }
    }

    /// <summary>
    /// Вспомогательный метод, ответвляет каждый обьект отдельно.
    /// </summary>
    private void mainProsses(int status, Sprite[] _sprt, GameObject _gmObj) 
    {
        // checkStatus reads the status that was already raised, so the fault that brings the last
        // system to 2 ends the game within this same call.
        checkStatus();

        if (!_isOnMainWindow)
        {
            NotificationFromWork();
            // The pop-up uses the same sprite as the status icon for this level.
            _noteIcon.GetComponent<Image>().sprite = _sprt[status];
            _notification.GetComponent<Animator>().SetTrigger("NewCall");
        }
        _gmObj.GetComponent<Image>().sprite = _sprt[status];
    }

    /// <summary>
    /// Основной метод работы ломание системы
    /// </summary>
    public IEnumerator Status()
    {
        // The first fault can come no sooner than 10 seconds after the coroutine starts.
        yield return new WaitForSeconds(10);
        while (true)
        {
            // Checked once per pass, so a wait that is already running finishes before the loop
            // stops.
            if (mngrMessanger._endScene) { break; }
            int animationTimeStart = 13;
            int animationTimeEnd = 30;
            // Random.Range with integer bounds leaves out the maximum, so this picks 0 to 3 with
            // equal chance.
            switch (Random.Range(0, 4))
            {
                case 0:                                 //network
                    if (_NetStatus != 2)
                    {
                        animationTimeStart = 13;
                        animationTimeEnd = 30;
                        _NetStatus++;
                        mainProsses(_NetStatus, _netImg, _netGameObject);
                        _miniGames.NetworkBroken(_NetStatus);
                    }
                    else
                    {
                        // A system already at 2 gets no new fault and a zero wait, so the loop
                        // draws again on the next frame and keeps doing so until it lands on a
                        // system below 2.
                        animationTimeStart = 0;
                        animationTimeEnd = 0;
                    }
                    
                    break; 
                case 1:
                    if (_ServStatus != 2)
                    {
                        animationTimeStart = 13;
                        animationTimeEnd = 30;
                        _ServStatus++;
                        mainProsses(_ServStatus, _ServImg, _ServGameObject);
                        _miniGames.ServerBroken(_ServStatus);
                    }                     
                    else
                    {
                        animationTimeStart = 0;
                        animationTimeEnd = 0;
                    }

                    break;                              //server
                case 2:                                 //database
                    if (_DBStatus != 2)
                    {
                        animationTimeStart = 13;
                        animationTimeEnd = 30;
                        _DBStatus++;
                        mainProsses(_DBStatus, _DBImg, _DBGameObject);
                        _miniGames.DataBaseBroken(_DBStatus);
                    }                         
                    else
                    {
                        animationTimeStart = 0;
                        animationTimeEnd = 0;
                    }

                    break;
                case 3:
                    if (_PerfStatus != 2)
                    {
                        animationTimeStart = 13;
                        animationTimeEnd = 30;
                        _PerfStatus++;
                        mainProsses(_PerfStatus, _PerfImg, _PerfGameObject);
                        _miniGames.PerefialBroken(_PerfStatus);
                    }                    
                    else
                    {
                        animationTimeStart = 0;
                        animationTimeEnd = 0;
                    }

                    break;
            }
            // After a real fault the integer range gives a wait of 13 to 29 seconds, since 30 is
            // left out.
            yield return new WaitForSeconds(Random.Range(animationTimeStart, animationTimeEnd));
        }
    }

    /// <summary>
    /// Слежение за тем в каком игровом окне пользователь
    /// </summary>
    public void ChangeWindow(bool change)
    {
        // mainProsses shows fault pop-ups only while this flag is false, and
        // MngrMessanger.NewMessage shows chat pop-ups only while it is true.
        _isOnMainWindow = change;
    }
}
