/*
 * Binds the music slider to SettingsWindow. Init shows the saved volume and then routes every
 * change to SetTempMusicVolume; disabling the slider removes that route.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MusicSlider : MonoBehaviour
{
    [SerializeField] private SettingsWindow settingsWindow;
    [SerializeField] private Slider slider;

    public void Init(float musicVolume)
    {
        // The value is set before the listener is added, so showing the saved value does not call
        // SetTempMusicVolume.
        slider.value = musicVolume;
        slider.onValueChanged.AddListener(settingsWindow.SetTempMusicVolume);
    }

    private void OnDisable()
    {
        // This pairs with the AddListener in Init; without it, each opening of the window would
        // add another listener.
        slider.onValueChanged.RemoveListener(settingsWindow.SetTempMusicVolume);
    }
}
