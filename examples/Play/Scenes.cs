// The host's part of Unity: builds the scenes, prefabs and the resource `gun` that Unity would load
// from the editor's files, with their inspector values.
//
// level1 and level2 (one layout; level2's player has the slowmo skill, level1's the flash), x along
// the ground (top at y 0, from -8 to 70):
//   -6 wall | 0..3 start1..4 | 7.5..10.5 moving platform (top 2.5, moving in x) | 16 checkpoint |
//   22 monster (its eye 16..28) | 29..31 spikes | 34.5..37.5 shop | 44 boss | 50 bossdoor |
//   56 finish | 60 hidemesh
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// Layer numbers. The player is built on 9 and monsters on 11, and the player's masks come out
	/// as 1 &lt;&lt; 8 = 256 and 1 &lt;&lt; 10 = 1024.
	/// </summary>
	const int ground = 8, shoplayer = 10;

	/// <summary>
	/// Fills the engine's scene and resource tables. The camera arm is built once here, so every
	/// later level load shares that one asset.
	/// </summary>
	public static void Register(int players) {
		Engine.scenes["mainmenu"] = mainmenu;
		var arm = cameraarm();
		Engine.scenes["level1"] = () => level(1, players, arm);
		Engine.scenes["level2"] = () => level(2, players, arm);
		Engine.scenes["senbdl"] = senbdl;
		Engine.resources["gun"] = gun();
	}

	/// <summary>
	/// With asset set, the object stays outside the scene as a template. The parent is set before
	/// the position, so x and y end up local to the parent.
	/// </summary>
	static GameObject obj(string name, Transform parent, float x, float y, bool asset = false) {
		var g = asset ? Engine.Asset(name) : new GameObject(name);
		if (parent != null) g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	static GameObject box(GameObject g, float w, float h, bool trigger, int layer = 0) {
		var b = g.AddComponent<BoxCollider2D>();
		b.size = new Vector2(w, h);
		b.isTrigger = trigger;
		g.layer = layer;
		return g;
	}

	static GameObject particle(string name) {
		var p = obj(name, null, 0, 0, true);
		p.AddComponent<ParticleSystem>().emissionRate = 30;
		return p;
	}

	static GameObject panel(string name, Transform parent, bool isblack) {
		var p = obj(name, parent, 0, 0);
		p.AddComponent<Animator>();
		p.AddComponent<UIshowhide>().isblack = isblack;
		return p;
	}

	static Button button(string name, GameObject parent) { return obj(name, parent.transform, 0, 0).AddComponent<Button>(); }

	/// <summary>
	/// Title's UIpressstart and LevelSelect's UIbackout both get the MainMenu panel and its
	/// Continue button. UIini gets both menu panels, and unlocklevels gets the level1 and level2
	/// buttons in that order.
	/// </summary>
	static void mainmenu() {
		var title = panel("Title", null, false);
		var menu = panel("MainMenu", null, false);
		var first = button("Continue", menu);
		button("Levels", menu);
		var press = title.AddComponent<UIpressstart>();
		press.mainmenu = menu;
		press.mainfirstselect = first;
		var select = panel("LevelSelect", null, false);
		var back = select.AddComponent<UIbackout>();
		back.outlayer = new List<GameObject> { menu };
		back.outfirstselect = first;
		obj("unlocklevels", null, 0, 0).AddComponent<unlocklevels>().levels = new[] { button("level1", select).gameObject, button("level2", select).gameObject };
		obj("UIini", null, 0, 0).AddComponent<UIini>().hide = new List<GameObject> { menu, select };
		obj("StartLoadLevel", null, 0, 0).AddComponent<StartLoadLevel>().delay = 1;
	}

	static void senbdl() {
		// The camera stands 50 above the centre. The six cubes sit on a circle of radius 5 at 60
		// degree steps, e.g. cube1 at (2.5, 4.33) and cube3 at (-5, 0).
		var cam = obj("Camera", null, 0, 50);
		cam.AddComponent<Camera>();
		cam.AddComponent<SENBDLCameraAnimation>();
		obj("MainCube", null, 0, 0).AddComponent<SENBDLMainCube>().glowColor = new Color(1, 0.5f, 0.2f);
		for (int i = 0; i < 6; i++) {
			var c = obj("cube" + i, null, 5 * Mathf.Cos(i * Mathf.PI / 3), 5 * Mathf.Sin(i * Mathf.PI / 3));
			c.AddComponent<MeshRenderer>();
			c.AddComponent<Light>();
			c.AddComponent<SENBDLGlowingOrbitingCube>();
		}
	}

	static void level(int number, int players, GameObject arm) {
		// pause looks up LevelManager and AudioLowPassFilter with GetComponent in its Start, so
		// all of them must sit on this one object.
		var lm = obj("LevelManager", null, 0, 0);
		lm.AddComponent<AudioSource>();
		lm.AddComponent<AudioLowPassFilter>();
		var m = lm.AddComponent<LevelManager>();
		m.levelnumber = number;
		m.getfrompref = false;
		m.PlayerNumber = players;
		// Each load builds a fresh player template for the level number, while the camera arm is
		// the shared template.
		m.Characterpfb = player(number);
		m.Camerapfb = arm;
		// There are two black panels. Canvas_Black stays a child of the manager and is not
		// assigned here, while the root CanvasBlack is the one the manager gets.
		panel("Canvas_Black", lm.transform, true);
		m.CanvasBlack = panel("CanvasBlack", null, true);
		m.cointext = obj("Coins", lm.transform, 0, 0).AddComponent<Text>();
		m.lifetext = obj("Lives", lm.transform, 0, 0).AddComponent<Text>();
		// health1..health5 sit at x 1..5 under the manager, and start1..start4 sit at x 0..3, y 1.
		m.healthp = Enumerable.Range(1, 5).Select(i => obj("health" + i, lm.transform, i, 0)).ToArray();
		m.startplace = Enumerable.Range(1, 4).Select(i => obj("start" + i, null, i - 1, 1).transform).ToList();
		var p = lm.AddComponent<pause>();
		p.pausepanel = panel("PausePanel", lm.transform, false);
		p.gameoverpanel = panel("GameOver", lm.transform, false);
		// Both panels begin hidden; pause activates them when pausing or on gameover.
		p.pausepanel.SetActive(false);
		p.gameoverpanel.SetActive(false);

		// With the box centred on the object, centre 31 and width 78 give x -8..70, and height 2
		// around y -1 puts the top at 0. The wall at -6 spans y 0..8.
		box(obj("ground", null, 31, -1), 78, 2, false, ground);
		box(obj("wall", null, -6, 4), 1, 8, false, ground);
		// The top is at 2.35 + 0.15 = 2.5. Being kinematic, it gets no gravity and no push-out
		// from Step. moveground starts it at 1.5 per second and reverses it every 2 s, so its
		// centre runs from 9 to 12 and back.
		var platform = box(obj("platform", null, 9, 2.35f), 3, 0.3f, false, ground);
		platform.tag = "moveground";
		platform.AddComponent<Rigidbody2D>().isKinematic = true;
		platform.AddComponent<moveground>().velocity = new Vector2(1.5f, 0);
		var cp = box(obj("checkpoint", null, 16, 1), 1, 2, true).AddComponent<checkpoint>();
		cp.respawnposition = cp.transform;
		cp.lightcube = obj("lightcube", cp.transform, 0, 1.5f);
		cp.lightcube.AddComponent<Light>();
		cp.lightcube.SetActive(false);
		monster("monster", 22, 50, 400);
		box(obj("spikes", null, 30, 0.25f), 2, 0.5f, true).AddComponent<bodyhurtplayer>().canavoid = false;
		// It is on layer 10 so the player's WhatIsShop mask matches it. It keeps the default
		// shootrate upgrade at price 300.
		box(obj("shop", null, 36, 1.5f), 3, 3, true, shoplayer).AddComponent<shop>();
		// The door is solid on the ground layer, covering x 49.5..50.5 and y 0..6. It holds the
		// boss (100 health, 500 coins) and a particle template.
		var door = box(obj("bossdoor", null, 50, 3), 1, 6, false, ground).AddComponent<bossdoor>();
		door.boss = monster("boss", 44, 100, 500);
		door.doorpartical = particle("doorparticle");
		box(obj("finish", null, 56, 1), 1, 2, true).AddComponent<finish>().manageri = m;
		var hide = obj("hidemesh", null, 60, 1);
		hide.AddComponent<MeshRenderer>();
		hide.AddComponent<hidemesh>();
	}

	static GameObject monster(string name, float x, int health, int coin) {
		// The 1 by 1.6 solid box centred at y 0.8 puts its bottom on the ground top. With a
		// dynamic body, gravity and Step's push-out keep it there.
		var g = box(obj(name, null, x, 0.8f), 1, 1.6f, false, 11);
		g.tag = "Enermy";
		g.AddComponent<Rigidbody2D>();
		var m = g.AddComponent<monster>();
		m.health = health;
		m.coin = coin;
		m.hitpartical = particle("hitparticle");
		// The eye trigger is 12 wide, covering x 16..28 for the monster at 22. Step never
		// separates two dynamic bodies, so the player can walk into the monster and still overlap
		// its body trigger.
		box(obj("eye", g.transform, 0, 0), 12, 4, true).AddComponent<monstereye>().themonster = m;
		box(obj("body", g.transform, 0, 0), 1.2f, 1.6f, true).AddComponent<bodyhurtplayer>();
		return g;
	}

	static GameObject player(int number) {
		// A player template on layer 9 whose 0.8 by 1.8 box ends 0.9 below centre. The ground
		// checks at -0.95 sit 0.05 under it, and the wall checks at ±0.5 sit 0.1 outside its
		// sides.
		var p = box(obj("player", null, 0, 0, true), 0.8f, 1.8f, false, 9);
		p.tag = "Player";
		p.AddComponent<Rigidbody2D>();
		p.AddComponent<Animator>();
		var dust = p.AddComponent<spawnpartical>();
		dust.wallpartical = obj("walldust", p.transform, 0.4f, 0).AddComponent<ParticleSystem>();
		dust.jumppartical = particle("jumpdust");
		dust.deadpartical = particle("deadparticle");
		obj("flash", p.transform, 0, 0).AddComponent<ParticleSystem>();
		obj("groundcheckf", p.transform, 0.35f, -0.95f);
		obj("groundcheckb", p.transform, -0.35f, -0.95f);
		obj("groundcheckc", p.transform, 0, -0.95f);
		obj("wallcheckfm", p.transform, 0.5f, 0);
		obj("wallcheckfu", p.transform, 0.5f, 0.6f);
		obj("wallcheckbm", p.transform, -0.5f, 0);
		obj("wallcheckbu", p.transform, -0.5f, 0.6f);
		obj("hitpoint", p.transform, 1, 0);
		obj("BackDirection", p.transform, 0, 0).transform.rotation = new Quaternion(0, 1, 0, 0);
		var model = obj("model", p.transform, 0, 0);
		var c = p.AddComponent<charactercontroller>();
		c.mainmodel = obj("body", model.transform, 0, 0).transform;
		c.mainmodel.gameObject.AddComponent<MeshRenderer>();
		c.allmodel = model.transform;
		c.lefthand = obj("lefthand", model.transform, -0.1f, 0.2f).transform;
		c.righthand = obj("righthand", model.transform, 0.1f, 0.2f).transform;
		c.dao = obj("dao", model.transform, 0.5f, 0);
		// hitbox is a separate template, not a child, so an instantiated player still points at
		// this template. wallpartical is a child, so the copy gets its own copied ParticleSystem.
		c.hitbox = box(obj("hitbox", null, 0, 0, true), 1.5f, 1.5f, true).AddComponent<hitbox>().gameObject;
		c.hitbox.GetComponent<hitbox>().hittime = 0.3f;
		c.skill = number == 2 ? charactercontroller.skills.slowmo : charactercontroller.skills.flash;
		c.WhatIsGround = 1 << ground;
		c.WhatIsShop = 1 << shoplayer;
		c.GroundCheckRadius = 0.1f;
		c.maxhealth = 5;
		c.walkspeed = 5;
		c.runspeed = 8;
		c.minspeed = 0.2f;
		c.a = 40;
		c.aair = 20;
		c.grounddrag = 10;
		c.airdrag = 2;
		c.jumpspeed = 8;
		c.walljumpspeed = new Vector2(5, 8);
		c.pushwalljumpspeed = new Vector2(3, 12);
		return p;
	}

	// A prefab asset, shared by every level load of the run.
	static GameObject cameraarm() {
		var g = obj("cameraarm", null, 0, 0, true);
		var follower = g.AddComponent<Follower>();
		follower.xoffset = 2;
		follower.yoffset = 1;
		follower.zoffset = 10;
		follower.rlspeed = 3;
		follower.followspeed = 20;
		var cam = obj("Camera", g.transform, 0, 0);
		cam.AddComponent<Camera>();
		cam.AddComponent<Animator>();
		return g;
	}

	static GameObject gun() {
		var g = obj("gun", null, 0, 0, true);
		g.AddComponent<AudioSource>();
		var gc = g.AddComponent<gun>();
		gc.startbulletspeed = 15;
		gc.random = 0.5f;
		obj("muzzle", g.transform, 0.15f, 0);
		obj("fire", g.transform, 0.15f, 0).AddComponent<Animator>();
		gc.firelight = obj("firelight", g.transform, 0.15f, 0).AddComponent<Animator>();
		// The bullet is its own template outside the gun's tree, so a copied gun still refers to
		// this one. Zero gravity keeps its flight straight under Step.
		var b = box(obj("bullet", null, 0, 0, true), 0.2f, 0.2f, true);
		b.tag = "Bullet";
		b.AddComponent<Rigidbody2D>().gravityScale = 0;
		var bc = b.AddComponent<bullet>();
		bc.damage = 10;
		bc.damagelost = 4;
		bc.hittime = 0.2f;
		bc.GroundPartical = particle("groundparticle");
		gc.bullet = b;
		return g;
	}
}
