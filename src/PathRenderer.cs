/*
 * Copies a PathFollower's waypoints once, at Start, into the LineRenderer in world space, closing
 * the line for Loop paths.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))] 
public class PathRenderer : MonoBehaviour
{
    private PathFollower pathFollower;

    private void Start() {
        // Start runs after PathFollower's Awake has converted the waypoints to world space, which
        // matches useWorldSpace.
        pathFollower = GetComponent<PathFollower>();
        var lineRenderer = GetComponent<LineRenderer>();

        lineRenderer.useWorldSpace = true;
        lineRenderer.positionCount = pathFollower.wayPoints.Length;
        for (int i = 0; i < pathFollower.wayPoints.Length; i++) {
            lineRenderer.SetPosition(i, pathFollower.wayPoints[i]);
        }

        lineRenderer.loop = pathFollower.movementType == PathFollower.MovementType.Loop;
    }
}
