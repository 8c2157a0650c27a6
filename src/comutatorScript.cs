/*
 * Network switch click. Each click sets this image to _sprt and calls
 * WorkTwoMiniGames.checkNetGame, including repeat clicks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class comutatorScript : MonoBehaviour, IPointerClickHandler
{
    WorkTwoMiniGames _miniGames;
    public Sprite _sprt;

    private void Awake()
    {
        _miniGames = FindObjectOfType<WorkTwoMiniGames>();
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        print("yep");
        gameObject.GetComponent<Image>().sprite = _sprt;
        _miniGames.checkNetGame();

    }
}
