/*
 * Drives the train. It starts on the spline of the starting track nearest to it and moves along
 * the current spline every frame. When a spline is finished, it asks the track for the next one
 * and treats a missing next track as a derailment.
 */
using UnityEngine;

public class Controller : MonoBehaviour
{
    private bool finishedTrack;
    private bool crashedTrain;

    public Track startingTrack;
    [HideInInspector] 
    public Track lastTrack, currentTrack;
    public Spline currentSpline;
    public float movSpeed;

    public void SetStartingTrack(Track _start)
    {
        currentTrack = _start;
        currentSpline = currentTrack.GetClosestSpline(this);
        transform.position = currentSpline.PositionStart;
    }
    
    // Start is called before the first frame update
    void Start()
    {
        if(startingTrack != null)
        {
            SetStartingTrack(startingTrack);
        }

        SoundManager.Loop = true;
        SoundManager.PlayLoopSound();
    }

    // Update is called once per frame
    void Update()
    {
        SoundManager.PlayLoopSound();

        // After a crash, finishedTrack stays true and the spline's index stays at its end, so the
        // spline call below no longer moves the train.
        if(finishedTrack && !crashedTrain)
        {
            currentTrack = currentTrack.GetClosestTrack(this);
            if (currentTrack != null)
            {
                currentSpline = currentTrack.GetClosestSpline(this);
                finishedTrack = false;
            }
            else
            {
                Debug.Log("Train has crashed");
                SoundManager.Loop = false;
                SoundManager.PlayDeRailSound();
                crashedTrain = true;
            }
        }

        currentSpline.TranslateThroughSpline(this, ref finishedTrack);
    }
}
