/*
 * Turns the dudes each killer has recorded into kills. Each frame it empties every killer's stack
 * and asks the controller to kill each dude that is still alive, pushing it away from the killer.
 */
using System.Collections.Generic;
using Pelnelin;
using UnityEngine;

public class DudeKillerSystem
{
    private readonly List<DudeKiller> dudeKillers = new List<DudeKiller>();
    private DudeController dudeController;

    public void Init(DudeController dudeController)
    {
        this.dudeController = dudeController;
        dudeKillers.AddRange(GameObject.FindObjectsOfType<DudeKiller>());
    }

    public void Step(float deltaTime)
    {
        for (int i = 0; i < dudeKillers.Count; i++)
        {
            DudeKiller killer = dudeKillers[i];
            while (killer.killedDudes.Count != 0)
            {
                Dude dude = killer.killedDudes.Pop();
                if(dude != null && !dude.killed)
                {
                    // A fixed push of 300 along the line from the killer to the dude.
                    Vector2 force = (dude.transform.position - killer.transform.position).normalized * 300f;
                    dudeController.KillDude(dude, force);
                }
            }
        }
    }
}
