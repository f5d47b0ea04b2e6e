/*
 * Splits a simple polygon into triangles by ear clipping and can add per-vertex normals along the
 * way. Triangulate orders the vertices counter-clockwise by the sign of Area. It then keeps taking
 * three neighbours, uses Snip to check that they form a convex corner with no other vertex inside,
 * records them and drops the middle one. Indices refer to the constructor's point order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class Triangulator
{
    private List<Vector2> mPoints = new List<Vector2>();

    public Triangulator(Vector2[] points)
    {
        mPoints = new List<Vector2>(points);
    }

    public int[] Triangulate(Vector2[] normals)
    {
        List<int> indices = new List<int>();

        int n = mPoints.Count;
        if (n < 3) return indices.ToArray();

        int[] V = new int[n];
        if (Area() > 0)
        {
            for (int v = 0; v < n; v++)
                V[v] = v;
        }
        else
        {
            for (int v = 0; v < n; v++)
                V[v] = (n - 1) - v;
        }

        int nv = n;

        // A limit for input with no ears: if 2*nv tries pass without finding one, the partial list
        // is returned without being reversed.
        int count = 2 * nv;

        int index = 0;
        for (int m = nv - 1; nv > 2;)
        {
            if ((count--) <= 0)
                return indices.ToArray();

            // u, m and w are three consecutive slots in V, wrapping to 0. Example: nv 5 and m 4
            // give u 4, m 0 and w 1.
            int u = m;
            if (nv <= u)
                u = 0;
            m = u + 1;
            if (nv <= m)
                m = 0;
            int w = m + 1;
            if (nv <= w)
                w = 0;

            if (Snip(u, m, w, nv, V))
            {
                int a, b, c, s, t;
                a = V[u];
                b = V[m];
                c = V[w];

                indices.Add(a);
                indices.Add(b);
                indices.Add(c);

                if (normals != null)
                {
                    if (a >= normals.Length || b >= normals.Length || c >= normals.Length)
                    {
                        Debug.LogError($"{a}, {b},{c}: {normals.Length}");
                    }
                    // Each corner adds the normalized GameMath.GetNormal for both orders of its
                    // two neighbours, so normals builds up over every triangle that uses the
                    // vertex.
                    normals[a] += GameMath.GetNormal(mPoints[a], mPoints[b], mPoints[c]).normalized +
                    GameMath.GetNormal(mPoints[a], mPoints[c], mPoints[b]).normalized;
                    normals[b] += GameMath.GetNormal(mPoints[b], mPoints[a], mPoints[c]).normalized +
                    GameMath.GetNormal(mPoints[b], mPoints[c], mPoints[a]).normalized;
                    normals[c] += GameMath.GetNormal(mPoints[c], mPoints[a], mPoints[b]).normalized +
                    GameMath.GetNormal(mPoints[c], mPoints[b], mPoints[a]).normalized;
                }

                index++;
                // Removes the ear's middle vertex by shifting later slots down by one; the try
                // limit then restarts at 2*nv.
                for (s = m, t = m + 1; t < nv; s++, t++)
                    V[s] = V[t];
                nv--;

                count = 2 * nv;
            }
        }

        indices.Reverse();
        return indices.ToArray();
    }

    /// <summary>
    /// Shoelace formula, positive for counter-clockwise points with y up. Example: (0,0), (1,0),
    /// (0,1) gives 0.5.
    /// </summary>
    private float Area()
    {
        int n = mPoints.Count;
        float A = 0.0f;
        int p = n - 1;
        for (int q = 0; q < n;)
        {
            Vector2 pval = mPoints[p];
            Vector2 qval = mPoints[q];
            A += pval.x * qval.y - qval.x * pval.y;
            p = q++;
        }
        return (A * 0.5f);
    }

    private bool Snip(int u, int v, int w, int n, int[] V)
    {
        int p;
        Vector2 A = mPoints[V[u]];
        Vector2 B = mPoints[V[v]];
        Vector2 C = mPoints[V[w]];
        // Rejects a corner whose cross product is below Mathf.Epsilon, meaning it turns clockwise
        // or is nearly straight.
        if (Mathf.Epsilon > (((B.x - A.x) * (C.y - A.y)) - (((B.y - A.y)) * (C.x - A.x))))
            return false;
        for (p = 0; p < n; p++)
        {
            if ((p == u) || (p == v) || (p == w))
                continue;
            Vector2 P = mPoints[V[p]];
            if (InsideTriangle(A, B, C, P))
                return false;
        }
        return true;
    }

    /// <summary>
    /// Points on an edge count as inside, because each cross product may be zero. The test assumes
    /// A, B and C run counter-clockwise.
    /// </summary>
    private bool InsideTriangle(Vector2 A, Vector2 B, Vector2 C, Vector2 P)
    {
        float ax, ay, bx, by, cx, cy, apx, apy, bpx, bpy, cpx, cpy;
        float cCROSSap, bCROSScp, aCROSSbp;

        ax = C.x - B.x;
        ay = C.y - B.y;
        bx = A.x - C.x;
        by = A.y - C.y;
        cx = B.x - A.x;
        cy = B.y - A.y;
        apx = P.x - A.x;
        apy = P.y - A.y;
        bpx = P.x - B.x;
        bpy = P.y - B.y;
        cpx = P.x - C.x;
        cpy = P.y - C.y;

        aCROSSbp = ax * bpy - ay * bpx;
        cCROSSap = cx * apy - cy * apx;
        bCROSScp = bx * cpy - by * cpx;

        return ((aCROSSbp >= 0.0f) && (bCROSScp >= 0.0f) && (cCROSSap >= 0.0f));
    }
}
