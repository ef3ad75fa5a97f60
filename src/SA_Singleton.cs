using UnityEngine;
using System;



/// <summary>
/// Finds an existing T in the scene, else creates a GameObject named after the type. Once any
/// instance is destroyed or the app quits, Instance returns null for the rest of the run.
/// </summary>
public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	private static T _instance;
	private static bool applicationIsQuitting = false;
		
	protected SA_Singleton() { }

	[System.Obsolete("instance is deprectaed, plase use Instance instaed")]
	public static T instance {
		get {
			return Instance;
		}
	}

	public static T Instance {
		get {
			if (applicationIsQuitting) {
				return null;
			}

			if (_instance == null) {
				_instance = FindObjectOfType(typeof(T)) as T;

				if (_instance == null) {
					_instance = new GameObject().AddComponent<T>();
					_instance.gameObject.name = _instance.GetType().Name;
				} 
			}
			return _instance;
		}
	}

	/// <summary>
	/// Only checks; unlike Instance, it never creates one.
	/// </summary>
	public static bool HasInstance {
		get {
			return (!IsDestroyed);
		}
	}

	public static bool IsDestroyed {
		get {
			if (_instance == null) {
				return true;
			} else {
				return false;
			}
		}
	}

	// Make sure the instance isn't referenced anymore when the user quit, just in case.
	protected virtual void OnDestroy () {
		_instance = null;
		applicationIsQuitting = true;
	}

	// Make sure the instance isn't referenced anymore when the user quit, just in case.
	protected virtual void OnApplicationQuit () {
		_instance = null;
		applicationIsQuitting = true;
	}
}
