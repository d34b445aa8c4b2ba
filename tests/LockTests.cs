/*
 * Checks that a level needing the full version, here dragon, shows LockMenu and builds no tiles
 * until AppStore reports the purchase, and that pagoda starts either way. GameReleaserOld is
 * expected either to send StartGame to its scene at once or to hold it behind the lock menu until
 * StartGame is called.
 */
using UnityEngine;
using Xunit;

public class LockTests : World
{
	[Fact]
	public void ALockedLevelShowsTheLockMenuAndBuildsNoTiles()
	{
		Play("dragon");
		Assert.True(Find("LockMenu").activeSelf);
		Assert.Null(Find("0"));
		Assert.Equal("waiting", Find("playManager").GetComponent<PlayMakerFSM>().ActiveStateName);
		TapOn(Find("lockMenuButton"));
		Assert.Equal("mahjongMenu", Engine.loadedLevel);
	}

	[Fact]
	public void TheBoughtFullVersionUnlocksTheLevel()
	{
		AppStore.SetFullVersionBought(true);
		Play("dragon");
		Assert.Null(Find("LockMenu"));
		Assert.Equal(20, Tiles().Count);
	}

	[Fact]
	public void AFreeLevelStartsWhateverTheStoreSays()
	{
		foreach (bool bought in new[] { false, true })
		{
			AppStore.SetFullVersionBought(bought);
			Play("pagoda");
			Assert.Equal(12, Tiles().Count);
		}
	}

	class Receiver : MonoBehaviour
	{
		public int calls;

		void StartGame() { calls++; }
	}

	/// <summary>
	/// Builds a LockManager, a scene object that counts StartGame messages and an inactive lock
	/// menu. It wires them into a GameReleaserOld and runs one frame, so the releaser has made its
	/// start-up choice before the test looks.
	/// </summary>
	static GameReleaserOld OldReleaser(out Receiver scene, out GameObject lockMenu)
	{
		new GameObject("LockManager").AddComponent<LockManager>();
		scene = new GameObject("scene").AddComponent<Receiver>();
		lockMenu = new GameObject("lockMenu");
		lockMenu.SetActive(false);
		GameReleaserOld releaser = new GameObject("releaser").AddComponent<GameReleaserOld>();
		releaser.MyScene = scene.gameObject;
		releaser.LockMenuGameObject = lockMenu;
		Engine.Frame();
		return releaser;
	}

	[Fact]
	public void GameReleaserOldHoldsTheSceneWhileLocked()
	{
		GameReleaserOld releaser = OldReleaser(out Receiver scene, out GameObject lockMenu);
		Assert.True(lockMenu.activeSelf);
		Assert.Equal(0, scene.calls);
		// Calling StartGame by hand hides the lock menu and passes the call on to the scene
		// exactly once.
		releaser.StartGame();
		Assert.False(lockMenu.activeSelf);
		Assert.Equal(1, scene.calls);
	}

	[Fact]
	public void GameReleaserOldStartsTheSceneWhenUnlocked()
	{
		AppStore.SetFullVersionBought(true);
		OldReleaser(out Receiver scene, out GameObject lockMenu);
		Assert.False(lockMenu.activeSelf);
		Assert.Equal(1, scene.calls);
	}
}
