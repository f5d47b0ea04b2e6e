/*
 * Moves dudes along their paths toward a checkpoint and hands out placement slots there. Followers
 * are added one at a time. Each frame a follower advances by speed times deltaTime, possibly past
 * several waypoints. Once it is completed, it is put in waiting mode, counted at its target
 * checkpoint and dropped from the list. GetCheckPointPlacementIdx returns 0, 1, 2 and so on until
 * Reset or CheckPointReached starts it again at 0.
 */
using System.Collections.Generic;
using Pelnelin;
using UnityEngine;

public class DudePathFollowerSystem
{
    private readonly List<DudePathFollower> dudePathFollowers = new List<DudePathFollower>();
    private int checkpointPlacementIdx = 0;

    public int GetCheckPointPlacementIdx()
    {
        // Post-increment: returns the current slot and then advances, so each caller gets a
        // different slot.
        return checkpointPlacementIdx++;
    }

    public void Add(DudePathFollower dudePathFollower)
    {
        dudePathFollowers.Add(dudePathFollower);
    }

    public void Step(float deltaTime)
    {
        for (int i = dudePathFollowers.Count - 1; i >= 0; i--)
        {
            DudePathFollower follower = dudePathFollowers[i];
            if (follower == null || follower.completed)
            {
                if (follower.dude != null)
                {
                    follower.dude.view.SetModeWait();
                    follower.targetCheckPoint.StartScaleEffect(true);
                    follower.targetCheckPoint.arrivedDudeNumber++;
                }
                dudePathFollowers.RemoveAt(i);
            }
            else
            {
                Vector2 pos = follower.transform.position;
                float dSpeed = follower.speed * deltaTime;
                // Spends this frame's travel distance over as many segments as it covers. Example:
                // speed 10 over 0.1 s gives 1 unit; if the next point is 0.4 away, the dude
                // reaches it and then moves 0.6 toward the point after it.
                while (dSpeed > 0f)
                {
                    int nextIdx = follower.currentIdx + 1;
                    if (nextIdx >= follower.NumberOfWayPoints)
                    {
                        follower.completed = true;
                        // When the last waypoint is passed, the follower snaps to finalPos rather
                        // than stopping at that point.
                        follower.transform.position = follower.finalPos;
                        break;
                    }

                    Vector2 targetPos = follower.GetWayPointPos(nextIdx);
                    float dPos = (pos - targetPos).magnitude;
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

    public int NumberOfActiveFollowers() { return dudePathFollowers.Count; }
    public bool AllFollowersCompleted() { return dudePathFollowers.Count == 0; }

    public void Reset()
    {
        checkpointPlacementIdx = 0;
        dudePathFollowers.Clear();
    }

    public void CheckPointReached()
    {
        checkpointPlacementIdx = 0;
    }
}
