using UnityEngine;

public class VolumeControler : MonoBehaviour
{
    AudioSource audioSrc;
    float musicVolume = 1f;

    // Start is called before the first frame update
    void Start()
    {
        audioSrc = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Re-applied every frame, so SetVolume takes effect on the next frame and overrides volume
        // changes made elsewhere on this source.
        audioSrc.volume = musicVolume;
    }

    public void SetVolume(float vol)
    {
        musicVolume = vol;
    }
}
