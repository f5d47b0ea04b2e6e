/*
 * Decides which keys the player's rope passes over. Init must run first: it stores the player and
 * checkpoint system and adds each Key to its CheckPoint's key list. Step samples the rope
 * polyline, raycasts each segment against the key layer, and collects the GameObject IDs it hits.
 * It then sets Selected on the current checkpoint's keys. AllKeysActive reports whether all of
 * those keys are selected.
 */
using System.Collections.Generic;
using UnityEngine;

public class KeySystem
{
    /// <summary>
    /// Reused across Step calls. The path buffer grows to twice the needed size when the rope
    /// outgrows it, so 60 points give 120 slots.
    /// </summary>
    private Vector2[] ropePathBuffer = new Vector2[50];
    /// <summary>
    /// Holds at most 25 hits per segment; RaycastNonAlloc drops any beyond that.
    /// </summary>
    private RaycastHit2D[] resultsBuffer = new RaycastHit2D[25];

    CheckPointSystem checkPointSystem;
    Player player;
    LayerMask keyLayerMask;

    public void Init(Player player, CheckPointSystem checkPointSystem, LayerMask keyLayerMask) {
        this.player = player;
        this.checkPointSystem = checkPointSystem;
        this.keyLayerMask = keyLayerMask;

        // Adding a duplicate checkpoint throws. A key whose checkpoint is not in the list throws
        // KeyNotFoundException below.
        Dictionary<int, CheckPoint> instanceIDToCheckpoint = new Dictionary<int, CheckPoint>();
        foreach (CheckPoint checkPoint in checkPointSystem.checkPoints) {
            instanceIDToCheckpoint.Add(checkPoint.GetInstanceID(), checkPoint);
        }

        Key[] keys = GameObject.FindObjectsOfType<Key>();

        foreach (Key key in keys) {
            instanceIDToCheckpoint[key.checkPoint.GetInstanceID()].keys.Add(key);
        }
    }

    /// <summary>
    /// Returns true when the current checkpoint has no keys.
    /// </summary>
    public bool AllKeysActive() {
        foreach (Key key in checkPointSystem.currentCheckPoint.keys) {
            if(!key.Selected) {
                return false;
            }
        }

        return true;
    }

    private HashSet<int> selectedKeys = new HashSet<int>();

    public void Step() {
        int points = player.rope.PathLength;

        if(points > ropePathBuffer.Length) {
            ropePathBuffer = new Vector2[points * 2];
        }

        player.rope.GetLinePath(ropePathBuffer, 0);

        selectedKeys.Clear();

        // n points form n-1 segments, so a rope with 0 or 1 points casts nothing and every key is
        // deselected.
        for (int i = 0; i < points-1; i++) {
            Vector2 dir = ropePathBuffer[i+1] - ropePathBuffer[i];

            int count = Physics2D.RaycastNonAlloc(ropePathBuffer[i], dir, resultsBuffer, dir.magnitude, keyLayerMask.value);

            for (int j = 0; j < count; j++) {
                // Compared with key.gameObject's ID, so the key's collider must sit on the Key's
                // own GameObject.
                selectedKeys.Add(resultsBuffer[j].collider.gameObject.GetInstanceID());
            }
        }

        foreach (Key key in checkPointSystem.currentCheckPoint.keys) {
            key.Selected = selectedKeys.Contains(key.gameObject.GetInstanceID());
        }
    }
}
