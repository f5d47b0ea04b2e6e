/*
 * Sends the dudes down the rope one at a time. The first send input while idle only selects the
 * last dude in the controller's list. Each later input, spaced by at least the follower wait time,
 * places the current dude at the rope's start, gives it the rope path and a slot at the target
 * checkpoint, and then moves on to the previous dude. Once the list is used up and every follower
 * has arrived, sending ends and SendingComplete fires.
 */
using System;
using System.Collections.Generic;
using Pelnelin;
using UnityEngine;

public class DudeSendingSystem
{
    private DudeController dudeController;
    private DudePathFollowerSystem dudePathFollowerSystem;
    private CheckPointSystem checkPointSystem;
    private Player player;
    private float dudeSendingTimer;
    /// <summary>
    /// The next dude to send. It is null before a run starts and after the first dude in the list
    /// has gone.
    /// </summary>
    private LinkedListNode<Dude> currentDude;

    public const float DefSpeed = 10f;
    public const float FastSpeed = 20f;
    public float dudeSpeed;
    public bool sending = false;

    public event Action SendingComplete;

    public void Init(DudeController dudeController, DudePathFollowerSystem dudePathFollowerSystem, CheckPointSystem checkPointSystem, Player player)
    {
        this.dudeController = dudeController;
        this.dudePathFollowerSystem = dudePathFollowerSystem;
        this.checkPointSystem = checkPointSystem;
        this.player = player;
        dudeSpeed = DefSpeed;
    }

    public void Step(float deltaTime, bool inputSend, RopeStateMachine.RopeState ropeState)
    {
        dudeSendingTimer -= deltaTime;

        // Dudes can be sent only while the rope is stopped or in its move-and-send state.
        bool canSend = ropeState == RopeStateMachine.RopeState.Stopped
                    || ropeState == RopeStateMachine.RopeState.CanMoveAndCanSend;
        if (sending && currentDude == null && dudePathFollowerSystem.AllFollowersCompleted())
        {
            sending = false;
            currentDude = null;

            SendingComplete?.Invoke();
        }

        if (canSend && inputSend && dudeSendingTimer <= 0)
        {
            if (currentDude == null)
            {
                // While sending is still true and no dude is left, input is ignored until the
                // completion check above ends the run.
                if (!sending)
                {
                    currentDude = dudeController.dudes.Last;
                    sending = true;
                }
            }
            else
            {
                dudeSendingTimer = DudePathFollower.MinWaitTime;

                int nDude = dudeController.dudes.Count;

                Vector2[] linePath = player.rope.GetLinePath();

                Dude dude = currentDude.Value;
                dude.view.SetModeSlide();
                dude.transform.position = linePath[0];

                Vector2 offset = checkPointSystem.targetCheckPoint.GetDudePos(dudePathFollowerSystem.GetCheckPointPlacementIdx(), nDude);
                dude.pathFollower.Setup(checkPointSystem.targetCheckPoint, linePath, offset, dudeSpeed);
                dudePathFollowerSystem.Add(dude.pathFollower);

                currentDude = currentDude.Previous;
                checkPointSystem.currentCheckPoint.StartScaleEffect(false);
            }
        }
    }

    public void Reset()
    {
        sending = false;
        currentDude = null;
        dudeSpeed = DefSpeed;
    }
}
