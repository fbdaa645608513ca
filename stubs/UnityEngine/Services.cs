// Stand-in for Unity's engine services (Time, Input, Screen, Application, Debug, PlayerPrefs,
// Animator, CharacterController, Texture2D, GUI, GUILayout, Gizmos, Physics). Unity is the host
// engine and is not rebuilt: there is no window, renderer, physics or device here. Input comes from
// UnityEngine.Host, GUI labels are recorded for it, and what a player would do is said on the console.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Time {

		internal static double now;

		/// <summary>
		/// The frame time times timeScale; fixedDeltaTime while FixedUpdate runs.
		/// </summary>
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float fixedDeltaTime { get; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
	}

	public static class Input {

		public static string inputString { get; internal set; } = string.Empty;

		public static bool GetKey(KeyCode key) {
			return Host.held.Contains(key) || Host.down.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key) {
			return Host.down.Contains(key);
		}

		public static float GetAxis(string axisName) {
			float value;
			return Host.axes.TryGetValue(axisName, out value) ? value : 0f;
		}
	}

	public static class Screen {

		public static int width { get; internal set; } = 1920;
		public static int height { get; internal set; } = 1080;
		public static bool fullScreen { get; internal set; } = true;

		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
			Debug.Log("Screen.SetResolution: " + width + "x" + height + (fullscreen ? " fullscreen" : " windowed"));
		}
	}

	/// <summary>
	/// A standalone player unless a caller says otherwise.
	/// </summary>
	public static class Application {

		public static bool isEditor { get; set; }
		public static bool isWebPlayer { get; set; }
		public static string srcValue { get; set; } = string.Empty;

		public static void OpenURL(string url) {
			Debug.Log("Application.OpenURL: " + url);
		}

		/// <summary>
		/// Says the page call it would make, each argument written as a JavaScript literal.
		/// </summary>
		public static void ExternalCall(string functionName, params object[] args) {
			Debug.Log("Application.ExternalCall: " + functionName + "(" + string.Join(", ", Array.ConvertAll(args, a => System.Text.Json.JsonSerializer.Serialize(a))) + ")");
		}
	}

	public static class Debug {

		public static void Log(object message, Object context = null) {
			Console.WriteLine(message);
		}

		public static void LogWarning(object message, Object context = null) {
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message, Object context = null) {
			Console.WriteLine("Error: " + message);
		}
	}

	/// <summary>
	/// Kept in memory; a key read as another type than it was stored gives the default.
	/// </summary>
	public static class PlayerPrefs {

		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue) {
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T) value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	/// <summary>
	/// Holds its parameters only; nothing is animated.
	/// </summary>
	public class Animator : Behaviour {

		Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out var value) ? (float) value : 0f; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out var value) && (bool) value; }
	}

	/// <summary>
	/// Moves its transform; no gravity and no collisions.
	/// </summary>
	public class CharacterController : Component {

		public void Move(Vector3 motion) {
			transform.position = transform.position + motion;
		}

		public void SimpleMove(Vector3 speed) {
			Move(new Vector3(speed.x, 0, speed.z) * Time.deltaTime);
		}
	}

	/// <summary>
	/// Pixels in memory, rows from bottom to top.
	/// </summary>
	public class Texture2D : Object {

		Color[] pixels;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public int width { get; private set; }
		public int height { get; private set; }

		public void SetPixels(Color[] colors) {
			colors.CopyTo(pixels, 0);
		}

		public void Apply() {
		}

		public Color GetPixel(int x, int y) {
			return pixels[y * width + x];
		}
	}

	public static class GUI {

		public static void Label(Rect position, string text) {
			Host.Labels.Add(text);
		}
	}

	public static class GUILayout {

		public static void Label(string text) {
			Host.Labels.Add(text);
		}
	}

	/// <summary>
	/// Gizmos are drawn in the editor only, and there is none here.
	/// </summary>
	public static class Gizmos {

		public static Color color { get; set; }

		public static void DrawSphere(Vector3 center, float radius) {
		}

		public static void DrawWireSphere(Vector3 center, float radius) {
		}
	}

	/// <summary>
	/// There are no colliders, so a ray hits nothing.
	/// </summary>
	public static class Physics {

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit();
			return false;
		}
	}
}
