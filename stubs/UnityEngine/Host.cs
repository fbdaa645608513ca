// Stand-in for the Unity player's part: its frame loop and its input devices. Unity is the host
// engine and is not rebuilt here; a program or a test drives the scripts through this class.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Host {

		internal class Invocation {
			public MonoBehaviour target;
			public string method;
			public double due;
			public float rate;
		}

		// Scheduled times and fixed steps get this much slack, so float frame times add up as meant.
		const double slack = 1e-4;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static string typed = string.Empty;
		static double fixedTime;

		/// <summary>
		/// The texts drawn by the last frame's OnGUI.
		/// </summary>
		public static List<string> Labels { get; private set; } = new List<string>();

		/// <summary>
		/// One frame, as a Unity player runs it: Start for the scripts that have not started, a
		/// FixedUpdate for each whole fixedDeltaTime of scaled time, Update, the due invokes,
		/// LateUpdate and OnGUI. An exception in a script is logged and the frame goes on.
		/// </summary>
		public static void Frame(float seconds = 0.02f) {
			down = pressed;
			pressed = new HashSet<KeyCode>();
			Input.inputString = typed;
			typed = string.Empty;

			var deltaTime = seconds * Time.timeScale;
			Time.unscaledDeltaTime = seconds;
			Time.now += deltaTime;
			Time.deltaTime = deltaTime;
			Run("Start");
			Time.deltaTime = Time.fixedDeltaTime;
			for (fixedTime += deltaTime; fixedTime + slack >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime) {
				Run("FixedUpdate");
			}
			Time.deltaTime = deltaTime;
			Run("Update");
			foreach (var i in invokes.Where(i => i.due <= Time.now + slack).ToList()) {
				if (i.rate < 0) {
					invokes.Remove(i);
				}
				else {
					i.due += i.rate;
				}
				if (i.target) {
					Call(i.target, i.method);
				}
			}
			Run("LateUpdate");
			Labels = new List<string>();
			Run("OnGUI");

			down.Clear();
			Input.inputString = string.Empty;
		}

		/// <summary>
		/// Start runs once, for an enabled script on an active object; the other messages only after it.
		/// </summary>
		static void Run(string method) {
			foreach (var b in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList()) {
				if (!b || !b.enabled || !b.gameObject.activeInHierarchy || b.started == (method == "Start")) {
					continue;
				}
				b.started = true;
				Call(b, method);
			}
		}

		/// <summary>
		/// Calls the method of that name, public or not, with value when it takes a parameter. False
		/// when the script has no such method.
		/// </summary>
		internal static bool Call(MonoBehaviour target, string method, object value = null) {
			for (var type = target.GetType(); type != null; type = type.BaseType) {
				var m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == method);
				if (m == null) {
					continue;
				}
				try {
					m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
				}
				catch (TargetInvocationException e) {
					Debug.LogError(e.InnerException);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// GetKeyDown and GetKey are true in the next frame.
		/// </summary>
		public static void Press(KeyCode key) {
			pressed.Add(key);
		}

		public static void Hold(KeyCode key, bool holding) {
			if (holding) {
				held.Add(key);
			}
			else {
				held.Remove(key);
			}
		}

		public static void Axis(string axisName, float value) {
			axes[axisName] = value;
		}

		/// <summary>
		/// Input.inputString of the next frame.
		/// </summary>
		public static void Type(string text) {
			typed += text;
		}

		/// <summary>
		/// Destroys every object and clears invokes, input, labels and PlayerPrefs; time goes back to
		/// 0, timeScale to 1, and the player to a standalone one with its first screen.
		/// </summary>
		public static void Reset() {
			objects.ToList().ForEach(Object.Destroy);
			invokes.Clear();
			pressed.Clear();
			down.Clear();
			held.Clear();
			axes.Clear();
			typed = string.Empty;
			Labels.Clear();
			PlayerPrefs.values.Clear();
			Time.now = fixedTime = 0;
			Time.timeScale = 1f;
			Application.isEditor = Application.isWebPlayer = false;
			Application.srcValue = string.Empty;
			Screen.width = 1920;
			Screen.height = 1080;
			Screen.fullScreen = true;
		}
	}
}
