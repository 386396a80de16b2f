// Stand-in for the Unity engine: components that hold what the game sets on them.
using System.Collections.Generic;

namespace UnityEngine {
	public class Animator : Component {
		internal Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetBool(string n, bool v) { values[n] = v; }
		public void SetFloat(string n, float v) { values[n] = v; }
		/// <summary>
		/// A trigger stays stored until the same name is set again. Unity resets a trigger once a
		/// transition consumes it, and none run here.
		/// </summary>
		public void SetTrigger(string n) { values[n] = "trigger"; }
		public bool GetBool(string n) { return values.TryGetValue(n, out var v) && v is bool b && b; }
		public float GetFloat(string n) { return values.TryGetValue(n, out var v) && v is float f ? f : 0; }
		// No clips play.
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo(); }
	}

	public struct AnimatorStateInfo {
		public bool IsName(string n) { return false; }
	}

	public class Material {
		internal Dictionary<string, Color> colors = new Dictionary<string, Color>();
		internal Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetColor(string n, Color c) { colors[n] = c; }
		public void SetFloat(string n, float f) { floats[n] = f; }
	}

	public class Renderer : Component {
		internal Material[] mats;
		public Material material => materials[0];
		public Material[] materials => mats ??= new[] { new Material() };
	}

	public class MeshRenderer : Renderer { }

	public class Light : Component {
		public Color color = Color.white;
	}

	public class Camera : Component {
		public Rect rect = new Rect(0, 0, 1, 1);
	}

	public class AudioSource : Component {
		public float volume = 1;
		// Plays no sound.
		public void Play() { }
	}

	public class AudioLowPassFilter : Component {
		public float cutoffFrequency = 22000;
	}

	public class ParticleSystem : Component {
		public float emissionRate;
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}

	public class Button : Component {
		public bool interactable = true;
		public void Select() { Engine.selected = this; }
	}
}
