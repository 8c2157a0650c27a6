/*
 * Folder drop target. While a released file overlaps this folder's trigger, a file whose tag
 * matches _folderType is destroyed, removed from the spawner's list and reported to
 * WorkTwoMiniGames.checkDBGame. Mismatched files are left where they are.
 */
using System.Collections.Generic;
using UnityEngine;

public class Folder_Script : MonoBehaviour
{
    Mngr_SpawnerFile spawnerFile;
    WorkTwoMiniGames workTwoMiniGames;
    public int _folderType; // 0 - 2

    private void Awake()
    {
        spawnerFile = FindFirstObjectByType<Mngr_SpawnerFile>();
        workTwoMiniGames = FindAnyObjectByType<WorkTwoMiniGames>();
    }
    /// <summary>
    /// This fires on every physics step during overlap, so the check repeats until the file is
    /// removed.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.GetComponent<Files_script>()._isDroped)
        {
            CheckFile(collision);
        }
    }

    private void CheckFile(Collider2D other)
    {
        Debug.Log($"Это UI-объект: {other.name}");
        // Type 0 accepts "blueFile", 1 accepts "greenFile" and 2 accepts "redFile". Any other
        // value matches nothing.
        switch (_folderType)
        {
            case (0):
                print("Is Blue Folder");
                if (other.gameObject.tag == "blueFile")
                {
                    // Destroy takes effect at the end of the frame, so the reference is still
                    // valid for the list removal and the check that follow.
                    Destroy(other.gameObject);
                    spawnerFile._files.Remove(other.gameObject);
                    workTwoMiniGames.checkDBGame();
                }
                    break;
            case (1):
                print("Is Green Folder");
                if (other.gameObject.tag == "greenFile")
                {
                    Destroy(other.gameObject);
                    spawnerFile._files.Remove(other.gameObject);
                    workTwoMiniGames.checkDBGame();
                }
                break;
            case (2):
                print("Is Red Folder");
                if (other.gameObject.tag == "redFile")
                {
                    Destroy(other.gameObject);
                    spawnerFile._files.Remove(other.gameObject);
                    workTwoMiniGames.checkDBGame();
                }
                break;
        }
    }
}
