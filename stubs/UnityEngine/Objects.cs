// Stand-in for the Unity engine's scene objects (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour): a plain version that lets the game's scripts run here. It is not the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int count;
		[NonSerialized] internal readonly int id = ++count;
		public string name;

		/// <summary>
		/// Only a GameObject is handled here; a Component passed in is left in place, unlike Unity,
		/// which removes that component.
		/// </summary>
		public static void Destroy (Object obj)
		{
			if (obj is GameObject go) Engine.Remove (go);
		}

		public static void DontDestroyOnLoad (Object obj)
		{
			if (obj is GameObject go) go.keep = true;
		}

		// Clones the object with its children and its components' field values; the clone is active.
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			var clone = Clone (original, null);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.SetActive (true);
			return clone;
		}

		static GameObject Clone (GameObject original, Transform parent)
		{
			var clone = new GameObject (original.name + (parent == null ? "(Clone)" : "")) { tag = original.tag };
			clone.SetActive (parent != null && original.activeSelf);
			clone.transform.parent = parent;
			clone.transform.localPosition = original.transform.localPosition;
			clone.transform.localRotation = original.transform.localRotation;
			foreach (var c in original.components.Where (c => !(c is Transform))) {
				var copy = (Component)Activator.CreateInstance (c.GetType ());
				for (var t = c.GetType (); t != typeof (Object); t = t.BaseType)
					foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsDefined (typeof (NonSerializedAttribute))) f.SetValue (copy, f.GetValue (c));
				clone.Attach (copy);
			}
			foreach (var child in original.transform.children) Clone (child.gameObject, clone.transform);
			return clone;
		}

		/// <summary>
		/// Unity's Object.ToString adds the type name in parentheses after the name; this returns
		/// the name alone.
		/// </summary>
		public override string ToString () => name;
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform = new Transform ();
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;
		internal bool keep, destroyed;

		public GameObject (string name)
		{
			this.name = name;
			Attach (transform);
			Engine.objects.Add (this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Activate (value);
		}

		void Activate (bool on)
		{
			if (!on) Engine.Part (this);
			foreach (var b in components.OfType<MonoBehaviour> ().ToList ()) {
				if (on) b.Wake ();
				else if (b.enabled) b.Send ("OnDisable");
			}
			foreach (var child in transform.children.ToList ())
				if (child.gameObject.active) child.gameObject.Activate (on);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T ();
			Attach (c);
			return c;
		}

		internal void Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			if (c is MonoBehaviour b && activeInHierarchy) b.Wake ();
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T GetComponentInChildren<T> ()
		{
			var found = GetComponent<T> ();
			foreach (var child in transform.children)
				if (found == null && child.gameObject.activeInHierarchy) found = child.gameObject.GetComponentInChildren<T> ();
			return found;
		}

		// By name, or by a path of names "A/B/C"; active objects only.
		public static GameObject Find (string name)
		{
			var path = name.Split ('/');
			foreach (var go in Engine.objects.Where (o => o.name == path[0] && o.activeInHierarchy)) {
				var t = go.transform;
				for (int i = 1; t != null && i < path.Length; i++) t = t.FindChild (path[i]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		[NonSerialized] public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get => parentTransform;
			// Setting the parent keeps localPosition and localRotation, so the world position
			// changes; Unity's parent setter keeps the world position instead.
			set { parentTransform?.children.Remove (this); parentTransform = value; value?.children.Add (this); }
		}

		public int childCount => children.Count;
		public Transform GetChild (int index) => children[index];
		public Transform FindChild (string name) => children.Find (c => c.gameObject.name == name);

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value;
		}

		public Vector3 position {
			// No scale is applied here, unlike Unity, whose world position also scales by the
			// parents' scale.
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position);
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler (xAngle, yAngle, zAngle);

		public void Translate (Vector3 translation, Space relativeTo) => position += relativeTo == Space.World ? translation : rotation * translation;
	}

	public class RectTransform : Transform { }

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled {
			get => isEnabled;
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour b && b.awake && gameObject.activeInHierarchy) b.Send (value ? "OnEnable" : "OnDisable");
			}
		}
	}

	// Messages are found by name, private ones too, as the engine finds them.
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awake, started;
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo> ();

		internal void Wake ()
		{
			if (!awake) { awake = true; Send ("Awake"); }
			if (enabled) Send ("OnEnable");
		}

		internal void Send (string message, object argument = null)
		{
			var key = (GetType (), message);
			if (!messages.TryGetValue (key, out var method))
				messages[key] = method = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke (this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : new[] { argument }, null);
		}

		public void Invoke (string methodName, float time) => Engine.Schedule (this, methodName, time, 0f);
		public void InvokeRepeating (string methodName, float time, float repeatRate) => Engine.Schedule (this, methodName, time, repeatRate);
		public static void print (object message) => Console.WriteLine (message);
	}

	public class HideInInspector : Attribute { }
}
