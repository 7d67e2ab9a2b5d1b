/*
 * Binds the sound-effects slider to SettingsWindow. Init shows the saved volume and then routes
 * every change to SetTempSoundVolume; disabling the slider removes that route.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SoundSlider : MonoBehaviour
{
    [SerializeField] private SettingsWindow settingsWindow;
    [SerializeField] private Slider slider;

    public void Init(float soundVolume)
    {
        // The value is assigned before AddListener, so the initial value does not call
        // SetTempSoundVolume.
        slider.value = soundVolume;
        slider.onValueChanged.AddListener(settingsWindow.SetTempSoundVolume);
    }

    private void OnDisable()
    {
        // Undoes the AddListener in Init so repeated openings do not stack listeners.
        slider.onValueChanged.RemoveListener(settingsWindow.SetTempSoundVolume);
    }
}
