/*
 * Grows the text by one syllable every 0.1 s, twenty times, starting from one, so it ends after
 * about 2 s with 21 syllables.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class microTextAnimScript : MonoBehaviour
{
    private string strtext = "Ха";
    private Text _text;
    
    private void Awake()
    {
        _text = GetComponent<Text>();
    }
    private void Start()
    {
        StartCoroutine(Laugh());
    }

    private IEnumerator Laugh()
    {
        for (int i = 0; i < 20; i++)
        {
            strtext += "ха";
            _text.text = strtext;
            yield return new WaitForSeconds(0.1f);
        }
    }
}
