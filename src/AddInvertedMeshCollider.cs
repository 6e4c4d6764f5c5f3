using System.Linq;
using UnityEngine;

public class AddInvertedMeshCollider : MonoBehaviour
{
    #region - Monobehaviour Callbacks -

    private void Awake()
    {
        InvertMesh();
    }

    #endregion

    #region - Public methods -

    public void CreateInvertedMeshCollider()
    {
        // Awake has already inverted the mesh, so the collider takes the inverted winding.
        gameObject.AddComponent<MeshCollider>();
    }

    #endregion

    #region - Private methods -

    private void InvertMesh()
    {
            Mesh mesh = GetComponent<MeshFilter>().mesh;
            // Reversing the index array flips each triangle's winding, so faces point inward.
            // Example: [a,b,c,d,e,f] becomes (f,e,d),(c,b,a).
            mesh.triangles = mesh.triangles.Reverse().ToArray();
    }



    #endregion
}
