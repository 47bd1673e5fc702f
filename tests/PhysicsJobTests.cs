using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PhysicsJobTests
{
	static GameObject Thing(string name, Vector3 at, string tag = "Untagged", int layer = 0)
	{
		var go = new GameObject(name) { tag = tag, layer = layer };
		go.transform.position = at;
		return go;
	}

	static StringWriter Play(Action level, params string[] commands)
	{
		var output = new StringWriter();
		Runner.Load(new[] { level }, output);
		foreach(var line in commands)
			Runner.Command(line);
		return output;
	}

	[Fact]
	public void Fire1HurtsTheEnemyInSightAndSpendsARoundEvenOnAMiss()
	{
		Health enemy = null;
		PlayerChangeGuns guns = null;
		Play(() =>
		{
			var player = Thing("player", new Vector3(0, 1, 0), "Player", 8);
			player.AddComponent<CharacterController>();
			var camera = Thing("camera", new Vector3(0, 1, 0), "MainCamera");
			camera.transform.parent = player.transform;
			camera.AddComponent<Camera>();
			camera.AddComponent<PlayerShoot>().hit_particle = UnityEngine.Object.Prefab(new GameObject("hit"));
			guns = camera.AddComponent<PlayerChangeGuns>();
			guns.PlayersHand = camera.transform;
			var gun = new GameObject("gun");
			gun.AddComponent<AudioSource>().clip = new AudioClip { name = "shot" };
			var flash = new GameObject("flash");
			flash.AddComponent<Renderer>();
			flash.AddComponent<Light>();
			flash.transform.parent = gun.transform;
			gun.AddComponent<GunBase>().MuzzleFlash_model = flash.transform;
			guns.Gun1 = UnityEngine.Object.Prefab(gun);
			var target = Thing("enemy", new Vector3(0, 1, 5), "Enemy", 10);
			target.AddComponent<Collider>();
			enemy = target.AddComponent<Health>();
		}, "wait 0.1", "key Fire1", "wait 1");
		var ammo = (GunBase)guns.PlayersGun.GetComponent(typeof(GunBase));
		Assert.InRange(enemy.health, 81, 90);
		Assert.Equal(19, ammo.ammo_loaded);
		var health = enemy.health;
		foreach(var line in new[] { "turn 0 180 0", "key Fire1", "wait 1" })
			Runner.Command(line);
		Assert.Equal(health, enemy.health);
		Assert.Equal(18, ammo.ammo_loaded);
	}

	[Fact]
	public void AKeyedDoorOpensOnlyForThePlayerHoldingItsKey()
	{
		Animation door = null;
		var output = Play(() =>
		{
			var player = Thing("player", new Vector3(0, 1, 0), "Player", 8);
			player.AddComponent<CharacterController>();
			player.AddComponent<CollectKeys>();
			var key = Thing("key", new Vector3(10, 1, 0), layer: 2);
			key.AddComponent<Collider>().isTrigger = true;
			key.AddComponent<KeyGain>().keyNo = 2;
			door = Thing("door model", new Vector3(0, 1, 10)).AddComponent<Animation>();
			door.AddClip(new AnimationClip { length = 1 }, "open");
			var trigger = Thing("door", new Vector3(0, 1, 10), layer: 2);
			trigger.AddComponent<Collider>().isTrigger = true;
			trigger.AddComponent<AudioSource>();
			var script = trigger.AddComponent<AnimatedDoor>();
			script.Level_model = door.transform;
			script.keyNumber = 2;
			script.AnimationSound = new AudioClip { name = "door" };
		}, "goto 0 1 10", "goto 0 1 0");
		Assert.DoesNotContain("sound: door", output.ToString());
		Assert.False(door.IsPlaying("open"));
		foreach(var line in new[] { "goto 10 1 0", "goto 0 1 0", "goto 0 1 10" })
			Runner.Command(line);
		Assert.Contains("Collected Key", output.ToString());
		Assert.Contains("sound: door", output.ToString());
		Assert.True(door.IsPlaying("open"));
	}
}
