/*
 * Holds the helpers the test classes inherit: loading scenes through the static Engine, reaching a
 * level through the menu, tapping objects at their screen points and listing tiles. All tests
 * share that static state, so the assembly attribute runs them one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine world with the host's scenes registered.
public abstract class World : IDisposable
{
	protected World()
	{
		Engine.Reset();
		Scenes.Register();
	}

	public void Dispose()
	{
		// The full-version flag goes back to false after each test, since several tests set it to
		// true.
		AppStore.SetFullVersionBought(false);
		Engine.Reset();
	}

	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		// One frame after LoadLevel lets the new scene's objects start before the test reads them.
		Engine.Frame();
	}

	// Loads the game scene for a level, through the menu's persisted managers.
	protected static void Play(string level)
	{
		Load("mahjongMenu");
		GameStateManager.getManager().levelName = level;
		Load("mahjongGame");
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static void TapOn(GameObject go)
	{
		Vector2 p = Host.ScreenPoint(go);
		Host.Tap(p.x, p.y);
	}

	protected static List<MahjongTile> Tiles()
	{
		// The tile list sits in MahjongScene's private tileFactory field and is read by
		// reflection. Matched tiles stay in it with active set to false.
		object factory = typeof(MahjongScene).GetField("tileFactory", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Find("MahjongScene").GetComponent<MahjongScene>());
		return ((MahjongTileFactory)factory).tiles;
	}

	protected static MahjongTile Free(Func<MahjongTile, bool> where)
	{
		return Tiles().First(t => t.active && t.myFactory.isThisSelectable(t) && where(t));
	}

	protected static bool Logged(string line) { return Engine.log.Contains(line); }

	protected static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }
}
