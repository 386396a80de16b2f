// Stand-in for the Unity engine: Object, GameObject, Component, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static bool operator ==(Object a, Object b) {
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		// Copies the object and its children; fields that point inside the copied tree point at the copies.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<object, object>();
			// The copy keeps the original's name, where Unity appends (Clone).
			var copy = ((GameObject)original).Clone(map, null);
			foreach (var kv in map) {
				if (kv.Key is Transform || !(kv.Key is Component)) continue;
				for (var t = kv.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(kv.Value, Map(f.GetValue(kv.Key), map));
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.roots.Add(copy);
			// Awake goes to every copied MonoBehaviour, including those on inactive objects, which
			// Unity would wake only on activation.
			foreach (var kv in map) if (kv.Value is MonoBehaviour m) Engine.Send(m, "Awake");
			return copy;
		}

		static object Map(object v, Dictionary<object, object> map) {
			if (v is Object && map.TryGetValue(v, out var m)) return m;
			if (v is Array a) {
				a = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(Map(a.GetValue(i), map), i);
				return a;
			}
			if (v is IList l) {
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (var x in l) n.Add(Map(x, map));
				return n;
			}
			if (v is Dictionary<string, object> d) return new Dictionary<string, object>(d);
			return v;
		}

		public static void Destroy(Object o) { Engine.destroying.Add(o); }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }
		internal List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inscene) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if (inscene) Engine.roots.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		/// <summary>
		/// Only sets the flag. Unity would also send OnEnable or OnDisable, and Awake on first
		/// activation.
		/// </summary>
		public void SetActive(bool value) { active = value; }
		public bool CompareTag(string t) { return tag == t; }

		public T GetComponent<T>() {
			foreach (var c in components) if (c is T t) return t;
			return default;
		}

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T AddComponent<T>() where T : Component {
			var c = Activator.CreateInstance<T>();
			c.gameObject = this;
			components.Add(c);
			// Awake is sent even when the object is inactive, unlike Unity, which waits until it
			// is active.
			if (inscene && c is MonoBehaviour m) Engine.Send(m, "Awake");
			return c;
		}

		internal bool live => active && (transform.parent == null || transform.parent.gameObject.live);
		internal bool inscene => Engine.roots.Contains(transform.root.gameObject);

		internal GameObject Clone(Dictionary<object, object> map, Transform parent) {
			var g = new GameObject(name, false) { tag = tag, layer = layer, active = active };
			map[this] = g;
			map[transform] = g.transform;
			g.transform.parenttrans = parent;
			parent?.children.Add(g.transform);
			g.transform.localPosition = transform.localPosition;
			g.transform.localrotation = transform.localrotation;
			g.transform.localScale = transform.localScale;
			foreach (var c in components) {
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (var child in transform.children) child.gameObject.Clone(map, g.transform);
			return g;
		}
	}

	public class Component : Object {
		internal int born = Engine.frame;
		internal bool started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public bool CompareTag(string t) { return gameObject.CompareTag(t); }
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component {
		internal Transform parenttrans;
		internal List<Transform> children = new List<Transform>();
		internal Quaternion localrotation = Quaternion.identity;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			// Parent scale is ignored, whereas Unity also scales local positions by the parents'
			// scale.
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localrotation : parent.rotation * localrotation; }
			set { localrotation = parent == null ? value.Normalized() : Quaternion.Inverse(parent.rotation) * value.Normalized(); }
		}

		// Keeps the world position and rotation.
		public Transform parent {
			get { return parenttrans; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parenttrans != null) parenttrans.children.Remove(this);
				else Engine.roots.Remove(gameObject);
				parenttrans = value;
				if (value != null) value.children.Add(this);
				else Engine.roots.Add(gameObject);
				position = p;
				rotation = r;
			}
		}

		internal Transform root => parent == null ? this : parent.root;

		public Transform FindChild(string n) { return children.Find(c => c.gameObject.name == n); }

		// Forward (z) toward the target, no roll.
		public void LookAt(Vector3 target) {
			Vector3 f = target - position;
			float h = MathF.Sqrt(f.x * f.x + f.z * f.z);
			rotation = Quaternion.Euler(new Vector3(-MathF.Atan2(f.y, h), MathF.Atan2(f.x, f.z), 0) * (180 / Mathf.PI));
		}
	}
}
