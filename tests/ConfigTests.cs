/*
 * Checks how levels are loaded from the config resource and when the realtime wait ends. A level
 * is looked up by name, and an unknown name gives null. A truncated file or a missing one leaves
 * nothing loaded and logs an error that names the problem.
 */
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ConfigTests : World
{
	[Fact]
	public void TheShippedConfigLoadsAndFindsLevelsByName()
	{
		GameConfigManager manager = new GameObject("config").AddComponent<GameConfigManager>();
		Assert.True(manager.loaded);
		MahjongLevel level = manager.getLevel("yinyang");
		Assert.Equal("3x3basic01", level.layout);
		Assert.Equal(5, level.assignment.Length);
		Assert.Null(manager.getLevel("nowhere"));
	}

	[Fact]
	public void AMissingOrMalformedFileLeavesTheManagerUnloaded()
	{
		File.WriteAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "brokenConfig.txt"), "levels: [ {name: ");
		Assert.Null(MahjongGameConfigLoader.load("brokenConfig"));
		Assert.Contains(Engine.log, l => l.StartsWith("Error: Config file malformed"));
		// The private static fileName picks the resource that GameConfigManager reads, so pointing
		// it at a name with no file tests the missing case. The finally block sets it back to
		// languageMahjong, or every later test would load no levels.
		FieldInfo fileName = typeof(GameConfigManager).GetField("fileName", BindingFlags.NonPublic | BindingFlags.Static);
		fileName.SetValue(null, "missingConfig");
		try
		{
			GameConfigManager manager = new GameObject("config").AddComponent<GameConfigManager>();
			Assert.False(manager.loaded);
			Assert.Null(manager.getLevel("yinyang"));
			Assert.Contains("Error: Config file missing: missingConfig", Engine.log);
		}
		finally
		{
			fileName.SetValue(null, "languageMahjong");
		}
	}

	static IEnumerator Finish(float seconds, bool[] done)
	{
		yield return Wait.WaitForSecRealtime(seconds);
		done[0] = true;
	}

	[Fact]
	public void WaitForSecRealtimeEndsAfterItsSeconds()
	{
		bool[] done = { false };
		// The wait must still be running after 29 frames and must have ended two frames later, so
		// this check depends on the engine's frame length.
		new GameObject("waiter").AddComponent<Wait>().StartCoroutine(Finish(0.5f, done));
		Engine.Frames(29);
		Assert.False(done[0]);
		Engine.Frames(2);
		Assert.True(done[0]);
	}
}
