/*
 * Drives the game through the same text commands a player types, with each test building fresh
 * Host objects and checking the scene index, panels, Time.timeScale, the timer text, PlayerPrefs,
 * the camera scripts and the anti-roll forces. Level(n) makes a host on the menu and clicks
 * onlevelselect with level value n. The click is followed by one Host frame, so the tests expect
 * the level scene to be loaded when Level returns. The helpers read state straight off found
 * objects after the commands have run.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep static state (PlayerPrefs, Time, levelcomplete.iscomplete), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	/// <summary>
	/// Clicking works on the loading screen too, because Click ignores whether a panel is shown.
	/// </summary>
	static Host Level (int levelvalue) {
		Host host = new Host();
		host.Command("click onlevelselect " + levelvalue);
		return host;
	}

	static bool Shown (Host host, string name) { return host.Find(name).activeSelf; }
	static bool DashBoard (Host host) { return host.Find("truk").GetComponent<CarControllerV2>().dashBoard; }
	static string Timefield (Host host) { return host.Find("timefield").GetComponent<Text>().text; }

	/// <summary>
	/// The stop state shared by pause, fail and level complete: time frozen, the given panel up,
	/// dashboard off and the pause button hidden.
	/// </summary>
	static void AssertStopped (Host host, string panel) {
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown(host, panel));
		Assert.False(DashBoard(host));
		Assert.False(Shown(host, "p_button"));
	}

	[Fact]
	public void LoadingScreenGivesWayToTheMainMenuAfter20Seconds () {
		Host host = new Host();
		// 19.5 s is 1248 frames. The next 0.5 s (32 frames) reaches the 20 s mark.
		host.Command("run 19.5");
		Assert.True(Shown(host, "load_panel"));
		Assert.False(Shown(host, "main_panel"));
		host.Command("run 0.5");
		Assert.False(Shown(host, "load_panel"));
		Assert.True(Shown(host, "main_panel"));
	}

	[Fact]
	public void MainMenuSwitchesPanelsAndQuits () {
		Host host = new Host();
		host.Command("run 20");
		host.Command("click onpaly");
		Assert.True(Shown(host, "level_panel"));
		Assert.False(Shown(host, "main_panel"));
		host.Command("click onback");
		Assert.False(Shown(host, "level_panel"));
		Assert.True(Shown(host, "main_panel"));
		host.Command("key Escape");
		Assert.True(Shown(host, "quit_panel"));
		host.Command("click onNo");
		Assert.False(Shown(host, "quit_panel"));
		host.Command("click onyes");
		// Stays true until the next Host constructor resets it.
		Assert.True(Application.quit);
	}

	[Fact]
	public void LevelSelectLoadsTheSceneOfEachLevel () {
		// The scene for each level value 0 to 9. Two or three level values share a scene.
		int[] scenes = { 3, 3, 4, 4, 4, 5, 5, 6, 6, 7 };
		for (int i = 0; i < scenes.Length; i++) {
			Assert.Equal(scenes[i], Level(i).scene);
			Assert.Equal(i, PlayerPrefs.GetInt("levelvalue"));
		}
		Assert.Equal(-1, PlayerPrefs.GetInt("lockvalue"));
	}

	[Fact]
	public void LevelSelectIgnoresNumbersOutside0To9 () {
		int levelvalue = PlayerPrefs.GetInt("levelvalue");
		// 10 is out of range, so the host stays on menu scene 0.
		Assert.Equal(0, Level(10).scene);
		Assert.Equal(levelvalue, PlayerPrefs.GetInt("levelvalue"));
	}

	[Fact]
	public void EachLevelStartsAtItsSpawnWithItsTime () {
		// Level values that share a scene start at different spawns.
		string[] spawns = { "posone", "postwo", "posone", "postwo", "posthree", "posone", "postwo", "posone", "postwo", "posone" };
		int[] seconds = { 150, 190, 105, 130, 120, 135, 180, 130, 150, 270 };
		for (int i = 0; i < spawns.Length; i++) {
			Host host = Level(i);
			host.Command("run 1");
			Assert.Equal(host.Find(spawns[i]).transform.position, host.Find("truk").transform.position);
			// After 64 frames one second is gone. For 150 s this leaves 149 s, shown as
			// "02:29:00", where the last pair is hundredths.
			Assert.Equal(string.Format("{0:00}:{1:00}:00", (seconds[i] - 1) / 60, (seconds[i] - 1) % 60), Timefield(host));
		}
	}

	[Fact]
	public void TimerCountsDownWithGameTime () {
		Host host = Level(2);
		host.Command("run 1.5");
		// 105 − 1.5 = 103.5 s, which is 1 minute, 43 seconds and 50 hundredths.
		Assert.Equal("01:43:50", Timefield(host));
	}

	[Fact]
	public void TimerStandsStillWhilePaused () {
		Host host = Level(2);
		host.Command("run 1");
		host.Command("click Onpause");
		// With timeScale 0, deltaTime is 0 for all 640 frames, so the time stays at 104 s.
		host.Command("run 10");
		Assert.Equal("01:44:00", Timefield(host));
	}

	// Once time is up the manager stops counting, so the fail block and its ads run once, not every frame.
	[Fact]
	public void TimeUpShowsTheFailPanelOnce () {
		// One level value from each of scenes 3 to 7, with its start time. Running exactly that
		// long reaches zero.
		int[] levelvalues = { 0, 2, 5, 7, 9 };
		int[] seconds = { 150, 105, 135, 130, 270 };
		for (int i = 0; i < levelvalues.Length; i++) {
			Host host = Level(levelvalues[i]);
			host.Command("run " + seconds[i]);
			AssertStopped(host, "fail_panel");
			Assert.Equal("00:00:00", Timefield(host));
			// Returns the manager script, the first MonoBehaviour after the Transform, whatever
			// its type.
			MonoBehaviour manager = host.Find("manager").GetComponent<MonoBehaviour>();
			Assert.False((bool)manager.GetType().GetField("gamestart").GetValue(manager));
		}
	}

	[Fact]
	public void PauseAndResume () {
		Host host = Level(0);
		host.Command("click Onpause");
		AssertStopped(host, "pause_panel");
		host.Command("click Onresume");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown(host, "pause_panel"));
		Assert.True(Shown(host, "p_button"));
		Assert.True(DashBoard(host));
	}

	[Fact]
	public void RestartReloadsTheLevelAndMenuLoadsTheMenu () {
		// Level value 3 is scene 4, which spawns at postwo with 130 s.
		Host host = Level(3);
		host.Command("run 5");
		host.Command("click OnRestart");
		host.Command("run 1");
		Assert.Equal(4, host.scene);
		Assert.Equal(3, PlayerPrefs.GetInt("levelvalue"));
		Assert.Equal(host.Find("postwo").transform.position, host.Find("truk").transform.position);
		// After the reload and one second of play, 129 s remain.
		Assert.Equal("02:09:00", Timefield(host));
		host.Command("click OnMenu");
		Assert.Equal(0, host.scene);
	}

	[Fact]
	public void NextLevelStaysWhileTheSceneHasASpawnElseMovesOn () {
		// Level values 3 and 9 are left out. For each of the rest, the expected scene is either
		// the current one or the next.
		int[] levelvalues = { 0, 1, 2, 4, 5, 6, 7, 8 };
		int[] scenes = { 3, 4, 4, 5, 5, 6, 6, 7 };
		for (int i = 0; i < levelvalues.Length; i++) {
			Host host = Level(levelvalues[i]);
			GameObject truk = host.Find("truk");
			host.Command("click OnNext");
			Assert.Equal(scenes[i], host.scene);
			// A new truk object shows that the scene was rebuilt, even when the index stays the
			// same.
			Assert.NotSame(truk, host.Find("truk"));
			Assert.Equal(levelvalues[i] + 1, PlayerPrefs.GetInt("levelvalue"));
		}
	}

	[Fact]
	public void TheTruckLeavingTheFinishCompletesTheLevel () {
		Host host = Level(0);
		host.Command("exit finish");
		AssertStopped(host, "lvl_complete");
	}

	[Fact]
	public void AnotherObjectLeavingTheFinishDoesNothing () {
		Host host = Level(0);
		// Sent directly, because the exit command always passes the truck's collider.
		host.Find("finish").SendMessage("OnTriggerExit", host.Find("terrain").GetComponent<Collider>());
		host.Command("run 1");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown(host, "lvl_complete"));
		Assert.True(DashBoard(host));
	}

	[Fact]
	public void HittingTerrainFailsTheLevel () {
		Host host = Level(0);
		// The terrain object is tagged "Terrain". The finish object used below has no tag.
		host.Command("hit terrain");
		AssertStopped(host, "fail_panel");
	}

	[Fact]
	public void HittingAnythingElseDoesNothing () {
		Host host = Level(0);
		host.Command("hit finish");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown(host, "fail_panel"));
		Assert.True(DashBoard(host));
	}

	// Taps the first button (at y 240) or the second (at y 330) of a screen that the trigger OBJ shows.
	static void AssertButtons (string trigger, string texture, int levelvalue, int first, int second) {
		int[] scenes = { first, second };
		string[] taps = { "tap 400 240", "tap 400 330" };
		for (int i = 0; i < 2; i++) {
			Host host = Level(levelvalue);
			host.Command(trigger);
			Assert.Equal(0, Time.timeScale);
			// drawn holds only this frame's OnGUI output: the screen texture, then its two
			// buttons.
			Assert.StartsWith(texture, GUI.drawn[0]);
			Assert.Equal(3, GUI.drawn.Count);
			GameObject truk = host.Find("truk");
			host.Command(taps[i]);
			Assert.Equal(scenes[i], host.scene);
			Assert.NotSame(truk, host.Find("truk"));
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void LevelClearScreenLoadsThisSceneOrTheNext () {
		// Level values 2, 5 and 7 give scenes 4, 5 and 6, which have gate objects. The second
		// button leads to the next scene.
		AssertButtons("enter gate", "LevelClear", 2, 4, 5);
		AssertButtons("enter gate", "LevelClear", 5, 5, 6);
		AssertButtons("enter gate", "LevelClear", 7, 6, 7);
	}

	[Fact]
	public void GameOverScreenRestartsOrGoesToTheMenu () {
		// Scenes 4 to 7 each have an edge object. The second button leads to the menu, scene 0.
		AssertButtons("exit edge", "GameOverMenu", 2, 4, 0);
		AssertButtons("exit edge", "GameOverMenu", 5, 5, 0);
		AssertButtons("exit edge", "GameOverMenu", 7, 6, 0);
		AssertButtons("exit edge", "GameOverMenu", 9, 7, 0);
	}

	[Fact]
	public void CameraKeyCyclesFollowOrbitAndNeither () {
		Host host = Level(0);
		SmoothFollow follow = host.Find("camera").GetComponent<SmoothFollow>();
		MouseOrbit orbit = host.Find("camera").GetComponent<MouseOrbit>();
		host.Command("run 0.5");
		Assert.True(follow.enabled);
		Assert.False(orbit.enabled);
		Assert.Same(host.Find("truk").transform, follow.target);
		Assert.Equal(10f, follow.distance);
		Assert.Equal(10f / 3, follow.height);
		// Each press moves on one state: follow, orbit, neither, then follow again.
		host.Command("key C");
		Assert.True(orbit.enabled);
		Assert.False(follow.enabled);
		Assert.Equal(10f, orbit.distance);
		host.Command("key C");
		Assert.False(orbit.enabled);
		Assert.False(follow.enabled);
		host.Command("key C");
		Assert.True(follow.enabled);
	}

	[Fact]
	public void AntiRollBarPushesTheWheelsApart () {
		Host host = Level(0);
		// Both heights lie in the grounded range of 0 to 0.8, so each wheel gets a force. The two
		// forces are equal and opposite, with the left wheel's listed first.
		host.Command("wheels 0.6 0.7");
		Rigidbody body = host.Find("truk").GetComponent<Rigidbody>();
		Assert.Equal(2, body.forces.Count);
		Assert.Equal(host.Find("WheelL").transform.position, body.points[0]);
		Assert.Equal(1666.667, body.forces[0].y, 0.01);
		Assert.Equal(-1666.667, body.forces[1].y, 0.01);
	}

	[Fact]
	public void AWheelOffTheGroundGetsNoForce () {
		Host host = Level(0);
		// Height 2 is above 0.8, so only the left wheel gets a force, and it is twice the size of
		// each force above.
		host.Command("wheels 0.6 2");
		Rigidbody body = host.Find("truk").GetComponent<Rigidbody>();
		Assert.Single(body.forces);
		Assert.Equal(host.Find("WheelL").transform.position, body.points[0]);
		Assert.Equal(3333.333, body.forces[0].y, 0.01);
	}

	[Fact]
	public void StoreLinksOpenTheStorePages () {
		Host host = new Host();
		// Each check follows its own click, because Command clears openedURL before every command.
		host.Command("click More");
		Assert.Equal("https://play.google.com/store/apps/developer?id=Example+Studio", Application.openedURL);
		host.Command("click rate_us");
		Assert.Equal("https://play.google.com/store/apps/details?id=com.example.cargoapp", Application.openedURL);
	}
}
