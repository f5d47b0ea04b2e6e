/*
 * Holds every corner of the level's shapes as Nodes in one flat list, where each node's index
 * equals its id. CreateNodeList reads each Shape2D's world-space corners, drops repeated
 * positions, and appends each shape as a closed ring. GetNodeInsideTriangle finds the next free
 * corner a moving rope segment sweeps over. Processed flags mark the corners already handled, and
 * RopeMover clears them with ResetProcessed before each move.
 */
using Pelnelin;
using System.Collections.Generic;
using UnityEngine;

public class NodeList
{
    public void AddPolygon(List<Vector2> positions, Vector2[] surfaceNormals)
    {
        // Ids continue from the current count so they stay equal to list indices. For example,
        // with 5 nodes stored and 4 positions, ids 5 to 8 are created; node 5's left neighbour is
        // 8 and node 8's right neighbour is 5. An empty list adds nothing.
        int pos0Id = nodes.Count;
        int loopId = pos0Id + positions.Count - 1;
        for (int i = pos0Id; i <= loopId; i++)
        {
            var newNode = new Node();
            newNode.id = i;
            var leftNeighborId = i - 1;
            if (leftNeighborId < pos0Id)
            {
                leftNeighborId = loopId;
            }
            var rightNeighborId = i + 1;
            if (rightNeighborId > loopId)
            {
                rightNeighborId = pos0Id;
            }

            newNode.neighborId1 = leftNeighborId;
            newNode.neighborId2 = rightNeighborId;
            newNode.pos = positions[i - pos0Id];
            newNode.surfaceNormal = surfaceNormals[i - pos0Id];

            nodes.Add(newNode);
        }
    }

    public int GetNodeInsideTriangle(Vector2 t1, Vector2 t2, Vector2 t3, int lastNodeId)
    {
        int closestId = -1;
        float distance = float.MaxValue;
        float angleFromLast = float.MaxValue;
        // The midpoint and squared length of the longest edge give a cheap distance rejection
        // before the exact triangle test.
        float distT1T2 = (t1 - t2).sqrMagnitude, distT1T3 = (t1 - t3).sqrMagnitude, distT2T3 = (t2 - t3).sqrMagnitude;
        Vector2 farPoint;
        float farDist;
        if (distT1T2 > distT1T3)
        {
            if (distT1T2 > distT2T3)
            {
                farDist = distT1T2;
                farPoint = (t1 + t2) * .5f;
            }
            else
            {
                farDist = distT2T3;
                farPoint = (t2 + t3) * .5f;
            }
        }
        else
        {
            if (distT1T3 > distT2T3)
            {
                farDist = distT1T3;
                farPoint = (t1 + t3) * .5f;
            }
            else
            {
                farDist = distT2T3;
                farPoint = (t2 + t3) * .5f;
            }
        }

        for (int i = 0; i < nodes.Count; i++)
        {
            var n = nodes[i];
            // Processed nodes and the rope's current last node are skipped, so a corner is not
            // taken twice in one move.
            if (!n.processed && n.id != lastNodeId)
            {
                // find node's id which is closest to t1 (excluding lastNodeId)
                if ((n.pos - farPoint).sqrMagnitude < farDist && GameMath.DoesTriangleContains(t1, t2, t3, n.pos))
                {
                    // The winner has the smallest angle from the t1–t2 line. Ties within
                    // Mathf.Epsilon go to the corner nearer t1.
                    float angle = GameMath.AngleBetweenLineAndPoint(t1, t2, n.pos);
                    var dist = (n.pos - t1).magnitude;
                    if (angle < angleFromLast || (Mathf.Abs(angle - angleFromLast) < Mathf.Epsilon && dist < distance))
                    {
                        closestId = n.id;
                        angleFromLast = angle;
                        distance = dist;
                    }
                }
            }
        }

        // -1 means no free corner lies inside the triangle.
        return closestId;
    }

    public NodeList Copy()
    {
        // The copy has its own list but shares the Node objects, so processed flags and normal
        // stacks change in both lists.
        var newList = new List<Node>();
        newList.AddRange(nodes);
        return new NodeList() { nodes = newList };
    }

    public Node GetNode(int id)
    {
        return nodes[id];
    }

    /// <summary>
    /// Resets only processed flags of nodes, neighbors and normals remain.
    /// </summary>
    public void ResetProcessed()
    {
        for (int i = 0; i < nodes.Count; i++)
        {
            nodes[i].processed = false;
        }
    }

    private List<Node> nodes = new List<Node>();

    public static NodeList CreateNodeList(Shape2D[] shape2Ds)
    {
        // Positions are keyed by world coordinates times 1000, truncated, and only the first
        // corner with a given key is kept. For example, (1.2344, 0.5) and (1.2341, 0.5) both map
        // to (1234, 500).
        var registeredPositions = new HashSet<DalIndex>();
        var positions = new List<Vector2>();
        var normals = new List<Vector2>();
        var nodeList = new NodeList();

        for (int j = 0; j < shape2Ds.Length; j++)
        {
            var shape = shape2Ds[j];
            // The buffers are reused, so each AddPolygon call receives only the current shape's
            // surviving corners.
            positions.Clear();
            normals.Clear();

            for (int i = 0; i < shape.localPoints.Length; i++)
            {
                Vector2 pos = shape.transform.TransformPoint(shape.localPoints[i]);

                var roundedPos = new DalIndex((int)(pos.x * 1000), (int)(pos.y * 1000));

                if (!registeredPositions.Contains(roundedPos))
                {
                    registeredPositions.Add(roundedPos);
                    positions.Add(pos);
                    normals.Add(shape.normals[i]);
                }
            }

            // A skipped corner's normal is skipped with it, so each kept corner keeps its own.
            nodeList.AddPolygon(positions, normals.ToArray());
        }

        return nodeList;
    }
}
