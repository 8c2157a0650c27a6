/*
 * Counts a coin when any collider touches it: adds one to collectCoins, plays the shared sound,
 * removes itself and can activate an event object.
 */
using UnityEngine;

public class coinsScript : MonoBehaviour
{
    private collectCoins _collectCoins;

    public bool EventCoin;
    public GameObject _event;
    public AudioSource _source;

    private void Awake()
    {
        _collectCoins = FindFirstObjectByType<collectCoins>();
        // Replaces the inspector value of _source with the source on the object tagged CoinSound,
        // so the sound keeps playing after the coin is destroyed.
        _source = GameObject.FindGameObjectWithTag("CoinSound").GetComponent<AudioSource>();
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        _collectCoins._coins += 1;
        _source.Play();
        // Destroy takes effect at the end of the frame, so the event below still activates.
        Destroy(gameObject);
        if(EventCoin)
        {
            _event.SetActive(true);
        }
    }
}
