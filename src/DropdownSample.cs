/*
 * Test script that, on a button click, writes the selected indices of both dropdowns into a text
 * field, or shows an error when the dropdown with a placeholder has no selection.
 */
using TMPro;
using UnityEngine;

public class DropdownSample : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text;
    [SerializeField] private TMP_Dropdown dropdownWithoutPlaceholder;
    [SerializeField] private TMP_Dropdown dropdownWithPlaceholder;

    /// <summary>
    /// A value of -1 is taken as no selection. Any index from 0 up shows both values, for example
    /// "Selected values:" followed by "1 - 2" on the next line.
    /// </summary>
    public void OnButtonClick() => text.text = dropdownWithPlaceholder.value > -1
                   ? "Selected values:\n" + dropdownWithoutPlaceholder.value + " - " + dropdownWithPlaceholder.value
                   : "Error: Please make a selection";
}
