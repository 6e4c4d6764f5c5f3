/*
 * At Start, gives every mesh and skinned mesh renderer on this object and its active children the
 * same material array, and stops them from receiving shadows.
 */
using UnityEngine;

public class SwapMaterialsInChild : MonoBehaviour
{
    [SerializeField]
    private Material[] _swap;

    void Start()
    {
        MeshRenderer[] _renderers = GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer _renderer in _renderers)
        {
            _renderer.materials = _swap;
            _renderer.receiveShadows = false;
        }

        SkinnedMeshRenderer[] _skinnedRenderers = GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer _renderer in _skinnedRenderers)
        {
            _renderer.materials = _swap;
            _renderer.receiveShadows = false;
        }
    }
}
