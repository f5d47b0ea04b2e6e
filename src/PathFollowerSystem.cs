/*
 * Moves scene objects along waypoint paths each frame. Init gathers every PathFollower. Step
 * spends speed times deltaTime over as many segments as it covers. GetNextIdx decides where the
 * path goes after each point: it wraps for Loop, turns back for Patrol, and runs off the end for
 * any other type. Running off the end marks the follower completed, and it is dropped on the next
 * frame.
 */
using System.Collections.Generic;
using Pelnelin;
using UnityEngine;

public class PathFollowerSystem
{
    private readonly List<PathFollower> pathFollowers = new List<PathFollower>();

    public void Init()
    {
        pathFollowers.AddRange(GameObject.FindObjectsOfType<PathFollower>());
    }

    public void Step(float deltaTime)
    {
        for (int i = pathFollowers.Count - 1; i >= 0; i--)
        {
            if (pathFollowers[i] == null || pathFollowers[i].completed)
            {
                pathFollowers.RemoveAt(i);
            }
            else
            {
                PathFollower follower = pathFollowers[i];

                Vector2 pos = follower.transform.position;
                float dSpeed = follower.speed * deltaTime;
                // Segments of no length in a row; more than two rounds of them means every point
                // lies in one place, and the follower stays there this frame.
                int zeroLengthSegments = 0;

                // Example: speed 5 over 0.2 s gives 1 unit; with the next two points 0.3 and 0.5
                // away, the follower passes both and ends 0.2 along the third segment.
                while (dSpeed > 0f && zeroLengthSegments <= 2 * follower.wayPoints.Length)
                {
                    int nextIdx = GetNextIdx(follower, follower.currentIdx);
                    if (nextIdx >= follower.wayPoints.Length || nextIdx < 0)
                    {
                        follower.completed = true;
                        // Stops at the point reached last, the first one when moving in reverse.
                        pos = follower.wayPoints[follower.currentIdx];
                        break;
                    }

                    Vector2 targetPos = follower.wayPoints[nextIdx];
                    float dPos = (pos - targetPos).magnitude;
                    zeroLengthSegments = dPos > 0 ? 0 : zeroLengthSegments + 1;
                    if (dSpeed < dPos)
                    {
                        pos += (targetPos - pos).normalized * dSpeed;
                        break;
                    }
                    else
                    {
                        dSpeed -= dPos;
                        pos = targetPos;
                        follower.currentIdx = nextIdx;
                    }
                }

                follower.transform.position = pos;
            }
        }
    }

    public int GetNextIdx(PathFollower follower, int idx)
    {
        int idxLength = follower.wayPoints.Length;
        // Patrol flips follower.dir in place, so this call changes the follower as well as
        // returning an index.
        idx += follower.dir;
        if(follower.movementType == PathFollower.MovementType.Loop)
        {
            if (idx >= idxLength)
            {
                idx = 0;
            }
            else if (idx < 0)
            {
                idx = idxLength - 1;
            }
        }
        else if(follower.movementType == PathFollower.MovementType.Patrol)
        {
            if (idx >= idxLength)
            {
                // Bounces back from the end: with 4 points and dir 1, index 4 becomes 2 and dir
                // turns to -1.
                idx = idxLength - 2;
                follower.dir *= -1;
            }
            else if(idx < 0)
            {
                idx = 1;
                follower.dir *= -1;
            }
        }
        return idx;
    }
}
