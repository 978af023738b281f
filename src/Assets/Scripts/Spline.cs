/*
 * Moves a Controller along three waypoint Transforms in two legs, start to middle and then middle
 * to end. The index field remembers the current leg between calls, and TranslateThroughSpline is
 * meant to be called once per frame. It sets the caller's finish flag on reaching the end, and the
 * train stays parked there until that flag is cleared.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Spline
{
    public List<Transform> spline;

    /// <summary>
    /// Distance at which a waypoint counts as reached and the next leg begins.
    /// </summary>
    private float dstThreshold = 0.06f;
    private int index = 0;

    public Transform SplineStart {
        get { return spline[0]; }
    }

    public Transform SplineMiddle {
        get { return spline[1]; }
    }

    public Transform SplineEnd {
        get { return spline[2]; }
    }

    public Vector3 PositionStart {get { return spline[0].position; }}
    public Vector3 PositionMiddle {get { return spline[1].position; }}
    public Vector3 PositionEnd {get { return spline[2].position; }}

    public Quaternion RotationStart {get { return spline[0].rotation; }}
    public Quaternion RotationMiddle {get { return spline[1].rotation; }}
    public Quaternion RotationEnd {get { return spline[2].rotation; }}

    public void SnapTrack(Controller player)
    {
        player.transform.position = PositionStart;
        player.transform.rotation = RotationStart;
    }

    public void TranslateThroughSpline(Controller player, ref bool finish)
    {
        // Index 2 means both legs are done; once the caller clears finish, the next call starts
        // again from the first leg.
        if(index == 2 && !finish)
            index = 0;
        if(index < 2)
        {
            Vector3 direction = (spline[index + 1].position - spline[index].position).normalized;
            double distance = Vector3.Distance(spline[index].position, spline[index + 1].position);
            double dst = Vector3.Distance(player.transform.position, spline[index + 1].position);
            double remap = Lib.Map(dst, distance, 0, 0, 1);
            player.transform.forward = Vector3.Lerp(spline[index].forward, spline[index + 1].forward, (float)remap);
            player.transform.Translate(direction * player.movSpeed * Time.deltaTime, Space.World);

            if(Vector3.Distance(player.transform.position, spline[index + 1].position) <= dstThreshold)
            {
                index += 1;
                if(index == 2)
                    finish = true;
            }
        }
    }
}
