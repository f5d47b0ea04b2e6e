/*
 * Updates which corners a rope wraps as its free end moves. Each call clears the processed flags
 * and wraps every corner swept by the triangle of last corner, old end and new end. It unwraps the
 * last corner once the end has crossed back past that corner's normal. After an unwrap, the sweep
 * restarts from the removed corner. Wrapping pushes a normal onto the node's stack and unwrapping
 * pops it.
 */
using UnityEngine;

public class RopeMover
{
    public Vector2 ropeNewEnd, ropeOldEnd;
    private NodeList nodeList;
    private RopeData ropeData;

    public RopeMover(RopeData ropeData, Vector2 ropeEnd, NodeList nodeList)
    {
        this.ropeData = ropeData;
        ropeNewEnd = ropeEnd;
        ropeOldEnd = ropeEnd;
        this.nodeList = nodeList;
    }

    /// <summary>
    /// Moves the rope till the end with given movement
    /// </summary>
    /// <param name="newRopePos">the new position of the rope end</param>
    public bool MoveRope(Vector2 newRopePos)
    {
        // no movement
        if ((newRopePos - ropeNewEnd).magnitude < 0.0001f)
            return true;
        nodeList.ResetProcessed();
        ropeNewEnd = newRopePos;
        MoveRope();
        // This becomes the starting edge of the next call's sweep.
        ropeOldEnd = ropeNewEnd;
        return true;
    }

    private void MoveRope()
    {
        HandleRopeAdd();
        if (HandleRopeRemove(out Vector2 newOldRopeEnd))
        {
            ropeOldEnd = newOldRopeEnd;
            // After an unwrap, the sweep restarts from the removed corner's position. That node is
            // marked processed so it is not wrapped again straight away. The recursion ends when
            // no unwrap happens.
            MoveRope();
        }
    }

    private bool HandleRopeRemove(out Vector2 newOldRopeEnd)
    {
        if (ropeData.NodeCount > 0)
        {
            var lastNode = ropeData.LastNode;
            // The end has swung back past the corner when it lies on the positive side of that
            // wrap's normal by more than 0.001.
            if (Vector2.Dot(ropeNewEnd - lastNode.pos, lastNode.normals.Peek()) > 0.001)
            {
                // shrink
                newOldRopeEnd = ropeData.LastNodePos;
                ropeData.LastNode.processed = true;
                ropeData.RemoveLastNode();
                lastNode.normals.Pop();
                return true;
            }
        }

        newOldRopeEnd = Vector2.zero;
        return false;
    }

    private void HandleRopeAdd()
    {
        Vector2 lastNodePos = ropeData.LastNodePos;
        int nodeId = nodeList.GetNodeInsideTriangle(lastNodePos, ropeOldEnd, ropeNewEnd, ropeData.LastNodeId);
        while (nodeId != -1)
        {
            var node = nodeList.GetNode(nodeId);
            var smoothDir = (ropeNewEnd - ropeOldEnd).normalized;
            // The new end is nudged one unit further along the movement before the normal is
            // computed. The result then goes through GameMath.FixNormal together with the corner's
            // surface normal.
            var surfaceNormal = GameMath.GetNormal(lastNodePos, node.pos, ropeNewEnd + smoothDir);
            node.normals.Push(GameMath.FixNormal(surfaceNormal, node.surfaceNormal));

            node.processed = true;
            ropeData.AddNode(node.id);

            lastNodePos = ropeData.LastNodePos;
            nodeId = nodeList.GetNodeInsideTriangle(lastNodePos, ropeOldEnd, ropeNewEnd, ropeData.LastNodeId);
        }
    }

    public Vector2 GetPullPos(float ropeWidth)
    {
        // With no corners wrapped, the normal is zero, so the start point is returned.
        return ropeData.LastNodePos + ropeData.LastNodeNormal * ropeWidth;
    }
}
