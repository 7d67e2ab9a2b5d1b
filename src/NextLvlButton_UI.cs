using UnityEngine;
using UnityEngine.UI;

public class NextLvlButton_UI : MonoBehaviour
{
    Button button;
    private void Awake()
    {
        button = GetComponent<Button>();
        // Listener is added in Awake but removed in OnDisable, so after the object is disabled and
        // re-enabled the button no longer loads the next level.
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
