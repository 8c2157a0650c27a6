/*
 * Start and Update are both empty, so this component adds no behaviour.
 */
using UnityEngine;

public class PanelVisible : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
