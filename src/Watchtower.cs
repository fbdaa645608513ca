using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On-screen debug panel: each module is a function that draws its own labels on every GUI pass.
/// </summary>
public class Watchtower : Singleton<Watchtower> {
	
	List<Action> modules = new List<Action>();
	
	public static void AddModule(Action module) {
		
		Instance.modules.Add(module);
	}
	
	public static void Header(string text) {
		
		GUILayout.Label(text);
	}
	
	void OnGUI() {
		
		foreach (var module in modules) {
			
			module();
		}
	}
}
