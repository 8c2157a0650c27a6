/*
 * Fake typing for chat replies. Once the player clicks the placeholder while a reply is allowed,
 * each letter key press appends the next character of the scripted message, whatever key was hit.
 * Enter sends the message through MngrMessanger only after it is fully typed, then advances the
 * script and restores the placeholder.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class TypewriterEffect : MonoBehaviour, IPointerClickHandler
{
    [Header("Settings")]
    [TextArea]
    public string[] targetText = { "HELLO WORLD" }; // Текст для набора в инспекторе
    public int currentMessage = 0;
    public Text displayText;      // Ссылка на UI Text компонент
    
    public bool _IsAwnswerU;
    public bool _UserAnswerd;

    MngrMessanger mngrMessanger;
    MngrMainGame mngrMainGame;

    HashSet<KeyCode> validKeys = new HashSet<KeyCode>
    {
        KeyCode.A, KeyCode.B, KeyCode.C, KeyCode.D, KeyCode.E, KeyCode.F, KeyCode.G, KeyCode.H, KeyCode.I, KeyCode.J, KeyCode.K, KeyCode.L, KeyCode.M, KeyCode.N, KeyCode.O, KeyCode.P, KeyCode.Q, KeyCode.R, KeyCode.S, KeyCode.T, KeyCode.U, KeyCode.V, KeyCode.W, KeyCode.X, KeyCode.Y, KeyCode.Z 
    };

    private void Awake()
    {
        mngrMainGame = FindAnyObjectByType<MngrMainGame>();
        mngrMessanger = FindAnyObjectByType<MngrMessanger>();
    }

    /// <summary>
    /// isActive means typing is under way. currentIndex counts the characters already shown from
    /// the current message.
    /// </summary>
    private bool isActive = false;
    private int currentIndex = 0;

    private void Start()
    {
        displayText.text = "write message...";
        displayText.color = new Color(1, 1, 1, 0.1f);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Typing starts only from the placeholder text, while a reply is allowed and the messenger
        // scene has not ended.
        if (!isActive && _IsAwnswerU && !mngrMessanger._endScene && displayText.text == "write message...")
        {
            isActive = true;
            currentIndex = 0;
            displayText.text = "";
            displayText.color = new Color(1, 1, 1, 0.5f);
        }
    }

    private void Update()
    {
        // Past 33 characters the text aligns right, so the newest characters stay in view.
        if(displayText.text.Length > 33)
        {
            displayText.alignment = TextAnchor.MiddleRight;
        }
        else
        {
            displayText.alignment = TextAnchor.MiddleLeft;
        }

        if (_IsAwnswerU)
        {
            // Проверка на символы
            if (isActive && currentIndex < targetText[currentMessage].Length && !mngrMainGame._isOnMainWindow)
            {
                foreach (var keyCode in validKeys)
                {
                    // Проверка нажатия определенной клавиши
                    if (Input.GetKeyDown(keyCode))
                    {
                        displayText.color = new Color(1, 1, 1, 0.5f);

                        string currentText = targetText[currentMessage];
                        // The pressed key is ignored and the script decides the character, so
                        // "HELLO WORLD" takes 11 letter presses, including one for the space.
                        displayText.text += currentText[currentIndex];
                        currentIndex++;
                        if (currentIndex < currentText.Length)
                        {

                            // Both branches break, so at most one character is added per frame
                            // even if several keys go down together.
                            break;
                        }
                        else
                        {
                            isActive = false;
                            break;
                        }
                    }
                }
            }
            
            if (Input.GetKeyDown(KeyCode.Return))
            {
                SendMessage();
            }
        }   

    }
    public void SendMessage()
    {
        // Enter does nothing until the whole message is shown.
        if (currentIndex >= targetText[currentMessage].Length)
        {
            currentIndex = 0;
            mngrMessanger.UserSendMessage(targetText[currentMessage]);
            // The index stops at the last message, so any later reply repeats it.
            if (currentMessage < targetText.Length - 1)
            {
                currentMessage++;
            }
            else
            {
                print("dialogEnded");
            }

            displayText.text = "write message...";
            displayText.color = new Color(1, 1, 1, 0.1f);
            // Clearing _IsAwnswerU blocks typing until something outside this class allows a reply
            // again, and _UserAnswerd records that one was sent.
            _IsAwnswerU = false;
            _UserAnswerd = true;
        }
    }
}
