/*
 * Builds a small scene in code and drives it through Host for six seconds. Each scripted object is
 * assembled inactive and then switched on, so its Awake runs with its fields already set. The loop
 * then runs 300 frames of 0.02 s, changing input at fixed frames. The static fields keep the
 * objects that Print reads. Every 50 frames Print writes positions, the animator's speed
 * parameter, the visible views, the time scale, the screen size and the last frame's GUI labels.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the host's part: builds one scene of the scripts in code, as a Unity scene would hold them,
/// runs six seconds of frames with scripted input, and prints what the scripts did once a second.
/// </summary>
public static class Program {
	
	static Strider player, npc;
	static Animator animator;
	static TPPCamera cam;
	static View[] views;
	
	/// <summary>
	/// Components are added to an inactive object, so that Awake runs on activation with the
	/// fields in place, as in a loaded scene.
	/// </summary>
	static GameObject Build(string name, Vector3 position, Action<GameObject> setup) {
		
		var go = new GameObject(name);
		// The object is switched off before setup adds components, so AddComponent holds back
		// Awake until SetActive(true) below.
		go.SetActive(false);
		go.transform.position = position;
		setup(go);
		go.SetActive(true);
		return go;
	}
	
	static Strider BuildCharacter(string name, Vector3 position, Strider.StriderMode mode) {
		
		Strider strider = null;
		Build(name, position, go => {
			go.AddComponent<CharacterController>();
			// The object is still inactive here, so the conf values below are in place when
			// Strider's Awake runs.
			strider = go.AddComponent<Strider>();
			strider.conf.mode = mode;
			strider.conf.forwardMulti = 2;
			strider.conf.yawMulti = 90;
			go.AddComponent<StriderInput>();
		});
		return strider;
	}
	
	static View BuildView(string name, Vector3 position) {
		
		return Build(name, position, go => go.AddComponent<View>()).GetComponent<View>();
	}
	
	public static void Main() {
		
		player = BuildCharacter("Player", Vector3.zero, Strider.StriderMode.Direct);
		var model = new GameObject("Model");
		model.transform.SetParent(player.transform);
		animator = model.AddComponent<Animator>();
		player.gameObject.AddComponent<StriderMecanim>().swiftness = 5;
		
		npc = BuildCharacter("Npc", new Vector3(4, 0, -2), Strider.StriderMode.Strategy);
		npc.targetPositions.Add(new Vector3(6, 0, 2));
		npc.targetPositions.Add(new Vector3(2, 0, 4));
		
		// The camera is added to an active object, so its Awake runs inside AddComponent, before
		// the fields below are set. The same holds for the switchers, the version object and
		// StriderMecanim.
		cam = new GameObject("Camera").AddComponent<TPPCamera>();
		cam.distance = 4;
		cam.height = 2;
		cam.angle = 15;
		cam.mouseSensivity = 1;
		cam.angleAxis.realAxis = "Mouse Y";
		cam.distanceAxis.realAxis = "Mouse ScrollWheel";
		
		var switcher = new GameObject("Input Switcher").AddComponent<InputSwitcher>();
		switcher.items = new MonoBehaviour[] { player.GetComponent<StriderInput>(), npc.GetComponent<StriderInput>() };
		switcher.cam = cam;
		
		BuildView("Menu", Vector3.zero).showAtStart = true;
		BuildView("Options", Vector3.zero);
		var sign = BuildView("Sign", new Vector3(0, 0, 6));
		new GameObject("View Switcher").AddComponent<ViewSwitcher>();
		Build("Sign Detector", sign.transform.position, go => {
			var detector = go.AddComponent<RangeDetector>();
			detector.inRange = 2;
			detector.outRange = 3;
			detector.target = player.transform;
			detector.view = sign;
		});
		// Looks the views up by name among active objects, in this fixed order for Print; First
		// throws if no active View has one of these names.
		views = new[] { "Menu", "Options", "Sign" }.Select(n => GameObject.FindObjectsOfType(typeof(View)).Cast<View>().First(v => v.name == n)).ToArray();
		
		ShortcutManager.RegisterShortcut("slow", () => SpeedManager.SpeedDown(0.5f), "halves the game speed");
		var watchdog = ScreenWatchdog.Instance;
		watchdog.screenMode = ScreenWatchdog.FullscreenMode.Window;
		watchdog.forceResolution = true;
		watchdog.width = 1280;
		watchdog.height = 720;
		new GameObject("Version").AddComponent<VersionNumber>().version = "1.0";
		Build("Panel", Vector3.zero, go => go.AddComponent<StandbyPosition>().gamePosition = new Vector3(0, 2, 0));
		
		var countdown = new CountdownTimer(1000, 5);
		countdown.TickTimeEvent += t => Debug.Log("Countdown: " + countdown.CurrentCount);
		countdown.Start();
		
		// These inputs stay until changed: Vertical is 1 for all six seconds, and shift is held
		// until frame 125.
		Host.Axis("Vertical", 1);
		Host.Hold(KeyCode.LeftShift, true);
		
		// Host.Frame defaults to 0.02 s, so 300 frames make six seconds of unscaled time.
		for (int frame = 1; frame <= 300; frame++) {
			
			// Input is set before Host.Frame, so the frame that follows sees it; typed text and a
			// pressed key last for that one frame only.
			switch (frame) {
				case 50: Host.Axis("Mouse X", 0.5f); break;
				case 100: Host.Axis("Mouse X", 0); Host.Type("help"); break;
				case 125: Host.Hold(KeyCode.LeftShift, false); Host.Type("fps"); break;
				case 175: Host.Press(KeyCode.Tab); break;
				case 200: Host.Type("slow"); break;
			}
			
			Host.Frame();
			
			// Frames 50, 100, ... 300 pass seconds 1 to 6 to Print.
			if (frame % 50 == 0) {
				
				Print(frame / 50);
			}
		}
	}
	
	static void Print(int second) {
		
		Console.WriteLine("--- " + second + " s");
		// GetFloat gives 0 while the speed parameter has never been set.
		Console.WriteLine("player " + player.transform.position + ", npc " + npc.transform.position
			+ ", animator speed " + animator.GetFloat("speed").ToString("f2") + ", camera " + cam.transform.position);
		Console.WriteLine("visible views: " + string.Join(", ", views.Where(v => v.isVisible).Select(v => v.name))
			+ "; timeScale " + Time.timeScale + "; screen " + Screen.width + "x" + Screen.height
			+ (Screen.fullScreen ? " fullscreen" : " windowed"));
		// Labels holds only the texts drawn by the latest frame's OnGUI, since Frame starts a new
		// list each time.
		Console.WriteLine("labels: " + string.Join(" | ", Host.Labels));
	}
}
