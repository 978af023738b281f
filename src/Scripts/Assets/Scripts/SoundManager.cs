/*
 * Routes game sound through two AudioSources held in static fields. EffectsInSceneManager hands
 * its sources and clip list to SoundManager in Awake, so that must have run before any Play call.
 * One-shot effects share soundSource, so starting one replaces any effect still playing, and a few
 * start partway into the clip. The loop source follows the write-only Loop flag: PlayLoopSound can
 * be called every frame, starting clip 5 only when the flag is set and nothing is playing, and
 * stopping the source when the flag is cleared.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectsInSceneManager : MonoBehaviour
{
    public AudioSource soundsSource, loopSource;
    public List<AudioClip> effects;

    private void Awake()
    {
        SoundManager.SetSoundEffects(soundsSource, loopSource, effects);
    }
}

public static class SoundManager
{
    /// <summary>
    /// Clips are chosen by fixed index, so the list must hold at least nine clips for every method
    /// to work.
    /// </summary>
    private static List<AudioClip> effectsList;
    private static AudioSource soundSource, loopSource;

    private static bool loop;

    public static void SetSoundEffects(AudioSource _soundSource, AudioSource _loopSource, List<AudioClip> _effectsList)
    {   
        effectsList = _effectsList;
        soundSource = _soundSource;
        loopSource = _loopSource;

    }

    public static void PlayBadPlaceSound()
    {
        soundSource.clip = effectsList[0];
        soundSource.time = 0.3f;
        soundSource.Play();
        soundSource.loop = false;
    }

    public static void PlayPlaceSound()
    {
        soundSource.clip = effectsList[1];
        soundSource.time = 0.45f;
        soundSource.Play();
        soundSource.loop = false;
    }

    public static void PlayLevelCompleted()
    {
        soundSource.clip = effectsList[2];
        soundSource.Play();
        soundSource.loop = false;
    }

    public static void PlayTreeCrash()
    {
        soundSource.clip = effectsList[3];
        soundSource.Play();
        soundSource.loop = false;
    }

    public static void PlayVillageCrash()
    {
        soundSource.clip = effectsList[4];
        soundSource.Play();
        soundSource.loop = false;
    }

    public static bool Loop
    {
        set
        {
            loop = value;
        }
    }
    
    public static void PlayLoopSound()
    {
        if(loop && !loopSource.isPlaying)
        {
            loopSource.clip = effectsList[5];
            loopSource.Play();
            loopSource.loop = true;
        }
        else if(!loop)
            loopSource.Stop();
    }

    public static void PlayHornSound()
    {   
        soundSource.clip = effectsList[6];
        soundSource.Play();
        soundSource.loop = false;
    }

    public static void PlayDeRailSound()
    {
        soundSource.clip = effectsList[7];
        soundSource.Play();
        soundSource.loop = false;
    }

    public static void PlayWrongTrack()
    {
        soundSource.clip = effectsList[8];
        soundSource.time = 0.45f;
        soundSource.Play();
        soundSource.loop = false;
    }
}
