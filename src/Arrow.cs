/*
 * Moves a projectile in fixed-speed steps driven by its caller. Setup places and aims it, then
 * each Step casts a ray over the distance it would travel this frame against the mask layers. On a
 * hit it stops at the hit point, sets Colliding and shows the dust effect; otherwise it advances
 * along dir.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {
    private const float Speed = 30.0f; 

    public LayerMask mask;

    public bool Colliding { get; private set; }

    public GameObject dustParticle;

    public SpriteRenderer arrowSpriteRenderer;

    public Vector2 dir;

    public float lifeTime;

    public float expRadius = 1.0f;
    
    public void Step(float deltaTime) {
        lifeTime -= deltaTime;
        
        var currentPos = (Vector2) transform.position;
        // The ray covers the whole frame's travel, so a thin collider between two positions is
        // still hit; at 30 units/s with deltaTime 0.02 the ray is 0.6 units long.
        var hitResult = Physics2D.Raycast(currentPos, dir, Speed * deltaTime, mask);

        if (hitResult.collider != null) {
            Colliding = true;
            transform.position = hitResult.point;
            dustParticle.SetActive(true);        
        } else {
            transform.position = currentPos + dir * Speed * deltaTime;
        }
    }
    
    public void Setup(Vector2 pos, Vector2 dir) {
        Colliding = false;        
        arrowSpriteRenderer.gameObject.SetActive(true);
        dustParticle.SetActive(false);
        transform.position = pos;
        // The rotation is the signed angle from up to dir, so the sprite points along dir when
        // drawn facing up.
        transform.rotation = Quaternion.Euler(0, 0, Vector2.SignedAngle(Vector2.up, dir));
        this.dir = dir;
    }

    private void OnDrawGizmos() {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, expRadius); 
    }
}
