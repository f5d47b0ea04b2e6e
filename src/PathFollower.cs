/*
 * Moves its object along a waypoint path at a set speed in one of three modes: OneTime stops at an
 * end, Loop wraps to the other end, and Patrol turns back. Setup runs in Awake and on Reset. It
 * restores the start index and direction, converts the waypoints from local to world space the
 * first time, and snaps the object to index 0. Step spends the frame's travel across as many
 * waypoints as it reaches, with GetNextIdx choosing each next index and flipping dir for Patrol.
 */
using UnityEngine;

public class PathFollower : MonoBehaviour {
    public Vector2[] wayPoints;
    
    public int currentIdx;
    
    public MovementType movementType;
    
    public bool reverse = false;

    public float speed;

    /// <summary>
    /// The field starts true, and Setup clears it after the first conversion so Reset does not
    /// transform the world-space points again.
    /// </summary>
    [System.NonSerialized]
    public bool local = true;
    
    [System.NonSerialized]
    public bool completed = false;

    [System.NonSerialized]
    public int dir = 1;

    private void Awake() {
        Setup();
    }
    
    private void Setup() {
        currentIdx = 0;
        completed = false;

        if (reverse) {
            dir = -1;
        } else {
            dir = 1;
        }
        
        if (local) {
            local = false;
            for (int i = 0; i < wayPoints.Length; i++) {
                wayPoints[i] = transform.TransformPoint(wayPoints[i]);
            }
        }
        
        if (wayPoints == null || wayPoints.Length == 0) {
            completed = true;
        } else {
            transform.position = wayPoints[currentIdx]; 
        }
    }

    public void Reset() {
        Setup();
    }
    
    public void Step(float deltaTime) {
        if (completed) {
            return;
        }
        
        var currentPos = (Vector2) transform.position;
        // This is the distance budget for the step.
        float speedInDeltaTime = speed * deltaTime;
        // Segments of no length in a row; more than two rounds of them means every point lies in
        // one place, and the step ends there.
        int zeroLengthSegments = 0;

        while (speedInDeltaTime > 0 && zeroLengthSegments <= 2 * wayPoints.Length) {
            int nextWayPointIdx = GetNextIdx(currentIdx);
            // Only OneTime reaches here, since Loop and Patrol wrap. It stops at the point it
            // reached last, the first one when moving in reverse.
            if (nextWayPointIdx >= wayPoints.Length || nextWayPointIdx < 0) {
                completed = true;
                transform.position = wayPoints[currentIdx];
                return;
            }

            var nextWayPoint = wayPoints[nextWayPointIdx];
            var diff = currentPos - nextWayPoint;

            float diffMagnitude = diff.magnitude;
            zeroLengthSegments = diffMagnitude > 0 ? 0 : zeroLengthSegments + 1;
            // If the budget falls short of the next point, the object moves partway toward it and
            // stops. Otherwise it spends the segment length, arrives and continues. With speed 5
            // and deltaTime 0.1 the budget is 0.5; with 0.3 to the next point it arrives there and
            // moves 0.2 further.
            if (speedInDeltaTime < diffMagnitude) {
                currentPos = currentPos + (nextWayPoint - currentPos).normalized * speedInDeltaTime;
                break;
            } else {
                speedInDeltaTime -= diffMagnitude;
                currentPos = nextWayPoint;
                currentIdx = nextWayPointIdx;
            }
        }

        transform.position = currentPos;
    }

    /// <summary>
    /// OneTime returns the index unchanged even when it is out of range, and Step treats that as
    /// the end.
    /// </summary>
    public int GetNextIdx(int idx) {
        idx += dir;
        if (movementType == MovementType.Loop) {
            if (idx >= wayPoints.Length) {
                idx = 0;
            } else if (idx < 0) {
                idx = wayPoints.Length - 1;
            }
        } else if (movementType == MovementType.Patrol) {
            if (idx >= wayPoints.Length) {
                // At a Patrol end with 4 points, index 4 becomes 2 and dir flips; below zero it
                // becomes 1.
                idx = wayPoints.Length - 2;
                dir *= -1;
            } else if (idx < 0) {
                idx = 1;
                dir *= -1;
            }
        }

        return idx;
    }

    private void OnDrawGizmos() {
        // Gizmos draw only outside play mode, where the waypoints are still local and need
        // TransformPoint.
        if (wayPoints == null || wayPoints.Length < 2 || Application.isPlaying) {
            return;
        }
        
        for (int i = 0; i < wayPoints.Length - 1; i++) {
            Vector2 from = transform.TransformPoint(wayPoints[i]);
            Vector2 to = transform.TransformPoint(wayPoints[i + 1]);

            // The point at currentIdx is marked in red.
            if (i == currentIdx) {
                Gizmos.color = Color.red;
                Gizmos.DrawWireSphere(from, 0.3f);
            }
            
            if (i + 1 == currentIdx) {
                Gizmos.color = Color.red;
                Gizmos.DrawWireSphere(to, 0.3f);
            }

            Gizmos.color = Color.blue;
            Gizmos.DrawLine(from, to);
        }

        // Loop paths also draw the closing segment from the last point back to the first.
        if (movementType == MovementType.Loop) {
            Vector2 from = transform.TransformPoint(wayPoints[wayPoints.Length - 1]);
            Vector2 to = transform.TransformPoint(wayPoints[0]);
            
            Gizmos.color = Color.blue;
            Gizmos.DrawLine(from, to);
        }        
    }

    public enum MovementType {
        OneTime, Patrol, Loop
    }
}
