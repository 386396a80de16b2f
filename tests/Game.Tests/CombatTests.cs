/*
 * Checks combat in level1 by driving the game with Play helpers and Host input, then reading scene
 * objects, UI text and fields. Every wait is a fixed frame count and every Put a fixed x, so the
 * asserts hold only while the game's timers and the level layout stay as they are.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class CombatTests {
	[Fact]
	public void HitsCostHealthAndDeathRespawnsWithALifeLess() {
		Start("level1");
		Put(19.5f);
		Host.Frames(10, "KAFlash=1");
		Assert.True(Find("health5").activeSelf);
		// Running right from 27 costs exactly one point, and X below 28 shows the player was
		// stopped; 30 more frames must not cost a second point.
		Put(27);
		Host.Frames(30, "KArunLR=1");
		Assert.False(Find("health5").activeSelf);
		Assert.True(Find("health4").activeSelf);
		Assert.True(X < 28);
		Host.Frames(30, "KArunLR=1");
		Assert.True(Find("health4").activeSelf);

		Die();
		Assert.True(Get<Animator>("CanvasBlack").GetBool("show"));
		Assert.NotNull(Find("deadparticle"));
		// Counted from the end of Die: the cutoff is 1000 at 15 frames, the player is back at x 0
		// between 36 and 38, the model returns by 75 with lives down from 3 to 2, and by 90 the
		// cutoff is 22000 and the fade is off.
		Host.Frames(15);
		Assert.Equal(1000, Get<AudioLowPassFilter>("LevelManager").cutoffFrequency);
		Host.Frames(21);
		Assert.NotEqual(0f, X, 1);
		Host.Frames(2);
		Assert.Equal(0f, X, 1);
		Assert.False(Find("model").activeSelf);
		Host.Frames(37);
		Assert.True(Find("model").activeSelf);
		Assert.Equal("2", Get<Text>("Lives").text);
		Assert.True(Find("health5").activeSelf);
		Host.Frames(15);
		Assert.Equal(22000, Get<AudioLowPassFilter>("LevelManager").cutoffFrequency);
		Assert.False(Get<Animator>("CanvasBlack").GetBool("show"));
	}

	[Fact]
	public void DyingWithNoLifeLeftIsGameOver() {
		Start("level1");
		// With no lives left, the model stays hidden and control stays off 200 frames later, so no
		// respawn follows.
		Player.life = 0;
		Die();
		Assert.True(Find("GameOver").activeSelf);
		Assert.True(Get<Animator>("GameOver").GetBool("show"));
		Host.Frames(200);
		Assert.False(Find("model").activeSelf);
		Assert.False(Player.cancontrol);
	}

	[Fact]
	public void BulletsKillTheMonsterAndItsCoinsGoToThePlayer() {
		Start("level1");
		Put(15);
		FireRight(60);
		Assert.Null(Find("monster"));
		Assert.Equal("400", Get<Text>("Coins").text);
		Assert.Equal("4", Get<Text>("Lives").text);
		Assert.NotNull(Find("hitparticle"));
	}

	[Fact]
	public void TheEyeLocksTheMonsterOnAndHitsStunIt() {
		Start("level1");
		Assert.Equal(0, Get<Rigidbody2D>("monster").velocity.x);
		Put(17);
		Host.Frames(5);
		Assert.Equal(-2, Get<Rigidbody2D>("monster").velocity.x);
		FireRight(1);
		// Waits up to 50 frames for a bullet to lower health from 50; the monster then moves at 3
		// for at least 9 frames and is back at -2 after 11.
		for (int n = 0; Get<monster>("monster").health == 50 && n < 50; n++) Host.Frames(1);
		Assert.Equal(3, Get<Rigidbody2D>("monster").velocity.x);
		Host.Frames(9);
		Assert.Equal(3, Get<Rigidbody2D>("monster").velocity.x);
		Host.Frames(2);
		Assert.Equal(-2, Get<Rigidbody2D>("monster").velocity.x);
	}

	[Fact]
	public void EachAddlifecoinCoinsGiveALife() {
		Start("level1");
		// 700 coins add lives one per frame, 3 to 4 and then 5, and no more after that.
		Host.Send("player", "addcoin", "700");
		Host.Frames(1);
		Assert.Equal("700", Get<Text>("Coins").text);
		Assert.Equal("4", Get<Text>("Lives").text);
		Host.Frames(1);
		Assert.Equal("5", Get<Text>("Lives").text);
		Host.Frames(1);
		Assert.Equal("5", Get<Text>("Lives").text);
	}

	[Fact]
	public void HoldingBuyInTheShopBuysTheUpgrade() {
		Start("level1");
		var gun = All<gun>("gun")[0];
		Host.Send("player", "addcoin", "400");
		Put(36);
		// A 10-frame hold takes 200 coins, which come back a frame later with shoottime unchanged;
		// a 20-frame hold spends all 400 and divides shoottime by 1 + 400/300, about 0.0857.
		Host.Frames(10, "KABuy");
		Assert.Equal("200", Get<Text>("Coins").text);
		Host.Frames(1);
		Assert.Equal("400", Get<Text>("Coins").text);
		Assert.Equal(0.2f, gun.shoottime);
		Host.Frames(20, "KABuy");
		Host.Frames(1);
		Assert.Equal("0", Get<Text>("Coins").text);
		Assert.Equal(0.2f / (1 + 400 / 300f), gun.shoottime, 4);

		Host.Frames(1, "P");
		Host.Send("player", "addcoin", "400");
		Host.Frames(20, "KABuy");
		Host.Frames(1);
		Assert.Equal("400", Get<Text>("Coins").text);
	}

	[Fact]
	public void CheckpointLightsAndBecomesTheRespawnPoint() {
		Start("level1");
		Assert.False(Find("lightcube").activeSelf);
		// The checkpoint lights within 160 frames, and the next respawn is at x 16.
		Host.Frames(160, "KArunLR=1");
		Assert.True(Find("lightcube").activeSelf);
		Die();
		Host.Frames(80);
		Assert.Equal(16, X, 1);
	}

	[Fact]
	public void KillingTheBossOpensItsDoor() {
		Start("level1");
		Put(37);
		FireRight(150);
		Assert.Null(Find("boss"));
		Assert.Null(Find("bossdoor"));
		Assert.NotNull(Find("doorparticle"));
	}
}
