// Stand-in for the Unity engine: 2D bodies, boxes and the queries that find them (the step is in Engine.cs).
using System;

namespace UnityEngine {
	public struct LayerMask {
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
		public bool isKinematic;
		/// <summary>
		/// Unity applies this force at the next physics step, divided by mass; this stub changes
		/// velocity at once.
		/// </summary>
		public void AddForce(Vector2 force) { velocity = velocity + force * Time.fixedDeltaTime; }
	}

	public class Collider2D : Component {
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;
		internal Vector2 min => (Vector2)transform.position + offset + size * -0.5f;
		internal Vector2 max => (Vector2)transform.position + offset + size * 0.5f;
	}

	public static class Physics2D {
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) {
			foreach (var b in Engine.Boxes()) {
				if ((layerMask & 1 << b.gameObject.layer) == 0) continue;
				float dx = point.x - Math.Clamp(point.x, b.min.x, b.max.x), dy = point.y - Math.Clamp(point.y, b.min.y, b.max.y);
				if (dx * dx + dy * dy <= radius * radius) return b;
			}
			return null;
		}

		// The nearest box along the ray within distance.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
			var hit = new RaycastHit2D();
			float best = distance;
			foreach (var b in Engine.Boxes()) {
				if ((layerMask & 1 << b.gameObject.layer) == 0) continue;
				float t0 = 0, t1 = best;
				if (Slab(origin.x, direction.x, b.min.x, b.max.x, ref t0, ref t1) && Slab(origin.y, direction.y, b.min.y, b.max.y, ref t0, ref t1)) {
					best = t0;
					hit.collider = b;
				}
			}
			return hit;
		}

		static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1) {
			if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
			float a = (min - o) / d, b = (max - o) / d;
			t0 = Math.Max(t0, Math.Min(a, b));
			t1 = Math.Min(t1, Math.Max(a, b));
			return t0 <= t1;
		}
	}
}
