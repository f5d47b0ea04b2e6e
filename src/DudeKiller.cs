/*
 * Pushes the Dude component of each collider entering its trigger onto a public stack, newest on
 * top.
 */
using System.Collections.Generic;
using UnityEngine;

public class DudeKiller : MonoBehaviour {
    public Stack<Dude> killedDudes = new Stack<Dude>(); 

    private void OnTriggerEnter2D(Collider2D other) {
        // GetComponent yields null when the collider has no Dude, and that null is pushed too.
        killedDudes.Push(other.GetComponent<Dude>());
    }
}
