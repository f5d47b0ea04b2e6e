/*
 * Runs land mines that arm on contact and explode after a delay. While something touches a waiting
 * mine, its timer counts down and the sprite flashes between the active and idle colours. At zero,
 * the mine shows its explosion and kills dudes in a box around itself for three frames. Reset
 * returns every mine to waiting with a full timer.
 */
using System.Collections.Generic;
using Pelnelin;
using UnityEngine;

public class LandMineSystem
{
    private readonly List<LandMine> landMines = new List<LandMine>();
    private DudeController dudeController;

    /// <summary>
    /// Marks a mine that has not gone off. Any other value means the mine is exploding or already
    /// spent.
    /// </summary>
    private const int DetonateCounterResetValue = -5;

    public void Init(DudeController dudeController)
    {
        this.dudeController = dudeController;
        landMines.AddRange(GameObject.FindObjectsOfType<LandMine>());
    }
    public void Step(float deltaTime)
    {
        for (int i = 0; i < landMines.Count; i++)
        {
            LandMine landMine = landMines[i];
            if (landMine.detonateCounter == DetonateCounterResetValue)
            {
                if (landMine.colliding)
                {
                    landMine.timer -= deltaTime;
                    // Squaring 1/timer makes the sine argument grow fast near zero, so the
                    // flashing speeds up. Example: timer 1 gives sin(1), timer 0.5 gives sin(4),
                    // and timer 0.25 gives sin(16).
                    float dT = 1f / landMine.timer;
                    if (Mathf.Sin(dT * dT) > 0f)
                    {
                        landMine.mineSpriteRenderer.color = landMine.mineActiveColor;
                    }
                    else
                    {
                        landMine.mineSpriteRenderer.color = landMine.mineIdleColor;
                    }

                    if (landMine.timer <= 0f)
                    {
                        landMine.detonateCounter = 3;
                        landMine.expParticle.gameObject.SetActive(true);
                    }
                }
            }

            if (landMine.detonateCounter > 0)
            {
                landMine.detonateCounter--;
                landMine.mineSpriteRenderer.gameObject.SetActive(false);

                Transform tr = landMine.transform;
                // The kill box is the collider moved into world space, widened by 2 in total
                // across x, and turned to the mine's facing.
                Vector2 kPosition = tr.TransformPoint(landMine.boxCollider2D.offset);
                Vector2 kSize = landMine.boxCollider2D.size;
                kSize.x += 2f;
                float angle = Vector2.SignedAngle(Vector2.up, tr.up);

                dudeController.KillDudeRectArea(kPosition, kSize, landMine.transform.position, angle);
            }
        }
    }

    public void Reset()
    {
        foreach (var mine in landMines)
        {
            mine.mineSpriteRenderer.gameObject.SetActive(true);
            mine.mineSpriteRenderer.color = mine.mineIdleColor;
            mine.colliding = false;
            mine.expParticle.gameObject.SetActive(false);
            mine.detonateCounter = DetonateCounterResetValue;
            mine.timer = mine.detonateDuration;
        }
    }
}
