/*
 * Marker that attaches to a chosen avatar, taking its origin and unit local scale, and turns to
 * face the _camera transform every frame.
 */
using UnityEngine;

public class SelectorScript : MonoBehaviour {

    [SerializeField] private Transform _camera;

    public void AttachTo(Transform selectedAvatar)
    {
        transform.parent = selectedAvatar;
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
    }
	
	// Update is called once per frame
	void Update () {
        transform.LookAt(_camera);	
	}
}
