/*
 * A river piece that lists its connection points and lazily caches mesh arrays from a MeshPainter
 * child. Iterating a segment, as AlignWith in RiverConnectionPoint does, walks its
 * connectionPoints list, and the indexer reads or replaces entries there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RiverSegment : MonoBehaviour, IEnumerable<RiverConnectionPoint>
{
    private MeshData _meshData;
    public List<RiverConnectionPoint> connectionPoints = new List<RiverConnectionPoint>();
    
    public MeshData meshData
    {
        get
        {
            // Built on first access from the first MeshPainter found on this object or its
            // children; if none exists the result stays null and the search repeats on every
            // access.
            if (_meshData == null)
            {
                MeshPainter painter = GetComponentInChildren<MeshPainter>();
                if (painter != null)
                {
                    Mesh mesh = painter.GetComponent<MeshFilter>().sharedMesh;
                    _meshData = new MeshData(mesh);
                }
            }
            
            return _meshData;
        }
        private set { _meshData = value; }
    }
    
    public RiverConnectionPoint this [int i] { get { return connectionPoints[i]; } set { connectionPoints[i] = value; } }
    public IEnumerator<RiverConnectionPoint> GetEnumerator() { return connectionPoints.GetEnumerator(); }
    IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    
    public class MeshData
    {
        public readonly Mesh mesh;
        
        public MeshData(Mesh mesh)
        {
            this.mesh   = mesh;
            
            // The arrays are snapshots taken from the mesh here; later edits to the mesh are not
            // seen until Refresh is called.
            Refresh();
        }
        
        public Vector3[]        vertices    { get; private set; }
        public int[]            triangles   { get; private set; }
        public Vector3[]        normals     { get; private set; }
        public Vector4[]        tangents    { get; private set; }
        public Color[]          colors      { get; private set; }
        
        public void Refresh()
        {
            vertices    = mesh.vertices;
            triangles   = mesh.triangles;
            normals     = mesh.normals;
            tangents    = mesh.tangents;
            colors      = mesh.colors;
        }
    }
}
