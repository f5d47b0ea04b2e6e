/*
 * Holds a Dude's path state: waypoints, a final position treated as one extra point after them,
 * speed, progress index and target checkpoint. It moves nothing itself, and Setup resets progress
 * to the start.
 */
using System;
using UnityEngine;

public class DudePathFollower : MonoBehaviour {
    [NonSerialized]
    public Vector2[] wayPoints;

    [NonSerialized]
    public Vector2 finalPos;
    
    [NonSerialized]
    public int currentIdx;
    
    [NonSerialized]
    public float speed;
    
    [NonSerialized]
    public bool completed;

    [NonSerialized]
    public Dude dude;

    [NonSerialized]
    public CheckPoint targetCheckPoint;
    
    [NonSerialized]
    public int checkPointPlacementIdx;

    public const float MinWaitTime = 0.06f;

    private void Awake() {
        dude = GetComponent<Dude>();
    }

    /// <summary>
    /// finalPos counts as the last waypoint, so with 3 array points the count is 4 and
    /// GetWayPointPos returns finalPos for index 3 or higher.
    /// </summary>
    public int NumberOfWayPoints => wayPoints.Length + 1;
    
    public Vector2 GetWayPointPos(int idx) {
        if (idx < wayPoints.Length) {
            return wayPoints[idx];
        }

        return finalPos;
    }

    public void Setup(CheckPoint targetCheckpoint, Vector2[] wayPoints, Vector2 finalPos, float speed) {
        this.wayPoints = wayPoints;
        this.speed = speed;
        this.finalPos = finalPos;
        completed = false;
        currentIdx = 0;

        targetCheckPoint = targetCheckpoint;
    }
}
