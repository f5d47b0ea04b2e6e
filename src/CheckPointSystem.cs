/*
 * Holds the level's checkpoints. Init collects every CheckPoint in the scene and picks out the
 * start and end ones by type; the current and target checkpoints are not set here.
 */
using System;
using Pelnelin;
using UnityEngine;

[Serializable]
public class CheckPointSystem
{
    public CheckPoint checkPointStart;
    public CheckPoint checkPointEnd;
    public CheckPoint[] checkPoints;
    public CheckPoint currentCheckPoint;
    public CheckPoint targetCheckPoint;

    public void Init()
    {
        checkPoints = GameObject.FindObjectsOfType<CheckPoint>();
        for (int i = 0; i < checkPoints.Length; i++)
        {
            // If several checkpoints share a type, the last one found wins.
            if (checkPoints[i].type == CheckPoint.Type.Start)
            {
                checkPointStart = checkPoints[i];
            }
            else if (checkPoints[i].type == CheckPoint.Type.End)
            {
                checkPointEnd = checkPoints[i];
            }
        }
    }
}
