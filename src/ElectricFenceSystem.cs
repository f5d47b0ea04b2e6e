/*
 * Steps every electric fence found in the scene at Init. When a fence reports contact with a dude,
 * it passes that to the controller as a kill with no push.
 */
using System.Collections.Generic;
using Pelnelin;
using UnityEngine;

public class ElectricFenceSystem
{
    private readonly List<ElectricFence> electricFences = new List<ElectricFence>();
    private DudeController dudeController;

    public void Init(DudeController dudeController)
    {
        // Only fences that exist when Init runs are stepped.
        electricFences.AddRange(GameObject.FindObjectsOfType<ElectricFence>());
        this.dudeController = dudeController;
    }

    public void Step(float deltaTime)
    {
        // Kills the fence's dude every frame the fence reports contact with a dude.
        foreach (ElectricFence fence in electricFences)
        {
            fence.Step(deltaTime);
            if (fence.CollidingWithDude)
            {
                dudeController.KillDude(fence.Dude, Vector2.zero);
            }
        }
    }
}
