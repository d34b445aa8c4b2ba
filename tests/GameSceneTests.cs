/*
 * Drives the game scene through the test host and reads sound and animation output back from the
 * engine log. It covers building a level's board, tapping tiles to select, lower or swap them,
 * shaking a locked tile, and clearing the board pair by pair to the score screen. Two tests build
 * a MahjongTileFactory or a ScoreManager directly, to check the lock rule and the timed score
 * steps without a scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameSceneTests : World
{
	static void TapTile(MahjongTile tile) { TapOn(tile.box); }

	/// <summary>
	/// Covered means an active tile lies on a higher gridLevel at the same gridX and gridY. Tests
	/// combine this with isThisSelectable when they choose a tile to tap.
	/// </summary>
	static bool Covered(MahjongTile t)
	{
		return Tiles().Any(o => o.active && o.gridLevel > t.gridLevel && o.gridX == t.gridX && o.gridY == t.gridY);
	}

	static bool FrameOn(MahjongTile t) { return t.box.transform.Cast<Transform>().First(c => c.name == "_selectionPlane").GetComponent<Renderer>().enabled; }

	[Fact]
	public void StartGameBuildsTheBoardOfTheLevel()
	{
		PlayerPrefs.SetInt("yinyang", 70);
		Load("mahjongGame");
		var tiles = Tiles();
		Assert.Equal(10, tiles.Count);
		for (int i = 0; i < tiles.Count; i++)
		{
			MahjongTile t = tiles[i];
			Assert.Equal(i.ToString(), t.box.name);
			// Positions follow the grid: gridX 2, gridY 1, gridLevel 1 puts the box at (6, -8,
			// -5), with z dropping by 5 per level.
			Assert.Equal(new Vector3(-18 + t.gridX * 12, -24 + t.gridY * 16, -5 * t.gridLevel).ToString(), t.box.transform.position.ToString());
			Texture face = t.box.transform.Cast<Transform>().First(c => c.name == "tileFace").GetComponent<Renderer>().material.GetTexture("_DecalTex");
			// A tile with foreignLanguage 1 expects a chmn texture and any other an enen one,
			// named by the id padded to three digits, so id 7 gives 007.
			Assert.Equal("_mahjong/words/" + (t.foreignLanguage == 0 ? "enen/" : "chmn/") + t.id.ToString("000"), face.name);
			Assert.False(t.isSelected() || FrameOn(t));
		}
		Assert.Equal("0", Find("scoreText").GetComponent<GUIText>().text);
		Assert.Equal("70", Find("highScoreText").GetComponent<GUIText>().text);
		Assert.Equal(200, GameStateManager.getManager().scoreManager.threeStarsScore);
		Assert.True(Logged("analytics: level started yinyang"));
		Assert.Equal("playing", Find("playManager").GetComponent<PlayMakerFSM>().ActiveStateName);
	}

	[Fact]
	public void EveryIdIsOnTwoTilesOfOneMarkerOneForeign()
	{
		AppStore.SetFullVersionBought(true);
		foreach (string level in new[] { "yinyang", "pagoda", "dragon", "lantern" })
		{
			Play(level);
			var tiles = Tiles();
			// Each assignment entry gives two tiles, so yinyang's 5 entries build 10.
			Assert.Equal(GameStateManager.getManager().actualLevel.assignment.Length * 2, tiles.Count);
			foreach (var pair in tiles.GroupBy(t => t.id))
			{
				Assert.InRange(pair.Key, 1, tiles.Count / 2);
				Assert.Equal(2, pair.Count());
				Assert.Single(pair.Select(t => t.marker).Distinct());
				Assert.Single(pair, t => t.foreignLanguage == 1);
			}
		}
	}

	[Fact]
	public void TapsSelectLowerAndMoveTheSelection()
	{
		Load("mahjongGame");
		MahjongTile first = Free(t => t.foreignLanguage == 1 && !Covered(t));
		TapTile(first);
		Host.Wait(0.5f);
		Assert.True(first.isSelected() && FrameOn(first));
		// A selected tile sits 15 below its resting z of -5 * gridLevel, and the second tap brings
		// it back there.
		Assert.Equal(-15, first.box.transform.position.z - -5 * first.gridLevel, 3);
		Assert.True(Logged("sound: _mahjong/sounds/tap") && Logged("sound: _mahjong/words/chmns/" + first.id.ToString("000")));
		TapTile(first);
		Host.Wait(0.5f);
		Assert.False(first.isSelected() || FrameOn(first));
		Assert.Equal(-5 * first.gridLevel, first.box.transform.position.z, 3);
		MahjongTile other = Free(t => t.id != first.id && !Covered(t));
		TapTile(first);
		TapTile(other);
		Assert.True(other.isSelected() && !first.isSelected());
	}

	[Fact]
	public void ALockedTileShakesAndShowsTheMessage()
	{
		Load("mahjongGame");
		// The tile must be uncovered so the tap lands on it and not on a tile above it.
		MahjongTile locked = Tiles().First(t => !t.myFactory.isThisSelectable(t) && !Covered(t));
		TapTile(locked);
		Assert.False(locked.isSelected());
		Assert.True(Find("lockedMessage").activeSelf);
		// The shake plays on the tapped tile and on its leftNeighbour, and the message is gone two
		// seconds later.
		Assert.True(Logged("animation: shakeAnim1 on " + locked.box.name) && Logged("animation: shakeAnim2 on " + locked.leftNeighbour.box.name));
		Host.Wait(2);
		Assert.Null(Find("lockedMessage"));
	}

	[Fact]
	public void MatchingPairsClearTheLevelToTheScoreScreen()
	{
		Load("mahjongGame");
		while (Tiles().Any(t => t.active))
		{
			// Each pass picks an uncovered, selectable tile whose partner with the same id is also
			// uncovered and selectable. If no such pair remained, First would throw and fail the
			// test.
			MahjongTile a = Tiles().First(t => t.active && t.myFactory.isThisSelectable(t) && !Covered(t) && Tiles().Any(p => p != t && p.id == t.id && p.myFactory.isThisSelectable(p) && !Covered(p)));
			MahjongTile b = Tiles().First(p => p != a && p.id == a.id);
			TapTile(a);
			TapTile(b);
			Host.Wait(2);
			Assert.False(a.active || b.active);
			// After a match, the second tile's savedTile refers to the first tile, and the first
			// tile has been given velocity.
			Assert.Same(a, b.savedTile);
			Assert.True(a.box.GetComponent<Rigidbody>().velocity.magnitude > 0);
		}
		int score = GameStateManager.getManager().scoreManager.getScore();
		Assert.True(score >= 50);
		Assert.Equal(score.ToString(), Find("scoreText").GetComponent<GUIText>().text);
		// One sparkle is expected per removed tile, so yinyang's 10 tiles give 10 clones.
		Assert.Equal(10, Engine.sceneObjects.Count(o => o.name == "sparkle(Clone)"));
		Assert.Equal("scoreScreen", Find("playManager").GetComponent<PlayMakerFSM>().ActiveStateName);
	}

	[Fact]
	public void ATileIsLockedOnlyBetweenActiveNeighboursOnItsLevelAndRow()
	{
		// The middle tile stays selectable with one active tile at 0 in the second argument and
		// with tiles that differ in the first or third argument. A second flanking tile at 2 locks
		// it, and deactivating that tile frees it again.
		var factory = new MahjongTileFactory();
		factory.add(0, 1, 0, 1);
		factory.add(0, 0, 0, 1);
		factory.add(1, 2, 0, 1);
		factory.add(0, 1, 1, 1);
		MahjongTile middle = factory.tiles[0];
		Assert.True(factory.isThisSelectable(middle));
		factory.add(0, 2, 0, 1);
		Assert.False(factory.isThisSelectable(middle));
		factory.tiles[4].active = false;
		Assert.True(factory.isThisSelectable(middle));
	}

	[Fact]
	public void ScoreStepsByTimeSinceTheLastMatch()
	{
		GUIText shown = new GameObject("scoreText").AddComponent<GUIText>();
		ScoreManager score = new ScoreManager();
		score.resetScore();
		// Each match adds points by the time since the previous one: 0.5 s gives 100, 1.5 s gives
		// 50, 2.5 s gives 20 and 3.5 s gives 10. The totals therefore run 100, 150, 170, 180, and
		// scoreText shows the last one.
		foreach (var (seconds, total) in new[] { (0.5f, 100), (1.5f, 150), (2.5f, 170), (3.5f, 180) })
		{
			Host.Wait(seconds);
			score.tileAssignedCorrectly();
			Assert.Equal(total, score.getScore());
		}
		Assert.Equal("180", shown.text);
	}

	[Fact]
	public void TheHighScoreIsSavedOnlyWhenBeaten()
	{
		ScoreManager score = new ScoreManager();
		PlayerPrefs.SetInt("yinyang", 100);
		// Against an old high score of 100, reaching exactly 100 saves nothing, while 110 is saved
		// and becomes oldHighScore.
		score.loadAndSetOldHighScore("yinyang");
		score.addScore(100);
		score.saveHighScore("yinyang");
		Assert.Equal(100, PlayerPrefs.GetInt("yinyang"));
		score.addScore(10);
		score.saveHighScore("yinyang");
		Assert.Equal(110, PlayerPrefs.GetInt("yinyang"));
		Assert.Equal(110, score.oldHighScore);
	}

	[Fact]
	public void VoicesPlayUpToMaxCountAndSoundsFollowTheSettings()
	{
		Load("mahjongGame");
		MahjongAudio audio = MahjongAudio.Audio();
		Engine.log.Clear();
		// Four voice tags are played back to back, but only three word sounds are logged.
		for (int tag = 1; tag <= 4; tag++)
			audio.Play(tag);
		Assert.Equal(3, Engine.log.Count(l => l.StartsWith("sound: _mahjong/words/chmns/")));
		audio.playSound("softWood");
		audio.playClip(Resources.Load("_mahjong/sounds/star1") as AudioClip);
		Assert.True(Logged("sound: _mahjong/sounds/softWood") && Logged("sound: _mahjong/sounds/star1"));

		Host.Wait(1);
		// With the voice setting off, a selecting tap logs no sound at all, the tap sound
		// included.
		MahjongSettings.Instance.SettingVoice = false;
		Engine.log.Clear();
		MahjongTile tile = Free(t => t.foreignLanguage == 1 && !Covered(t));
		TapTile(tile);
		Assert.True(tile.isSelected());
		Assert.DoesNotContain(Engine.log, l => l.StartsWith("sound:"));
	}
}
