/*
 * Runs a queued dialog. StartDialog fills a queue from a Dialog, DisplayNextSentence takes one
 * line and starts a typing coroutine for it, and Update advances or skips lines from key presses.
 * While a line is typing, '@' plus the next character is not shown but is passed to
 * EventManager.DialogEvent, which can change _audioChar or call EndDialog here. Other components
 * read _isTyping and _IsDialogStarted, and both also gate input here. EndDialog hides the bubble,
 * frees player movement and, depending on the flags, shows a fade object or loads the scene index
 * taken from the Dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DialogManagerEvent : MonoBehaviour
{
    /// <summary>
    /// Seconds per character. After ',', '.', '?' or '!' the wait is five times this unless
    /// _allByOneSpeed is set, so 0.1 gives 0.5 s.
    /// </summary>
    public float _textSpeed = 0.1f;
    /// <summary>
    /// When true, no Movement is looked up, so dialogs never lock or unlock the player.
    /// </summary>
    public bool _IsCastScene;
    public Text _dialogText;
    public bool _allByOneSpeed;
    /// <summary>
    /// Inspector flag read only by the second branch of EndDialog; it is separate from the private
    /// _IsDialogEndsScene, which comes from the Dialog.
    /// </summary>
    public bool _IsDialogEndScene = true;

    private Queue<string> _sentences = new Queue<string>();
    private EventManager _eventManager;
    public bool _isTyping;
    private bool _skipDialog;
    private char[] _punctuationChar = new char[] { ',', '.', '?', '!' };
    public bool _IsDialogStarted;
    /// <summary>
    /// True when FadeIn was assigned; EndDialog then fades instead of calling LoadScene directly.
    /// </summary>
    private bool _IsTransferTrue;
    public GameObject FadeIn;
    private int _sceneNum;
    private bool _IsDialogEndsScene;
    /// <summary>
    /// Clips come in groups of three per voice: _audioChar n picks among indices 3n to 3n+2.
    /// </summary>
    public AudioClip[] _typeAudio;
    public AudioSource _audio;

    /// <summary>
    /// Voice group index, which EventManager codes change in the middle of a dialog.
    /// </summary>
    public int _audioChar;

    private Movement _move;
    private bool _IsDialogBubbleExist;
    private GameObject _dialogBubble;

    /// <summary>
    /// Makes Space the advance key instead of Return or Z.
    /// </summary>
    public bool _dialogPassOnSpace;

    void Awake()
    {
        if (!_IsCastScene) _move = FindObjectOfType<Movement>();

        if (FadeIn != null)
            _IsTransferTrue = true;
        else
            _IsTransferTrue = false;

        _dialogText.text = "";

        _eventManager = FindObjectOfType<EventManager>();

        // The bubble is found by its tag and hidden until a dialog starts; if no object has the
        // tag, every bubble step is skipped.
        _dialogBubble = GameObject.FindGameObjectWithTag("DialogBubble");
        if (_dialogBubble != null)
        {
            _IsDialogBubbleExist = true;
            _dialogBubble.SetActive(false);
        }            
    }

    /// <summary>
    /// Locks player movement, records the end scene and copies the lines into the queue, so the
    /// Dialog object can be destroyed later without cutting the running dialog short.
    /// </summary>
    public void StartDialog(Dialog dialog)
    {
        _IsDialogStarted = true;
        if(!_IsCastScene && _move != null)
        {
            _move._IsCanMoving = false;
        }
        // Nothing in this class clears _IsDialogEndsScene, so once a Dialog sets it, it stays true
        // for later dialogs on this manager.
        if (dialog._sceneInEnd > -1)
        {
            _IsDialogEndsScene = true;
            _sceneNum = dialog._sceneInEnd;
        }
        if (_IsDialogBubbleExist)
        {
            _dialogBubble.SetActive(true);
        }
        // Clearing first throws away any lines left over from a dialog that was still running.
        _sentences.Clear();
        _dialogText.text = "";

        foreach (string sententce in dialog.sentences)
        {
            _sentences.Enqueue(sententce);
        }

        DisplayNextSentence();
    }
    private void Update()
    {
        // A new line is allowed only between lines and a skip only during typing, and both need a
        // started dialog.
        if (!_dialogPassOnSpace)
        {
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Z))
            {
                if (!_isTyping && _IsDialogStarted)
                {
                    DisplayNextSentence();
                }
            }
        }
        else if (Input.GetKeyDown(KeyCode.Space)) 
        {
            if (!_isTyping && _IsDialogStarted)
            {
                DisplayNextSentence();
            }
        }
        if (Input.GetKeyDown(KeyCode.RightShift) || Input.GetKeyDown(KeyCode.X))
        {
            if (_isTyping && _IsDialogStarted)
            {
                _skipDialog = true;
            }
        }

    }
    /// <summary>
    /// Called for the first line and for each advance. When the queue is empty it ends the dialog,
    /// so a Dialog with no sentences ends at once.
    /// </summary>
    public void DisplayNextSentence()
    {
        if(_sentences.Count == 0)
        {
            EndDialog();
            return;
        }

        string sentence = _sentences.Dequeue();
        StartCoroutine(TypeSentence(sentence));
    }
    IEnumerator TypeSentence (string sentence)
    {
        _isTyping = true;
        _dialogText.text = "";

        for (int i = 0; i < sentence.Length; i++)
        {
            char letter = sentence[i];
            bool pauseonpunc = false;

            // i++ consumes the code character and the loop continues without yielding, so events
            // take no typing time.
            if (letter == '@' && i + 1 < sentence.Length)
            {
                char eventCode = sentence[i + 1];
                ExecuteEvent(eventCode);
                i++;
                continue;
            }
            if (_skipDialog)
            {
                // Fires only the codes from index i onward; the earlier ones already ran while
                // typing.
                ProcessRemainingEvents(sentence, i);

                _dialogText.text = RemoveEventsFromText(sentence);
                break;
            }

            // Integer Random.Range excludes its upper bound: _audioChar 1 gives Range(3, 6), so
            // clip 3, 4 or 5.
            _audio.clip = _typeAudio[Random.Range(3 * _audioChar, 3 + 3 * _audioChar)];
            _audio.Play();
            _dialogText.text += letter;

            foreach (char puncc in _punctuationChar)
            {
                if (letter == puncc)
                {
                    pauseonpunc = true;
                    break;
                }
            }
            if (pauseonpunc && !_allByOneSpeed)
            {
                yield return new WaitForSeconds(_textSpeed * 5);
            }
            else
            {
                yield return new WaitForSeconds(_textSpeed);
            }
        }
        // Clearing both flags lets Update accept the next advance key and stops a skip from
        // carrying into the next line.
        _skipDialog = false;
        _isTyping = false;
    }
    /// <summary>
    /// Because of the null check, a scene without an EventManager ignores codes.
    /// </summary>
    private void ExecuteEvent(char eventCode)
    {
        if (_eventManager != null)
            _eventManager.DialogEvent(eventCode);
    }
    private void ProcessRemainingEvents(string text, int startIndex)
    {
        for (int i = startIndex; i < text.Length; i++)
        {
            if (text[i] == '@' && i + 1 < text.Length)
            {
                char eventCode = text[i + 1];
                ExecuteEvent(eventCode);
                i++;
            }
        }
    }
    /// <summary>
    /// Example: "Hi@v there" becomes "Hi there", and a trailing '@' with nothing after it is kept.
    /// </summary>
    private string RemoveEventsFromText(string text)
    {
        string cleanText = "";

        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] == '@' && i + 1 < text.Length)
            {
                i++;
                continue;
            }
            cleanText += text[i];
        }

        return cleanText;
    }

    /// <summary>
    /// Stops the typing coroutines and empties the queue so nothing more appears. The first branch
    /// applies when player movement is in use: it frees the player and, only if a Dialog set a
    /// scene, either fades with NextScene.scene set to that index or loads it directly. Otherwise
    /// FadeIn is shown whenever it is assigned, and if it is not, the scene loads when
    /// _IsDialogEndScene is set.
    /// </summary>
    public void EndDialog()
    {
        _dialogText.text = "";
        StopAllCoroutines();
        _sentences.Clear();
        if (!_IsCastScene && _move != null)
        {
            if (_IsDialogBubbleExist)
            {
                _dialogBubble.SetActive(false);
            }
            _move._IsCanMoving = true;
            if (_IsDialogEndsScene)
            {

                // NextScene gets the target index right after it is activated.
                if (_IsTransferTrue)
                {
                    FadeIn.SetActive(true);
                    FadeIn.GetComponent<NextScene>().scene = _sceneNum;
                }
                else
                {
                    // Sets AudioListener volume back to full before loading; EventManager code 'V'
                    // is one place that sets it to zero.
                    AudioListener.volume = 1f;
                    SceneManager.LoadScene(_sceneNum);
                }
            }
        }
        else 
        {
            if (_IsDialogBubbleExist)
            {
                _dialogBubble.SetActive(false);
            }
            if (_IsTransferTrue)
            {
                FadeIn.SetActive(true);
            }
            else if (_IsDialogEndScene)
            {
                print("Well That it");
                AudioListener.volume = 1f;
                // _sceneNum is still 0 here unless some Dialog set _sceneInEnd.
                SceneManager.LoadScene(_sceneNum);
            }
        }    
        // Cleared last, so that from here Update ignores keys and IsPublicStartDialog can start a
        // new dialog.
        _IsDialogStarted = false;
    }
}
