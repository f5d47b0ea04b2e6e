/*
 * Serializable record for one polygon corner: its position, surface normal, two ring neighbour
 * ids, a processed flag and a stack of wrap normals.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Node
{
    public Vector2 pos = Vector2.zero;
    public Vector2 surfaceNormal;
    public int id = -1;
    public int neighborId1 = -1;
    public int neighborId2 = -1;
    public bool processed;
    public Stack<Vector2> normals = new Stack<Vector2>();
}
