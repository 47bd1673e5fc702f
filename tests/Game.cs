using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's levels as a player does, by the runner's commands.</summary>
static class Game
{
	static StringWriter output;

	/// <summary>Starts at the menu.</summary>
	public static void Start()
	{
		output = new StringWriter();
		Runner.Load(Levels.All, output);
	}

	/// <summary>Starts and plays from the menu into the arena at that difficulty.</summary>
	public static string Arena(string difficulty = "Normal")
	{
		Start();
		return Play("wait 3.1", "click Start", "click " + difficulty, "key Space");
	}

	/// <summary>Carries out the commands and returns what they printed.</summary>
	public static string Play(params string[] commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach(var command in commands)
			Runner.Command(command);
		return output.ToString().Substring(from);
	}

	public static GameObject Find(string name) => Runner.objects.Find(go => go.name == name);
	public static T Get<T>(string name) where T : Component => (T)Find(name).GetComponent(typeof(T));
	public static GameObject Player => GameObject.FindWithTag("Player");

	/// <summary>Turns the player so that its eyes face the point.</summary>
	public static void Face(Vector3 point)
	{
		var eyes = GameObject.FindWithTag("MainCamera").transform.position;
		var way = point - eyes;
		double yaw = Math.Atan2(way.x, way.z) * 180 / Math.PI, pitch = -Math.Atan2(way.y, Math.Sqrt(way.x * way.x + way.z * way.z)) * 180 / Math.PI;
		Play(FormattableString.Invariant($"turn {pitch} {yaw} 0"));
	}

	/// <summary>Walks up to the proximity spawner and shoots its enemy dead; returns where it stood.</summary>
	public static Vector3 KillTheProximityEnemy()
	{
		Play("goto 8 1 6", "wait 2");
		var at = Find("Enemy").transform.position;
		Face(at);
		Play("hold Fire1", "wait 2", "release Fire1");
		return at;
	}
}
