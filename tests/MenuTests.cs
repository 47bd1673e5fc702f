/*
 * Drives the menu from the splash screen through credits, controls, the difficulty choice, pausing
 * and the end-of-game screens. It checks what is drawn by the runner's screen command, whose lines
 * give kind, rectangle and text, and each test starts afresh from the splash through Game.Start.
 */
using UnityEngine;
using Xunit;
using static Game;

public class MenuTests
{
	[Fact]
	public void TheMenuFollowsTheSplashAndShowsControlsAndCredits()
	{
		Start();
		Assert.Contains("Texture 0 0 800 600 splash", Play("wait 0.1", "screen"));
		// After three more seconds the splash gives way to the main menu.
		var menu = Play("wait 3", "screen");
		Assert.Contains("Box 300 240 200 120 Main Menu", menu);
		Assert.Contains("Button 320 327.6 160 19.2 Credits", menu);
		Assert.Contains("Created by Sam Porter", Play("click Credits", "screen"));
		Assert.Contains("Mab the Witch", Play("click Return", "click Controls", "screen"));
		Assert.Contains("Main Menu", Play("click Return", "screen"));
	}

	[Theory]
	[InlineData("Simple", 1f, 50)]
	[InlineData("Normal", 0.5f, 0)]
	[InlineData("Hard", 0.25f, -100)]
	public void TheChosenDifficultyIsKeptIntoTheArenaAndScalesAimAndDamage(string choice, float spread, int health)
	{
		Start();
		// Return from the difficulty choice leads back to the main menu.
		Assert.Contains("Main Menu", Play("wait 3.1", "click Start", "click Return", "screen"));
		Assert.Contains("Texture 0 0 800 600 story", Play("click Start", "click " + choice, "wait 1", "screen"));
		// Space leaves the story screen; the health is then read after the walk to -8 1 -8, the
		// spot where the last test sees the player die.
		Play("key Space", "wait 0.1", "goto -8 1 -8");
		Assert.Equal(spread, Get<EnemyAI>("Soldier").accuracy_change);
		Assert.Equal(health, Get<Health>("Player").health);
	}

	[Fact]
	public void WithNoStoryScreenTheChosenDifficultyStartsTheArenaAtOnce()
	{
		Start();
		// Clearing the story screen before Start is clicked makes the choice load the arena at
		// once.
		Get<MainMenu>("Main Camera").StoryScreen = null;
		Play("wait 3.1", "click Start", "click Normal", "wait 0.1");
		Assert.NotNull(Player);
	}

	[Fact]
	public void AfterTheGameTheStatisticsShowThenTheMenu()
	{
		Arena();
		KillTheProximityEnemy();
		Assert.Contains("Player Dead", Play("goto 0 1 6", "goto -8 1 -8"));
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Texture 0 0 800 600 dead", Play("screen"));
		// Eight seconds after death the statistics show; five more bring the splash, three more
		// the menu.
		var stats = Play("wait 8", "screen");
		Assert.Contains("Label 100 120 500 30 Total Kills: 1", stats);
		Assert.Contains("Total Score: 1", stats);
		Assert.Contains("splash", Play("wait 5", "screen"));
		Assert.Contains("Main Menu", Play("wait 3", "screen"));
		Assert.Null(GameObject.FindWithTag("StatsController"));
	}

	[Fact]
	public void TheExitCompletesTheGame()
	{
		Arena();
		Assert.Contains("Completed the game", Play("goto 0 1 -20"));
		Assert.Contains("splash", Play("wait 0.1", "screen"));
	}

	[Fact]
	public void EscapePausesAndTheMenuRestartsOrQuits()
	{
		Arena();
		var paused = Play("key Escape", "hold Fire1", "wait 1", "screen");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Button 360 298.4 80 19.2 Controls", paused);
		Assert.Contains("Ammo: 20", paused);
		Play("release Fire1", "key Escape");
		Assert.Equal(1, Time.timeScale);
		Play("key Escape", "goto 3 1 3");
		Assert.Contains("sound: commander message 1", Play("click Restart"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(new Vector3(0, 1, 0), Player.transform.position);
		// The && runs click Exit only if Escape left the game running, so the assertion passes
		// only when Exit makes Command return false.
		Assert.False(Runner.Command("key Escape") && Runner.Command("click Exit"));
	}
}
