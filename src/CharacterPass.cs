/*
 * Holds the password that ManagerWorkdayOne copies out while this character is on screen.
 */
using UnityEngine;

public class CharacterPass : MonoBehaviour
{
    public string password;
}
