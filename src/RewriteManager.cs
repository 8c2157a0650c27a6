/*
 * RewriteNote stores the new note text, fires the Writing trigger and plays the attached sound;
 * the text reaches the Text component only when NewNote is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewriteManager : MonoBehaviour
{
    public string currentText = "";
    private AudioSource _audioSource;

    private void Awake()
    {
        _audioSource = GetComponent<AudioSource>();
    }

    public void NewNote()
    {
        gameObject.GetComponent<Text>().text = currentText;
    }

    public void RewriteNote(string note)
    {
        gameObject.GetComponent<Animator>().SetTrigger("Writing");
        currentText = note;
        _audioSource.Play();
    }
}
