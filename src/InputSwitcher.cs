/*
 * Keeps one of several components enabled, moving to the next on each Tab press and wrapping to
 * the first after the last.
 */
using UnityEngine;
using System.Reflection;

public class InputSwitcher : MonoBehaviour {
	
	public MonoBehaviour[] items;
	public int index = 0;
	public MonoBehaviour cam;
	
	private void Start() {
		
		foreach (var com in items) {
			
			com.enabled = false;
		}
		
		items[index].enabled = true;
		
		SetCameras(items[index].transform);
	}
	private void Update() {
		
		if (Input.GetKeyDown(KeyCode.Tab)) {
			
			items[index].enabled = false;
			index = (index + 1) % items.Length;
			items[index].enabled = true;
			
			SetCameras(items[index].transform);
		}
	}
	
	void SetCameras(Transform target) {
		
		// Any camera script with a public field named target is pointed at the active item; if it
		// has no such field, nothing changes.
		var f = cam.GetType().GetField("target");
		
		if (f != null) {
			
			f.SetValue(cam, target);
		}
	}
	
}
