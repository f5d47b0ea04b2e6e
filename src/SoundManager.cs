/*
 * Plays the background music and the level result sounds according to two saved settings. Both
 * flags are read through DalDataManager on every access and default to on. Update starts or stops
 * the music to match, so a change takes effect on the next frame. The static level methods go
 * through the singleton instance and do nothing while sound is off.
 */
using Pelnelin;
using UnityEngine;

[UnitySingleton(UnitySingletonAttribute.Type.LoadedFromResources, false, "SoundManager")]
public class SoundManager : UnitySingleton<SoundManager>
{
    public AudioSource backgroundAudioSource;
    public AudioSource levelSoundEffectAudioSource;
    public AudioClip levelCompleteClip;
    public AudioClip levelFailedClip;

    //###################################################################################################################
    #region Unity Methods
    private void Start()
    {
        if (MusicOn)
        {
            backgroundAudioSource.Play();
        }
    }

    void Update()
    {
        if (!MusicOn)
        {
            if (backgroundAudioSource.isPlaying)
            {
                backgroundAudioSource.Stop();
            }
        }

        if (MusicOn)
        {
            if (!backgroundAudioSource.isPlaying)
            {
                backgroundAudioSource.Play();
            }
        }
    }
    #endregion
    //###################################################################################################################
    #region Public Methods
    public static void PlayLevelComplete()
    {
        if (!SoundOn)
            return;

        // Both level clips share one source, so starting one cuts off the other.
        Instance.levelSoundEffectAudioSource.clip = Instance.levelCompleteClip;
        Instance.levelSoundEffectAudioSource.Play();
    }

    public static void PlayLevelFailed()
    {
        if (!SoundOn)
            return;

        Instance.levelSoundEffectAudioSource.clip = Instance.levelFailedClip;
        Instance.levelSoundEffectAudioSource.Play();
    }
    #endregion
    //###################################################################################################################
    #region Getter & Setters
    public static bool SoundOn { get { return DalDataManager.GetBool("sound_on", true); } set { DalDataManager.SetBool("sound_on", value); } }
    /// <summary>
    /// Stored under the keys sound_on and music_on, and read as true when nothing has been saved.
    /// </summary>
    public static bool MusicOn { get { return DalDataManager.GetBool("music_on", true); } set { DalDataManager.SetBool("music_on", value); } }
    #endregion
}
