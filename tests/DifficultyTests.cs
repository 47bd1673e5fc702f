using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DifficultyTests
{
	[Theory]
	[InlineData("Simple", 1.0f, 10)]
	[InlineData("Normal", 0.5f, 20)]
	[InlineData("Hard", 0.25f, 40)]
	public void TheChosenDifficultyChangesEnemyAimAndPlayerDamage(string choice, float spread, int damage)
	{
		EnemyAI enemy = null;
		Health player = null;
		Runner.Load(new Action[]
		{
			() =>
			{
				var camera = new GameObject("camera");
				camera.AddComponent<MainMenu>().StoryScreen = new Texture2D();
				var difficulty = new GameObject("difficulty") { tag = "DifficultyController" };
				difficulty.AddComponent<Difficulty>();
				difficulty.transform.parent = camera.transform;
			},
			() =>
			{
				player = new GameObject("player") { tag = "Player" }.AddComponent<Health>();
				enemy = new GameObject("enemy").AddComponent<EnemyAI>();
				enemy.Character_model = new GameObject("model").AddComponent<Animation>().transform;
				enemy.MuzzleFlash_model = new GameObject("flash").AddComponent<Renderer>().transform;
				enemy.MuzzleFlash_model.gameObject.AddComponent<Light>();
			},
		}, TextWriter.Null);
		foreach(var line in new[] { "wait 0.02", "click Start", "click " + choice, "key Space", "wait 0.1" })
			Runner.Command(line);
		player.SendMessage("ApplyDamage", 20);
		Assert.Equal(spread, enemy.accuracy_change);
		Assert.Equal(100 - damage, player.health);
	}
}
