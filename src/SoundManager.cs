/*
 * Persistent audio singleton with one source for music and one for effects. The first instance
 * survives scene loads and listens for two events. Loaded player settings apply the volumes and
 * start musicList[0], and level ready plays the musicList entry at the level number. Effects are
 * chosen by index into soundList, out-of-range indexes are ignored, and music plays at 0.3 of the
 * chosen volume.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Named sounds; the value is the index in soundList.
    /// </summary>
    public enum ESound
    {
        Button = 9
    }

    public static SoundManager Instance;
    /// <summary>
    /// Music is kept at 30% of the player's setting; a setting of 0.8 gives a source volume of
    /// 0.24.
    /// </summary>
    private const float musicVolumeModifier = 0.3f;
    /// <summary>
    /// The player's music setting before scaling, so playback and fades can restore the scaled
    /// level.
    /// </summary>
    private float startMusicVolume = 1f;
    [SerializeField]
    private AudioSource musicAudioSource;
    [SerializeField]
    private AudioSource soundAudioSource;

    [SerializeField]
    private List<AudioClip> musicList;
    [SerializeField]
    private List<AudioClip> soundList;
    private void Awake()
    {
        // A later copy destroys itself, so only the first instance stays alive and subscribes.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            PlayerDataManager_MainMenu.OnPlayerDataLoaded += OnDataAboutMusicAndSoundsLoaded;
            Manager_LevelItems.OnLevelReady += OnLevelReady;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    private void OnLevelReady()
    {
        // The index is the level number itself, and element 0 is the music started on settings
        // load, so level 1 uses element 1.
        musicAudioSource.clip = musicList[Manager_LevelItems.LevelNumber];
        PlayMusic();
    }
    private void OnDataAboutMusicAndSoundsLoaded(float musicVolume, float soundVolume)
    {
        musicAudioSource.clip = musicList[0];
        SetMusicVolume(musicVolume);
        SetSoundVolume(soundVolume);
        PlayMusic();
    }
    public void PlayMusic()
    {
        if (musicAudioSource != null)
        {
            // Stops a running fade so it can't keep lowering the volume after playback restarts.
            StopAllCoroutines();
            musicAudioSource.volume = startMusicVolume * musicVolumeModifier;
            musicAudioSource.Play();
        }
    }

    public void PlaySound(int soundIndex)
    {
        // Play replaces the clip on the effect source and cuts off any effect still playing;
        // PlayOneShot below layers the clip instead.
        if (soundAudioSource != null && soundIndex >= 0 && soundIndex < soundList.Count)
        {
            soundAudioSource.clip = soundList[soundIndex];
            soundAudioSource.Play();
        }
    }
    public void PlaySound(ESound sound)
    {
        PlaySound((int)sound);
    }
    public void PlayOneShotSound(int soundIndex)
    {
        if (soundAudioSource != null && soundIndex >= 0 && soundIndex < soundList.Count)
        {
            soundAudioSource.PlayOneShot(soundList[soundIndex]);
        }
    }
    public void StopSound()
    {
        if (soundAudioSource != null)
        {
            soundAudioSource.Stop();
        }
    }
    public void StopMusic()
    {

        if (musicAudioSource != null)
        {
            StartCoroutine(FadeOutMusic(musicAudioSource, 1f));
        }
    }

    /// <summary>
    /// Lowers the volume linearly from the scaled level to zero over fadeTime seconds, then stops
    /// playback and restores the scaled volume for the next Play. Example: at 0.3 with a 1-second
    /// fade, the volume drops 0.3 per second.
    /// </summary>
    IEnumerator FadeOutMusic(AudioSource audioSource, float fadeTime)
    {
        float targetVolume = startMusicVolume * musicVolumeModifier;
        while (audioSource.volume > 0)
        {
            audioSource.volume -= targetVolume * Time.deltaTime / fadeTime;
            yield return null;
        }
        audioSource.Stop();
        audioSource.volume = targetVolume;
    }

    /// <summary>
    /// Stores the unscaled value and applies the scaled one. Nothing changes when there is no music
    /// source.
    /// </summary>
    public void SetMusicVolume(float volume)
    {
        if (musicAudioSource != null)
        {
            musicAudioSource.volume = volume * musicVolumeModifier;
            startMusicVolume = volume;
        }
    }
    public void SetSoundVolume(float volume)
    {
        if (soundAudioSource != null)
        {
            soundAudioSource.volume = volume;
        }
    }
    void OnDestroy()
    {
        // Only the instance that subscribed removes its handlers; destroyed duplicates skip this.
        if (Instance == this)
        {
            PlayerDataManager_MainMenu.OnPlayerDataLoaded -= OnDataAboutMusicAndSoundsLoaded;
            Manager_LevelItems.OnLevelReady -= OnLevelReady;
        }
    }
}
