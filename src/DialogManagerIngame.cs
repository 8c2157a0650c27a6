/*
 * Runs a queued dialog with fixed typing delays of 0.1 s per character and 0.5 s after
 * punctuation, and with no speech bubble. StartDialog fills the queue, DisplayNextSentence starts
 * one typing coroutine per line, Update advances on Return or Z and skips on Right Shift or X, and
 * '@' codes go to EventManager. EventManager itself only refers to DialogManagerEvent, so its
 * voice changes and its code 'A' do not reach this class.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DialogManagerIngame : MonoBehaviour
{
    /// <summary>
    /// When false, a Movement is looked up and locked during dialogs; when true, no Movement is
    /// used and EndDialog always shows FadeIn.
    /// </summary>
    public bool _IsPlayerExist;
    public Text _dialogText;

    private Queue<string> _sentences = new Queue<string>();
    private EventManager _eventManager;
    private Movement _move;
    private bool _isTyping;
    private bool _skipDialog;
    private char[] _punctuationChar = new char[] { ',', '.', '?', '!' };
    private bool _IsDialogStarted;
    private bool _IsTransferTrue;
    public GameObject FadeIn;
    private int _sceneNum;
    private bool _IsDialogEndsScene;
    public AudioClip[] _typeAudio;
    public AudioSource _audio;

    public int _audioChar;
    void Awake()
    {
        if (!_IsPlayerExist) _move = FindObjectOfType<Movement>();

        if (FadeIn != null)
            _IsTransferTrue = true;
        else
            _IsTransferTrue = false;

        _dialogText.text = "";

        _eventManager = FindObjectOfType<EventManager>();

    }
    /// <summary>
    /// Copies the lines into the queue, so the Dialog can go away once the dialog has started; a
    /// _sceneInEnd above -1 makes EndDialog change scene.
    /// </summary>
    public void StartDialog(Dialog dialog)
    {
        _IsDialogStarted = true;
        if (!_IsPlayerExist)
        {
            _move._IsCanMoving = false;
        }
        if (dialog._sceneInEnd > -1)
        {
            _IsDialogEndsScene = true;
            _sceneNum = dialog._sceneInEnd;
        }
        _sentences.Clear();
        _dialogText.text = "";

        foreach (string sententce in dialog.sentences)
        {
            _sentences.Enqueue(sententce);
        }

        DisplayNextSentence();
    }
    /// <summary>
    /// The next line is allowed only after typing has finished, and a skip only while a line is
    /// still typing.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Z))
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
    public void DisplayNextSentence()
    {
        if (_sentences.Count == 0)
        {
            EndDialog();
            return;
        }

        string sentence = _sentences.Dequeue();
        StartCoroutine(TypeSentence(sentence));
    }
    /// <summary>
    /// Handles '@' the same way as DialogManagerEvent: codes run inline with no delay, and a skip
    /// fires the remaining codes and shows the full line without them.
    /// </summary>
    IEnumerator TypeSentence(string sentence)
    {
        _isTyping = true;
        _dialogText.text = "";

        for (int i = 0; i < sentence.Length; i++)
        {
            char letter = sentence[i];
            bool pauseonpunc = false;

            if (letter == '@' && i + 1 < sentence.Length)
            {
                char eventCode = sentence[i + 1];
                ExecuteEvent(eventCode);
                i++;
                continue;
            }
            if (_skipDialog)
            {
                ProcessRemainingEvents(sentence, i);

                _dialogText.text = RemoveEventsFromText(sentence);
                break;
            }

            // Integer Random.Range excludes the top value: _audioChar 0 picks clip 0, 1 or 2.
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
            if (pauseonpunc)
            {
                yield return new WaitForSeconds(.5f);
            }
            else
            {
                yield return new WaitForSeconds(.1f);
            }
        }
        _skipDialog = false;
        _isTyping = false;
    }
    private void ExecuteEvent(char eventCode)
    {
        _eventManager.DialogEvent(eventCode);
    }
    /// <summary>
    /// Starts at the index where the skip was noticed, so codes typed earlier are not fired twice.
    /// </summary>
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
    /// Drops each '@' together with the character after it: "a@Nb" gives "ab".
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
    /// Does not stop coroutines or clear the queue; DisplayNextSentence reaches it only once the
    /// queue is empty. When a Movement is in use, it frees the player and returns unless a Dialog
    /// set a scene, in which case it fades with NextScene.scene set or loads the scene directly.
    /// </summary>
    public void EndDialog()
    {
        _dialogText.text = "";
        _IsDialogStarted = false;
        if (!_IsPlayerExist)
        {
            _move._IsCanMoving = true;
            if (!_IsDialogEndsScene)
                return;

            if (_IsTransferTrue)
            {
                FadeIn.SetActive(true);
                FadeIn.GetComponent<NextScene>().scene = _sceneNum;
            }
            else
            {
                SceneManager.LoadScene(_sceneNum);
            }
        }
        else
        {
            // With _IsPlayerExist true, the fade is shown whether or not a scene was set.
            FadeIn.SetActive(true);
        }
    }
}
