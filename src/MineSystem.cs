/*
 * Runs mines that explode on first contact. When a waiting mine is touched, it shows its
 * explosion, hides its sprite, and for the next three frames kills every dude within its radius.
 * Reset returns every mine to waiting.
 */
using System.Collections.Generic;
using Pelnelin;
using UnityEngine;

public class MineSystem
{
    private readonly List<Mine> mines = new List<Mine>();
    private DudeController dudeController;

    /// <summary>
    /// The waiting state. After the three kill frames the counter stays at zero, so each mine goes
    /// off once until Reset.
    /// </summary>
    private const int DetonateCounterResetValue = -5;

    public void Init(DudeController dudeController)
    {
        this.dudeController = dudeController;
        mines.AddRange(GameObject.FindObjectsOfType<Mine>());
    }

    public void Step(float deltaTime)
    {
        foreach (Mine mine in mines)
        {
            if (mine.detonateCounter == DetonateCounterResetValue)
            {
                if (mine.colliding)
                {
                    mine.detonateCounter = 3;
                    mine.expParticle.SetActive(true);
                    mine.mineSpriteRenderer.gameObject.SetActive(false);
                }
            }

            if (mine.detonateCounter > 0)
            {
                mine.detonateCounter--;
                dudeController.KillDudeCircleArea(mine.transform.position, mine.radius);
            }
        }
    }

    public void Reset()
    {
        foreach(Mine mine in mines)
        {
            mine.colliding = false;
            mine.detonateCounter = DetonateCounterResetValue;
            mine.expParticle.SetActive(false);
            mine.mineSpriteRenderer.gameObject.SetActive(true);
        }
    }
}
