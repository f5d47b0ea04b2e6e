/*
 * Runs a beam between two nodes that detects Dudes with a raycast along it and draws the beam as a
 * jittered line. In periodic mode Awake seeds the timer with the active duration, and Step toggles
 * the beam on and off, adding each new phase's duration to the timer. Without periodic mode the
 * beam stays active. While active, each Step refreshes CollidingWithDude and Dude from the ray,
 * and while inactive it clears the flag. Every Step rebuilds the line points, so the jitter
 * changes each call.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class ElectricFence : MonoBehaviour {
    public Transform node1;
    public Transform node2;

    public LayerMask dudeMask;

    public LineRenderer lineRenderer;

    public float activePeriodDuration = 0.5f;
    public float inactivePeriodDuration = 0.5f;

    public bool periodic;
    
    private float timer;

    public bool CollidingWithDude { get; private set; }

    public Color electricColor;
    public Color periodicElectricColor;

    public Dude Dude { get; private set; }

    private bool active = true;

    public bool Active => active;
    
    private void Awake() {
        // The color is chosen only here, from the periodic setting at Awake.
        if (periodic) {
            timer = activePeriodDuration;
            lineRenderer.startColor = periodicElectricColor;
            lineRenderer.endColor = periodicElectricColor;
        } else {
            lineRenderer.startColor = electricColor;
            lineRenderer.endColor = electricColor;
        }
    }

    public void Step(float deltaTime) {
        if (periodic) {
            timer -= Time.fixedDeltaTime;

            // When the timer drops below zero the state flips and the new phase's length is added,
            // keeping the overshoot; for example, -0.02 on turning inactive becomes 0.48 with a
            // 0.5 inactive duration.
            if (timer < 0.0f) {
                active = !active;

                if (active) {
                    timer += activePeriodDuration;
                } else {
                    timer += inactivePeriodDuration;
                }
            }
        }

        // Hiding the line while inactive makes the off phase visible.
        lineRenderer.enabled = active;
        if (active) {
            SendRay();
        } else {
            CollidingWithDude = false;
        }

        UpdateLineRenderer(node1.transform.position, node2.transform.position);
    }

    private void SendRay() {
        var fromPos = (Vector2) node1.transform.position;
        var toPos = (Vector2) node2.transform.position;

        var diff = toPos - fromPos;
        var dir = diff.normalized;

        // The ray length is the node distance, so only a Dude between the two nodes counts.
        var hitResult = Physics2D.Raycast(fromPos, dir, diff.magnitude, dudeMask.value);
        CollidingWithDude = hitResult.collider != null;
        // Dude keeps the last hit and is not cleared when the ray misses, so read it only while
        // CollidingWithDude is true.
        if (hitResult.collider != null) {
            Dude = hitResult.collider.gameObject.GetComponent<Dude>();
        }
    }

    private void UpdateLineRenderer(Vector2 startPos, Vector2 endPos) {
        // diff is the unit perpendicular to the segment, rotated 90 degrees about z, and sets the
        // sideways direction of the jitter.
        Vector2 diff = (Quaternion.Euler(0, 0, 90) * (startPos - endPos)).normalized;

        // There is one point per 0.25 units, with at least 2 so both ends exist. For a 1.1-unit
        // beam this gives 4 points: the fixed ends plus two inner points at t = 1/3 and 2/3, each
        // pushed up to 0.1 units sideways.
        var count = (int) (Vector2.Distance(startPos, endPos) / 0.25f);
        count = Mathf.Max(2, count);
        
        lineRenderer.positionCount = count;
        lineRenderer.SetPosition(0, startPos);
        lineRenderer.SetPosition(count - 1, endPos);

        for (int i = 1; i < count - 1; i++) {
            float t = i / (float) (count - 1);
            var pos = Vector2.Lerp(startPos, endPos, t);
            pos += diff * Random.Range(-0.1f, 0.1f);
            lineRenderer.SetPosition(i, pos);
        }
    }
    
    public Vector2 GetClosestPoint(Vector2 pos) => Pelnelin.DalMath.GetClosestPointOnLineSegment(pos, node1.position, node2.position);

    private void OnDrawGizmos() {
        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(node2.transform.position, node1.transform.position);
    }
}
