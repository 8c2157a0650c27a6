/*
 * Turns fault and repair events into mini-game state. MngrMainGame.Status calls one of the four
 * *Broken methods with the new status, 1 or 2, and each sets up its mini-game. Network switches
 * get the broken sprite, ButtonReboot gets a required hold time, the server goes through
 * ButtonForCold.HighTemp, and the database through Mngr_SpawnerFile.Broken. The check methods test
 * whether a mini-game is solved and report it through MngrMainGame.RepairComplete, using 0 for
 * network, 1 server, 2 database and 3 peripherals. The four panel methods show exactly one
 * mini-game panel at a time and set the matching control-panel sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorkTwoMiniGames : MonoBehaviour
{
    public GameObject _controlPanel;    // связанная с игрой панель, привязанная к объекту
    private MngrMainGame _mngrGame;
    // ок...админки в ней тоже надо управлять
    [Header("Объекты мини-игр")]
    public GameObject _NetGame;     // Панелька сетевого
    public GameObject _ServGame;    // Панелька управлением сервером
    public GameObject _DBGame;      // Панелька БД
    public GameObject _PerfGame;    // Подключение перифирии
    /// <summary>
    /// Used both to break a switch and, in checkNetGame, to find one still broken; the match is by
    /// sprite reference.
    /// </summary>
    public Sprite _sprtCom;         // отрубленный коммутатор

    /// <summary>
    /// Filled in Awake from every active object tagged comutators; NetworkBroken picks indices 0 to
    /// 7, so at least eight such objects are needed.
    /// </summary>
    [Header("Объекты ДЛЯ мини-игр")]
    private GameObject[] _comutators;

    public ButtonReboot _buttonScript; // Такая кнопочка уж прости...
    public LogEventButtons _statusLine;// Текст всему новый
    public ButtonForCold _bttnForCold; // кнопка охлаждения сервера
    public Mngr_SpawnerFile mngr_SpawnerFile; // менеджер файлов базы данных

    /// <summary>
    /// Indexed 0 to 3 in the same network, server, database, peripherals order as the panel
    /// methods.
    /// </summary>
    public Sprite[] _WindowStatus; // статус игровых окон

    /// <summary>
    /// подгружает в _comutators все объекты с тегом "комутаторы"
    /// </summary>
    private void Awake()
    {
        _mngrGame = gameObject.GetComponent<MngrMainGame>();
        _comutators = GameObject.FindGameObjectsWithTag("comutators");
    }

    private void Start()
    {
        // The network panel is shown first; the control-panel sprite keeps whatever the scene sets
        // until a panel method runs.
        _NetGame.SetActive(true);
        _ServGame.SetActive(false);
        _DBGame.SetActive(false);
        _PerfGame.SetActive(false);
    }

    /// <summary>
    /// Ломает оборудование в зависимости от кол-ва сломанного оборудования, заполняя ком. объекты спрайтом
    /// </summary>
    public void NetworkBroken(int _status)
    {
        switch (_status) // Порода задания сломанго оборудования
        {
            case 1:
                // Picks can repeat, so two picks break either one or two switches.
                for (int i = 0; i < 2; i++)
                {
                    GameObject comOBJ = _comutators[Random.Range(0, 8)];
                    print(comOBJ.name);
                    comOBJ.GetComponent<Image>().sprite = _sprtCom;
                }
                break;
            case 2 :
                // Switches broken at status 1 are still broken here, because a repair resets the
                // status to 0 and is reported only once every switch is fixed; so up to six
                // switches can be broken at once.
                for (int i = 0; i < 4; i++)
                {
                    GameObject comOBJ = _comutators[Random.Range(0, 8)];
                    comOBJ.GetComponent<Image>().sprite = _sprtCom;
                }
                break;
        }
    }


    /// <summary>
    /// Остановка действия перифирии (смотреть ButtonReboot.cs)
    /// </summary>
    public void PerefialBroken(int _status)
    {
        // Only checkPrefGame clears _PerfWork again, and only after a long enough hold.
        _buttonScript._PerfWork = true;
        _statusLine.UpdateText("Pls REBOOT drivers");
        switch (_status)
            {
            case 1:
                // Status 1 needs a 5-second hold and status 2 a 10-second hold; any other value
                // keeps the earlier requirement.
                _buttonScript._needToPressedSec = 5;
                break;
            case 2 :
                _buttonScript._needToPressedSec = 10;
                break;
        }
    }


    /// <summary>
    /// вывод сервера из строя, кнопочка! (смотреть ButtonForCold.cs)
    /// </summary>
    public void ServerBroken(int _status)
    {
        // The status is passed on unchanged; how the server fault behaves is up to ButtonForCold.
        _bttnForCold.HighTemp(_status);
        
    }
    public void DataBaseBroken(int _status) 
    {
        switch(_status)
        {
            case 1:
                mngr_SpawnerFile.Broken(2, 5);
                break;
            case 2:
                mngr_SpawnerFile.Broken(5, 12);
                break;
        }
    }

    /// <summary>
    /// Проверка сети, если спрайты коммутаторов не равны sprtCom,
    /// выполняет отдачу статуса исправления в сетевом оборудовании (_mngrGame.RepairComplete)
    /// </summary>
    public void checkNetGame()
    {
        // Any switch still showing the broken sprite ends the check with no report; network index
        // 0 is reported only when none is left.
        foreach (GameObject _com in _comutators)
        {
            if (_com.GetComponent<Image>().sprite == _sprtCom)
            {
                return;
            }
        }
        _mngrGame.RepairComplete(0);

    }



    /// <summary>
    /// Проверка перефирии, если _needToPressedSec равно или меньше _totalHoldTime
    /// выполняет отдачу статуса исправления в MiniGames (_mngrGame.RepairComplete) и статуса что перифирия исправна
    /// </summary>
    public void checkPrefGame() 
    {
        // If 10 seconds are needed and the button was held for 7, the requirement is shown again
        // and nothing is reported; a hold of 10 or more marks the device as fine and reports index
        // 3.
        if (_buttonScript._totalHoldTime < _buttonScript._needToPressedSec)
        { 
            _statusLine.UpdateText(string.Format("Need pressed: {0} sec", _buttonScript._needToPressedSec));
            return;
        }
        _buttonScript._PerfWork = false;
        _statusLine.UpdateText("Device stat: OK");
        _mngrGame.RepairComplete(3);
    }



    /// <summary>
    /// Проверка сервера, если выполнена в вызваной минигре, отправляет стату об исправлении
    /// </summary>
    public void checkServGame()
    {
        // Reports the server repaired without any check of its own, so it must be called only once
        // the server mini-game is solved.
        _mngrGame.RepairComplete(1);
    }

    /// <summary>
    /// Проверка базы данных, если сисиема пуста, то отправляет статус исправления
    /// </summary>
    public void checkDBGame()
    {
        // The database counts as repaired only when the spawner's file list is empty; otherwise
        // nothing is reported.
        if (mngr_SpawnerFile._files.Count == 0)
        {
            _mngrGame.RepairComplete(2);
        }

    }

    /// <summary>
    /// Чтобы приоткрыть именно 1 трубу и блокать панели управления других систем
    /// Кнопки блокиуются аывтоматиески, так как ихние скрипты обращ к определенному родителю
    /// </summary>
    public void NetworkGame()
    {
        // Each panel method takes its control-panel sprite from _WindowStatus and activates
        // exactly one of the four panels.
        _controlPanel.GetComponent<Image>().sprite = _WindowStatus[0];
        _NetGame.SetActive(true);
        _ServGame.SetActive(false);
        _DBGame.SetActive(false);
        _PerfGame.SetActive(false);
    }

    /// <summary>
    /// Чтобы приоткрыть именно 1 трубу и блокать панели управления других систем
    /// Кнопки блокиуются аывтоматиески, так как ихние скрипты обращ к определенному родителю
    /// </summary>
    public void ServerGame()
    {
        _controlPanel.GetComponent<Image>().sprite = _WindowStatus[1];
        _NetGame.SetActive(false);
        _ServGame.SetActive(true);
        _DBGame.SetActive(false);
        _PerfGame.SetActive(false);
    }

    /// <summary>
    /// Чтобы приоткрыть именно 1 трубу и блокать панели управления других систем
    /// Кнопки блокиуются аывтоматиески, так как ихние скрипты обращ к определенному родителю
    /// </summary>
    public void DataBaseGame()
    {
        _controlPanel.GetComponent<Image>().sprite = _WindowStatus[2];
        _NetGame.SetActive(false);
        _ServGame.SetActive(false);
        _DBGame.SetActive(true);
        _PerfGame.SetActive(false);
    }

    /// <summary>
    /// Чтобы приоткрыть именно 1 трубу и блокать панели управления других систем
    /// Кнопки блокиуются аывтоматиески, так как ихние скрипты обращ к определенному родителю
    /// </summary>
    public void PerefialGame()
    {
        _controlPanel.GetComponent<Image>().sprite = _WindowStatus[3];
        _NetGame.SetActive(false);
        _ServGame.SetActive(false);
        _DBGame.SetActive(false);
        _PerfGame.SetActive(true);
    }
}
