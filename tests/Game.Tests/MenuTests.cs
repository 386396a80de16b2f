/*
 * Drives the main menu scene: the title opens the menu, level select shows locks kept in prefs,
 * and continue and load by name change scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests {
	[Fact]
	public void TitleOpensTheMainMenuAndCancelBringsItBack() {
		Start("mainmenu");
		Assert.False(Cursor.visible);
		Assert.False(Find("MainMenu").activeSelf);
		Assert.False(Get<Animator>("LevelSelect").GetBool("show"));
		// The cursor stays hidden; 20 frames of Return open the menu with Continue selected and
		// hide the title.
		Host.Frames(20, "Return");
		Assert.True(Find("MainMenu").activeSelf);
		Assert.Same(Get<Button>("Continue"), Engine.selected);
		Assert.False(Find("Title").activeSelf);

		Host.Send("LevelSelect", "SetActive", "true");
		Host.Send("MainMenu", "hide");
		Host.Send("level1", "Select");
		Host.Frames(20);
		Assert.False(Find("MainMenu").activeSelf);
		// After the sent messages open level select, Cancel brings the menu back with Continue
		// selected again.
		Host.Frames(20, "Cancel");
		Assert.True(Get<Animator>("MainMenu").GetBool("show"));
		Assert.Same(Get<Button>("Continue"), Engine.selected);
		Assert.False(Find("LevelSelect").activeSelf);

		// Holding Z with M must leave no saved prefs.
		Host.Frames(1, "Z", "M");
		Assert.Empty(Engine.Prefs);
	}

	[Fact]
	public void LevelsStayLockedUntilUnlocked() {
		Start("mainmenu");
		Host.Send("LevelSelect", "SetActive", "true");
		Host.Frames(1);
		// Opening level select writes levelamount 2 and keeps level2 locked until levellock2 is 1,
		// which shows a frame later.
		Assert.Equal(2, PlayerPrefs.GetInt("levelamount"));
		Assert.True(Get<Button>("level1").interactable);
		Assert.False(Get<Button>("level2").interactable);
		PlayerPrefs.SetInt("levellock2", 1);
		Host.Frames(1);
		Assert.True(Get<Button>("level2").interactable);
		// Not the first run: the locks stay as saved.
		Application.LoadLevel("mainmenu");
		Host.Frames(2);
		Assert.Equal(1, PlayerPrefs.GetInt("levellock2"));
	}

	[Fact]
	public void ContinueLoadsTheLastLevelAndLevelsLoadByName() {
		Start("mainmenu");
		// Continue first loads level1 and records it, after a visit to level2 it loads level2, and
		// loading by name takes between 45 and 55 frames.
		Host.Send("StartLoadLevel", "loadlevelbypref");
		Host.Frames(1);
		Assert.Equal("level1", Engine.scene);
		Assert.Equal(1, PlayerPrefs.GetInt("lasttimelevel"));

		Application.LoadLevel("level2");
		Host.Frames(2);
		Application.LoadLevel("mainmenu");
		Host.Frames(2);
		Host.Send("StartLoadLevel", "loadlevelbypref");
		Host.Frames(1);
		Assert.Equal("level2", Engine.scene);

		Application.LoadLevel("mainmenu");
		Host.Frames(2);
		Host.Send("StartLoadLevel", "loadlevelbyname", "level1");
		Host.Frames(45);
		Assert.Equal("mainmenu", Engine.scene);
		Host.Frames(10);
		Assert.Equal("level1", Engine.scene);
	}
}
