/*
 * Location switching with a back stack. Only the location at _currentLocateNum is active.
 * ChangeLocate pushes the current index before switching, LastLocate pops it back, and the back
 * button is shown everywhere except location 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LocatorManager : MonoBehaviour
{
    List<int> _lastLocateHistory = new List<int>();
    int _currentLocateNum = 0;
    [SerializeField] List<GameObject> _locateGameObject = new List<GameObject>();

    [SerializeField] GameObject _fadeIn;
    [SerializeField] Image _spriteRndr;
    [SerializeField] GameObject _backButton;
    [SerializeField] GameObject _DialogBubble;
    void CurrentSetActive()
    {
        for (int i = 0; i < _locateGameObject.Count; i++)
        {
            if(i == _currentLocateNum)
            {

                _locateGameObject[i].SetActive(true);
            }
            else
            {
                _locateGameObject[i].SetActive(false);

            }

        }
    }

    private void Start() 
    {
        // Seeding the history with the start location means the first back step after a change has
        // an entry to return to.
        _lastLocateHistory.Add(_currentLocateNum);
        CurrentSetActive();
        _backButton.SetActive(false);
        Cursor.visible = true;
    }

    public void ChangeLocate(int locateNum)
    {
        // Moves are refused while the dialog bubble is visible. Only the upper bound of the index
        // is checked.
        if (locateNum < _locateGameObject.Count && !_DialogBubble.activeInHierarchy)
        {
            _backButton.SetActive(true);
            _lastLocateHistory.Add(_currentLocateNum);
            _currentLocateNum = locateNum;
            CurrentSetActive();
        }
        else
        {
            Debug.Log("Неправильный ID локации");
        }
    }
    public void Finale()
    {
        _fadeIn.SetActive(true);
    }

    /// <summary>
    /// For example, going 0 to 2 to 1 leaves the history as [0,0,2]. Going back returns to 2 with
    /// [0,0], and again to 0 with [0], where the button hides.
    /// </summary>
    public void LastLocate()
    {
        _currentLocateNum = _lastLocateHistory[_lastLocateHistory.Count-1];
        _lastLocateHistory.RemoveAt(_lastLocateHistory.Count - 1);
        CurrentSetActive();
        if(_currentLocateNum != 0)
        {
            _backButton.SetActive(true);
        }
        else
        {
            _backButton.SetActive(false);
        }

    }


}
