/*
 * Carries out the one-character event codes that the dialog managers take from '@' markers, acting
 * on scene objects set in the inspector. Most cases first check the reference they need, so
 * features that are not assigned are skipped, and unknown codes do nothing. Several cases write
 * DialogManagerEvent._audioChar or call its EndDialog, so they affect the running dialog while its
 * line is still typing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Playables;

public class EventManager : MonoBehaviour
{
    /// <summary>
    /// Found in Awake; only DialogManagerEvent is looked up, never DialogManagerIngame.
    /// </summary>
    private DialogManagerEvent DialogMng;
    [SerializeField] private GameObject _MakeVisible;

    public Text _text;
    public SpriteRenderer _sprtRender;
    public int _defaultPuctureIndex;

    /// <summary>
    /// Index into _sprite. 'N' and 'P' move it by one and 'I' resets it to _defaultPuctureIndex, so
    /// 'N' twice after 'I' with index 2 shows sprite 4.
    /// </summary>
    private int _currentPicture;
    public Sprite[] _sprite;

    public Animator _anim;

    [SerializeField] private PlayableDirector playableDirector;

    [SerializeField] private GameObject _icon;
    private Animator _animIcon;
    private Nightmare3Icon _scriptIcon;

    [SerializeField] private AudioSource _audioSource;
    [SerializeField] private AudioClip _audioClip;

    void Awake()
    {
        if (_icon != null)
        {
            _animIcon = _icon.GetComponent<Animator>();
            _scriptIcon = _icon.GetComponent<Nightmare3Icon>();
        }            
        DialogMng = FindObjectOfType<DialogManagerEvent>();
    }
    public void PlayTimeline()
    {
        playableDirector.Play();
    }
    public void DialogEvent(char eventCode)
    {
        switch (eventCode)
        {
            // Loads the scene after the active one in build order, for example build index 3 loads
            // 4.
            case '&':
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
                break;

            // Fires the animator trigger and ends the current dialog at once through
            // DialogManagerEvent.EndDialog.
            case 'A':
                if (_anim != null)
                {
                    _anim.SetTrigger("EndScene");
                    DialogMng.EndDialog();
                    print("EndSceneAnimation");
                }                   
                break;

            // 'v', 's' and 't' switch the voice: _audioChar 1, 0 and 2 select clip groups 3-5, 0-2
            // and 6-8, and 'v' and 's' also align the text left or right.
            case 'v':
                if (_text != null)
                    _text.alignment = TextAnchor.UpperLeft;
                DialogMng._audioChar = 1;
                print("Viktor Says");
                break;
                
            case 's':
                if (_text != null)
                    _text.alignment = TextAnchor.UpperRight;
                DialogMng._audioChar = 0;
                print("Serafima Says");
                break;
                
            // Steps back one sprite from _currentPicture; 'N' below steps forward.
            case 'P':
                if (_sprtRender != null)
                {
                    _currentPicture -= 1;
                    _sprtRender.sprite = _sprite[_currentPicture];
                    print("previos_Picture");
                }
                break;

            case 'I':
                if (_sprtRender != null)
                {
                    _sprtRender.sprite = _sprite[_defaultPuctureIndex];
                    _currentPicture = _defaultPuctureIndex;
                    print("Insert_Picture");
                }                
                break;

            case 'N':
                if (_sprtRender != null)
                {
                    _currentPicture += 1;
                    _sprtRender.sprite = _sprite[_currentPicture];
                    print("next_Picture");
                }                
                break;

            // Turning off the Animator freezes it on its current pose.
            case 'S':
                if (_anim != null)
                {
                    _anim.enabled = false;
                    print("stop_Animator");
                }                
                break;

            case 'M':
                if (_anim != null)
                {
                    _anim.SetTrigger("NextAnim");
                }                 
                break;

            case 'T':
                if (playableDirector != null)
                {
                    PlayTimeline();
                    print("CastScene_is_Started");
                }
                break;

            // Mutes all audio through AudioListener.volume; DialogManagerEvent.EndDialog sets it
            // back to 1 before a direct scene load.
            case 'V':
                if (_MakeVisible != null)
                {
                    print("Make_Object_Visible");
                    AudioListener.volume = 0f;
                    _MakeVisible.SetActive(true);
                }                
                break;

            // Switches the icon to its alternate animation bool through
            // Nightmare3Icon.StartAnimCrazy.
            case 'E':
                if (_icon != null)
                {
                    _scriptIcon.StartAnimCrazy();
                }                
                break;

            case 't':
                DialogMng._audioChar = 2;
                print("SummonOne speak");
                break;

            // PlayOneShot plays the clip once and overlaps any sound already playing on that
            // source.
            case 'p':
                _audioSource.PlayOneShot(_audioClip);
                break;

            default:
                break;
        }
    }
}
