/*
 * Drives the game through its menus with scripted input and checks both what the player sees and
 * what gets saved. Each test seeds save files through PlayerData or InstalledItemsData where it
 * needs them. It calls Restart when a fresh start must read a file just written, then feeds
 * commands such as wait, click, enter, exit, set and key to Run before reading objects back
 * through Find and Get. Most tests begin with a half-second wait before touching the menu.
 */
using System.Collections.Generic;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 1 to 9: the loader, the main menu, its windows and buttons.
/// </summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// Writes a player save with the given level list and volumes, with the help flag set to true,
    /// so a test controls what the menu reads; tests that only care about volumes pass null for the
    /// levels.
    /// </summary>
    private void SavePlayerData(List<int> levels, float music, float sound)
    {
        new PlayerData(levels, music, sound, true).SavePlayerData();
    }

    [Fact]
    public void StartOpensTheLoaderWhichEasesItsBarAndGoesOnToTheMainMenu()
    {
        // The run must begin in the loader scene, before any frame has been advanced.
        Assert.Equal("LevelLoaderScene", SceneManager.GetActiveScene().name);
        float highest = 0;
        // Steps at most 60 frames and stops as soon as the main menu is active, so a loader that
        // never finishes fails the next assertion instead of looping forever.
        for (int frame = 0; frame < 60 && SceneManager.GetActiveScene().name != "MainMenu"; frame++)
        {
            Engine.Frame();
            // Find can return null on some frames, in which case the highest value seen so far is
            // kept.
            GameObject bar = Find("Scrollbar");
            highest = bar == null ? highest : Mathf.Max(highest, bar.GetComponent<Scrollbar>().value);
        }
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        // The bar must have shown some progress, at least 0.01, yet never passed 0.9 before the
        // scene switched.
        Assert.InRange(highest, 0.01f, 0.9f);
    }

    [Fact]
    public void MainMenuPlaysMenuMusicAtTheSavedVolumesOrTheDefaults()
    {
        Run("wait 0.5");
        // With no save, the music source plays at 0.15 and the sound source at 0.5: both default
        // volumes are 0.5, and music is scaled by 0.3.
        Assert.Equal(0.15f, Get<AudioSource>("MusicSource").volume, 3);
        Assert.Equal(0.5f, Get<AudioSource>("SoundSource").volume, 3);

        SavePlayerData(null, 0.8f, 0.4f);
        // Restart makes the fresh start read the save just written.
        Restart();
        Run("wait 0.5");
        AudioSource music = Get<AudioSource>("MusicSource");
        Assert.Equal("MenuMusic", music.clip.name);
        Assert.True(music.isPlaying);
        // The saved music volume is scaled on its source, 0.8 × 0.3 = 0.24, while the sound volume
        // 0.4 is applied as saved.
        Assert.Equal(0.24f, music.volume, 3);
        Assert.Equal(0.4f, Get<AudioSource>("SoundSource").volume, 3);
    }

    [Fact]
    public void LevelWindowShowsSavedLevelsAsPlayableOrLockedAndClosesBackToTheMenu()
    {
        SavePlayerData(new List<int> { 3, 1, 0, 0, 0 }, 0.5f, 0.5f);
        Run("wait 0.5", "click StartButton");
        // With entries 3, 1, 0, level 2 gets a play button without instructions. Level 3 stays
        // locked: no play or reset button, its picture faded to alpha 0.3 and its instruction text
        // shown. Opening the level window hides the menu buttons.
        Assert.Null(Find("MenuButtons"));
        Assert.NotNull(Find("PlayLevel2Button"));
        Assert.Null(Find("Level2Instructions"));
        Assert.Null(Find("PlayLevel3Button"));
        Assert.Null(Find("ResetLevel3Button"));
        Assert.Equal(0.3f, Get<Image>("Level3Picture").color.a, 3);
        Assert.Equal("Complete previous level", Get<TextMeshProUGUI>("Level3Instructions").text);

        // Closing the window destroys it and brings the menu buttons back.
        Run("click CloseLevelsButton");
        Assert.Null(Find("LevelsWindow"));
        Assert.NotNull(Find("MenuButtons"));
    }

    [Fact]
    public void PlayingACardLoadsItsLevelScene()
    {
        SavePlayerData(new List<int> { 3, 1, 0, 0, 0 }, 0.5f, 0.5f);
        PlayLevel(2);
        // The static level number holds the chosen card's level once its scene is loaded.
        Assert.Equal(2, Manager_LevelItems.LevelNumber);
    }

    [Fact]
    public void ResettingACardDeletesItsLayoutAndKeepsItUnlocked()
    {
        // An empty layout saved for level 1 is enough for its card to offer a reset button.
        // Clicking it deletes installedItems_1.json and removes that button, while the play button
        // stays.
        new InstalledItemsData(new List<ActiveItemInfo>(), 1).SaveInstalledItems();
        Run("wait 0.5", "click StartButton", "click ResetLevel1Button");
        Assert.False(Saved("installedItems_1.json"));
        Assert.Null(Find("ResetLevel1Button"));
        Assert.NotNull(Find("PlayLevel1Button"));
    }

    [Fact]
    public void SettingsShowSavedVolumesChangeLiveVolumeScreenAndSaveOnClose()
    {
        SavePlayerData(null, 0.8f, 0.4f);
        Run("wait 0.5", "click OptionsButton");
        // The sliders start from the saved volumes, and the dropdown lists three resolutions with
        // index 2, 1920x1080, selected.
        Assert.Equal(0.8f, Get<Slider>("MusicSlider").value, 3);
        Assert.Equal(0.4f, Get<Slider>("SoundSlider").value, 3);
        TMP_Dropdown dropdown = Get<TMP_Dropdown>("ResolutionDropdown");
        Assert.Equal(new[] { "1280x720", "1600x900", "1920x1080" }, dropdown.options.ConvertAll(o => o.text));
        Assert.Equal(2, dropdown.value);

        // Changes apply at once: music 0.5 gives a source volume of 0.5 × 0.3 = 0.15, sound 0.2 is
        // applied as is, index 0 sets a width of 1280, and the toggle leaves full screen.
        Run("set MusicSlider 0.5", "set SoundSlider 0.2", "set ResolutionDropdown 0", "set FullscreenToggle false");
        Assert.Equal(0.15f, Get<AudioSource>("MusicSource").volume, 3);
        Assert.Equal(0.2f, Get<AudioSource>("SoundSource").volume, 3);
        Assert.Equal(1280, Screen.width);
        Assert.False(Screen.fullScreen);

        // The slider values are expected in the save file only after the window is closed.
        Run("click CloseSettingsButton");
        Assert.Null(Find("SettingsWindow"));
        PlayerData saved = PlayerData.LoadPlayerData();
        Assert.Equal(0.5f, saved.musicVolume, 3);
        Assert.Equal(0.2f, saved.soundVolume, 3);
    }

    [Fact]
    public void QuitButtonOrEscapeEndsTheProgram()
    {
        Run("wait 0.5", "click QuitButton");
        Assert.True(Engine.QuitRequested);

        // Restart gives the Escape key its own fresh run, so the second check doesn't rest on the
        // earlier click.
        Restart();
        Run("wait 0.5", "key Escape");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void ButtonsGrowAndShowTooltipsOrTurnGoldOnHover()
    {
        // Hovering a menu button tints its text to (1, 0.776, 0.063), and leaving restores white.
        Run("wait 0.5", "enter StartButton");
        Assert.Equal(new Color(1, 0.7764706f, 0.0627451f, 1), Get<TextMeshProUGUI>("ButtonText").color);
        Run("exit StartButton");
        Assert.Equal(Color.white, Get<TextMeshProUGUI>("ButtonText").color);

        // Level-card buttons instead grow to 1.1 scale and spawn a tooltip under Canvas reading
        // Play Level. Leaving shrinks the button back to 1 and destroys the tooltip.
        Run("click StartButton", "enter PlayLevel1Button");
        Assert.Equal(1.1f, Find("PlayLevel1Button").transform.localScale.x, 3);
        GameObject toolTip = Find("ToolTip(Clone)");
        Assert.Equal("Canvas", toolTip.transform.parent.name);
        Assert.Equal("Play Level", toolTip.GetComponentsInChildren<TextMeshProUGUI>()[0].text);
        Run("exit PlayLevel1Button");
        Assert.Equal(1f, Find("PlayLevel1Button").transform.localScale.x, 3);
        Assert.Null(Find("ToolTip(Clone)"));

        // Clicking reset while hovering removes the button, and its tooltip must go with it.
        Run("enter ResetLevel1Button", "click ResetLevel1Button");
        Assert.Null(Find("ToolTip(Clone)"));
    }

    [Fact]
    public void DropdownSampleWritesBothValuesOrAsksForASelection()
    {
        // With nothing chosen, the sample writes an error. Once both dropdowns are set, it writes
        // their values, 1 and 2, on a second line.
        Run("wait 0.5", "click DropdownSampleButton");
        Assert.Equal("Error: Please make a selection", Get<TextMeshProUGUI>("DropdownSampleText").text);
        Run("set DropdownWithoutPlaceholder 1", "set DropdownWithPlaceholder 2", "click DropdownSampleButton");
        Assert.Equal("Selected values:\n1 - 2", Get<TextMeshProUGUI>("DropdownSampleText").text);
    }
}
