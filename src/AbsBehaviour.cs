using UnityEngine;

public abstract class AbsBehaviour<T> : MonoBehaviour where T : class, new()
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			// If no instance has woken yet, the getter adds one to a new GameObject.
			if (_instance == null)
			{
				_instance = new GameObject(typeof(T).Name).AddComponent(typeof(T)) as T;
			}
			return _instance;
		}
	}

	void Awake()
	{
		// Whichever instance wakes last replaces the cached one.
		_instance = this as T;
	}
}
