/*
 * Stores the rope as a start point followed by an ordered list of wrapped node ids. Position index
 * 0 is the start and index k is the k-th wrapped node. Nodes are added and removed only at the
 * end, like a stack, as the rope wraps and unwraps corners.
 */
using UnityEngine;
using System.Collections.Generic;

public class RopeData
{
    private List<int> ropeNodes = new List<int>();
    public Vector2 startPos;
    private NodeList nodeList;

    public RopeData(Vector2 startPos, NodeList nodeList)
    {
        this.startPos = startPos;
        this.nodeList = nodeList;
    }

    public int NodeCount => ropeNodes.Count;

    /// <summary>
    /// Positions include the start, so a rope with nothing wrapped has one position and zero nodes.
    /// </summary>
    public int PosCount => ropeNodes.Count + 1;

    public Vector2 GetPos(int nodeIndex)
    {
        if (nodeIndex == 0)
            return startPos;
        return nodeList.GetNode(ropeNodes[nodeIndex - 1]).pos;
    }

    public Vector2 GetSurfaceNormal(int nodeIndex)
    {
        if (nodeIndex == 0)
            return Vector2.zero;
        return nodeList.GetNode(ropeNodes[nodeIndex - 1]).surfaceNormal;
    }

    /// <summary>
    /// Needs at least one wrapped node; with none, the index passed is -1.
    /// </summary>
    public Vector2 BeforeLastNodePos => GetPos(PosCount - 2);

    public int LastNodeId => ropeNodes.Count == 0 ? -1 : ropeNodes[ropeNodes.Count - 1];

    public Node LastNode
    {
        get
        {
            int id = LastNodeId;
            if (id == -1)
            {
                Debug.LogError("Don't call this method without checking rope node size!");
                return null;
            }
            return nodeList.GetNode(id);
        }
    }

    /// <summary>
    /// Falls back to startPos when nothing is wrapped.
    /// </summary>
    public Vector2 LastNodePos => GetPos(PosCount - 1);
    public Vector2 LastNodeNormal
    {
        get
        {
            int id = LastNodeId;
            if (id == -1)
                return Vector2.zero;
            // Uses the top of the node's normal stack, which the latest wrap pushed, rather than
            // the corner's fixed surfaceNormal.
            return nodeList.GetNode(id).normals.Peek();
        }
    }

    public void AddNode(int nodeId)
    {
        ropeNodes.Add(nodeId);
    }

    public void RemoveLastNode()
    {
        ropeNodes.RemoveAt(ropeNodes.Count - 1);
    }

    /// <summary>
    /// Sums the segments from the start through each corner to endPos. For example, start (0,0),
    /// corner (3,4) and end (3,10) give 5 + 6 = 11.
    /// </summary>
    public float GetRopeLength(Vector2 endPos)
    {
        float dist = 0.0f;
        for (int i = 0; i < PosCount - 1; i++)
        {
            dist += (GetPos(i) - GetPos(i + 1)).magnitude;
        }
        dist += (endPos - LastNodePos).magnitude;
        return dist;
    }

    public Vector2[] GetRopePath(Vector2 endPos)
    {
        // One slot per stored position, plus one for endPos.
        Vector2[] ropePath = new Vector2[PosCount + 1];
        for (int i = 0; i < PosCount; i++)
        {
            ropePath[i] = GetPos(i);
        }
        ropePath[ropePath.Length - 1] = endPos;

        return ropePath;
    }
}
