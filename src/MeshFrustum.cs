/*
 * Builds a frustum-shaped mesh and assigns it to the attached MeshCollider, also in the editor.
 * OnEnable builds it from the default vertex table. Recalculate rewrites the vertices from the
 * size properties, builds a fresh mesh and reapplies Convex and IsTrigger. The near face lies on
 * the local z = 0 plane and the far face at z = Lenght, both centred on the z axis.
 */
using UnityEngine;

[RequireComponent(typeof(MeshCollider))]
[ExecuteInEditMode]
public class MeshFrustum: MonoBehaviour {

    public float NearPlaneHeight { get; set; }
    public float NearPlaneWidth { get; set; }
    public float FarPlaneHeight { get; set; }
    public float FarPlaneWidth { get; set; }
    public float Lenght { get; set; }
    public bool Convex { get; set; }
    public bool IsTrigger { get; set; }

    private MeshCollider _cachedCollider;
    private Mesh _meshInstance;
    /// <summary>
    /// Indices 0–3 are the far corners and 4–7 the near ones; Recalculate edits these entries in
    /// place, so the changes carry into every later rebuild.
    /// </summary>
    private Vector3[] _vertices = {
		//far:
		new Vector3( 0.5f,  0.2f, 3), 
		new Vector3(-0.5f,  0.2f, 3), 
		new Vector3( 0.5f, -0.2f, 3), 
		new Vector3(-0.5f, -0.2f, 3), 

		//near: 
		new Vector3( 0.2f,  0.2f, 0), 
		new Vector3(-0.2f,  0.2f, 0), 
		new Vector3( 0.2f, -0.2f, 0), 
		new Vector3(-0.2f, -0.2f, 0) 
	};
    private int[] _triangles = {
		 0, 1, 2, 	1, 2, 3,  //far
		 4, 5, 6,	5, 6, 7,  //near

		 3, 1, 5,	3, 5, 7,  //up
		 0, 2, 4,	4, 2, 6,  //down
		 
		 0, 1, 4, 	4, 1, 5,  //left
		 2, 3, 6,	6, 3, 7,  //right
	};

    void OnEnable()
    {
        _cachedCollider = GetComponent<MeshCollider>();
        _cachedCollider.convex = Convex;
        _cachedCollider.isTrigger = IsTrigger;

        if (_meshInstance != null) DestroyImmediate(_meshInstance);
        // Vertices are assigned before triangles so every index already refers to an existing
        // vertex.
        _meshInstance = new Mesh
        {
            name = "Frustum Collider",
            vertices = _vertices,
            triangles = _triangles
        };
        _meshInstance.RecalculateBounds();
        _meshInstance.RecalculateNormals();

        _cachedCollider.sharedMesh = _meshInstance;
    }

    public void Recalculate()
    {
        //update size if far or near planes size changed:
        _vertices[0].x = FarPlaneWidth / 2;
        _vertices[1].x = -FarPlaneWidth / 2;
        _vertices[2].x = FarPlaneWidth / 2;
        _vertices[3].x = -FarPlaneWidth / 2;

        _vertices[0].z = _vertices[1].z = _vertices[2].z = _vertices[3].z = Lenght;

        _vertices[4].x = NearPlaneWidth / 2;
        _vertices[5].x = -NearPlaneWidth / 2;
        _vertices[6].x = NearPlaneWidth / 2;
        _vertices[7].x = -NearPlaneWidth / 2;

        _vertices[4].y = _vertices[5].y = NearPlaneHeight / 2;
        _vertices[6].y = _vertices[7].y = -NearPlaneHeight / 2;

        _vertices[0].y = _vertices[1].y = FarPlaneHeight / 2;
        _vertices[2].y = _vertices[3].y = -FarPlaneHeight / 2;

        if (_meshInstance != null) DestroyImmediate(_meshInstance);
        _meshInstance = new Mesh
        {
            name = "Frustum Collider",
            vertices = _vertices,
            triangles = _triangles
        };
        _meshInstance.RecalculateBounds();
        _meshInstance.RecalculateNormals();

        // The collider only takes the new shape once sharedMesh is assigned again.
        _cachedCollider.sharedMesh = _meshInstance;
        _cachedCollider.convex = Convex;
        _cachedCollider.isTrigger = IsTrigger;
    }
}
