/*
 * Sends a fire signal on a fixed period and squashes its sprite as the countdown runs. It also
 * records which Dude entered its trigger. Step must be called every tick, and Shoot is true only
 * for the Step in which the timer ran out.
 */
using System;
using UnityEngine;

public class ArrowShooter : MonoBehaviour {
    public Dude Dude { get; private set; }
    
    public float shootPeriod = 1.0f;

    public bool Shoot { get; private set; }

    public Transform arrowPoint;

    public Transform spriteTransform;

    public SpriteRenderer shooterSpriteRenderer;

    [NonSerialized]
    public bool collidingWithDude;

    private float timer;
    
    public void Step(float deltaTime) {
        timer -= deltaTime;
        if (timer <= 0) {
            Shoot = true;
            // Adding the period instead of resetting keeps the leftover time, so shots do not
            // drift later.
            timer += shootPeriod;
        } else {
            Shoot = false;
        }
        
        UpdateSquash(shootPeriod);
    }

    private void UpdateSquash(float duration) {
        // t falls from about 1 just after a shot to 0 at the next, giving a scale of (0.8, 1.2)
        // easing back to (1, 1).
        float t = timer / duration; 
        float x = 1 - t * 0.2f;
        float y = 1 + t * 0.2f;
        spriteTransform.transform.localScale = new Vector3(x, y, 1.0f);
    }

    private void OnTriggerEnter2D(Collider2D other) {
        collidingWithDude = true;

        Dude = other.GetComponent<Dude>();
    }
}
