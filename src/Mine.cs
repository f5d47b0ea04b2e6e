/*
 * Sets colliding when anything enters its trigger and draws its radius as a gizmo. It holds the
 * radius, effect objects and detonateCounter as data but does not act on them itself.
 */
using System;
using UnityEngine;

public class Mine : MonoBehaviour {
    public float radius = 3.0f;

    [NonSerialized]
    public bool colliding;

    public GameObject expParticle;

    public SpriteRenderer mineSpriteRenderer;

    [NonSerialized] public int detonateCounter;

    private void OnTriggerEnter2D(Collider2D other) {
        // The flag is only set here and never cleared in this class.
        colliding = true;
    }

    private void OnDrawGizmos() {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, radius);
    }
}
