/*
 * Holds a mine's colours, explosion prefab, collider and detonation duration. Its only behaviour
 * sets colliding to true when any 2D trigger contact begins; this code never clears it.
 */
using UnityEngine;

public class LandMine : MonoBehaviour
{
    public SpriteRenderer mineSpriteRenderer;
    public Color mineIdleColor;
    public Color mineActiveColor;

    public GameObject expParticle;
    public BoxCollider2D boxCollider2D;

    public float detonateDuration = 1f;

    [System.NonSerialized]
    public bool colliding;
    [System.NonSerialized]
    public float timer;
    [System.NonSerialized]
    public int detonateCounter;

    private void OnTriggerEnter2D(Collider2D other)
    {
        colliding = true;
    }
}
