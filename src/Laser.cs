/*
 * Casts a 50-unit ray from laserStartPoint along the object's up direction on each Step. It flags
 * a Dude when the first collider hit is on the "Dude" layer. It draws the beam and places the
 * particle system at the hit point, or at full range when nothing is hit.
 */
using System;
using UnityEngine;

public class Laser : MonoBehaviour {
    public ParticleSystem parSystem;

    public LineRenderer lineRenderer;

    private const float Range = 50f;

    public LayerMask mask;

    public Transform laserStartPoint;

    public bool CollidingWithDude { get; private set; }

    public Dude Dude { get; private set; }

    public void Step(float deltaTime) {
        var hitResult = Physics2D.Raycast(laserStartPoint.position, transform.up, Range, mask.value);

        // The flag is reset on every Step but Dude is not, so Dude is only meaningful while
        // CollidingWithDude is true.
        CollidingWithDude = false;
        if (hitResult.collider != null) {
            // A hit on any other layer in the mask still ends the beam there, shielding a Dude
            // behind it.
            if (hitResult.collider.gameObject.layer == LayerMask.NameToLayer("Dude")) {
                CollidingWithDude = true;
                Dude = hitResult.collider.gameObject.GetComponent<Dude>();
            }

            lineRenderer.SetPosition(0, laserStartPoint.position);
            lineRenderer.SetPosition(1, hitResult.point);
            
            parSystem.transform.position = hitResult.point;
        } else {
            // With no hit, the beam and particles go to the end of the full range.
            Vector2 hit = laserStartPoint.position + transform.up * Range;
            lineRenderer.SetPosition(0, laserStartPoint.position);
            lineRenderer.SetPosition(1, hit);
            parSystem.transform.position = hit;
        }
    }
}
