/*
 * Steps each laser found in the scene at Init. When a laser reports touching a dude, the
 * controller kills that dude with no push.
 */
using System.Collections.Generic;
using Pelnelin;
using UnityEngine;

public class LaserSystem
{
    private readonly List<Laser> lasers = new List<Laser>();
    private DudeController dudeController;

    public void Init(DudeController dudeController)
    {
        this.dudeController = dudeController;
        lasers.AddRange(GameObject.FindObjectsOfType<Laser>());
    }

    public void Step(float deltaTime)
    {
        foreach (Laser laser in lasers)
        {
            laser.Step(deltaTime);
            if (laser.CollidingWithDude)
            {
                dudeController.KillDude(laser.Dude, Vector2.zero);
            }
        }
    }
}
