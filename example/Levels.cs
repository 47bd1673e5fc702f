// The start: builds level 0 (the menu) and level 1 (the arena) in code, as the engine's scenes
// would, with blank placeholder art, and runs them from commands on standard input.
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Levels
{
	public static readonly Action[] All = { Menu, Arena };

	public static void Main()
	{
		Runner.Load(All, Console.Out);
		Runner.Run(Console.In);
	}

	/// <summary>
	/// The texture carries nothing but its name, and GUI.DrawTexture and GUI.Label record that name
	/// in the frame's screen entries, so the name is what appears in the output.
	/// </summary>
	static Texture2D Art(string name) => new Texture2D { name = name };

	/// <summary>
	/// A null clip name leaves the source without a clip, and AudioSource.PlayOneShot prints only
	/// for a clip that exists, so such a source stays silent while the component's audio property
	/// still finds it. The source is returned so that a caller can set its volume, as the arena
	/// camera does with 0.8.
	/// </summary>
	static AudioSource Sound(GameObject go, string clip)
	{
		var source = go.AddComponent<AudioSource>();
		source.clip = clip == null ? null : new AudioClip { name = clip };
		return source;
	}

	/// <summary>
	/// The parent is set before the position, and the position setter turns a world point into an
	/// offset from the parent. So x, y and z are world coordinates: a child made at (0, 1.5, 0)
	/// under a parent at (0, 1, 0) sits at world height 1.5, which is 0.5 above its parent.
	/// </summary>
	static GameObject Thing(string name, float x, float y, float z, Transform parent = null, string tag = "Untagged", int layer = 0)
	{
		var go = new GameObject(name) { tag = tag, layer = layer };
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// The size is width on X, height on Y and depth on Z, and the box is solid unless trigger is
	/// true. Returning T lets a caller set members of the exact type, such as center on a
	/// CharacterController.
	/// </summary>
	static T Box<T>(GameObject go, float width, float height, float depth, bool trigger = false) where T : Collider
	{
		var box = go.AddComponent<T>();
		box.size = new Vector3(width, height, depth);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>A trigger volume, on layer 2.</summary>
	static GameObject Volume(string name, float x, float z, float width, float depth)
	{
		// The box is centred at height 1 and is 2 tall, so it spans y 0 to 2 and stands on the
		// floor, whose top is at 0.
		var go = Thing(name, x, 1, z, layer: 2);
		Box<Collider>(go, width, 2, depth, true);
		return go;
	}

	static Transform Model(string name, Transform parent, params string[] clips)
	{
		// The model is a child placed at its parent's own position, so it has no offset from it.
		// Each clip is added under its own name with a length of 1.
		var model = Thing(name, parent.position.x, parent.position.y, parent.position.z, parent);
		var animation = model.AddComponent<Animation>();
		foreach(var clip in clips)
			animation.AddClip(new AnimationClip { name = clip, length = 1 }, clip);
		return model.transform;
	}

	static GameObject Particle(string name)
	{
		var particle = Thing(name, 0, 0, 0);
		// Object.Prefab takes the object and its children out of the scene list, so tag searches
		// never find it and only copies made from it take part in play.
		particle.AddComponent<DelayedDestroy>();
		return Object.Prefab(particle);
	}

	/// <summary>A gun that falls from the hand; it can be taken up again.</summary>
	static GameObject Dropped(string name, int type)
	{
		// The loose gun is tagged Gun, like the pickup in the arena, and gets a solid box and a
		// Rigidbody. Its GunBase receives only the type, so every other field keeps GunBase's own
		// starting value.
		var gun = Thing(name, 0, 0, 0, tag: "Gun");
		Box<Collider>(gun, 0.3f, 0.3f, 0.8f);
		gun.AddComponent<Rigidbody>();
		gun.AddComponent<GunBase>().gun_type = type;
		return Object.Prefab(gun);
	}

	static GameObject Gun(int type)
	{
		var gun = Thing("Gun " + type, 0, 0, 0);
		// The flash is made at world z 0.5 while the gun is at the origin, so it sits 0.5 in front
		// of the gun.
		var flash = Thing("Muzzle flash", 0, 0, 0.5f, gun.transform);
		flash.AddComponent<Renderer>();
		flash.AddComponent<Light>();
		Sound(gun, "gun " + type + " shot");
		var script = gun.AddComponent<GunBase>();
		script.gun_type = type;
		script.MuzzleFlash_model = flash.transform;
		script.gun_recoil = new Vector3(0, 0, -0.05f);
		script.weapon_damage_min = 25;
		script.weapon_damage_max = 35;
		// Only type 2 is changed here: it gets a scope, a shot_speed of 1 and five rounds, both
		// loaded and per clip. Type 1 keeps GunBase's own values for these fields.
		if(type == 2)
		{
			script.hasScope = true;
			script.shot_speed = 1;
			script.ammo_loaded = script.ammo_clip_size = 5;
		}
		return Object.Prefab(gun);
	}

	/// <summary>A soldier of either side: its model, muzzle flash and sensor.</summary>
	static EnemyAI Fighter(string name, float x, float z, string tag, int layer, GameObject hit)
	{
		var fighter = Thing(name, x, 1, z, tag: tag, layer: layer);
		// The controller is 1.6 tall with its centre 0.2 below the object. At height 1 its centre
		// is therefore at 0.8, and it spans y 0 to 1.6, resting on the floor.
		Box<CharacterController>(fighter, 1, 1.6f, 1).center = new Vector3(0, -0.2f, 0);
		Sound(fighter, name + " shot");
		var ai = fighter.AddComponent<EnemyAI>();
		ai.Character_model = Model(name + " model", fighter.transform, "idle", "run", "shoot");
		// The Spine is a direct child of the model and must keep that name, because Arena finds it
		// with Transform.Find, which searches only direct children by exact name.
		Thing("Spine", x, 1.4f, z, ai.Character_model);
		// The flash is placed in world coordinates, 0.3 along X and 0.6 along Z from the fighter,
		// which has no rotation yet.
		ai.MuzzleFlash_model = Thing("Muzzle flash", x + 0.3f, 1.2f, z + 0.6f, fighter.transform).transform;
		ai.MuzzleFlash_model.gameObject.AddComponent<Renderer>();
		ai.MuzzleFlash_model.gameObject.AddComponent<Light>();
		ai.hit_particle = hit;
		ai.speed = 3;
		ai.activation_dist = 20;
		ai.attack_dist = 6;
		// The sensor is a 16 by 16 trigger on layer 2, the same layer that Volume uses, and it is
		// centred on the fighter. Its SetEnemyTarget points back at the fighter's own transform.
		var sensor = Thing("Sensor", x, 1, z, fighter.transform, layer: 2);
		Box<Collider>(sensor, 16, 2, 16, true);
		sensor.AddComponent<SetEnemyTarget>().CharacterModel = fighter.transform;
		return ai;
	}

	static void Menu()
	{
		// MainCamera is the tag that Camera.main searches for.
		var camera = Thing("Main Camera", 0, 1, -10, tag: "MainCamera");
		camera.AddComponent<Camera>();
		var menu = camera.AddComponent<MainMenu>();
		menu.SplashScreen = Art("splash");
		menu.StoryScreen = Art("story");
		menu.GameTitle = Art("title");
		// The difficulty object is a child of the camera at the same point, tagged
		// DifficultyController.
		Thing("Difficulty", 0, 1, -10, camera.transform, "DifficultyController").AddComponent<Difficulty>();
	}

	static void Arena()
	{
		// The floor is a 60 by 60 slab one unit thick, centred at y -0.5. Its top is therefore at
		// y 0, and it reaches from -30 to 30 on X and Z.
		Box<Collider>(Thing("Floor", 0, -0.5f, 0), 60, 1, 60);

		// Prefabs
		var hit = Particle("Hit particle");
		var entrance = Particle("Entrance particle");
		var explosion = Thing("Explosion", 0, 0, 0);
		explosion.AddComponent<Explosion>().explosionRadius = 3;
		// The emitter is added with emit turned off.
		explosion.AddComponent<ParticleEmitter>().emit = false;
		Object.Prefab(explosion);
		var grenade = Thing("Grenade", 0, 0, 0);
		Box<Collider>(grenade, 0.3f, 0.3f, 0.3f);
		// The grenade's Rigidbody, rather than its object, goes to PlayerGrenade.projectile.
		// Instantiating a component copies its whole object and returns the matching copy of that
		// component.
		var thrown = grenade.AddComponent<Rigidbody>();
		// Object.Instantiate remaps only references that point into the hierarchy being copied. A
		// copied grenade therefore still refers to the explosion prefab itself.
		grenade.AddComponent<Grenade>().explosion = explosion;
		Sound(grenade, "grenade bounce");
		Object.Prefab(grenade);
		var ragdoll = Thing("Ragdoll", 0, 1, 0);
		ragdoll.AddComponent<RagdollCleanup>().exit_particle = entrance.transform;
		Thing("Spine", 0, 1.4f, 0, ragdoll.transform);
		Object.Prefab(ragdoll);
		// The enemy uses the Enemy tag on layer 10, and its damage of 5 to 10 is set below the
		// guns' 25 to 35.
		var enemy = Fighter("Enemy", 0, 0, "Enemy", 10, hit);
		enemy.weapon_damage_min = 5;
		enemy.weapon_damage_max = 10;
		var health = enemy.gameObject.AddComponent<Health>();
		health.Character_model = enemy.Character_model;
		health.prefabRagdoll = ragdoll.transform;
		// This works only because Fighter made Spine a direct child of the model.
		enemy.gameObject.AddComponent<SpineAim>().Spine = enemy.Character_model.Find("Spine");
		// The head box spans y 1.6 to 2.0, just above the top of the controller at 1.6. It is on
		// the same layer 10 and tagged Head.
		Box<Collider>(Thing("Head", 0, 1.8f, 0, enemy.transform, "Head", 10), 0.4f, 0.4f, 0.4f);
		// From here on, the enemy exists only as the prefab that the spawners receive through
		// enemy.transform.
		Object.Prefab(enemy);
		var supplies = Thing("Grenade supplies", 0, 1, 0, layer: 2);
		Box<Collider>(supplies, 1, 2, 1, true);
		supplies.AddComponent<GrenadePickup>();
		Object.Prefab(supplies);

		// The player and its camera
		var player = Thing("Player", 0, 1, 0, tag: "Player", layer: 8);
		// This controller is 2 tall with no offset, so at height 1 it spans y 0 to 2.
		Box<CharacterController>(player, 1, 2, 1);
		var life = player.AddComponent<Health>();
		life.hurtSplashScreen = Art("hurt");
		life.deadSplashScreen = Art("dead");
		life.dead_snd = new AudioClip { name = "player dead" };
		life.GainHealth_snd = new AudioClip { name = "health gained" };
		player.AddComponent<WaveControl>();
		var commander = player.AddComponent<CommanderMessages>();
		// Fields are looked up by name, so CommanderMessages needs public fields CommanderMessage1
		// to CommanderMessage13. For a missing name, GetField returns null and SetValue throws a
		// NullReferenceException.
		for(int i = 1; i <= 13; i++)
			typeof(CommanderMessages).GetField("CommanderMessage" + i).SetValue(commander, new AudioClip { name = "commander message " + i });
		for(int i = 1; i <= 9; i++)
		{
			// Spawner i stands at x = 2i - 10, so i = 1 gives -8 and i = 9 gives 8, two units
			// apart along z 20.
			var spawner = Thing("Object spawner " + i, 2 * i - 10, 1, 20).AddComponent<ObjectSpawner>();
			spawner.entrance_particle = entrance.transform;
			spawner.createdObject = supplies.transform;
			// Each spawner's transform fills ObjectCreation1 to ObjectCreation9 in the same order,
			// using the same name lookup as above.
			typeof(CommanderMessages).GetField("ObjectCreation" + i).SetValue(commander, spawner.transform);
		}
		player.AddComponent<CollectKeys>();
		player.AddComponent<Animation_dummy>().Character_model = Model("Player model", player.transform, "idle", "run", "walk", "jump");
		player.AddComponent<RigidbodyPusher>();
		Sound(player, null);

		// The camera is a child of the player at world height 1.5 and is tagged MainCamera, like
		// the menu's camera.
		var camera = Thing("Camera", 0, 1.5f, 0, player.transform, "MainCamera");
		camera.AddComponent<Camera>();
		Sound(camera, "music").volume = 0.8f;
		camera.AddComponent<MusicFader>();
		// A single hand transform is shared by PlayerShoot and PlayerChangeGuns.
		var hand = Thing("Hand", 0.3f, 1.2f, 0.5f, camera.transform).transform;
		var shoot = camera.AddComponent<PlayerShoot>();
		shoot.hit_particle = hit;
		shoot.reload_snd = new AudioClip { name = "reload" };
		shoot.PlayersHand = hand;
		shoot.Zoom_bmp = Art("zoom");
		shoot.GunCamera = Thing("Gun camera", 0, 1.5f, 0, camera.transform).AddComponent<Camera>();
		var guns = camera.AddComponent<PlayerChangeGuns>();
		// Each gun type gets two prefabs, the held one made by Gun and the loose one made by
		// Dropped, and both carry the same gun_type.
		guns.Gun1 = Gun(1);
		guns.Gun1_Rigid = Dropped("Gun 1 dropped", 1);
		guns.Gun2 = Gun(2);
		guns.Gun2_Rigid = Dropped("Gun 2 dropped", 2);
		guns.PlayersHand = hand;
		var grenades = camera.AddComponent<PlayerGrenade>();
		grenades.projectile = thrown;
		grenades.GainGrenade_snd = new AudioClip { name = "grenade gained" };
		camera.AddComponent<PauseMenu>();
		camera.AddComponent<PlayerHud>().CrosshairTexture = Art("crosshair");
		camera.AddComponent<FramesPerSecond>();
		Thing("Stats", 0, 1.5f, 0, camera.transform, "StatsController").AddComponent<StatsScreen>().BackGround = Art("stats background");

		// Pickups, keys, doors and the elevator
		var pickup = Thing("Gun 2 pickup", -4, 1.5f, 4, tag: "Gun");
		Box<Collider>(pickup, 0.5f, 0.5f, 0.5f);
		var offer = pickup.AddComponent<GunBase>();
		offer.gun_type = 2;
		offer.giveKey = 4;
		pickup.AddComponent<Hint>();
		Volume("Health pickup", -3, -4, 1, 1).AddComponent<HealthPickup>();
		Volume("Grenade pickup", 3, -4, 1, 1).AddComponent<GrenadePickup>();
		// Key number 2 matches the door's keyNumber below. The key pickup at z 4 and the remover
		// at z -4 sit on either side of the door at z 0.
		Volume("Key pickup", 10, 4, 1, 1).AddComponent<KeyGain>().keyNo = 2;
		Volume("Key remover", 10, -4, 1, 1).AddComponent<KeyRemove>();
		var door = Volume("Door", 10, 0, 2, 2);
		Sound(door, null);
		var opening = door.AddComponent<AnimatedDoor>();
		// The door's model sits under a frame at x 11, one unit past the centre of the door's
		// trigger.
		opening.Level_model = Model("Door model", Thing("Door frame", 11, 1, 0).transform, "open");
		opening.keyNumber = 2;
		opening.AnimationSound = new AudioClip { name = "door" };
		// The platform is 0.2 thick and centred at -0.1, so its top is level with the floor at y
		// 0. Its trigger covers the same 3 by 3 square.
		var platform = Thing("Elevator", -8, -0.1f, 0);
		Box<Collider>(platform, 3, 0.2f, 3);
		Volume("Elevator trigger", -8, 0, 3, 3).AddComponent<ElevatorScript>().Elevator = platform.transform;
		Volume("Pit", -8, -8, 3, 3).AddComponent<DeadFall>();
		Volume("Exit", 0, -20, 3, 1).AddComponent<EndGame>();

		// Waves and spawners
		for(int wave = 1; wave <= 2; wave++)
		{
			// Wave 1 has one enemy, one spawn point, GiveKey 3 and needsKey3 false. Wave 2 has two
			// enemies, two points, GiveKey 4 and needsKey3 true.
			var spawner = Thing("Wave " + wave + " spawner", 0, 1, 12).AddComponent<KeyedWaveSpawner>();
			spawner.Player = player.transform;
			spawner.entrance_particle = entrance.transform;
			spawner.enemy_entity = enemy.transform;
			spawner.activation_dist = 4;
			spawner.spawnPoint1 = Thing("Wave " + wave + " point 1", -3, 1, 18).transform;
			// For wave 1 the second point is left null.
			spawner.spawnPoint2 = wave == 2 ? Thing("Wave 2 point 2", 3, 1, 18).transform : null;
			spawner.GiveKey = wave + 2;
			spawner.WaitFirstSpawn = 2;
			spawner.WaitBetweenSpawns = 1;
			spawner.EnemysInWave = wave;
			spawner.needsKey3 = wave == 2;
			spawner.waveNumber = wave;
		}
		var proximity = Thing("Proximity spawner", 8, 1, 8).AddComponent<ProximitySpawner>();
		proximity.Player = player.transform;
		proximity.entrance_particle = entrance.transform;
		proximity.enemy_entity = enemy.transform;
		proximity.activation_dist = 3;
		proximity.spawnPoint = Thing("Proximity point", 8, 1, 14).transform;
		// The two points are tagged WayPoint at z -14, with a wall between them that spans x -13
		// to -7.
		Thing("Waypoint west", -15, 1, -14, tag: "WayPoint").AddComponent<WayPoints>();
		Thing("Waypoint east", -5, 1, -14, tag: "WayPoint").AddComponent<WayPoints>();
		Box<Collider>(Thing("Wall", -10, 1, -14), 6, 2, 1);
		// The soldier is Untagged on layer 8, the player's layer. With AutoTargetPlayer off, it is
		// given the player only as friendlytarget.
		var soldier = Fighter("Soldier", -14, 8, "Untagged", 8, hit);
		soldier.AutoTargetPlayer = false;
		soldier.friendlytarget = player.transform;
		soldier.attack_dist = 8;
		soldier.minimalDistance = 1.5f;
		soldier.maximalDistance = 3;
		// This Health gets no model and no ragdoll, unlike the enemy's.
		soldier.gameObject.AddComponent<Health>();

		// Things in the arena
		var crate = Thing("Crate", 6, 0.5f, -8);
		Box<Collider>(crate, 1, 1, 1);
		crate.AddComponent<Rigidbody>();
		crate.AddComponent<CollisionSound>();
		Sound(crate, "crate");
		// The crate wall spans x 9 to 10 and z -10 to -6, beside the crate at x 6.
		Box<Collider>(Thing("Crate wall", 9.5f, 1, -8), 1, 2, 4);
		var lamp = Thing("Light", 0, 5, 10);
		lamp.AddComponent<Light>();
		lamp.AddComponent<LightsMovement>().relativeMovement = new Vector3(1, 0, 0);
		// The post has its own camera at world (-20, 1.5, -20), and the rifle is a child placed
		// just in front of it.
		var post = Thing("Sniper post", -20, 1.5f, -20);
		post.AddComponent<Camera>();
		Sound(post, "sniper shot");
		var rifle = post.AddComponent<SniperRifle>();
		rifle.hit_particle = hit;
		rifle.gun_object = Thing("Sniper rifle", -19.7f, 1.2f, -19.5f, post.transform);
		rifle.Zoom_bmp = Art("sniper zoom");
		rifle.ammo_loaded = rifle.ammo_clip_size = 5;
		// The target stands 8 units along Z from the post, is tagged Enemy and has a health of
		// 1000.
		var target = Thing("Sniper target", -20, 1.5f, -12, tag: "Enemy");
		Box<Collider>(target, 1, 2, 1);
		target.AddComponent<Health>().health = 1000;
	}
}
