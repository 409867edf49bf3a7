using UnityEngine;

/// <summary>
/// Plays the game's sounds: music on musicSource, short effects on gamePlayEffectsSource, and the
/// continuous ones on loopedSource until StopLoopedSound. Nothing plays while its setting is off.
/// </summary>
public class SoundManager : SingeltonBase<SoundManager>
{
    public AudioSource musicSource;
    public AudioSource gamePlayEffectsSource;
    public AudioSource loopedSource;

    /// <summary>
    /// One clip per GameManager.SoundState, indexed by its value. The clips are art; missing ones
    /// get a blank placeholder.
    /// </summary>
    public AudioClip[] clips;

    public override void Awake()
    {
        base.Awake();
        if (musicSource == null)
        {
            musicSource = gameObject.AddComponent<AudioSource>();
        }
        if (gamePlayEffectsSource == null)
        {
            gamePlayEffectsSource = gameObject.AddComponent<AudioSource>();
        }
        if (loopedSource == null)
        {
            loopedSource = gameObject.AddComponent<AudioSource>();
        }
        musicSource.loop = true;
        loopedSource.loop = true;

        string[] names = System.Enum.GetNames(typeof(GameManager.SoundState));
        if (clips == null || clips.Length < names.Length)
        {
            System.Array.Resize(ref clips, names.Length);
        }
        for (int i = 0; i < names.Length; i++)
        {
            if (clips[i] == null)
            {
                clips[i] = AudioClip.Create(names[i], 1, 1, 44100, false);
            }
        }
    }

    /// <summary>
    /// Engines, the grill, the leak, running, the crying baby and the fire alarm go on until
    /// StopLoopedSound; asking again for the one already going leaves it running.
    /// </summary>
    public void PlaySound(GameManager.SoundState state)
    {
        if (!UserPrefs.isSound)
        {
            return;
        }
        AudioClip clip = clips[(int)state];
        switch (state)
        {
            case GameManager.SoundState.CARENGINE:
            case GameManager.SoundState.BUSENGINESOUND:
            case GameManager.SoundState.GRILL:
            case GameManager.SoundState.WATERLEAK:
            case GameManager.SoundState.PLAYERRUNSOUND:
            case GameManager.SoundState.BABYCRYINGSOUND:
            case GameManager.SoundState.FIREALARMSOUND:
                if (loopedSource.clip != clip || !loopedSource.isPlaying)
                {
                    loopedSource.clip = clip;
                    loopedSource.Play();
                }
                break;
            default:
                gamePlayEffectsSource.clip = clip;
                gamePlayEffectsSource.Play();
                break;
        }
    }

    public void StopLoopedSound()
    {
        loopedSource.Stop();
    }

    /// <summary>
    /// Applies the sound setting to the effect sources.
    /// </summary>
    public void MuteSound()
    {
        gamePlayEffectsSource.mute = !UserPrefs.isSound;
        loopedSource.mute = !UserPrefs.isSound;
    }

    /// <summary>
    /// Applies the music setting to the music source.
    /// </summary>
    public void MuteMusic()
    {
        musicSource.mute = !UserPrefs.isMusic;
    }

    /// <summary>
    /// MENUSOUND plays the menu music; any other state plays the gameplay music.
    /// </summary>
    public void setGameLevelSounds(GameManager.SoundState state)
    {
        if (!UserPrefs.isMusic)
        {
            return;
        }
        musicSource.clip = state == GameManager.SoundState.MENUSOUND ? clips[(int)GameManager.SoundState.MENUSOUND] : clips[(int)GameManager.SoundState.GAMEPLAYSOUND];
        musicSource.Play();
    }
}
