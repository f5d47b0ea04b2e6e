/*
 * Rotates every Rotator in the scene each frame. A rotator either spins at a steady rate scaled by
 * SpeedScale, or swings back and forth between two angles around an offset using an easing curve.
 */
using System.Collections.Generic;
using Pelnelin;
using UnityEngine;

public class RotatorSystem
{
    private readonly List<Rotator> rotators = new List<Rotator>();

    private const float SpeedScale = 30f;

    public void Init()
    {
        rotators.AddRange(GameObject.FindObjectsOfType<Rotator>());
    }

    public void Step(float deltaTime)
    {
        foreach (Rotator rotator in rotators)
        {
            if (rotator.periodic)
            {
                rotator.periodTimer += deltaTime;
                rotator.periodTimer = Mathf.Repeat(rotator.periodTimer, rotator.periodDuration);

                // nTime counts half periods, and on odd halves o runs back down, so the swing goes
                // from -max to +max and back. Example: duration 2 and timer 1.6 give nTime 1.6,
                // and o 0.6 is reversed to 0.4.
                float nTime = rotator.periodTimer / (rotator.periodDuration / 2f);
                float o = Mathf.Repeat(nTime, 1f);
                if (Mathf.Repeat(nTime, 2f) > 1f)
                {
                    o = 1f - o;
                }

                float angle = DalEasing.Interpolate(-rotator.periodMaxRadius, rotator.periodMaxRadius, o, DalEasing.GetEasingFunction(rotator.easeFunction));
                rotator.transform.rotation = Quaternion.Euler(0, 0, rotator.periodAngleOffset + angle);
            }
            else
            {
                rotator.transform.rotation = Quaternion.Euler(0, 0, rotator.speed * deltaTime * SpeedScale) * rotator.transform.rotation;
            }
        }
    }
}
