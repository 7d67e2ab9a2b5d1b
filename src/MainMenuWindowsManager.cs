/*
 * Switches the main menu between its button row, the level-choosing window and the settings
 * window, showing one at a time. Opening settings hands the window the current volumes. Closing is
 * signalled by the static CloseSettingsWindow event; it copies the window's temporary volumes into
 * PlayerDataManager_MainMenu and saves them to disk.
 */
using UnityEngine;

public class MainMenuWindowsManager : MonoBehaviour
{
    [SerializeField] private GameObject menuButtons;
    [SerializeField] private PlayerDataManager_MainMenu playerDataManager;
    [SerializeField] private NewGamesWindow newGamesWindow;
    [SerializeField] private SettingsWindow settingsWindow;

    private void Awake()
    {
        // Both windows start hidden, so the scene opens on the button row however it was left in
        // the editor.
        newGamesWindow.gameObject.SetActive(false);
        settingsWindow.gameObject.SetActive(false);
        menuButtons.SetActive(true);
        // The event is static and outlives this object, which is why OnDestroy has a matching
        // unsubscribe.
        CloseSettingsWindow.OnSettingsWindowClosed += CloseSettings;
    }

    private void CloseSettings()
    {
        playerDataManager.MusicVolume = settingsWindow.GetTempMusicVolume();
        playerDataManager.SoundVolume = settingsWindow.GetTempSoundVolume();
        // The chosen volumes are written to disk at this point; moving a slider only changes the
        // live volume through SoundManager.
        playerDataManager.SavePlayerData();
        settingsWindow.gameObject.SetActive(false);
        menuButtons.SetActive(true);
    }

    public void OpenNewGameWindow()
    {
        newGamesWindow.gameObject.SetActive(true);
        menuButtons.SetActive(false);
    }

    public void OpenSettingsWindow()
    {
        menuButtons.SetActive(false);
        // The window is activated before Initiate so its sliders are enabled when they add their
        // listeners. Their OnDisable removes those listeners again when CloseSettings hides the
        // window.
        settingsWindow.gameObject.SetActive(true);
        settingsWindow.Initiate(playerDataManager.MusicVolume, playerDataManager.SoundVolume);
    }

    public void CloseNewGameWindow()
    {
        newGamesWindow.gameObject.SetActive(false);
        menuButtons.SetActive(true);
    }

    private void OnDestroy()
    {
        CloseSettingsWindow.OnSettingsWindowClosed -= CloseSettings;
    }
}
