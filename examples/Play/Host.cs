// The host's part of Unity: starts a scene, runs the script's frames with its input, calls what a
// UI button or an animation event would, and shows the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
	public static void Main(string[] args) {
		// Float parsing and the floats that Show joins into strings (volume, cutoff) then use a
		// dot, whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Scenes must be registered before Start, because Start runs the named scene's builder at
		// once. The second argument is the player count (default 1) and the first is the starting
		// scene.
		Scenes.Register(args.Length > 1 ? int.Parse(args[1]) : 1);
		Engine.Start(args.Length > 0 ? args[0] : "mainmenu");
		// One command per line until input ends, e.g. "frames 50 Jump Horizontal=1" or "send Title
		// SetActive false". A line whose first word is something else is ignored.
		for (string line; (line = Console.ReadLine()) != null;) {
			var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			if (w[0] == "frames") Frames(int.Parse(w[1]), w[2..]);
			if (w[0] == "send") Send(w[1], w[2], w.Length > 3 ? w[3] : null);
			if (w[0] == "show") Console.Write(Show());
		}
	}

	// Runs n frames holding the keys, buttons and axes (NAME=VALUE) given.
	public static void Frames(int n, params string[] input) {
		// Input is replaced on each call, so any key not named here counts as released for these
		// frames.
		Engine.held.Clear();
		Engine.axes.Clear();
		foreach (var i in input) {
			var kv = i.Split('=');
			if (kv.Length > 1) Engine.axes[kv[0]] = float.Parse(kv[1], CultureInfo.InvariantCulture);
			else Engine.held.Add(i);
		}
		for (int f = 0; f < n; f++) Engine.Frame();
	}

	public static void Send(string name, string method, string arg = null) {
		var g = Engine.Find(name);
		// The GameObject itself is tried before its components, and only the first method that
		// matches by name and parameter count is called.
		foreach (object o in g.GetComponents<Component>().Prepend<object>(g)) {
			var m = o.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
			if (m == null) continue;
			// The text argument is converted to the parameter's type, so "false" becomes a bool
			// for SetActive.
			m.Invoke(o, arg == null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) });
			return;
		}
	}

	public static string Show() {
		var s = new StringBuilder("scene " + Engine.scene + "\n");
		foreach (var g in Engine.Objects()) {
			s.Append(g.name + " " + g.transform.position);
			// The Renderer case comes after the specific ones, and the Transform and any unlisted
			// component add nothing to the line.
			foreach (var c in g.GetComponents<Component>()) s.Append(c switch {
				Text t => " text=" + t.text,
				Button b => " interactable=" + b.interactable + (Engine.selected == b ? " selected" : ""),
				Camera cam => " rect=" + cam.rect,
				Animator a => string.Concat(Engine.Parameters(a).Select(p => " " + p.Key + "=" + p.Value)),
				Rigidbody2D r => " velocity=" + r.velocity,
				AudioSource au => " volume=" + au.volume,
				AudioLowPassFilter lp => " cutoff=" + lp.cutoffFrequency,
				ParticleSystem ps => " emissionRate=" + ps.emissionRate,
				Light l => " light=" + l.color,
				Renderer rd => string.Concat(Engine.Colors(rd).Select(p => " " + p.Key + "=" + p.Value)),
				_ => ""
			});
			s.Append('\n');
		}
		return s.Append("PlayerPrefs" + string.Concat(Engine.Prefs.Select(p => " " + p.Key + "=" + p.Value)) + "\n").ToString();
	}
}
