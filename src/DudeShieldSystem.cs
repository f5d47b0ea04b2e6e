/*
 * Removes shields once they are hit. After a shield reports damage, its timer counts down each
 * frame; at zero its game object is destroyed and the shield leaves the list.
 */
using System.Collections.Generic;
using Pelnelin;
using UnityEngine;

public class DudeShieldSystem
{
    private readonly List<DudeShield> shields = new List<DudeShield>();

    public void AddShield(DudeShield shield)
    {
        shields.Add(shield);
    }

    public void Step(float deltaTime)
    {
        for (int i = shields.Count - 1; i >= 0; i--)
        {
            if (shields[i].damageTaken)
            {
                shields[i].timer -= deltaTime;
                if (shields[i].timer <= 0f)
                {
                    GameObject.Destroy(shields[i].gameObject);
                    shields.RemoveAt(i);
                }
            }
        }
    }
}
