/*
 * Password entry. When editing ends with Enter on a non-blank entry, the text is compared with
 * ManagerWorkdayOne._currentCharPass, and a match sends the next character. The field is then
 * cleared and refocused either way.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInputHandler : MonoBehaviour
{
    public InputField playerInputField;

    public ManagerWorkdayOne managerWorkdayOne;
    private void Start()
    {
        if (playerInputField != null)
        {
            playerInputField.onEndEdit.AddListener(HandleInput);
        }
    }

    public void HandleInput(string userInput)
    {
        // onEndEdit also fires when focus is lost, so the Return check limits handling to
        // submissions made with Enter.
        if (Input.GetKeyDown(KeyCode.Return) && !string.IsNullOrWhiteSpace(userInput))
        {
            Debug.Log("Игрок написал: " + userInput);

            // This is an exact, case-sensitive comparison.
            if(userInput == managerWorkdayOne._currentCharPass)
            {
                Debug.Log("пароль правильный");
                managerWorkdayOne.NextCharacter();
            }
            playerInputField.text = "";
            playerInputField.ActivateInputField();
            playerInputField.Select();
        }
    }
}
