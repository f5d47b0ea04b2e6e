/*
 * Shield state; DudeController.KillDude sets damageTaken instead of killing the dude.
 */
using UnityEngine;

public class DudeShield : MonoBehaviour
{
    [System.NonSerialized] public bool damageTaken;
    [System.NonSerialized] public float timer = 0.099999994f;
}
