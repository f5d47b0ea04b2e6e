/*
 * Spawns extra dudes from picked power-ups. While a power-up still has dudes to give, its timer
 * counts down. Each time it expires, a new dude is added to the controller, placed partway along
 * the power-up's path at its index and position, given a checkpoint slot, and handed to the path
 * follower system. Power-ups touched since the last checkpoint are remembered, so
 * ResetToCheckpoint resets only those, while Reset resets all of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnelin;
using UnityEngine;

public class ExtraDudePowerUpSystem
{
    private readonly List<ExtraDudePowerUp> extraDudePowerUps = new List<ExtraDudePowerUp>();
    /// <summary>
    /// Keyed by Unity instance ID, so each power-up is stored once however many frames it stays
    /// active.
    /// </summary>
    private readonly Dictionary<int, ExtraDudePowerUp> pickedPowerUps = new Dictionary<int, ExtraDudePowerUp>();
    private DudeController dudeController;
    private DudePathFollowerSystem dudePathFollowerSystem;

    public void Init(DudeController dudeController, DudePathFollowerSystem dudePathFollowerSystem)
    {
        this.dudeController = dudeController;
        this.dudePathFollowerSystem = dudePathFollowerSystem;
        extraDudePowerUps.AddRange(GameObject.FindObjectsOfType<ExtraDudePowerUp>());
    }

    public void Step(float deltaTime)
    {
        foreach (ExtraDudePowerUp extraDudePowerUp in extraDudePowerUps)
        {
            // A counter above zero means dudes are still owed, and the timer runs only in that
            // case.
            if (extraDudePowerUp.DudeCounter > 0)
            {
                if (!pickedPowerUps.ContainsKey(extraDudePowerUp.GetInstanceID()))
                {
                    pickedPowerUps.Add(extraDudePowerUp.GetInstanceID(), extraDudePowerUp);
                }

                extraDudePowerUp.timer -= deltaTime;
                if (extraDudePowerUp.timer <= 0f)
                {
                    DudeType dudeType = extraDudePowerUp.GetDudeType();
                    Dude dude = dudeController.AddDude(dudeType, dudeController.dudes.Count);
                    Vector2 offset = extraDudePowerUp.FollowerTargetCheckPoint.GetDudePos(dudePathFollowerSystem.GetCheckPointPlacementIdx(), dudeController.dudes.Count);
                    dude.pathFollower.Setup(extraDudePowerUp.FollowerTargetCheckPoint, extraDudePowerUp.FollowerPath, offset, extraDudePowerUp.FollowerSpeed);
                    dude.pathFollower.currentIdx = extraDudePowerUp.FollowerIdx;
                    dude.transform.position = extraDudePowerUp.FollowerPos;
                    // Restarts the timer at the same minimum wait the rope sending uses, so
                    // spawned dudes are spaced the same way.
                    extraDudePowerUp.timer = DudePathFollower.MinWaitTime;
                    dudePathFollowerSystem.Add(dude.pathFollower);
                }
            }
        }
    }

    /// <summary>
    /// True when no power-up has dudes left, and also true when there are no power-ups at all.
    /// </summary>
    public bool AllGenerationsCompleted()
    {
        foreach (ExtraDudePowerUp extraDudePowerUp in extraDudePowerUps)
        {
            if (extraDudePowerUp.DudeCounter > 0)
            {
                return false;
            }
        }
        return true;
    }

    public void Reset()
    {
        foreach (ExtraDudePowerUp extraDudePowerUp in extraDudePowerUps)
        {
            extraDudePowerUp.Reset();
        }
    }

    /// <summary>
    /// Resets only the power-ups picked since the last CheckPointReached.
    /// </summary>
    public void ResetToCheckpoint(CheckPoint checkPoint)
    {
        foreach (ExtraDudePowerUp extraDudePowerUp in pickedPowerUps.Values)
        {
            extraDudePowerUp.Reset();
        }
    }

    public void CheckPointReached()
    {
        pickedPowerUps.Clear();
    }
}
