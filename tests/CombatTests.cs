/*
 * Plays the arena through Game's helpers as a player would, walking, turning and pressing keys by
 * runner commands, then checks health, ammo, scores and what is left in the scene. Each test
 * starts afresh through Arena, which loads the levels and clicks through the menu at a difficulty.
 * Play returns only what its own commands printed, so sounds and messages can be matched step by
 * step. Tests run one at a time because the runner's scene and clock are static.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class CombatTests
{
	/// <summary>
	/// The enemy's animations are read from a separate object named after it with " model" added.
	/// </summary>
	static Animation Model(string name) => Get<Animation>(name + " model");

	[Fact]
	public void Fire1HurtsTheEnemyInSightAndSpendsARoundEvenOnAMiss()
	{
		Arena();
		// Walking to 8 1 6 sets off the proximity spawner, and the two seconds let its enemy come
		// close and stop, as the running-then-shooting test checks.
		Play("goto 8 1 6", "wait 2");
		var enemy = Get<Health>("Enemy");
		Face(enemy.transform.position);
		Assert.Contains("sound: gun 1 shot", Play("key Fire1"));
		Assert.InRange(enemy.health, 66, 75);
		Assert.Contains("Ammo: 19", Play("screen"));
		Assert.True(Get<PlayerChangeGuns>("Camera").PlayersGun.transform.Find("Muzzle flash").renderer.enabled);
		Assert.NotNull(Find("Hit particle"));
		var health = enemy.health;
		// Yaw 90 faces along +x, away from the enemy, so this shot leaves its health as it was yet
		// still spends a round, 19 to 18.
		Play("turn 0 90 0", "wait 0.5", "key Fire1");
		Assert.Equal(health, enemy.health);
		Assert.Contains("Ammo: 18", Play("screen"));
	}

	[Fact]
	public void ActivateFacingTheGunPickupSwapsGunsAndGivesItsKey()
	{
		Arena();
		var held = Get<PlayerChangeGuns>("Camera");
		Assert.Equal("Gun 1", held.PlayersGun.name);
		// Activating without standing at the pickup leaves gun 1 in hand.
		Play("key Activate");
		Assert.Equal("Gun 1", held.PlayersGun.name);
		Play("goto -4 1 4", "key Activate");
		Assert.Equal("Gun 2", held.PlayersGun.name);
		Assert.Null(Find("Gun 2 pickup"));
		Assert.NotNull(Find("Gun 1 dropped"));
		Assert.True(Get<CollectKeys>("Player").hasKey4);
		// Gun 2's clip holds 5, as the scoped-gun test sees again after its reload.
		Assert.Contains("Ammo: 5", Play("screen"));
	}

	[Fact]
	public void AThrownGrenadeExplodesAndKillsTheEnemyAndThePickupFillsUp()
	{
		Arena();
		Play("goto 3 1 -4");
		Assert.NotNull(Find("Grenade pickup"));
		Play("goto 8 1 6", "wait 2");
		Face(Find("Enemy").transform.position);
		// A shot and then the soldier's leave the enemy less health than the blast's first hit, so
		// its second hit, through the sensor, lands on a dead enemy.
		Play("key Fire1");
		Assert.Contains("Grenade Thrown", Play("hold Grenade", "wait 0.3", "release Grenade", "wait 0.1"));
		// A second throw straight after the first prints no throw, and the count stays at 9.
		Assert.DoesNotContain("Grenade Thrown", Play("hold Grenade", "wait 0.3", "release Grenade", "wait 0.1"));
		Assert.Contains("Grenades: 9", Play("screen"));
		Play("wait 2.7");
		Assert.Null(Find("Enemy"));
		Assert.NotNull(Find("Explosion"));
		Assert.Equal(1, Get<StatsScreen>("Stats").Grenade_score);
		Assert.Equal(1, Get<StatsScreen>("Stats").Kills_score);
		// The blast hits the enemy twice, yet only one ragdoll is left.
		Assert.Single(Runner.objects, go => go.name == "Ragdoll");
		// Going back to the pickup spot fills the grenades from 9 to 10 and uses up the pickup.
		Assert.Contains("sound: grenade gained", Play("goto 3 1 -4"));
		Assert.Null(Find("Grenade pickup"));
		Assert.Contains("Grenades: 10", Play("screen"));
	}

	[Fact]
	public void AnEnemyRunsAtThePlayerThenStandsAndShootsAimingItsSpine()
	{
		Arena("Simple");
		Play("goto 8 1 6", "wait 0.3");
		var enemy = Get<EnemyAI>("Enemy");
		Assert.Same(Player.transform, enemy.target);
		Assert.True(Model("Enemy").IsPlaying("run"));
		Play("wait 2");
		Assert.True(Model("Enemy").IsPlaying("shoot"));
		// Once it shoots, it stands between 5.5 and 6 units from the player.
		Assert.InRange(Vector3.Distance(enemy.transform.position, Player.transform.position), 5.5f, 6);
		Assert.True(Get<Health>("Player").health < 100);
		Assert.Same(Player.transform, Get<SpineAim>("Enemy").target);
		// A shot that hits nothing still waits the fire interval.
		var shots = Enumerable.Range(0, 500).Select(_ => Play("wait 0.02").Contains("sound: Enemy shot")).ToList();
		// Zip pairs each frame with the next, so two shooting frames in a row fail the test.
		Assert.DoesNotContain(true, shots.Zip(shots.Skip(1), (shot, next) => shot && next));
	}

	[Fact]
	public void TheSoldierStaysNearThePlayerAndShootsTheFirstEnemyInItsSensor()
	{
		Arena();
		// Six seconds let the soldier close in before its distance is measured.
		Play("wait 6");
		var soldier = Get<EnemyAI>("Soldier");
		Assert.InRange(Vector3.Distance(soldier.transform.position, Player.transform.position), 1.5f, 3.5f);
		var shots = Play("goto 8 1 6", "wait 3");
		Assert.Equal("Enemy", soldier.target.name);
		Assert.Contains("sound: Soldier shot", shots);
	}

	[Fact]
	public void ADeadEnemyLeavesARagdollThatGoesAfterItsTime()
	{
		Arena();
		var at = KillTheProximityEnemy();
		Assert.Null(Find("Enemy"));
		var ragdoll = Find("Ragdoll");
		// The ragdoll stands exactly where the enemy was when the shooting began.
		Assert.Equal(at, ragdoll.transform.position);
		Assert.Equal(-1, Get<WaveControl>("Player").EnemysInWave);
		Play("wait 10");
		Assert.Null(Find("Ragdoll"));
		// Ten seconds later the ragdoll is gone and an entrance particle marks the same spot.
		Assert.Equal(at, Find("Entrance particle").transform.position);
	}

	[Fact]
	public void AWaveSpawnsNearThePlayerAndItsLastKillCallsTheNext()
	{
		Assert.Contains("sound: commander message 1", Arena());
		Assert.True(Get<AudioSource>("Camera").volume < 0.8f);
		Assert.Contains("First Wave Ready", Play("wait 5"));
		// Walking to 0 1 9 starts the first wave, counted as one enemy.
		Play("goto 0 1 9");
		Assert.Equal(1, Get<WaveControl>("Player").EnemysInWave);
		Play("wait 2.1");
		Assert.NotNull(Find("Entrance particle"));
		Play("wait 2.5");
		Assert.True(Get<CollectKeys>("Player").hasKey3);
		Assert.Null(Find("Wave 1 spawner"));
		Face(Find("Enemy").transform.position);
		// Two seconds of held fire kill the wave's one enemy; its death plays the second message,
		// moves to wave 2 and leaves two grenade supplies.
		var kill = Play("hold Fire1", "wait 2", "release Fire1", "screen");
		Assert.Contains("sound: commander message 2", kill);
		Assert.Contains("WAVE: 2", kill);
		Assert.Equal(2, Runner.objects.Count(go => go.name == "Grenade supplies"));
		Play("wait 2.5");
		Assert.Equal(2, Get<WaveControl>("Player").Wave);
		Assert.Equal(2, Get<WaveControl>("Player").EnemysInWave);
	}

	[Fact]
	public void TheProximitySpawnerSpawnsOneEnemyOnce()
	{
		Arena();
		Play("goto 8 1 6", "wait 0.1");
		// The enemy enters eight units further along z than the spot walked to.
		Assert.Equal(new Vector3(8, 1, 14), Find("Entrance particle").transform.position);
		Assert.Null(Find("Proximity spawner"));
		// Leaving and coming back spawns no second enemy, as the spawner is gone.
		Play("goto 0 1 0", "goto 8 1 6", "wait 0.1");
		Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"), e => e.name == "Enemy");
	}

	[Fact]
	public void TheSniperRifleFiresAlongItsForwardAndReloadsAnEmptyClip()
	{
		Arena();
		var target = Get<Health>("Sniper target");
		var shot = Play("key Fire1");
		Assert.Contains("sound: sniper shot", shot);
		Assert.Contains("Recoiled", shot);
		Assert.InRange(target.health, 981, 990);
		// Holding Fire2 for a second shows the full-screen zoom texture and narrows the post's
		// camera below 60 degrees.
		Assert.Contains("Texture 0 0 800 600 sniper zoom", Play("hold Fire2", "wait 1", "screen"));
		Assert.True(Get<Camera>("Sniper post").fieldOfView < 60);
		var health = target.health;
		Play("wait 0.5", "key Fire1");
		Assert.InRange(target.health, health - 38, health - 20);
		// Holding Fire1 for three seconds empties the clip; after three more idle seconds five
		// rounds are loaded again.
		Assert.Contains("Reloading", Play("release Fire2", "hold Fire1", "wait 3"));
		Play("release Fire1", "wait 3");
		Assert.Equal(5, Get<SniperRifle>("Sniper post").ammo_loaded);
	}

	[Fact]
	public void AHeadShotDoublesTheDamageAndCounts()
	{
		Arena();
		Play("goto 8 1 6", "wait 2");
		var enemy = Get<Health>("Enemy");
		Face(enemy.transform.Find("Head").position);
		Play("key Fire1");
		// A head shot leaves 32 to 50, against 66 to 75 for a body shot in the first test, and
		// adds one to the head-shot tally.
		Assert.InRange(enemy.health, 32, 50);
		Assert.Equal(1, Get<StatsScreen>("Stats").HeadShots_score);
	}

	[Fact]
	public void AShotPushesTheCrateAndReloadRefillsTheClipAfterItsTime()
	{
		Arena();
		Play("goto 4 1 -8");
		Face(Find("Crate").transform.position);
		Play("key Fire1");
		Assert.True(Find("Crate").transform.position.x > 6);
		// The key takes two frames, so the refill lands between about 2.94 and 3.14 seconds after
		// Reload: still 19 at the first screen, 20 at the second.
		Assert.Contains("sound: reload", Play("wait 0.5", "key Reload", "wait 2.9"));
		Assert.Contains("Ammo: 19", Play("screen"));
		Assert.Contains("Ammo: 20", Play("wait 0.2", "screen"));
	}

	[Fact]
	public void Gun2sScopeDoublesDamageBehindItsOverlayAndAnEmptyClipReloads()
	{
		Arena();
		Play("goto -4 1 4", "key Activate", "goto 8 1 6", "wait 2");
		var enemy = Get<Health>("Enemy");
		Face(enemy.transform.position);
		var scoped = Play("hold Fire2", "wait 0.1", "key Fire1", "screen");
		Assert.Contains("Texture 0 0 800 600 zoom", scoped);
		Assert.DoesNotContain("crosshair", scoped);
		Assert.True(Get<Camera>("Camera").fieldOfView < 60);
		Assert.InRange(enemy.health, 32, 50);
		// Over 5.1 seconds of held fire the five-round clip empties and the reload sounds.
		Assert.Contains("sound: reload", Play("release Fire2", "hold Fire1", "wait 5.1"));
		Assert.Contains("Ammo: 5", Play("release Fire1", "wait 3", "screen"));
		// Taking up gun 1 again while zoomed lets the view out.
		Play("goto -4 1 3");
		Face(Find("Gun 1 dropped").transform.position);
		// Activate is pressed while Fire2 is still held, so the swap happens zoomed in.
		Play("hold Fire2", "wait 0.1", "key Activate");
		Assert.Equal("Gun 1", Get<PlayerChangeGuns>("Camera").PlayersGun.name);
		Assert.Contains("crosshair", Play("wait 5.1", "screen"));
		// The view is back at 60 degrees, and the crosshair shows again.
		Assert.Equal(60, Get<Camera>("Camera").fieldOfView);
	}

	[Fact]
	public void TheSoldierGoesAroundAWallToFollowThePlayerOutOfSight()
	{
		Arena();
		// The walk goes to -4 1 -17 and then sideways to -10 1 -17; six seconds later the soldier
		// must be past z -14.5 and within 1.5 to 3.5 units.
		Play("wait 6", "goto -4 1 -17", "goto -10 1 -17", "wait 6");
		var soldier = Find("Soldier").transform.position;
		Assert.True(soldier.z < -14.5f);
		Assert.InRange(Vector3.Distance(soldier, Player.transform.position), 1.5f, 3.5f);
	}
}
