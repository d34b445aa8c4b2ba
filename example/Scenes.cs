// The host's two scenes, built as Unity would load them: objects, components, inspector values and
// prefabs. The art and sounds are blank placeholders from Resources.
using UnityEngine;

/// <summary>
/// The builders run while Engine loads a level, after the previous scene's objects that are not
/// kept are ended, and Engine holds back Awake until the build is done, so fields set after
/// AddComponent are in place before any Awake reads them.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// Engine matches these names without regard to case, and registering a name again replaces
		// its builder.
		Engine.RegisterScene("mahjongMenu", BuildMenu);
		Engine.RegisterScene("mahjongGame", BuildGame);
	}

	static GameObject Make(string name, float x, float y, float z, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		// The parent is set before the position, so the position is taken relative to the parent;
		// with no parent it is a world position.
		if (parent != null)
			go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Resources.Load combined with `as` gives null when nothing fits, and the AudioSource stub
	/// prints nothing for a null clip.
	/// </summary>
	static AudioClip Sound(string name) { return Resources.Load("_mahjong/sounds/" + name, typeof(AudioClip)) as AudioClip; }
	static Texture Art(string name) { return Resources.Load("_mahjong/" + name) as Texture; }

	static GameObject Text(string name, string text, float x, float y, float z, Transform parent = null)
	{
		GameObject go = Make(name, x, y, z, parent);
		go.AddComponent<TextMesh>().text = text;
		return go;
	}

	// A 3D button: a box to tap, with its caption.
	static GameObject Button(string name, string caption, float x, float y, float z, Vector3 size, Transform parent = null)
	{
		GameObject go = Text(name, caption, x, y, z, parent);
		// The box is a tap target for Physics.Raycast, sized in world units around the object's
		// world position.
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	static GameObject MakeCamera(string name, Vector3 position, float fieldOfView)
	{
		GameObject go = Make(name, position.x, position.y, position.z);
		// The camera keeps its default rotation and looks along +z unless it is turned afterwards,
		// as the game camera is.
		go.AddComponent<Camera>().fieldOfView = fieldOfView;
		return go;
	}

	// The managers both scenes hold; the first copies persist and their Awake removes later ones.
	static void Managers()
	{
		Make("gameStateManager", 0, 0, 0).AddComponent<GameStateManager>();
		Make("gameConfigManager", 0, 0, 0).AddComponent<GameConfigManager>();
		GameObject settings = Make("mahjongSettings", 0, 0, 0);
		AudioSource music = settings.AddComponent<AudioSource>();
		music.clip = Sound("music");
		music.loop = true;
		settings.AddComponent<MahjongSettings>().MusicSource = music;
	}

	static void BuildMenu()
	{
		Managers();
		GameObject startCamera = MakeCamera("StartCamera", new Vector3(0, 0, -10), 60);
		// The MainCamera tag lets Camera.main find the start camera; the swipe camera starts
		// disabled, so the start camera is the one that is on.
		startCamera.tag = "MainCamera";
		// The swipe camera sits at x 100, facing the page group and the back button placed there.
		GameObject swipeCamera = MakeCamera("SwipeCamera", new Vector3(100, 0, -2), 30);
		swipeCamera.GetComponent<Camera>().enabled = false;
		Make("menuAudio", 0, 0, 0).AddComponent<MahjongAudio>().softWood = Sound("softWood");

		Button("playButton", "Play", 0, 0, 0, new Vector3(3, 1.5f, 0.5f)).AddComponent<ButtonChangeCamera>();
		// The back button is placed under the swipe camera and returns to START_MENU.
		Button("menuBackButton", "Back", 100, -0.45f, 0, new Vector3(0.4f, 0.12f, 0.1f)).AddComponent<ButtonChangeCamera>().menuStatus = MenuStateManager.START_MENU;

		GameObject manager = Make("menuStateManager", 0, 0, 0);
		MenuStateManager menu = manager.AddComponent<MenuStateManager>();
		SwipeMenu01 swipe = manager.AddComponent<SwipeMenu01>();

		// One page per level of the data, spread evenly over the distance SwipeMenu01 moves the
		// group (its maxXPos - minXPos).
		GameObject group = Make("menuBoxGroup", 100, 0, 0);
		MahjongLevel[] levels = MahjongGameConfigLoader.load("languageMahjong").levels;
		Transform[] pages = new Transform[levels.Length];
		for (int i = 0; i < levels.Length; i++)
		{
			// Pages are spaced i * (maxXPos - minXPos) / (count - 1) from the group. For example,
			// with a range of 6 and 4 levels they sit at 0, 2, 4 and 6, relative to the group's x
			// of 100. A literal backslash-n in a title becomes a line break.
			GameObject page = Button("page_" + levels[i].name, levels[i].nr + " / 30\n" + levels[i].title.Replace("\\n", "\n"), i * (swipe.maxXPos - swipe.minXPos) / (levels.Length - 1), 0, 0, new Vector3(0.5f, 0.4f, 0.1f), group.transform);
			page.AddComponent<ButtonStartGame>().targetLevelName = levels[i].name;
			pages[i] = page.transform;
		}

		swipe.obj = pages;
		swipe.menuBoxGroup = group.transform;
		// Art returns a Texture, and `as Texture2D` yields null for a loaded asset of another
		// type.
		swipe.dot = new Texture2D[] { Art("dot") as Texture2D, Art("dotActive") as Texture2D };
		swipe.dotRelativeCenterPos = new Vector2(0, 0.4f);
		TouchManager touch = manager.AddComponent<TouchManager>();
		// Taps in the menu are read through the start camera only.
		touch.inputCamera = startCamera.GetComponent<Camera>();
		menu.startCamera = startCamera.GetComponent<Camera>();
		menu.swipeCamera = swipeCamera.GetComponent<Camera>();
		menu.mySwipeMenu01 = swipe;
		menu.myTouchManager = touch;

		menuStatusFiller filler = Make("menuStatusFiller", 0, 0, 0).AddComponent<menuStatusFiller>();
		filler.startCamera = menu.startCamera;
		filler.swipeCamera = menu.swipeCamera;
	}

	static void BuildGame()
	{
		Managers();
		Make("LockManager", 0, 0, 0).AddComponent<LockManager>();
		// In this host the analytics object is the stub, which prints each event it is sent.
		Make("GoogleAnalytics", 0, 0, 0).AddComponent<GoogleAnalytics>();
		Make("BackgroundPlane", 0, 0, 3);
		GameObject boardCenter = Make("boardCenter", 0, 0, 0);

		// The camera looks down on the board from above its lower edge.
		GameObject cam = MakeCamera("Main Camera", new Vector3(0, 32, -80), 60);
		cam.tag = "MainCamera";
		// The camera is turned toward the board centre at the origin; from (0, 32, -80) it looks
		// down at the board. WorldToScreenPoint and ScreenPointToRay both use this rotation.
		cam.transform.LookAt(boardCenter.transform);
		Transform view = cam.transform;
		cam.AddComponent<AudioSource>();
		cam.AddComponent<MahjongAudio>().softWood = Sound("softWood");
		cam.AddComponent<MahjongSounds>().tapSound = Sound("tap");
		// A prefab is an asset, so the particle prefab is not among the scene objects and is not
		// updated.
		cam.AddComponent<MahjongParticleCreator>().particlePrefab = Engine.CreatePrefab("sparkle");
		TouchManager touch = cam.AddComponent<TouchManager>();
		touch.inputCamera = cam.GetComponent<Camera>();
		CameraRotate rotate = cam.AddComponent<CameraRotate>();
		rotate.touchManager = touch;
		rotate.target = boardCenter.transform;

		// The back-to-menu button, top left.
		GameObject back = Make("backButton", 0, 1, 0);
		GUITexture backTexture = back.AddComponent<GUITexture>();
		backTexture.texture = Art("back");
		// The rect starts from the viewport point (0, 1), the top left corner. On a screen 1080
		// pixels high, screenRect is x 20, y 960, 200 by 100, so it reaches up to y 1060.
		backTexture.pixelInset = new Rect(20, -120, 200, 100);
		back.AddComponent<GUIButton>();
		back.AddComponent<GUIResizer>();
		// GUIText objects use viewport positions, here near the top right. Look lists them whether
		// or not a camera sees them.
		Make("scoreText", 0.85f, 0.95f, 0).AddComponent<GUIText>();
		Make("highScoreText", 0.85f, 0.9f, 0).AddComponent<GUIText>();

		// The tile prefab: a box with its face, four sides and a selection frame.
		GameObject tile = Engine.CreatePrefab("tile");
		tile.AddComponent<MahjongTileBox>();
		// This box is the tile's tap area: 11 wide, 15 high and 5 deep.
		tile.AddComponent<BoxCollider>().size = new Vector3(11, 15, 5);
		tile.AddComponent<Animation>();
		Renderer frame = null;
		// The parts sit at local z -2.5, half the box's depth. Only the last part's renderer is
		// kept in frame, so only _selectionPlane gets the selection texture and is hidden.
		foreach (string part in new[] { "tileFace", "side1", "side2", "side3", "side4", "_selectionPlane" })
			frame = Make(part, 0, 0, -2.5f, tile.transform).AddComponent<Renderer>();
		frame.material.mainTexture = Art("selection");
		// Each Renderer keeps its own material and copies it in ResetCopy, so copies of the prefab
		// do not share a texture setting.
		frame.enabled = false;

		// Panels in front of the camera.
		GameObject lockMenu = Make("LockMenu", 0, 0, 20, view);
		Text("lockText", "This level needs the full version.", 0, 2, 0, lockMenu.transform);
		ButtonClickSendMessage lockMenuButton = Button("lockMenuButton", "Menu", 0, -2, 0, new Vector3(4, 1.5f, 0.5f), lockMenu.transform).AddComponent<ButtonClickSendMessage>();
		lockMenuButton.TargetGameObject = back;
		// The lock menu's button sends "pressed" to the back button, so it leaves the game the
		// same way the back button does.
		lockMenuButton.TargetEvent = "pressed";
		lockMenu.SetActive(false);

		GameObject message = Text("lockedMessage", "This tile is locked: free one of its sides first.", 0, 8, 20, view);
		message.SetActive(false);
		// MessageControl's Awake reads messageObject. That works only because Awake waits for the
		// build, after this assignment. Awake stores the message's local position as the place it
		// slides down to.
		Make("MessageControl", 0, 0, 0).AddComponent<MessageControl>().messageObject = message;

		GameObject scene = Make("MahjongScene", 0, 0, 0);
		MahjongScene mahjongScene = scene.AddComponent<MahjongScene>();
		mahjongScene.prefab = tile;
		mahjongScene.gridLevelSize = 5;
		mahjongScene.gridColumnSize = 12;
		mahjongScene.gridRowSize = 16;
		mahjongScene.xOffset = -18;
		mahjongScene.yOffset = -24;
		// MahjongScene is given the inactive lock menu.
		mahjongScene.LockMenu = lockMenu;

		GameObject playManager = Make("playManager", 0, 0, 0);
		// The stub's Awake enters StartState, and Awake waits for the build, so the states and
		// transitions added below exist before it runs.
		PlayMakerFSM fsm = playManager.AddComponent<PlayMakerFSM>();
		playManagerScripts scripts = playManager.AddComponent<playManagerScripts>();
		AudioSource counting = playManager.AddComponent<AudioSource>();
		// The looping-free counting source and scoreSound share one clip.
		counting.clip = scripts.scoreSound = Sound("count");
		scripts.star1Sound = Sound("star1");
		scripts.star2Sound = Sound("star2");
		scripts.star3Sound = Sound("star3");
		scripts.GreatJobClips = new[] { Sound("greatJob1"), Sound("greatJob2"), Sound("greatJob3") };

		GameObject scorePanel = Make("scorePanel", 0, 0, 20, view);
		GameObject[] stars = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// The stars are placed at x -4, 0 and 4; for example, i = 0 gives 0 * 4 - 4 = -4.
			stars[i] = Make("star" + (i + 1), i * 4 - 4, 3, 0, scorePanel.transform);
			// The default box is one unit wide, so Look lists each star while the score panel is
			// active and in view.
			stars[i].AddComponent<BoxCollider>();
			stars[i].AddComponent<Renderer>().material.mainTexture = Art("star");
		}
		scripts.star1 = stars[0];
		scripts.star2 = stars[1];
		scripts.star3 = stars[2];
		scripts.LevelTitle = Text("LevelTitle", "", 0, 6, 0, scorePanel.transform).GetComponent<TextMesh>();
		Text("yourScore", "0", 0, 0, 0, scorePanel.transform);
		scripts.LevelHighScore = Text("LevelHighScore", "", 0, -2, 0, scorePanel.transform).GetComponent<TextMesh>();
		buttonTouchTapPlayMaker01 next = Button("nextButton", "Next", 4, -5, 0, new Vector3(3, 1.5f, 0.5f), scorePanel.transform).AddComponent<buttonTouchTapPlayMaker01>();
		next.targetGameObject = playManager;
		// The event names given to these buttons must match the FSM transitions below. "next" and
		// "replay" only lead anywhere from scoreScreen.
		next.targetEvent = "next";
		buttonTouchTapPlayMaker01 replay = Button("replayButton", "Replay", -4, -5, 0, new Vector3(3, 1.5f, 0.5f), scorePanel.transform).AddComponent<buttonTouchTapPlayMaker01>();
		replay.targetGameObject = playManager;
		replay.targetEvent = "replay";
		// Both panels start hidden. Entering the playing, paused and scoreScreen states shows or
		// hides them.
		scorePanel.SetActive(false);

		GameObject pausePanel = Make("pausePanel", 0, 0, 20, view);
		Text("pauseText", "Paused", 0, 4, 0, pausePanel.transform);
		buttonTouchTapPlayMaker01 resume = Button("resumeButton", "Resume", 0, 1, 0, new Vector3(4, 1.5f, 0.5f), pausePanel.transform).AddComponent<buttonTouchTapPlayMaker01>();
		resume.targetGameObject = playManager;
		resume.targetEvent = "toPlaying";
		ButtonClickFindAndSendMessage restart = Button("restartButton", "Restart", 0, -1, 0, new Vector3(4, 1.5f, 0.5f), pausePanel.transform).AddComponent<ButtonClickFindAndSendMessage>();
		// The restart button finds its target by name, so it must match the "MahjongScene" object
		// made above.
		restart.TargetGameObjectName = "MahjongScene";
		restart.TargetEvent = "ReStart";
		ButtonClickSendMessage menuButton = Button("menuButton", "Menu", 0, -3, 0, new Vector3(4, 1.5f, 0.5f), pausePanel.transform).AddComponent<ButtonClickSendMessage>();
		menuButton.TargetGameObject = back;
		menuButton.TargetEvent = "pressed";
		pausePanel.SetActive(false);

		// The play manager's flow.
		fsm.Fsm.StartState = "waiting";
		// Waiting has no entry action. In the stub, an event with no transition from the current
		// state is ignored.
		fsm.Fsm.AddState("waiting");
		fsm.Fsm.AddState("playing", FsmAction.SetActive(pausePanel, false));
		fsm.Fsm.AddState("paused", FsmAction.SetActive(pausePanel, true));
		// A state's actions run in the order listed: the panel is shown first, then
		// scoreScreenStart is sent.
		fsm.Fsm.AddState("scoreScreen", FsmAction.SetActive(scorePanel, true), FsmAction.SendMessage(playManager, "scoreScreenStart"));
		// FadeOutSound and setNextLevel reach playManagerScripts before the scene gets ReStart. No
		// transition leaves nextLevel or replay, so later events are ignored there.
		fsm.Fsm.AddState("nextLevel", FsmAction.SendMessage(playManager, "FadeOutSound"), FsmAction.SendMessage(playManager, "setNextLevel"), FsmAction.SendMessage(scene, "ReStart"));
		fsm.Fsm.AddState("replay", FsmAction.SendMessage(scene, "ReStart"));
		// gameReleased is the only event that leaves waiting.
		fsm.Fsm.AddTransition("waiting", "gameReleased", "playing");
		fsm.Fsm.AddTransition("playing", "toPause", "paused");
		fsm.Fsm.AddTransition("paused", "toPlaying", "playing");
		fsm.Fsm.AddTransition("playing", "toScoreScreen", "scoreScreen");
		fsm.Fsm.AddTransition("scoreScreen", "next", "nextLevel");
		fsm.Fsm.AddTransition("scoreScreen", "replay", "replay");

		GameReleaser releaser = Make("GameReleaser", 0, 0, 0).AddComponent<GameReleaser>();
		releaser.MyScene = scene;
		releaser.LockMenu = lockMenu;
		// The releaser gets the scene, the lock menu and the state machine itself, so it can send
		// events to the machine.
		releaser.playManager = fsm;
	}
}
