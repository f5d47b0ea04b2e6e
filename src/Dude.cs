/*
 * Links a dude's parts together; node lets DudeController remove the dude from its list directly,
 * and a set shield absorbs a kill.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Dude : MonoBehaviour
{
    public LinkedListNode<Dude> node;
    public DudeView view;
    public DudeDetachablePart dudeDetachablePart;
    public DudePathFollower pathFollower;
    [NonSerialized] public bool killed = false;

    [NonSerialized] public DudeShield shield;
}
