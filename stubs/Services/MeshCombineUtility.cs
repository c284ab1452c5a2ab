// Stands in for the mesh combiner that CombineChildren calls: merges mesh instances into one mesh.
using System.Collections.Generic;
using UnityEngine;

public class MeshCombineUtility
{
    public struct MeshInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }

    // Vertices and normals go through each instance's transform, uv stays, and each instance's
    // sub-mesh triangles are re-based onto its vertices. There are no strips: the flag leaves lists.
    public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
    {
        var vertices = new List<Vector3>();
        var normals = new List<Vector3>();
        var uv = new List<Vector2>();
        var triangles = new List<int>();
        foreach (MeshInstance c in combines)
        {
            int offset = vertices.Count;
            foreach (Vector3 v in c.mesh.vertices) vertices.Add(c.transform.MultiplyPoint(v));
            foreach (Vector3 n in c.mesh.normals) normals.Add(c.transform.MultiplyVector(n).normalized);
            uv.AddRange(c.mesh.uv);
            foreach (int t in c.mesh.GetTriangles(c.subMeshIndex)) triangles.Add(t + offset);
        }
        return new Mesh { name = "Combined mesh", vertices = vertices.ToArray(), normals = normals.ToArray(), uv = uv.ToArray(), triangles = triangles.ToArray() };
    }
}
