using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's scenes as the host does; the game's own code does the rest.
public static class Play {
	public static void Start(string scene, int players = 1) {
		Scenes.Register(players);
		Engine.Start(scene);
		Host.Frames(3);
	}

	public static GameObject Find(string name) { return Engine.Find(name); }
	public static T Get<T>(string name) { return Engine.Find(name).GetComponent<T>(); }
	public static T[] All<T>(string name) { return Engine.Objects().Where(g => g.name == name).Select(g => g.GetComponent<T>()).ToArray(); }
	public static charactercontroller Player => Get<charactercontroller>("player");
	public static Rigidbody2D Body => Get<Rigidbody2D>("player");
	public static float X => Find("player").transform.position.x;

	// Teleports the player and lets it land.
	public static void Put(float x) {
		Find("player").transform.position = new Vector3(x, 0.9f, 0);
		Host.Frames(2);
	}

	// Faces right and holds fire.
	public static void FireRight(int frames) {
		Host.Frames(1, "KArunLR=1");
		Host.Frames(frames, "KAfire");
	}

	// Walks left and jumps onto the wall.
	public static void JumpOnTheWall() {
		Host.Frames(60, "KArunLR=-1");
		Host.Frames(1, "KArunLR=-1", "KAjump");
		Host.Frames(40, "KArunLR=-1");
	}

	// Walks into the spikes again and again until the player dies.
	public static void Die() {
		Put(27);
		Host.Frames(100);
		for (int n = 0; Find("model").activeSelf && n < 3000; n++) Host.Frames(1, n % 120 < 30 ? "KArunLR=1" : "");
	}
}
