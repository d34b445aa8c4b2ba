/*
 * Drives the menu scene. The play and back buttons swap StartCamera and SwipeCamera and move the
 * touch manager's inputCamera with them. Drags and edge taps page through the levels only while
 * the swipe menu shows, and a page loads its level. Settings read from PlayerPrefs drive the
 * music, and managers kept from the menu survive a trip through the game. GUIResizer's scaling is
 * checked on its own.
 */
using UnityEngine;
using Xunit;

public class MenuTests : World
{
	static MenuStateManager Menu() { return MenuStateManager.getManager(); }
	static Camera Cam(string name) { return Find(name).GetComponent<Camera>(); }
	/// <summary>
	/// Before any paging the group sits at x 100, so any other value after a drag means the pages
	/// moved.
	/// </summary>
	static float GroupX() { return Find("menuBoxGroup").transform.position.x; }

	[Fact]
	public void ThePlayAndBackButtonsSwitchTheMenus()
	{
		Load("mahjongMenu");
		Assert.True(Cam("StartCamera").enabled && !Cam("SwipeCamera").enabled);
		Assert.True(MahjongSettings.Instance.MusicSource.isPlaying);
		// The first level's page lies behind the play button, out of the start camera's view.
		Assert.Equal(Host.ScreenPoint(Find("playButton")).ToString(), ((Vector2)Cam("SwipeCamera").WorldToScreenPoint(Find("page_yinyang").transform.position)).ToString());
		TapOn(Find("playButton"));
		Assert.Equal("mahjongMenu", Engine.loadedLevel);
		Assert.True(Cam("SwipeCamera").enabled && !Cam("StartCamera").enabled);
		Assert.Same(Cam("SwipeCamera"), Menu().myTouchManager.inputCamera);
		Assert.True(Logged("sound: _mahjong/sounds/softWood"));
		Host.Drag(new Vector2(700, 384), new Vector2(300, 384), false, false);
		Assert.NotEqual(100, GroupX());
		TapOn(Find("menuBackButton"));
		Assert.True(Cam("StartCamera").enabled && !Cam("SwipeCamera").enabled);
		Assert.Same(Cam("StartCamera"), Menu().myTouchManager.inputCamera);
	}

	[Fact]
	public void MenuStatusSwitchesTheCamerasOfItsFiller()
	{
		Load("mahjongMenu");
		MenuStatus.setStatus(MenuStatus.SWIPE_MENU);
		Assert.True(Cam("SwipeCamera").enabled && !Cam("StartCamera").enabled);
		// Status 3 matches neither named constant, and neither call with it changes which camera
		// is enabled.
		MenuStatus.setStatus(3);
		Menu().setState(3);
		Assert.True(Cam("SwipeCamera").enabled && !Cam("StartCamera").enabled);
		MenuStatus.setStatus(MenuStatus.START_MENU);
		Assert.True(Cam("StartCamera").enabled && !Cam("SwipeCamera").enabled);
	}

	[Fact]
	public void DragsAndEdgeTapsTurnThePagesOnlyWhileShown()
	{
		Load("mahjongMenu");
		// While the start menu shows, a leftward drag must leave the group at 100 and draw no GUI
		// label.
		Host.Drag(new Vector2(700, 384), new Vector2(300, 384), false, false);
		Host.Wait(1);
		Assert.Equal(100, GroupX());
		Assert.Empty(Engine.guiLabels);
		TapOn(Find("playButton"));
		// Dragging right from the first page leaves the group at 100. A tap near the right edge
		// then brings page_pagoda to x 100 and draws one label, and a tap near the left edge pages
		// back.
		Host.Drag(new Vector2(300, 384), new Vector2(900, 384), false, false);
		Host.Wait(1);
		Assert.Equal(100, GroupX(), 2);
		Host.Tap(1000, 384);
		Host.Wait(1);
		Assert.Equal(100, Find("page_pagoda").transform.position.x, 2);
		Assert.Equal("2 at (496, 651)", Assert.Single(Engine.guiLabels));
		Host.Tap(20, 384);
		Host.Wait(1);
		Assert.Equal(100, GroupX(), 2);
	}

	[Fact]
	public void APageStartsItsLevel()
	{
		Load("mahjongMenu");
		TapOn(Find("playButton"));
		TapOn(Find("page_yinyang"));
		Assert.Equal("mahjongGame", Engine.loadedLevel);
		Assert.Equal("yinyang", GameStateManager.getManager().actualLevel.name);
		Assert.Equal(10, Tiles().Count);
	}

	[Fact]
	public void SettingsAreOnUntilSetOffAndDriveTheMusic()
	{
		// Both stored values, "n" and "yes", read as off, while after DeleteAll both settings read
		// as on. Turning music off writes "n" back.
		PlayerPrefs.SetString("SettingMusic", "n");
		PlayerPrefs.SetString("SettingVoice", "yes");
		Load("mahjongMenu");
		MahjongSettings settings = MahjongSettings.Instance;
		Assert.False(settings.MusicSource.isPlaying || settings.SettingVoice);
		settings.SettingMusic = true;
		settings.ChangeMusic();
		Assert.True(settings.MusicSource.isPlaying);
		settings.SettingMusic = false;
		settings.ChangeMusic();
		Assert.False(settings.MusicSource.isPlaying);
		Assert.Equal("n", PlayerPrefs.GetString("SettingMusic"));
		PlayerPrefs.DeleteAll();
		Assert.True(settings.SettingMusic && settings.SettingVoice);
	}

	[Fact]
	public void TheBackButtonReturnsToTheMenuWithTheManagers()
	{
		Load("mahjongMenu");
		GameStateManager manager = GameStateManager.getManager();
		Load("mahjongGame");
		// This tap near the top-left corner must load the menu while the same GameStateManager
		// instance and the loaded config carry over.
		Host.Tap(50, 730);
		Assert.Equal("mahjongMenu", Engine.loadedLevel);
		Assert.Same(manager, GameStateManager.getManager());
		Assert.True(GameConfigManager.getManager().loaded);
		Assert.DoesNotContain(Engine.log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void GUIResizerScalesTheInsetByTheLongerScreenSide()
	{
		GUITexture texture = new GameObject("button").AddComponent<GUITexture>();
		texture.pixelInset = new Rect(20, -120, 200, 100);
		texture.gameObject.AddComponent<GUIResizer>();
		try
		{
			// The expected scale is the longer screen side over 2048: 1024 by 768 gives 0.5, and
			// 1536 by 2048 gives 1. The finally block puts the screen back to 1024 by 768 for
			// later tests.
			foreach (var (width, height, scale) in new[] { (1024, 768, 0.5f), (1536, 2048, 1f) })
			{
				Screen.width = width;
				Screen.height = height;
				Engine.Frame();
				Assert.Equal(new Rect(20 * scale, -120 * scale, 200 * scale, 100 * scale).ToString(), texture.pixelInset.ToString());
			}
		}
		finally
		{
			Screen.width = 1024;
			Screen.height = 768;
		}
	}
}
