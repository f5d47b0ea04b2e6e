/*
 * Connects a rope's corner data to its drawing. SetupRope builds the RopeData and RopeMover over
 * the shared NodeList and must run before PullPos is read. UpdateLineRenderer turns the wrapped
 * corners into line positions.
 */
using UnityEngine;

public class Rope : MonoBehaviour
{
    public NodeList nodeList;
    public LineRenderer lineRenderer;
    public RopeData ropeData;
    public RopeMover ropeMover;
    public float ropeZ;
    public float ropeWidth;

    public void SetupRope(Vector2 startPos, Vector2 endPos)
    {
        ropeData = new RopeData(startPos, nodeList);
        ropeMover = new RopeMover(ropeData, endPos, nodeList);
    }

    public void UpdateLineRenderer(Vector2 ropeVisualEnd)
    {
        if (ropeData == null)
            return;
        // One extra slot after the start point and the wrapped corners holds the visual end.
        int posCount = ropeData.PosCount + 1;
        lineRenderer.positionCount = posCount;
        lineRenderer.startWidth = ropeWidth;
        lineRenderer.endWidth = ropeWidth;
        for (int i = 0; i < ropeData.PosCount; i++)
        {
            Vector3 pos = ropeData.GetPos(i);
            Vector3 normal = ropeData.GetSurfaceNormal(i);
            // Each corner is pushed out by half the width along its surface normal so the line's
            // edge rests on the shape. The start point has a zero normal and stays where it is.
            pos += normal * ropeWidth / 2;
            pos.z = ropeZ;
            lineRenderer.SetPosition(i, pos);
        }
        Vector3 lastNodePos = ropeVisualEnd;
        lastNodePos.z = ropeZ;
        lineRenderer.SetPosition(posCount - 1, lastNodePos);
    }

    public Vector2[] GetLinePath()
    {
        // Reads back what UpdateLineRenderer last drew, including the width offsets and the visual
        // end.
        Vector2[] path = new Vector2[lineRenderer.positionCount];
        for (int i = 0; i < path.Length; i++)
        {
            path[i] = lineRenderer.GetPosition(i);
        }

        return path;
    }

    public Vector2 PullPos => ropeMover.GetPullPos(ropeWidth);
}
