/*
 * Drives the play manager's state machine from the end of a level. The score screen counts the
 * score up, lights stars and saves a beaten high score, while replay and next rebuild the board.
 * Escape toggles pause outside the score screen, and the pause buttons forward their taps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayManagerTests : World
{
	static PlayMakerFSM Fsm() { return Find("playManager").GetComponent<PlayMakerFSM>(); }

	// Ends the level with the given score, as the last pair does.
	static void Finish(int score)
	{
		ScoreManager scores = GameStateManager.getManager().scoreManager;
		// resetScore comes first, so the shown score is exactly the argument and not added to what
		// the level had earned.
		scores.resetScore();
		scores.addScore(score);
		GameStateManager.getManager().showScoreScreen();
	}

	/// <summary>
	/// A star counts as lit when an object of that name exists in the scene.
	/// </summary>
	static bool[] Stars() { return new[] { "star1", "star2", "star3" }.Select(s => Find(s) != null).ToArray(); }

	[Fact]
	public void TheScoreScreenCountsTheScoreAndLightsTheStars()
	{
		Load("mahjongGame");
		PlayerPrefs.SetInt("yinyang", 120);
		Finish(150);
		Assert.Equal("scoreScreen", Fsm().ActiveStateName);
		Assert.Equal("1 / 30\nYin\nYang", Text("LevelTitle"));
		Assert.Equal(1, Engine.log.Count(l => l.StartsWith("sound: _mahjong/sounds/greatJob")));
		Assert.True(Find("playManager").GetComponent<AudioSource>().loop);
		// The expectations fit one point per frame: 60 after 60 frames and 150 after 160. The
		// looping audio stops once counting ends.
		Engine.Frames(60);
		Assert.Equal("60", Text("yourScore"));
		Engine.Frames(100);
		Assert.Equal("150", Text("yourScore"));
		// A score of 150 against the three-star score of 200 lights two stars. It also beats the
		// stored 120, so it is shown and saved as the high score.
		Assert.Equal(new[] { true, true, false }, Stars());
		Assert.True(Logged("sound: _mahjong/sounds/star1") && Logged("sound: _mahjong/sounds/star2"));
		Assert.False(Find("playManager").GetComponent<AudioSource>().loop);
		Assert.Equal("150", Text("LevelHighScore"));
		Assert.Equal(150, PlayerPrefs.GetInt("yinyang"));
	}

	[Fact]
	public void StarsLightOnlyFromFiftyAndAllThreeAtTheThreeStarScore()
	{
		foreach (var (score, lit) in new[] { (40, new[] { false, false, false }), (200, new[] { true, true, true }) })
		{
			Load("mahjongGame");
			Finish(score);
			// Two frames beyond the score leave time for the count to finish. A score of 40 lights
			// nothing, and 200 lights all three stars.
			Engine.Frames(score + 2);
			Assert.Equal(lit, Stars());
		}
	}

	[Fact]
	public void NextPlaysTheNextLevelAndReplayTheSameAnew()
	{
		Load("mahjongGame");
		Finish(10);
		TapOn(Find("replayButton"));
		Engine.Frame();
		Assert.Equal("yinyang", GameStateManager.getManager().actualLevel.name);
		Assert.Equal("playing", Fsm().ActiveStateName);
		Assert.Equal(10, Tiles().Count);
		Finish(10);
		TapOn(Find("nextButton"));
		Engine.Frame();
		// Next moves on to pagoda, with 12 tiles and the score text back at 0.
		Assert.Equal("pagoda", GameStateManager.getManager().levelName);
		Assert.Equal(12, Tiles().Count);
		Assert.Equal("0", Find("scoreText").GetComponent<GUIText>().text);
	}

	[Fact]
	public void AnEmptyNextLevelKeepsTheLevel()
	{
		GameStateManager manager = new GameObject("gameStateManager").AddComponent<GameStateManager>();
		// With an empty nextLevel, setNextLevel leaves levelName at yinyang, and a named next
		// level is taken as it is.
		manager.actualLevel = new MahjongLevel { name = "lantern", nextLevel = "" };
		manager.setNextLevel();
		Assert.Equal("yinyang", manager.levelName);
		manager.actualLevel.nextLevel = "dragon";
		manager.setNextLevel();
		Assert.Equal("dragon", manager.levelName);
	}

	[Fact]
	public void EscapePausesAndResumesButNotTheScoreScreen()
	{
		Load("mahjongGame");
		Host.Key(KeyCode.Escape);
		Assert.Equal("paused", Fsm().ActiveStateName);
		Assert.NotNull(Find("pausePanel"));
		Host.Key(KeyCode.Escape);
		Assert.Equal("playing", Fsm().ActiveStateName);
		Assert.Null(Find("pausePanel"));
		Finish(10);
		// Once the score screen shows, Escape leaves the state where it is.
		Host.Key(KeyCode.Escape);
		Assert.Equal("scoreScreen", Fsm().ActiveStateName);
	}

	[Fact]
	public void TheButtonsForwardTheirTaps()
	{
		Load("mahjongGame");
		Host.Key(KeyCode.Escape);
		TapOn(Find("resumeButton"));
		Assert.Equal("playing", Fsm().ActiveStateName);

		Host.Key(KeyCode.Escape);
		GameObject first = Tiles()[0].box;
		TapOn(Find("restartButton"));
		// Unity's == reports a destroyed object as null, so this confirms restart destroyed the
		// old tiles before building 10 new ones.
		Assert.True(first == null);
		Assert.Equal(10, Tiles().Count);

		Host.Key(KeyCode.Escape);
		TapOn(Find("menuButton"));
		Assert.Equal("mahjongMenu", Engine.loadedLevel);
	}

	[Fact]
	public void FindAndSendMessageSkipsAnAbsentOrInactiveTarget()
	{
		Load("mahjongGame");
		ButtonClickFindAndSendMessage restart = new GameObject("button").AddComponent<ButtonClickFindAndSendMessage>();
		restart.TargetGameObjectName = "MahjongScene";
		restart.TargetEvent = "ReStart";
		GameObject scene = Find("MahjongScene");
		// Both an inactive target and an unknown name are skipped: the scene still exists after a
		// frame, and no error is logged.
		scene.SetActive(false);
		restart.OnTouchTap();
		restart.TargetGameObjectName = "nothing";
		restart.OnTouchTap();
		Engine.Frame();
		Assert.True(scene);
		Assert.DoesNotContain(Engine.log, l => l.StartsWith("Error"));
	}
}
