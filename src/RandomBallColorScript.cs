/*
 * Tints a ball's mesh with a color drawn uniformly from a serialized list.
 */
using UnityEngine;

public class RandomBallColorScript : MonoBehaviour 
{
	[SerializeField]
	private Color[] _randomColors;
	
	private MeshRenderer _renderer;
	
	private void Awake()
	{
		_renderer = GetComponent<MeshRenderer>();
	}
	
	public void RandomizeColor()
	{
		// Integer Random.Range excludes the max, so every index from 0 to Length - 1 can come up;
		// reading .material gives this renderer its own material instance, leaving the shared
		// material untouched.
		_renderer.material.color = _randomColors[Random.Range(0, _randomColors.Length)];
	}
}
