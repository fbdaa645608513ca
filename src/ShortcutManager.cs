/*
 * Adds typed characters to two buffers and runs the first registered shortcut whose code appears
 * in either buffer. Every five seconds one of the two buffers is emptied, taking turns. This way
 * one buffer has always been filling for at least five seconds, unless a shortcut has just fired,
 * so a code typed across a clear is still caught.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Shortcut {
	
	public string code;
	public Action function;
	public string info;
	
}

public class ShortcutManager : Singleton<ShortcutManager> {

	public List<Shortcut> shortcuts = new List<Shortcut>();
	string lastString1 = string.Empty;
	string lastString2 = string.Empty;
	bool str1cleared = false;
	float dt = 5;
	
	public void Start() {
		
		// The string must match the clearing method's name exactly, since InvokeRepeating finds
		// the method by name.
		InvokeRepeating("ClearInpuitString", 0, dt);
		RegisterShortcut("help", Help, string.Empty);
		RegisterShortcut("fps", HUDFPS.CreateCounter, string.Empty);
	}
	
	void ClearInpuitString() {
		
		if (str1cleared) {
			
			lastString1 = string.Empty;
		}
		else {
			
			lastString2 = string.Empty;
		}
		
		str1cleared = !str1cleared;
	}
	
	public bool checkCode(string str) {
		
		return lastString1.Contains(str) || lastString2.Contains(str);
	}
	
	public static void RegisterShortcut(string code, Action function, string info = "") {
		
		Instance.shortcuts.Add(new Shortcut() {
			
			code = code,
			function = function,
			info = info
		});
	}
	
	public void Update() {
		
		lastString1 += Input.inputString;
		lastString2 += Input.inputString;
		
		foreach (var sc in shortcuts) {
			
			if (checkCode(sc.code)) {
				
				// Both buffers are emptied before the call so the same code does not fire again
				// next frame, and return limits each frame to one shortcut.
				lastString1 = lastString2 = string.Empty;
				sc.function();
				return;
			}
		}
	}
	
	public void Help() {
		
		string s = String.Join("\n", shortcuts.Select(x => x.code + "\t\t" + x.info).ToArray());
		
		Debug.Log(s);
	}
}
