/*
 * Polygon shape that keeps its corners and per-corner normals in local space and builds paths that
 * follow its outline. GetInputPath projects two world points onto the outline and scores the route
 * each way round the ring with GetPathLength. It then appends the lower-scoring route to the
 * caller's list, offset 0.25 along the normals and converted back to world space. GetClosestNormal
 * gives the blended normal of the nearest edge.
 */
using Pelnelin;
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(PolygonCollider2D))]
public class Shape2D : MonoBehaviour
{
    public Vector2[] localPoints;
    public Vector2[] normals;
    /// <summary>
    /// Scratch list reused by every GetPathLength call.
    /// </summary>
    List<Vector2> pathTemp = new List<Vector2>();

    private void Awake()
    {
        gameObject.layer = LayerMask.NameToLayer("Shape2D");
    }

    public void GetInputPath(Vector2 currentPos, Vector2 destination, List<Vector2> path)
    {
        // Only entries from this index onward are converted to world space, so points already in
        // the list stay as they were.
        int firstNewPoint = path.Count;
        currentPos = transform.InverseTransformPoint(currentPos);
        destination = transform.InverseTransformPoint(destination);

        // find two closest points to the inputs
        var currentClosest = GetClosestPointOnSurface(currentPos, out int currentClosestP1, out int currentClosestP2);
        var destinationClosest = GetClosestPointOnSurface(destination, out int destinationClosestP1, out int destinationClosestP2);

        // trace the whole path (increasing & decreasing) and save shorter one

        float l1 = GetPathLength(currentClosest, destinationClosest, currentClosestP1, currentClosestP2, destinationClosestP1, destinationClosestP2, true);
        float l2 = GetPathLength(currentClosest, destinationClosest, currentClosestP1, currentClosestP2, destinationClosestP1, destinationClosestP2, false);

        //trace again and add points to the path;
        Action<int> addToPath = (int pIdx) =>
        {
            path.Add(localPoints[pIdx] + normals[pIdx] * 0.25f);
        };

        // The entry point lies on an edge, so it uses the normalised sum of both end normals.
        var normal = normals[currentClosestP1] + normals[currentClosestP2];
        path.Add(currentClosest + normal.normalized * .25f);
        // Increasing walks forward from the edge's second corner to the destination edge's second
        // corner. Decreasing walks backward from the first corner to the destination's first
        // corner. For example, with 6 corners, start edge 1–2 and destination edge 4–5, increasing
        // visits 2,3,4,5 and decreasing visits 1,0,5,4.
        if (l1 < l2)
        {
            // increase
            int pIdx = currentClosestP2;
            addToPath(pIdx);
            while (pIdx != destinationClosestP2)
            {
                pIdx = (pIdx + 1) % localPoints.Length;
                addToPath(pIdx);
            }
        }
        else
        {
            // decrease
            int pIdx = currentClosestP1;
            addToPath(pIdx);
            while (pIdx != destinationClosestP1)
            {
                pIdx--;
                if (pIdx < 0)
                    pIdx = localPoints.Length - 1;
                addToPath(pIdx);
            }
        }

        // The last corner walked lies beyond the destination point on its edge, so it is replaced
        // by the projected destination. When both points share an edge, only the start and
        // destination remain.
        path.RemoveAt(path.Count - 1);
        normal = normals[destinationClosestP1] + normals[destinationClosestP2];
        path.Add(destinationClosest + normal.normalized * .25f);

        for (int i = firstNewPoint; i < path.Count; i++)
        {
            path[i] = transform.TransformPoint(path[i]);
        }
    }

    private Vector2 GetClosestPointOnSurface(Vector2 pos, out int closestP1, out int closestP2)
    {
        closestP1 = closestP2 = -1;

        float minSqrDist = float.MaxValue;
        Vector2 closestTemp = Vector2.zero;
        for (int i = 0; i < localPoints.Length; i++)
        {
            var p1 = localPoints[i];
            var p2 = localPoints[(i + 1) % localPoints.Length];

            // Each edge runs from corner i to the next one, and the last corner wraps back to 0 to
            // close the ring.
            Vector2 temp = DalMath.GetClosestPointOnLineSegment(pos, p1, p2);

            var sqrDist = (temp - pos).sqrMagnitude;
            if (sqrDist < minSqrDist)
            {
                minSqrDist = sqrDist;
                closestTemp = temp;
                closestP1 = i;
                closestP2 = (i + 1) % localPoints.Length;
            }
        }

        return closestTemp;
    }

    public Vector2 GetClosestNormal(Vector2 pos)
    {
        int closestP1 = -1, closestP2 = -1;

        float minSqrDist = float.MaxValue;
        for (int i = 0; i < localPoints.Length; i++)
        {
            var p1 = localPoints[i];
            var p2 = localPoints[(i + 1) % localPoints.Length];

            Vector2 temp = DalMath.GetClosestPointOnLineSegment(pos, p1, p2);

            var sqrDist = (temp - pos).sqrMagnitude;
            if (sqrDist < minSqrDist)
            {
                minSqrDist = sqrDist;
                closestP1 = i;
                closestP2 = (i + 1) % localPoints.Length;
            }
        }

        // pos is compared with localPoints directly, so it is treated as a position in local
        // space.
        return (normals[closestP1] + normals[closestP2]).normalized;
    }

    private float GetPathLength(Vector2 currentClosest, Vector2 destinationClosest, int currentClosestP1, int currentClosestP2, int destinationClosestP1, int destinationClosestP2, bool increase)
    {
        pathTemp.Clear();
        //trace again and add points to the path;
        Action<int> addToPath = (int pIdx) =>
        {
            pathTemp.Add(localPoints[pIdx]);
        };
        pathTemp.Add(currentClosest);

        if (increase)
        {
            // increase
            int pIdx = currentClosestP2;
            addToPath(pIdx);
            while (pIdx != destinationClosestP2)
            {
                pIdx = (pIdx + 1) % localPoints.Length;
                addToPath(pIdx);
            }
        }
        else
        {
            // decrease
            int pIdx = currentClosestP1;
            addToPath(pIdx);
            while (pIdx != destinationClosestP1)
            {
                pIdx--;
                if (pIdx < 0)
                    pIdx = localPoints.Length - 1;
                addToPath(pIdx);
            }
        }
        pathTemp.RemoveAt(pathTemp.Count - 1);
        pathTemp.Add(destinationClosest);

        float length = 0.0f;
        for (int i = 0; i < pathTemp.Count - 1; i++)
        {
            // Sums squared segment lengths, not lengths. For example, hops of 3 and 4 score 25,
            // while a single hop of 7 scores 49.
            length += (pathTemp[i] - pathTemp[i + 1]).sqrMagnitude;
        }

        return length;
    }

    private void OnDrawGizmos()
    {
    }
}
