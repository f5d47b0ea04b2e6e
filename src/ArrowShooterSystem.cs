/*
 * Runs every arrow shooter each frame, spawns a pooled arrow whenever a shooter fires, and steps
 * the live arrows until they hit something or run out of time. Init must run first, because it
 * collects the shooters in the scene and keeps the controller used for kills. A shooter that
 * touches a dude kills it directly. An arrow that collides kills every dude within its radius and
 * goes back to the pool after a delay.
 */
using System.Collections.Generic;
using Pelnelin;
using UnityEngine;

public class ArrowShooterSystem
{
    private readonly List<ArrowShooter> arrowShooters = new List<ArrowShooter>();
    private readonly List<Arrow> arrows = new List<Arrow>();
    private DudeController dudeController;
    /// <summary>
    /// Seconds an arrow may fly before it is released without hitting anything.
    /// </summary>
    private const float ArrowLifeTime = 5f;

    public void Init(DudeController dudeController)
    {
        arrowShooters.AddRange(GameObject.FindObjectsOfType<ArrowShooter>());
        this.dudeController = dudeController;
    }

    public void Step(float deltaTime)
    {
        foreach (ArrowShooter shooter in arrowShooters)
        {
            shooter.Step(deltaTime);
            if (shooter.Shoot)
            {
                Vector2 dir = shooter.transform.up;
                Arrow arrow = ArrowPool.Instance.CreateArrow();
                arrow.lifeTime = ArrowLifeTime;
                arrow.Setup(shooter.arrowPoint.position, dir);
                arrow.arrowSpriteRenderer.color = shooter.shooterSpriteRenderer.color;
                arrows.Add(arrow);
            }

            if (shooter.collidingWithDude)
            {
                // The flag is cleared here, so the kill is requested once for each contact the
                // shooter reports.
                shooter.collidingWithDude = false;
                dudeController.KillDude(shooter.Dude, Vector2.zero);
            }
        }

        // Walks backward so that RemoveAt does not skip the arrow that follows the removed one.
        for (int i = arrows.Count - 1; i >= 0; i--)
        {
            arrows[i].Step(deltaTime);
            if (arrows[i].Colliding)
            {
                dudeController.KillDudeCircleArea(arrows[i].transform.position, arrows[i].expRadius);
                Arrow arrow = arrows[i];
                // Only the sprite is hidden at once; the arrow itself returns to the pool three
                // seconds later.
                arrow.arrowSpriteRenderer.gameObject.SetActive(false);
                ArrowPool.Instance.StartCoroutine(DalCoroutines.CallDelayed(3f, ()=> ArrowPool.Instance.ReleaseArrow(arrow)));
                arrows.RemoveAt(i);
            }
            else if (arrows[i].lifeTime <= 0f)
            {
                ArrowPool.Instance.ReleaseArrow(arrows[i]);
                arrows.RemoveAt(i);
            }
        }
    }
}
