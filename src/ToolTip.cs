/*
 * Holds the text field of a spawned tooltip, so the buttons that create it can set its label.
 */
using UnityEngine;
using TMPro;

public class ToolTip : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI toolTipTextField;

    public void SetToolTipText(string toolTipText)
    {
        toolTipTextField.text = toolTipText;
    }
}
