/*
 * Runs the scripted chat. MessageDelay posts the entries of _historyMessage one at a time through
 * NewMessage, and between entries it waits for the scene's TypewriterEffect to report a player
 * answer. NewMessage and UserSendMessage both create a MessageBubble under the chat container,
 * place it below the previous bubble and shift the container by the new bubble's height. After the
 * last scripted entry, MessageDelay waits a minute and sets _endScene, which MngrMainGame reads to
 * stop faults and game over. It then posts the final sentence. Incoming messages also trigger the
 * shared pop-up while MngrMainGame reports the main window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MngrMessanger : MonoBehaviour
{
    [Header("Ссылки")]
    [SerializeField] private GameObject _prefabMessage;
    /// <summary>
    /// This is the same pop-up that MngrMainGame drives; it needs children named Name, Desc and
    /// Icon, plus an Animator with a NewCall trigger.
    /// </summary>
    [SerializeField] private GameObject _notification;
    [SerializeField] private Sprite _sprite;
    [SerializeField] private RectTransform _rectTransform;
    [SerializeField] private OnWorkDayTwoMusicMngr _audioMngr;
    private TypewriterEffect _typeMngr; // эффект печатающейся машинки

    // чат не будет работать пока пользователь не отправит никакого сообщения

    private MngrMainGame game;
    // будет записвать исключительно сообщения из мессенжера
    // чтобы лишний раз не вытаскивать объект из дочерних компонентов при смене спрайта
    private GameObject _noteName; // имя документа
    private GameObject _noteDesc; // основное сообщения мессенжера
    private GameObject _noteIcon; // иконкой документа
    private string _newCurrentMessage; // определение последнего сообщения
    /// <summary>
    /// _currentMessageIndex counts only scripted incoming messages and is also the next index into
    /// _historyMessage; _WholeMessageIndex counts every bubble, incoming and outgoing.
    /// </summary>
    private int _currentMessageIndex;  // текущий индекс 
    private int _WholeMessageIndex;    // index без цикла
    /// <summary>
    /// Holds the background rect of the last bubble placed; the next bubble is positioned from it.
    /// </summary>
    private RectTransform _currentMessage; // текущее передвижение смс строк
    [TextArea]
    [SerializeField] private string[] _historyMessage; // история переписки
    [TextArea]
    [SerializeField] private string _finaleSentence; // финальное сообщение
    /// <summary>
    /// Set only by MessageDelay, once the script has run out.
    /// </summary>
    public bool _endScene = false;


    private void Awake()
    {
        _typeMngr = FindAnyObjectByType<TypewriterEffect>();
        game = FindAnyObjectByType<MngrMainGame>();
        _noteName = _notification.transform.Find("Name").gameObject;
        _noteDesc = _notification.transform.Find("Desc").gameObject;
        _noteIcon = _notification.transform.Find("Icon").gameObject;
    }

    private void NotificationFromWork()
    {
        _noteName.GetComponent<Text>().text = "Messanger";
        _noteDesc.GetComponent<Text>().text = _newCurrentMessage;
    }

    /// <summary>
    /// Новое сообщение, генерирует пузырек в чате
    /// </summary>
    public void NewMessage(string NewMessage)
    {
        _newCurrentMessage = NewMessage;

        _typeMngr._IsAwnswerU = true;

        _currentMessageIndex++;
        _WholeMessageIndex++;
        GameObject newMessage = Instantiate(_prefabMessage, new Vector3(0, 0, 0), Quaternion.identity); // создание сообщения
        newMessage.transform.SetParent(_rectTransform, false);  // сделать дочерним
        MessageBubble _msg = newMessage.GetComponent<MessageBubble>(); //прлучить ее компонен чтобы ей заполнить
        _msg.SetText(NewMessage, true); // установить текст
        // The very first bubble has no earlier bubble, so it measures against itself and gets the
        // same height on both sides of the spacing formula.
        if (_WholeMessageIndex == 1) // избежать нулл компонента
        {
            _currentMessage = _msg.backgroundRect; // получить ссылку на ректранформ заднего фона
        }
        RectTransform rectTransform = newMessage.GetComponent<RectTransform>();// получить ректранформ текущего нового сообщения
        rectTransform.anchoredPosition = new Vector2(-120, rectTransform.anchoredPosition.y); // установить позицию ректранформа
        // Both branches of the spacing expression below come to (currentHeight + oldHeight) / 2,
        // the distance between the centres of two stacked bubbles. The offset added is the
        // previous rect's y minus that distance. For example, heights 40 and 60 with a previous y
        // of -100 add -150.
        float currentHeight = LayoutUtility.GetPreferredHeight(_msg.backgroundRect); // узнать высоту текущей смс строки
        float oldHeight = LayoutUtility.GetPreferredHeight(_currentMessage); // узнать высоту предыдущей смс строки
        // по этим данным мы двигаем все свзязанные строки чата кпо Y, чтобы не наезжали друг на друга
        rectTransform.anchoredPosition += new Vector2(0, -(-_currentMessage.anchoredPosition.y + (currentHeight > oldHeight ? (currentHeight - oldHeight) / 2 + oldHeight : (oldHeight - currentHeight) / 2 + currentHeight)));

        // Raising the container's y by the new bubble's height scrolls the whole chat by that
        // amount.
        _rectTransform.anchoredPosition = new Vector2(_rectTransform.anchoredPosition.x, _rectTransform.anchoredPosition.y + LayoutUtility.GetPreferredHeight(_msg.backgroundRect));//двигает основоное поле чата целиком вниз для следующей строки
        // Stored only after the offset is computed, so the next bubble measures against this one.
        _currentMessage = _msg.backgroundRect; // присваевмое значение

        // The chat pop-up appears only while the main-window flag is true, the opposite of the
        // condition for the fault pop-ups.
        if (game._isOnMainWindow)
        {
            NotificationFromWork();
            _noteIcon.GetComponent<Image>().sprite = _sprite;
            _notification.GetComponent<Animator>().SetTrigger("NewCall");
        }
    }

    /// <summary>
    /// Uses the same layout as NewMessage but places the bubble at x 120 in the outgoing style and
    /// leaves the scripted index alone; it reads _currentMessage directly, so an earlier bubble
    /// must already exist.
    /// </summary>
    public void UserSendMessage(string _usrMessage)
    {
        _WholeMessageIndex++;
        GameObject newMessage = Instantiate(_prefabMessage, new Vector3(0, 0, 0), Quaternion.identity); // создание сообщения
        newMessage.transform.SetParent(_rectTransform, false);  // сделать дочерним
        MessageBubble _msg = newMessage.GetComponent<MessageBubble>(); //прлучить ее компонен чтобы ей заполнить
        _msg.SetText(_usrMessage, false); // установить текст

        RectTransform rectTransform = newMessage.GetComponent<RectTransform>();// получить ректранформ текущего нового сообщения
        rectTransform.anchoredPosition = new Vector2(120, rectTransform.anchoredPosition.y); // установить позицию ректранформа
        float currentHeight = LayoutUtility.GetPreferredHeight(_msg.backgroundRect); // узнать высоту текущей смс строки
        float oldHeight = LayoutUtility.GetPreferredHeight(_currentMessage); // узнать высоту предыдущей смс строки
        // по этим данным мы двигаем все свзязанные строки чата кпо Y, чтобы не наезжали друг на друга
        rectTransform.anchoredPosition += new Vector2(0, -(-_currentMessage.anchoredPosition.y + (currentHeight > oldHeight ? (currentHeight - oldHeight) / 2 + oldHeight : (oldHeight - currentHeight) / 2 + currentHeight)));

        _rectTransform.anchoredPosition = new Vector2(_rectTransform.anchoredPosition.x, _rectTransform.anchoredPosition.y + LayoutUtility.GetPreferredHeight(_msg.backgroundRect));//двигает основоное поле чата целиком вниз для следующей строки
        _currentMessage = _msg.backgroundRect; // присваевмое значение


    }

    /// <summary>
    /// Корутина, которая расставляет сообщения через рандом указанный промежуток времени
    /// Блокируется пока пользователь не нажмет F (событие идет через TypewriterEffect)
    /// </summary>
    public IEnumerator MessageDelay()
    {
        while (true)
        {
            // Cleared before each entry, so the WaitUntil below needs a new answer to this entry.
            _typeMngr._UserAnswerd = false; // любые коментарии ТОЛЬКО после нажатия

            // With three scripted entries, indices 0, 1 and 2 are posted; once NewMessage has
            // pushed the index to 3, the finale branch runs.
            if (_currentMessageIndex > _historyMessage.Length - 1) // если это последнее сообщение перестать писать
            {
                // _endScene is set only after this wait, so faults and game over stay active for
                // that minute.
                yield return new WaitForSeconds(60);
                _endScene = true;
                // Runs after _endScene is set because FinaleWords requires that flag.
                FinaleWords();
                NewMessage(_finaleSentence);
                break;
            }
            else { NewMessage(_historyMessage[_currentMessageIndex]); }
            
            yield return new WaitForSeconds(1);
            // WaitUntil checks every frame until the TypewriterEffect sets _UserAnswerd.
            yield return new WaitUntil(() => _typeMngr._UserAnswerd == true);
            // The integer range leaves out 15, so the pause before the next entry is 5 to 14
            // seconds.
            yield return new WaitForSeconds(Random.Range(5, 15));

        }
    }

    /// <summary>
    /// Starts the music fade only if the player is off the main window when MessageDelay calls it;
    /// if they are on the main window at that moment, nothing happens here.
    /// </summary>
    public void FinaleWords()
    {
        // лишний раз проверка не помешает
        if (!game._isOnMainWindow && _endScene)
        {
            _audioMngr.StartFinaleNervous();
        }
    }
}
