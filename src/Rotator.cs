/*
 * Settings-only component: rotation speed, optional periodic swing parameters and an easing, plus
 * a runtime timer that is not serialized.
 */
using Pelnelin;
using UnityEngine;

public class Rotator : MonoBehaviour
{
    public float speed = 30;
    public bool periodic = false;
    public float periodAngleOffset = 0;
    public float periodMaxRadius = 30;
    public float periodDuration = 1;
    public DalEasing.Ease easeFunction;
    [System.NonSerialized]
    public float periodTimer = 0;
}
