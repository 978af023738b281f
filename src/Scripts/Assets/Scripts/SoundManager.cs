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
    private static List<AudioClip> mList;
    private static AudioSource soundSource, loopSource;

    private static bool loop;

    public static void SetSoundEffects(AudioSource _soundSource, AudioSource _loopSource, List<AudioClip> _effectsList)
    {   
        mList = _effectsList;
        soundSource = _soundSource;
        loopSource = _loopSource;

    }

    public static void PlayBadPlaceSound()
    {
        soundSource.clip = mList[0];
        soundSource.time = 0.3f;
        soundSource.Play();
        soundSource.loop = false;
    }

    public static void PlayPlaceSound()
    {
        soundSource.clip = mList[1];
        soundSource.time = 0.45f;
        soundSource.Play();
        soundSource.loop = false;
    }

    public static void PlayLevelCompleted()
    {
        soundSource.clip = mList[2];
        soundSource.Play();
        soundSource.loop = false;
    }

    public static void PlayTreeCrash()
    {
        soundSource.clip = mList[3];
        soundSource.Play();
        soundSource.loop = false;
    }

    public static void PlayVillageCrash()
    {
        soundSource.clip = mList[4];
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
            loopSource.clip = mList[5];
            loopSource.Play();
            loopSource.loop = true;
        }
        else if(!loop)
            loopSource.Stop();
    }

    public static void PlayHornSound()
    {   
        soundSource.clip = mList[6];
        soundSource.Play();
        soundSource.loop = false;
    }

    public static void PlayDeRailSound()
    {
        soundSource.clip = mList[7];
        soundSource.Play();
        soundSource.loop = false;
    }

    public static void PlayWrongTrack()
    {
        soundSource.clip = mList[8];
        soundSource.time = 0.45f;
        soundSource.Play();
        soundSource.loop = false;
    }
}
