// Stand-in for the Unity engine: the host's own additions, not Unity's API. The host registers its
// scenes and resources, makes assets, sets the input, starts a scene and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine {
	public static class Engine {
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		public static readonly HashSet<string> held = new HashSet<string>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static string scene;
		public static Button selected;
		public static int frame;
		internal static HashSet<string> washeld = new HashSet<string>();
		internal static string next;
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Object> destroying = new List<Object>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static float fixedtime;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// A new run: prefs, time and input start empty, then the scene loads.
		public static void Start(string name) {
			PlayerPrefs.prefs.Clear();
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			Time.time = fixedtime = 0;
			held.Clear();
			axes.Clear();
			washeld.Clear();
			Load(name);
		}

		static void Load(string name) {
			foreach (var g in All(roots)) Gone(g);
			roots.Clear();
			touching.Clear();
			destroying.Clear();
			selected = null;
			scene = name;
			next = null;
			scenes[name]();
		}

		// A prefab or resource: outside the scene until Instantiate copies it in.
		public static GameObject Asset(string name) { return new GameObject(name, false); }

		public static GameObject Find(string name) { return All(roots).FirstOrDefault(g => g.name == name); }
		public static IEnumerable<GameObject> Objects() { return All(roots).Where(g => g.live); }
		public static IDictionary<string, object> Parameters(Animator a) { return a.values; }
		public static IDictionary<string, Color> Colors(Renderer r) { return r.mats?[0].colors ?? new Dictionary<string, Color>(); }
		public static IDictionary<string, int> Prefs => PlayerPrefs.prefs;

		static IEnumerable<GameObject> All(IEnumerable<GameObject> gs) {
			foreach (var g in gs.ToList()) {
				yield return g;
				foreach (var c in All(g.transform.children.Select(t => t.gameObject))) yield return c;
			}
		}

		internal static IEnumerable<BoxCollider2D> Boxes() {
			return Objects().SelectMany(g => g.components.OfType<BoxCollider2D>());
		}

		internal static void Send(MonoBehaviour m, string message, params object[] args) {
			var key = (m.GetType(), message);
			if (!methods.TryGetValue(key, out var info))
				methods[key] = info = m.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			info?.Invoke(m, args);
		}

		// One frame of 0.02 s real time: Start, FixedUpdate and physics steps, Update, then the end of the frame.
		public static void Frame() {
			frame++;
			var all = Objects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (var m in all.Where(m => !m.started && m.born < frame)) {
				if (!m.gameObject.live) continue;
				m.started = true;
				Send(m, "Start");
			}
			all = all.Where(m => m.started).ToList();
			Time.time += 0.02f * Time.timeScale;
			fixedtime += 0.02f * Time.timeScale;
			while (Time.fixedDeltaTime > 0 && fixedtime >= Time.fixedDeltaTime - 1e-6f) {
				fixedtime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each(all, "FixedUpdate");
				Step(Time.fixedDeltaTime);
			}
			// A fixed 0.02 scaled by timeScale, where Unity measures the real frame time.
			Time.deltaTime = 0.02f * Time.timeScale;
			// Besides Awake, only Start, FixedUpdate, Update and OnTriggerEnter2D are ever sent.
			// Unity also sends messages such as LateUpdate, OnDestroy and OnTriggerExit2D.
			Each(all, "Update");
			foreach (var o in destroying) {
				if (o is GameObject g) {
					foreach (var c in All(new[] { g })) Gone(c);
					if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
					else roots.Remove(g);
				} else if (o is Component c) {
					c.gameObject.components.Remove(c);
					c.destroyed = true;
				}
			}
			destroying.Clear();
			washeld = new HashSet<string>(held);
			if (next != null) Load(next);
		}

		static void Each(List<MonoBehaviour> all, string message) {
			foreach (var m in all) if (m.gameObject.live) Send(m, message);
		}

		static void Gone(GameObject g) {
			g.destroyed = true;
			foreach (var c in g.components) c.destroyed = true;
		}

		// Gravity and velocity, push-out of solid boxes, then trigger enters.
		static void Step(float dt) {
			var bodies = Objects().Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList();
			foreach (var b in bodies) {
				if (!b.isKinematic) b.velocity = b.velocity + new Vector2(0, -9.81f * b.gravityScale * dt);
				b.transform.position = b.transform.position + (Vector3)(b.velocity * dt);
			}
			var boxes = Boxes().ToList();
			foreach (var b in bodies) {
				var own = b.GetComponent<BoxCollider2D>();
				if (b.isKinematic || own == null || own.isTrigger) continue;
				foreach (var s in boxes) {
					var sb = s.GetComponent<Rigidbody2D>();
					// Dynamic bodies are pushed out of static and kinematic solids only, never out
					// of each other, where Unity's physics also separates two dynamic bodies.
					if (s.isTrigger || s == own || sb != null && !sb.isKinematic) continue;
					Vector2 d = (Vector2)(own.min + own.max) * 0.5f + -((Vector2)(s.min + s.max) * 0.5f);
					float ox = (own.size.x + s.size.x) / 2 - Math.Abs(d.x), oy = (own.size.y + s.size.y) / 2 - Math.Abs(d.y);
					if (ox <= 0 || oy <= 0) continue;
					if (ox < oy) {
						b.transform.position = b.transform.position + new Vector3(Math.Sign(d.x) * ox, 0, 0);
						b.velocity = new Vector2(0, b.velocity.y);
					} else {
						b.transform.position = b.transform.position + new Vector3(0, Math.Sign(d.y) * oy, 0);
						b.velocity = new Vector2(b.velocity.x, 0);
					}
				}
			}
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider2D a = boxes[i], c = boxes[j];
					// Any overlapping pair with a trigger gets OnTriggerEnter2D on both sides,
					// even with no Rigidbody2D on either. Unity needs a Rigidbody2D on one of
					// them.
					if (!a.isTrigger && !c.isTrigger || a.max.x <= c.min.x || c.max.x <= a.min.x || a.max.y <= c.min.y || c.max.y <= a.min.y) continue;
					now.Add((a, c));
					if (touching.Contains((a, c)) || touching.Contains((c, a))) continue;
					foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnTriggerEnter2D", c);
					foreach (var m in c.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnTriggerEnter2D", a);
				}
			touching = now;
		}
	}
}
