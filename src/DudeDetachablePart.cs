/*
 * Turns a dead dude's body into a loose physics object. It plays a death sound, unparents itself,
 * and adds a rigidbody and a capsule collider. It then pushes the body in a random direction plus
 * the given force, starts a tinted blood burst, and removes itself after five seconds.
 */
using Pelnelin;
using UnityEngine;

public class DudeDetachablePart : MonoBehaviour
{
    #region ### Serialized Fields ###
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private SpriteRenderer dudeSpriteRenderer;
    [SerializeField] private ParticleSystem bloodParticle;
    #endregion ### Serialized Fields ###

    #region ### Public Methods ###
    public void KillAndDetach(DudeType type, Vector2 force)
    {
        if (SoundManager.SoundOn)
        {
            audioSource.clip = type.GetDeathSound();
            audioSource.pitch = Random.Range(0.8f, 1.2f);
            audioSource.Play();
        }

        // Unparenting lets this part outlive the dude GameObject that DudeController destroys
        // right afterwards.
        transform.parent = null;

        Rigidbody2D rb = gameObject.AddComponent<Rigidbody2D>();
        rb.drag = 0;
        rb.angularDrag = 0;

        var randAngle = Random.Range(0f, 2 * Mathf.PI);
        Vector2 dir = new Vector2(Mathf.Sin(randAngle), Mathf.Cos(randAngle)).normalized;

        // Integer ranges exclude the top value: torque runs from -5 to 4 and the push strength
        // from 20 to 29.
        rb.AddTorque(Random.Range(-5, 5));
        rb.AddForce(dir * Random.Range(20, 30));


        rb.AddForce(force);


        dudeSpriteRenderer.sprite = type.dudeWaitingModeSprite;


        CapsuleCollider2D capsuleCollider2D = gameObject.AddComponent<CapsuleCollider2D>();
        Vector2 capsuleColliderSize = new Vector2(0.33f, 0.84f);
        capsuleCollider2D.size = capsuleColliderSize;

        bloodParticle.gameObject.SetActive(true);
        var main = bloodParticle.main;
        main.startColor = type.dudeColor;
        // Halving the range keeps the blood within the capsule's extents: ±0.165 across and ±0.42
        // up.
        bloodParticle.transform.localPosition = new Vector2(Random.Range(-capsuleColliderSize.x, capsuleColliderSize.x) / 2, Random.Range(-capsuleColliderSize.y, capsuleColliderSize.y) / 2);
        bloodParticle.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(0, 360)));

        Destroy(gameObject, 5.0f);
    }
    #endregion ### Public Methods ###
}
