/*
 * State of the settings panel. Initiate copies the saved volumes into temporary fields, primes
 * both sliders, fills the resolution dropdown from the screen's supported resolutions and syncs
 * the fullscreen toggle. Slider changes update the temporary volumes and the live SoundManager
 * volume at once. MainMenuWindowsManager reads the temporary values on close and saves them.
 * Resolution and fullscreen changes go straight to Screen and are not stored in player data.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;

public class SettingsWindow : MonoBehaviour
{
    [SerializeField] private TMP_Dropdown resolutionDropdown;
    [SerializeField] private MusicSlider musicSlider;
    [SerializeField] private SoundSlider soundSlider;
    [SerializeField] private Toggle fullscreenToggle;

    /// <summary>
    /// These are fallback values until Initiate copies in the saved volumes.
    /// </summary>
    private float tempMusicVolume = 0.5f;
    private float tempSoundVolume = 0.5f;

    public void Initiate(float musicVolume, float soundVolume)
    {
        tempMusicVolume = musicVolume;
        tempSoundVolume = soundVolume;
        musicSlider.Init(musicVolume);
        soundSlider.Init(soundVolume);

        InitResolutionDropdown();
        InitFullscreenToggle();
    }

    public void SetTempMusicVolume(float volume)
    {
        tempMusicVolume = volume;
        // The volume is applied to SoundManager immediately, so the player hears the change while
        // dragging.
        SoundManager.Instance.SetMusicVolume(tempMusicVolume);
    }

    public float GetTempMusicVolume()
    {
        return tempMusicVolume;
    }

    public void SetTempSoundVolume(float volume)
    {
        tempSoundVolume = volume;
        SoundManager.Instance.SetSoundVolume(tempSoundVolume);
    }

    public float GetTempSoundVolume()
    {
        return tempSoundVolume;
    }

    private void InitResolutionDropdown()
    {
        // The options are cleared first so reopening the window does not append a second set.
        resolutionDropdown.ClearOptions();
        List<TMP_Dropdown.OptionData> options = new List<TMP_Dropdown.OptionData>();

        foreach (Resolution res in Screen.resolutions)
        {
            // Option i is built from Screen.resolutions[i], so SetResolution can use the dropdown
            // index directly as an index into that array. For example, a 1920 by 1080 entry reads
            // "1920x1080".
            options.Add(new TMP_Dropdown.OptionData(string.Format("{0}x{1}", res.width, res.height)));
        }

        resolutionDropdown.AddOptions(options);
        // Selects the entry whose text matches the current resolution; FindIndex gives -1 when
        // nothing matches. The value is set before the listener is added, so this does not trigger
        // a resolution change.
        resolutionDropdown.value = options.FindIndex(option =>
            option.text == string.Format("{0}x{1}", Screen.currentResolution.width, Screen.currentResolution.height));
        resolutionDropdown.RefreshShownValue();
        // Removed first so reopening the window does not add a second listener.
        resolutionDropdown.onValueChanged.RemoveListener(OnResolutionChanged);
        resolutionDropdown.onValueChanged.AddListener(OnResolutionChanged);
    }

    private void OnResolutionChanged(int resolutionIndex)
    {
        SetResolution(resolutionIndex);
    }

    public void SetResolution(int resolutionIndex)
    {
        Resolution resolution = Screen.resolutions[resolutionIndex];
        // Keeps the current fullscreen state and changes only the size.
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
    }

    private void InitFullscreenToggle()
    {
        // The toggle is set before its listener is attached, so syncing it does not call
        // ToggleScreenResolution.
        fullscreenToggle.isOn = Screen.fullScreen;
        fullscreenToggle.onValueChanged.RemoveListener(ToggleScreenResolution);
        fullscreenToggle.onValueChanged.AddListener(ToggleScreenResolution);
    }

    public void ToggleScreenResolution(bool isFullscreen)
    {
        Screen.fullScreen = isFullscreen;
    }

    private void OnDestroy()
    {
        resolutionDropdown.onValueChanged.RemoveListener(OnResolutionChanged);
        fullscreenToggle.onValueChanged.RemoveListener(ToggleScreenResolution);
    }
}
