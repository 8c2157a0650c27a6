/*
 * A button handler that writes the selected indices of both dropdowns into the text field, or an
 * error when the placeholder dropdown's value is -1, which this code treats as no selection.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// Example to easily add GUI Dropdown Components to your UI.
/// </summary>
public class DropdownSample : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text = null;
    [SerializeField] private TMP_Dropdown dropdownWithoutPlaceholder = null;
    [SerializeField] private TMP_Dropdown dropdownWithPlaceholder = null;

    public void OnButtonClick()
    {
        text.text = dropdownWithPlaceholder.value > -1
            ? "Selected values:\n" + dropdownWithoutPlaceholder.value.ToString() + " - " + dropdownWithPlaceholder.value.ToString()
            : "Error: Please make a selection";
    }
}
