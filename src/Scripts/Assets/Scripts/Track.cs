/*
 * A track piece has up to four neighbours, indexed 0–3 as up, down, left and right, which says
 * where a player may continue. `NextTrack` marks the open directions, and `nextTracksList` holds
 * the neighbours in the same index order. `GetClosestTrack` picks the nearest open neighbour that
 * is not the player's `lastTrack`, and uses that neighbour's `GetClosestSpline` for both distance
 * and heading.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct NextTrack
{
    public bool up;
    public bool down;
    public bool left;
    public bool right;

    public bool this[int i]
    {
        get
        {
            switch(i)
            {
                case 0:
                    return up;
                case 1:
                    return down;
                case 2:
                    return left;
                case 3:
                    return right;
                // Indexes outside 0–3 read as closed instead of throwing.
                default:
                    return false;
            }
        }
    }
}
public class Track : MonoBehaviour
{
    public TrackType type;
    public NextTrack next;

    public List<Track> nextTracksList;
    public List<Spline> SplineManager;

    private void Awake()
    {
        // Appends four null slots so that indexes 0–3 can be read even when the list starts empty.
        for (int i = 0; i < 4; ++i)
            nextTracksList.Add(null);
    }

    public Track GetClosestTrack(Controller player)
    {
        // A candidate must be under 100 units from its closest spline start.
        float minDst = 100f;
        Track track = null;

        for (int i = 0; i < 4; i++)
        {
            if (next[i] == true)
            {
                if (nextTracksList[i] != null)
                {
                    if (nextTracksList[i] != player.lastTrack)
                    {
                        float dst = Vector3.Distance(player.transform.position, nextTracksList[i].GetClosestSpline(player).PositionStart);
                        if (dst < minDst)
                        {
                            // A candidate is accepted only if its spline start faces within 15
                            // degrees of the current spline's end direction.
                            if (Vector3.Angle(player.currentSpline.SplineEnd.forward, nextTracksList[i].GetClosestSpline(player).SplineStart.forward) <= 15f)
                            {
                                track = nextTracksList[i];
                                minDst = dst;
                            }       
                        }
                    }
                }
            }
        }

        if(track != null)
            player.lastTrack = player.currentTrack;
        return track;
    }

    public Spline GetClosestSpline(Controller player)
    {
        // Returns null when no spline start is within 9 units of the player.
        float minDst = 9f;
        Spline spline = null;

        for(int i = 0; i < SplineManager.Count; ++i)
        {
            float dst = Vector3.Distance(player.transform.position, SplineManager[i].PositionStart);
            if(dst < minDst)
            {
                minDst = dst;
                spline = SplineManager[i];
            }
        }
        return spline;
    }
}
