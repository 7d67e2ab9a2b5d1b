/*
 * Entry point of the menu scene. The first instance becomes the static Instance and loads saved
 * player data. Escape quits the game, and StartGame turns a level number into a scene name for
 * LevelLoader.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public static MainMenu Instance { get; private set; }

    [SerializeField] PlayerDataManager_MainMenu playerDataManager_MainMenu;

    private void Start()
    {
        // Only the first instance runs Init, so player data is loaded once even if another
        // MainMenu starts.
        if (Instance == null)
        {
            Instance = this;
            playerDataManager_MainMenu.Init();
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void StartGame(int levelNumber)
    {
        // Scene names are "Level" followed by the number, so 3 loads "Level3".
        LevelLoader.Instance.LoadLevel("Level" + levelNumber);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
