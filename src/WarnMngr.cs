/*
 * Plays a warning's ending on Return. FinalMetod starts the public dialog once and then removes
 * this object.
 */
using UnityEngine;

public class WarnMngr : MonoBehaviour
{
    private Animator _animator;
    private IsPublicStartDialog _isPublicStartDialog;
    private void Awake()
    {
        _animator = GetComponent<Animator>(); 
        _isPublicStartDialog = FindAnyObjectByType<IsPublicStartDialog>();
    }
    private void Update()
    {
        // Return also advances DialogManagerEvent lines unless that manager uses Space.
        if(Input.GetKeyDown(KeyCode.Return))
        {
            _animator.SetTrigger("EndAnim");
        }
    }
    public void FinalMetod()
    {
        _isPublicStartDialog.StartOnceDialog();
        Destroy(gameObject);
    }
    public void destroyObj()
    {
        Destroy(gameObject);
    }
}
