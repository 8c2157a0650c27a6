/*
 * Holds only a serialized Animator reference and defines no behavior.
 */
using UnityEngine;

public class FinalManager : MonoBehaviour
{
    [SerializeField] private Animator _warnText;  
}
