/*
 * Shows the Warning object whenever any collider enters this trigger. Once the coin count reaches
 * 24, this object destroys itself and the warning can no longer fire.
 */
using UnityEngine;

public class ManagerNightmareTwo : MonoBehaviour
{

    public GameObject Warning;

    private collectCoins _collectCoins;

    private void Awake()
    {
        _collectCoins = FindFirstObjectByType<collectCoins>();
    }
    private void FixedUpdate()
    {
        if(_collectCoins._coins >= 24)
        {
            Destroy(gameObject);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Warning.SetActive(true);
    }
}
