/*
 * Runs the sign-in screen. InputUsername stores the name and moves on to the password field.
 * InputPassword then either opens the main interface and starts MngrMainGame.Status and
 * MngrMessanger.MessageDelay, or shows a warning and goes back to the username step. Both managers
 * must sit on this GameObject, since Awake gets them with GetComponent. Awake switches every panel
 * on and Start narrows them down; with _Enterscren off, Start skips sign-in and launches the game
 * at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WorkMngrDayTwo : MonoBehaviour
{
    /// управляет входом в систему и запуском игры
    
    [Header("Для входа в систему")]
    public GameObject _userAndPass; // companyIcon
    public GameObject _enterUsername;     // Firstexit
    private string _userInput;                // userName
    public GameObject _enterPassword;     // Firstexit
    private string _passInput;                // usPassword
    public InputField _usrname;               // input username
    public InputField _passwrd;               // input passwrd
    /// <summary>
    /// Needs a Text component, into which InputPassword writes the failure message.
    /// </summary>
    public GameObject _warning;     // Firstexit

    [Header("Для основного геймплея")]
    public GameObject _mainInterface;
    private MngrMainGame mngrMainGame; //Ссылка на mngrGmGame компонента
    private MngrMessanger mngrMessanger;    //Ссылка на mngrMess компонента
    [Header("Для отладки")]
    public bool _Enterscren = true;       // Включает пароль

    /// <summary>
    /// Наолнение имени пользователя (вызывается через skyRenderAreaMngr по нажатию клавиши enter)
    /// </summary>
    public void InputUsername(string username)
    {
        // Must run before InputPassword, which lowercases this stored name.
        _userInput = username;
        print("Пользователь: " + username);
        _enterUsername.SetActive(false); // переход к заполнение пароля
        _enterPassword.SetActive(true);
        _usrname.text = null;
    }

    /// <summary>
    /// Наолнение пароля пользователя, если насчитать пароль запускает игровую сцену
    /// </summary>
    public void InputPassword(string password)
    {
        _passInput = password;

        print("Пароль: ***");
        // The comparison is exact and case-sensitive against one fixed name and password pair; any
        // other input goes to the warning branch.
        if (_userInput == "Viktor" && _passInput == "TB83h") // нашел пароль от доступа.
        {
            _userAndPass.SetActive(false);
            _mainInterface.SetActive(true);
            // Each coroutine is started on its own manager, so it stops if that manager's object
            // is deactivated or destroyed.
            mngrMainGame.StartCoroutine(mngrMainGame.Status()); // Старт корутин, нужно делать только после активности mainInterface
            mngrMessanger.StartCoroutine(mngrMessanger.MessageDelay());

        }
        else // если ввод пароля или имени был неверный
        {

            // The name is lowercased only here, so two particular names get joke replies in any
            // letter case and in either Latin or Cyrillic spelling; an all-caps entry still
            // matches.
            switch (_userInput.ToLower())
            {
                case "vanat":
                case "ванат":
                    // Исключение: Виё это точно не Виктор
                    _warning.GetComponent<Text>().text = "Ванат? Чувак ты кажется игры перепутал...";
                    break;
                case "вилльям":
                case "william":
                    // Виллиам, нет не он
                    _warning.GetComponent<Text>().text = "Тот самый \"Агент\", хах...";
                    break;
                default:
                    // если ввод пароля или имени был неверный
                    _warning.GetComponent<Text>().text = "Не правильный пользователь или пароль, повторите попытку!";
                    break;
            }

            // Both stored values are cleared, so the next try needs the name again before the
            // password.
            _userInput = null;
            _passInput = null;

            _enterUsername.SetActive(true);
            _enterPassword.SetActive(false);
            _passwrd.text = null;
            _warning.SetActive(true);

        }
    }

    /// <summary>
    /// Everything starts active because GameObject.FindGameObjectWithTag and FindGameObjectsWithTag
    /// skip inactive objects, and those lookups run in other Awake methods.
    /// </summary>
    private void Awake()
    {
        mngrMainGame = GetComponent<MngrMainGame>();
        mngrMessanger = GetComponent<MngrMessanger>();

        _enterUsername.SetActive(true);
        _enterPassword.SetActive(true);
        _userAndPass.SetActive(true);

        _mainInterface.SetActive(true);
    }

    private void Start()
    {
        // Start runs after the Awake of every object active at scene load, so panels are hidden
        // only after those lookups have run.
        if (_Enterscren)
        {
            _enterUsername.SetActive(true);
            _enterPassword.SetActive(false);
            _userAndPass.SetActive(true);

            _mainInterface.SetActive(false);
        }
        else
        {
            //Debug only на быстрый вход и профилактику ошибок
            _userAndPass.SetActive(false);
            _mainInterface.SetActive(true);

            print("MNGR Start corutine");
            mngrMainGame.StartCoroutine(mngrMainGame.Status()); // Старт корутин, нужно делать только после активности mainInterface
            mngrMessanger.StartCoroutine(mngrMessanger.MessageDelay());
        }
    }
}
