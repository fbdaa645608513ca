// Stand-in for Unity's object model (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour, ScriptableObject). Unity is the scripts' host engine and is not rebuilt here: these
// hold only what the scripts call, doing the plain thing. UnityEngine.Host runs their frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>
		/// False for null and for a destroyed object, as in Unity.
		/// </summary>
		public static implicit operator bool(Object o) {
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			return a ? ReferenceEquals(a, b) : !b;
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object o) {
			return base.Equals(o);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		/// <summary>
		/// The components of that type on active GameObjects, in an array of that element type.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type) {
			var found = Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components)
				.Where(type.IsInstanceOfType).ToArray();
			var result = Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return (Object[]) result;
		}

		public static Object FindObjectOfType(Type type) {
			return FindObjectsOfType(type).FirstOrDefault();
		}

		/// <summary>
		/// Copies a GameObject, or a component's GameObject, with the public fields of its components.
		/// The copy is built inactive and then activated, so Awake sees the copied fields.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var component = original as Component;
			var source = component ? component.gameObject : (GameObject) original;
			var copy = new GameObject(source.name + "(Clone)");
			copy.activeSelf = false;
			foreach (var c in source.components.Skip(1)) {
				var added = copy.AddComponent(c.GetType());
				foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					f.SetValue(added, f.GetValue(c));
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.SetActive(source.activeSelf);
			return component ? copy.components[source.components.IndexOf(component)] : copy;
		}

		public static void Destroy(Object obj) {
			obj.destroyed = true;
			if (obj is Component component) {
				component.gameObject.components.Remove(component);
			}
			if (obj is GameObject gameObject) {
				gameObject.components.ForEach(c => c.destroyed = true);
				Host.objects.Remove(gameObject);
			}
		}
	}

	public sealed class GameObject : Object {

		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get; internal set; } = true;

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component {
			return (T) AddComponent(typeof(T));
		}

		/// <summary>
		/// As Unity's serializer does for an object of a scene, a null public field of an array, a
		/// List or a [Serializable] class gets an empty instance before Awake.
		/// </summary>
		internal Component AddComponent(Type type) {
			var component = (Component) Activator.CreateInstance(type, true);
			component.gameObject = this;
			foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				var t = f.FieldType;
				if (f.GetValue(component) != null) {
					continue;
				}
				if (t.IsArray) {
					f.SetValue(component, Array.CreateInstance(t.GetElementType(), 0));
				}
				else if (t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null) {
					f.SetValue(component, Activator.CreateInstance(t));
				}
			}
			components.Add(component);
			Awaken();
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() {
			return components.OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>() {
			var own = GetComponent<T>();
			if (own != null) {
				return own;
			}
			foreach (var child in transform.children.Where(c => c.gameObject.activeInHierarchy)) {
				var found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) {
					return found;
				}
			}
			return default(T);
		}

		/// <summary>
		/// Awake of a script waits until its object is first active in the hierarchy.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
			Awaken();
		}

		void Awaken() {
			if (!activeInHierarchy) {
				return;
			}
			foreach (var b in components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList()) {
				b.awoken = true;
				Host.Call(b, "Awake");
			}
			foreach (var child in transform.children) {
				child.gameObject.Awaken();
			}
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() {
			return gameObject.GetComponentInChildren<T>();
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			SendMessage(methodName, null, options);
		}

		/// <summary>
		/// Calls the method of that name, public or not, on each MonoBehaviour of the GameObject.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			var received = false;
			foreach (var b in gameObject.GetComponents<MonoBehaviour>()) {
				received |= Host.Call(b, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	/// <summary>
	/// Position and rotation relative to the parent; children follow their parent (no scale).
	/// </summary>
	public class Transform : Component {

		internal Transform parent;
		internal List<Transform> children = new List<Transform>();
		Quaternion localRotation = Quaternion.identity;

		public Vector3 localPosition { get; set; }

		/// <summary>
		/// The world position and rotation stay as they are.
		/// </summary>
		public void SetParent(Transform parent) {
			var worldPosition = position;
			var worldRotation = rotation;
			if (this.parent != null) {
				this.parent.children.Remove(this);
			}
			this.parent = parent;
			if (parent != null) {
				parent.children.Add(this);
			}
			position = worldPosition;
			rotation = worldRotation;
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) {
			localRotation = localRotation * Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle));
		}

		public Vector3 TransformDirection(Vector3 direction) {
			return rotation * direction;
		}

		public Vector3 InverseTransformDirection(Vector3 direction) {
			return Quaternion.Inverse(rotation) * direction;
		}
	}

	public class Behaviour : Component {

		public bool enabled { get; set; } = true;
	}

	/// <summary>
	/// Invoke and InvokeRepeating are timed in scaled time and run by Host.Frame.
	/// </summary>
	public class MonoBehaviour : Behaviour {

		internal bool awoken, started;

		public void Invoke(string methodName, float time) {
			InvokeRepeating(methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Host.invokes.Add(new Host.Invocation { target = this, method = methodName, due = Time.now + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName) {
			Host.invokes.RemoveAll(i => i.target == this && i.method == methodName);
		}
	}

	public class ScriptableObject : Object {
	}
}
