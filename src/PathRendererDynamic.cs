/*
 * Draws the part of a PathFollower's path still ahead, refreshed every frame through
 * DalCoroutines.PlayUpdateLoop.
 */
using System.Collections;
using System.Collections.Generic;
using Pelnelin;
using UnityEngine;

[RequireComponent(typeof(LineRenderer))] 
public class PathRendererDynamic : MonoBehaviour
{
    public PathFollower pathFollower;

    private IEnumerator Start() {
        gameObject.SetActive(true);
        
        var lineRenderer = GetComponent<LineRenderer>();

        var length = pathFollower.wayPoints.Length;
        
        yield return DalCoroutines.PlayUpdateLoop(this, () => {
            // Points run from the last waypoint back to the next one, then to this object's
            // position. With 5 waypoints and currentIdx 2 that gives 3 points: waypoint 4,
            // waypoint 3 and the position.
            var newCount = length - pathFollower.currentIdx;
            lineRenderer.positionCount = newCount;

            var idx = length - 1;
            for (int i = 0; i < newCount - 1; i++) {
                lineRenderer.SetPosition(i, pathFollower.wayPoints[idx--]);
            }
            lineRenderer.SetPosition(newCount - 1, transform.position);

            // The callback reports whether the follower is still running.
            return !pathFollower.completed;
        });
    }
}
