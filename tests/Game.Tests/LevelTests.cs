/*
 * Checks level setup and flow: what starting a level writes to prefs and sets on cameras and
 * players, scene changes that wait for fades, restart, camera follow and the pause and mute keys.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class LevelTests {
	[Fact]
	public void LevelStartSpawnsThePlayerWithItsCameraAndHud() {
		Start("level1");
		Assert.Equal(1, PlayerPrefs.GetInt("lasttimelevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("levellock1"));
		Assert.Equal(0, Player.keyorjoy);
		Assert.Equal(0f, X, 2);
		Assert.Equal(new Rect(0, 0, 1, 1), Get<Camera>("Camera").rect);
		Assert.Equal("3", Get<Text>("Lives").text);
		Assert.True(Find("health5").activeSelf);
	}

	[Theory]
	[InlineData(2, "(0.00, 0.25, 0.50, 0.50) (0.50, 0.25, 0.50, 0.50)")]
	[InlineData(3, "(0.00, 0.50, 0.50, 0.50) (0.50, 0.50, 0.50, 0.50) (0.00, 0.00, 0.50, 0.50)")]
	[InlineData(4, "(0.00, 0.50, 0.50, 0.50) (0.50, 0.50, 0.50, 0.50) (0.00, 0.00, 0.50, 0.50) (0.50, 0.00, 0.50, 0.50)")]
	public void EachPlayerGetsItsSplitScreenRect(int players, string rects) {
		Start("level1", players);
		Assert.Equal(rects, string.Join(" ", All<Camera>("Camera").Select(c => c.rect)));
		Assert.Equal(new[] { 5, 1, 3, 4 }.Take(players), All<charactercontroller>("player").Select(c => c.keyorjoy));
	}

	[Fact]
	public void ControlSchemesComeFromPlayerPrefs() {
		Scenes.Register(1);
		// Engine.Start runs no frame, so getfrompref and the prefs are set before any frame runs;
		// three frames later the two players have schemes 2 and 4.
		Engine.Start("level1");
		Get<LevelManager>("LevelManager").getfrompref = true;
		PlayerPrefs.SetInt("PlayerNumber", 2);
		PlayerPrefs.SetInt("op1", 2);
		PlayerPrefs.SetInt("op2", 4);
		Host.Frames(3);
		Assert.Equal(new[] { 2, 4 }, All<charactercontroller>("player").Select(c => c.keyorjoy));
	}

	[Fact]
	public void FinishLoadsTheNextLevelAndTheLastGoesToTheMenu() {
		Start("mainmenu");
		Application.LoadLevel("level1");
		Host.Frames(3);
		Put(55);
		// Reaching 55 starts the fade; the scene is still level1 at 95 frames and level2 by 105,
		// and loadnextlevel from level2 goes to the menu.
		Host.Frames(10, "KArunLR=1");
		Assert.True(Get<Animator>("Canvas_Black").GetBool("show"));
		Host.Frames(85);
		Assert.Equal("level1", Engine.scene);
		Host.Frames(10);
		Assert.Equal("level2", Engine.scene);
		Host.Frames(3);
		Host.Send("LevelManager", "loadnextlevel");
		Host.Frames(101);
		Assert.Equal("mainmenu", Engine.scene);
	}

	[Fact]
	public void RestartAndReturnToTheMenu() {
		Start("level2", 2);
		Put(10);
		Time.timeScale = 0.5f;
		Host.Send("LevelManager", "restartlevel");
		// restartlevel resets the time scale at once; the reload keeps level2 with the player at x
		// 0 and both camera arms at z -6.
		Assert.Equal(1, Time.timeScale);
		Host.Frames(104);
		Assert.Equal("level2", Engine.scene);
		Assert.Equal(0f, X, 2);
		Assert.All(All<Transform>("cameraarm"), t => Assert.Equal(-6, t.position.z));
		Host.Send("LevelManager", "returntomainmenu");
		Host.Frames(101);
		Assert.Equal("mainmenu", Engine.scene);
	}

	[Fact]
	public void CameraFollowsWithALookAheadAndShakes() {
		Start("level1");
		Host.Frames(100, "KArunLR=1");
		var arm = Find("cameraarm").transform.position;
		// The arm leads the player by 0.5 to 2 units running right and trails by as much running
		// left; shakeCamera sets Blend and fires the Shake trigger.
		Assert.InRange(arm.x - X, 0.5f, 2f);
		Assert.Equal(-10, arm.z);
		Host.Frames(100, "KArunLR=-1");
		Assert.InRange(Find("cameraarm").transform.position.x - X, -2f, -0.5f);
		Host.Send("player", "shakeCamera", "0.5");
		Assert.Equal(0.5f, Get<Animator>("Camera").GetFloat("Blend"));
		Assert.Equal("trigger", Engine.Parameters(Get<Animator>("Camera"))["Shake"]);
	}

	[Fact]
	public void KeysMuteAndPausePauses() {
		Start("level1");
		// Alpha1 with Alpha0 mutes and with Alpha9 restores full volume; Escape stops time so 20
		// frames of input leave the player at 0, and Start resumes.
		Host.Frames(1, "Alpha1", "Alpha0");
		Assert.Equal(0, Get<AudioSource>("LevelManager").volume);
		Host.Frames(1, "Alpha1", "Alpha9");
		Assert.Equal(1, Get<AudioSource>("LevelManager").volume);

		Host.Frames(1, "Escape");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Get<Animator>("PausePanel").GetBool("show"));
		Host.Frames(20, "KArunLR=1", "KAjump");
		Assert.Equal(0f, X, 2);
		Host.Frames(1, "Start");
		Assert.Equal(1, Time.timeScale);
		Host.Frames(20, "KArunLR=1");
		Assert.False(Find("PausePanel").activeSelf);
		Assert.True(X > 1);
	}

	[Fact]
	public void HidemeshRemovesTheMeshRenderer() {
		Start("level1");
		Assert.Null(Get<MeshRenderer>("hidemesh"));
		Assert.NotNull(Find("hidemesh"));
	}
}
