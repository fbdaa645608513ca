using UnityEngine;

/// <summary>
/// One live instance of T: the one in the scene, else a new GameObject named after T with a T added.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	
	static T instance;
	
	public static T Instance {
		
		get {
			
			// A destroyed instance reads as null, so a new scene gets its own.
			if (!instance) {
				
				instance = (T) FindObjectOfType(typeof(T));
			}
			
			if (!instance) {
				
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			
			return instance;
		}
	}
}
