using UnityEngine;
using UnityEngine.UI;

public class NextLvlButton_UI : MonoBehaviour
{
    Button button;
    private void Awake()
    {
        button = GetComponent<Button>();
    }
    /// <summary>
    /// Added on every enable and removed in OnDisable, so the button works each time the end window
    /// shows.
    /// </summary>
    private void OnEnable()
    {
        button.onClick.AddListener(LoadNextLevel);
    }
    public void LoadNextLevel()
    {
        Manager_Game.Instance.LoadNextLevel();
    }
    private void OnDisable()
    {
        button.onClick.RemoveListener(LoadNextLevel);
    }
}
