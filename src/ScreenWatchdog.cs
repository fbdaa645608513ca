/*
 * Outside the editor and web player, checks the screen every five seconds after a one-second wait.
 * If it has drifted from the chosen fullscreen mode or the forced resolution, the check reapplies
 * them.
 */
using System;
using UnityEngine;

public class ScreenWatchdog : Singleton<ScreenWatchdog> {

	public enum FullscreenMode {
		Whatever, Fullscreen, Window
	}
	
	public FullscreenMode screenMode;
	public bool forceResolution;
	public int width;
	public int height;
	
	private void Start() {
		
		if (!Application.isEditor && !Application.isWebPlayer) {
			
			InvokeRepeating(new Action(Watch).Method.Name, 1f, 5f);
		}
	}
	
	private void Watch() {
		
		var width = Screen.width;
		var height = Screen.height;
		var fs = Screen.fullScreen;
		
		// Whatever leaves the current fullscreen state as it is.
		if (screenMode == FullscreenMode.Fullscreen) {
			
			fs = true;
		}
		
		if (screenMode == FullscreenMode.Window) {
			
			fs = false;
		}
		
		if (forceResolution) {
			
			height = this.height;
			width = this.width;
		}
		
		// SetResolution is called only on a mismatch, so a matching screen is not reset on each
		// check.
		if (Screen.fullScreen != fs || Screen.width != width || Screen.height != height) {
			Screen.SetResolution(width, height, fs);
		}
	}
}
