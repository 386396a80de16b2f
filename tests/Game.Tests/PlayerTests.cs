/*
 * Checks the player's movement and shooting through the named inputs, reading body velocity,
 * animator values, particle rates and gun fields after fixed frame counts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class PlayerTests {
	[Fact]
	public void WalkRunJumpAndComeToRest() {
		Start("level1");
		Host.Frames(50, "KArunLR=1");
		// Running holds 5, speed-up 8, and 30 idle frames stop the player; a jump sets 8 upward,
		// one more 20 frames later sets 8 again, and a third does not.
		Assert.Equal(5, Body.velocity.x, 2);
		Host.Frames(50, "KArunLR=1", "KASpeedUp=1");
		Assert.Equal(8, Body.velocity.x, 2);
		Host.Frames(30);
		Assert.Equal(0, Body.velocity.x);
		Host.Frames(1, "KAjump");
		Assert.Equal(8, Body.velocity.y, 2);
		Assert.NotNull(Find("jumpdust"));
		Host.Frames(20);
		Host.Frames(1, "KAjump");
		Assert.Equal(8, Body.velocity.y, 2);
		Host.Frames(20);
		Host.Frames(1, "KAjump");
		Assert.True(Body.velocity.y < 8);
	}

	[Fact]
	public void WallSlideAndWallJump() {
		Start("level1");
		JumpOnTheWall();
		Assert.True(Get<Animator>("player").GetBool("onwall"));
		// On the wall, dust emits at 10; pushing right, the slide falls no faster than 0.5; idle
		// sliding raises the dust to 55; a wall jump gives (5, 8), and the dust stops within 5
		// frames.
		Assert.Equal(10, Get<ParticleSystem>("walldust").emissionRate);
		Host.Frames(20, "KArunLR=1");
		Assert.InRange(Body.velocity.y, -0.5f, 0);
		Host.Frames(10);
		Assert.Equal(55, Get<ParticleSystem>("walldust").emissionRate);
		Host.Frames(1, "KAjump");
		Assert.Equal(new Vector2(5, 8), Body.velocity);
		Host.Frames(5);
		Assert.Equal(0, Get<ParticleSystem>("walldust").emissionRate);
		// Pushing off the wall: an air jump while still rising faster than a jump adds only height.
		Put(0);
		JumpOnTheWall();
		Host.Frames(1, "KArunLR=-1", "KAjump");
		// With left held the jump gives (3, 12); an air jump 11 frames later keeps at least 90
		// percent of x and lifts y above 16.
		Assert.Equal(new Vector2(3, 12), Body.velocity);
		Host.Frames(11);
		float vx = Body.velocity.x;
		Host.Frames(1, "KAjump");
		Assert.InRange(Body.velocity.x, vx * 0.9f, vx);
		Assert.True(Body.velocity.y > 16);
	}

	[Fact]
	public void StandingOnTheMovingPlatformRidesAlong() {
		Start("level1");
		Host.Frames(60, "KArunLR=1");
		Host.Frames(1, "KArunLR=1", "KAjump");
		Host.Frames(20, "KArunLR=1");
		Host.Frames(60);
		// The player rests at y 3.4 with the platform's speed; over 25 frames the platform moves
		// -0.75 and carries the player 0.7 to 0.8 left.
		Assert.Equal(3.4f, Find("player").transform.position.y, 2);
		Assert.Equal(Get<moveground>("platform").getvelocity().x, Player.groundspeed.x);
		float start = X, platform = Find("platform").transform.position.x;
		Host.Frames(25);
		Assert.Equal(-0.75f, Find("platform").transform.position.x - platform, 2);
		Assert.InRange(X - start, -0.8f, -0.7f);
	}

	[Fact]
	public void BothGunsFireAtTheCooldownTheLeftAfterItsDelay() {
		Start("level1");
		var left = All<gun>("gun")[0];
		Host.Frames(1, "KAfire");
		// Counts of 1, 2 and 3 bullets after 1, 6 and 12 frames show both guns firing, the left
		// one later; after 55 idle frames a 5-frame burst gives one again.
		Assert.Single(All<Rigidbody2D>("bullet"));
		Host.Frames(5, "KAfire");
		Assert.Equal(2, All<Rigidbody2D>("bullet").Length);
		Host.Frames(6, "KAfire");
		Assert.Equal(3, All<Rigidbody2D>("bullet").Length);
		Assert.All(All<Rigidbody2D>("bullet"), b => Assert.Equal(15, b.velocity.x));
		// A new clip: the left gun waits again.
		Host.Frames(55);
		Host.Frames(5, "KAfire");
		Assert.Single(All<Rigidbody2D>("bullet"));

		Host.Frames(1, "P");
		// P gives shoottime 0.2 / 3.5 and bulletspeed 22.5, the add calls still succeed, and shots
		// facing left then go at -22.5.
		Assert.Equal(0.2f / 3.5f, left.shoottime, 4);
		Assert.Equal(22.5f, left.bulletspeed);
		Assert.True(Player.addshootrate(1));
		Assert.True(Player.addbulletspeed(1));
		Host.Frames(50, "KArunLR=-1");
		Host.Frames(1, "KAfire");
		Assert.All(All<Rigidbody2D>("bullet"), b => Assert.Equal(-22.5f, b.velocity.x));
	}

	[Fact]
	public void DraggingOffAWallTheRightGunFiresBackAtHalfCooldown() {
		Start("level1");
		JumpOnTheWall();
		Host.Frames(5, "KArunLR=1");
		Host.Frames(16, "KArunLR=1", "KAfire");
		var bullets = All<Rigidbody2D>("bullet");
		// After leaving the wall to the right, 16 frames of fire give three bullets, all at 15.
		Assert.Equal(3, bullets.Length);
		Assert.All(bullets, b => Assert.Equal(15, b.velocity.x));
	}

	[Fact]
	public void BulletsLoseDamagePerHitAndDieOnTheGround() {
		Start("level1");
		Put(-4);
		Host.Frames(1, "KArunLR=-1");
		Host.Frames(1, "KAfire");
		Host.Frames(10);
		// Fired left from -4, the bullet is gone within 10 frames with a groundparticle; one hit
		// takes the monster from 50 to 40 and leaves the bullet at damage 6.
		Assert.Empty(All<bullet>("bullet"));
		Assert.NotNull(Find("groundparticle"));

		Put(15);
		FireRight(1);
		Host.Frames(25);
		Assert.Equal(40, Get<monster>("monster").health);
		Assert.Equal(6, Get<bullet>("bullet").damage);
	}

	[Fact]
	public void HitboxAtTheHitpointHurtsTheMonster() {
		Start("level1");
		Put(20.2f);
		Host.Send("player", "creathitbox");
		Host.Frames(1);
		// The hitbox appears 1 unit right of the player, costs the monster 10 within 2 frames and
		// is gone 10 frames later.
		Assert.Equal(X + 1, Find("hitbox").transform.position.x, 2);
		Host.Frames(2);
		Assert.Equal(40, Get<monster>("monster").health);
		Host.Frames(10);
		Assert.Null(Find("hitbox"));
	}

	[Fact]
	public void FlashDashesOnceInTheAir() {
		Start("level1");
		Host.Frames(1, "KAFlash=1");
		// A dash sets (22, 0) with no gravity, and gravity is back within 7 frames; one air dash
		// works, holding gives no second, and after landing it works again.
		Assert.Equal(new Vector2(22, 0), Body.velocity);
		Assert.Equal(0, Body.gravityScale);
		Host.Frames(7);
		Assert.Equal(1, Body.gravityScale);
		Assert.InRange(Body.velocity.x, 1, 5);
		Host.Frames(30);
		Host.Frames(1, "KAjump");
		Host.Frames(1, "KAFlash=1");
		Assert.Equal(22, Body.velocity.x);
		Host.Frames(40, "KAFlash=1");
		Assert.True(Body.velocity.x < 22);
		Host.Frames(60);
		Host.Frames(1, "KAFlash=1");
		Assert.Equal(22, Body.velocity.x);
	}

	[Fact]
	public void SlowmoEasesTimeDownAndBack() {
		Start("level2");
		Host.Frames(40, "KAFlash=1");
		// Holding flash in level2 brings timeScale to 0.25 and fixedDeltaTime to 0.005, which is
		// 0.02 times 0.25, and 100 frames restore 1.
		Assert.Equal(0.25f, Time.timeScale);
		Assert.Equal(0.005f, Time.fixedDeltaTime, 4);
		Host.Frames(100);
		Assert.Equal(1, Time.timeScale);
	}
}
