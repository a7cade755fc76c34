/*
 * Keeps a global volume that mirrors AudioListener.volume, and swaps the audio source's clip
 * between its default track and the battle music.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

    private static float volume;
    public AudioSource audioSource;
    public AudioClip BattleMusic;
    private AudioClip defaultMusic;

    public static float Volume {
        get { return volume; }
        // Writing Volume also sets AudioListener.volume, so the options slider changes all audio.
        set {
            volume = value;
            AudioListener.volume = volume;
        }
    }

    void Awake()
    {
        Volume = AudioListener.volume;
    }

    public void StartBattleMusic()
    {
        // StopBattleMusic restores the clip saved here, so it needs an earlier StartBattleMusic
        // call.
        defaultMusic = audioSource.clip;
        audioSource.clip = BattleMusic;
    }

    public void StopBattleMusic()
    {
        audioSource.clip = defaultMusic;
    }

    public void ChangeVolumeValue()
    {
        Volume = OptionsMenu.Current.VolumeSlider.value;
    }

}
