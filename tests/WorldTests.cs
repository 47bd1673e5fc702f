/*
 * Tests that set up a scene with Arena, drive it with command strings passed to Play (goto, wait,
 * axis, hold, release, key, turn, screen), then check the returned text and the state of named
 * objects. Inside each test the steps run in order, so later checks depend on where earlier
 * commands left the player.
 */
using UnityEngine;
using Xunit;
using static Game;

public class WorldTests
{
	[Fact]
	public void TheHudShowsHealthGrenadesAmmoCrosshairFrameRateAndTheHintNearAGun()
	{
		Arena();
		// The HUD is captured after waiting 1.5 seconds; the frame-rate label is expected to read
		// 50.00.
		var hud = Play("wait 1.5", "screen");
		Assert.Contains("Box 0 580 100 20 HEALTH: 100", hud);
		Assert.Contains("Box 350 580 100 20 Grenades: 10", hud);
		Assert.Contains("Box 700 580 100 20 Ammo: 20", hud);
		Assert.Contains("Label 375 275 50 50 crosshair", hud);
		Assert.Contains("Label 0 0 0 0 50.00", hud);
		Assert.DoesNotContain("to pick up a gun", hud);
		// The pickup hint appears only after moving to -4 1 4.
		Assert.Contains("Label 350 500 100 20 Press 'Activate' (Default E) to pick up a gun", Play("goto -4 1 4", "screen"));
	}

	[Fact]
	public void DamageFlashesAndAHealthPackHealsOnlyAHurtPlayer()
	{
		Arena("Simple");
		Play("goto -3 1 -4");
		Assert.NotNull(Find("Health pickup"));
		// Walking from -8 1 -5 to -8 1 -6.2 takes health from 100 to 50.
		var hurt = Play("goto -8 1 -5", "goto -8 1 -6.2", "screen");
		Assert.Contains("Lesser Damage applied", hurt);
		Assert.Contains("Texture 0 0 800 600 hurt", hurt);
		Assert.Contains("HEALTH: 50", hurt);
		Assert.Contains("sound: health gained", Play("goto -3 1 -4"));
		Assert.Null(Find("Health pickup"));
		// The pack raises health from 50 to 70, a gain of 20.
		Assert.Equal(70, Get<Health>("Player").health);
		Assert.Equal(1, Get<StatsScreen>("Stats").HealthPacks_score);
	}

	[Fact]
	public void KeysOpenTheirDoorWhichClosesBehindAndTheRemoverTakesThemAll()
	{
		Arena();
		var keys = Get<CollectKeys>("Player");
		var door = Get<Animation>("Door model");
		Assert.True(keys.hasKey1);
		// With only the first key, reaching the door leaves it closed; the second key is collected
		// at 10 1 4.
		Assert.DoesNotContain("sound: door", Play("goto 10 1 0"));
		Assert.False(door.IsPlaying("open"));
		Assert.Contains("Collected Key", Play("goto 10 1 4"));
		Assert.True(keys.hasKey2);
		Assert.Null(Find("Key pickup"));
		Assert.Contains("sound: door", Play("goto 10 1 0"));
		Assert.True(door.IsPlaying("open"));
		Assert.Equal(0.5f, door["open"].speed);
		// Passing beyond the door plays the open animation backwards at speed -0.5 and also clears
		// both keys.
		var leaving = Play("goto 10 1 -4");
		Assert.Contains("sound: door", leaving);
		Assert.Equal(-0.5f, door["open"].speed);
		Assert.Contains("Removed all Keys", leaving);
		Assert.False(keys.hasKey1 || keys.hasKey2);
	}

	[Fact]
	public void TheElevatorCarriesThePlayerUntilItStepsOff()
	{
		Arena();
		Play("goto -8 1 0");
		// On the elevator the player is parented under its trigger; stepping off to -4 1 0 clears
		// the parent.
		Assert.Equal("Elevator trigger", Player.transform.parent.name);
		Assert.Equal("Elevator", Player.transform.parent.parent.name);
		Play("goto -4 1 0");
		Assert.Null(Player.transform.parent);
	}

	[Fact]
	public void ThePlayerModelIdlesRunsWalksAndJumps()
	{
		Arena();
		var model = Get<Animation>("Player model");
		Play("wait 0.1");
		Assert.True(model.IsPlaying("idle"));
		Play("axis Vertical 1", "wait 0.1");
		Assert.True(model.IsPlaying("run"));
		Play("hold Fire2", "wait 0.1");
		Assert.True(model.IsPlaying("walk"));
		// Holding Fire2 turns run into walk; jump is checked after placing the player at height 3.
		Play("release Fire2", "axis Vertical 0", "goto 0 3 0", "wait 0.1");
		Assert.True(model.IsPlaying("jump"));
	}

	[Fact]
	public void WalkingIntoTheCratePushesItUntilItBumpsTheWall()
	{
		Arena();
		var bump = Play("goto 4 1 -8", "goto 8 1 -8");
		// The player goes to x 8 but the crate ends at 8.5, compared to three decimals.
		Assert.Equal(8.5f, Find("Crate").transform.position.x, 3);
		Assert.Contains("sound: crate", bump);
	}

	[Fact]
	public void AHitParticleGoesAfterItsTime()
	{
		Arena();
		Play("turn 45 0 0", "key Fire1");
		Assert.NotNull(Find("Hit particle"));
		Play("wait 0.5");
		Assert.Null(Find("Hit particle"));
	}

	[Fact]
	public void TheLightMovesAndTurnsBack()
	{
		Arena();
		var light = Find("Light").transform;
		float x = light.position.x;
		Play("wait 1");
		// The light gains 1 unit in the first second but only 3 after five seconds in total.
		Assert.Equal(x + 1, light.position.x, 1);
		Play("wait 4");
		Assert.Equal(x + 3, light.position.x, 1);
	}
}
