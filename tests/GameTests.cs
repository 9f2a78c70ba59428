/*
 * Drives the game through Program.Run with the same commands the start reads from standard input,
 * then checks the built scene, PlayerPrefs and the console. The constructor clears PlayerPrefs and
 * sends console output to a buffer, where Ads counts ad lines and then empties it, so each count
 * covers only the commands since the previous call. Engine state is static and carries over
 * between tests; each test begins with a load, which empties the scene and pending Invokes, but
 * the order in which levels were first loaded, and so their indexes, persists.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its scenes with the start's own code and drives them as the start does.
/// </summary>
public class GameTests {
	readonly StringWriter console = new StringWriter();

	/// <summary>
	/// xUnit makes a new instance per test, so this runs before each one; Console.SetOut changes
	/// output for the whole process.
	/// </summary>
	public GameTests () {
		PlayerPrefs.DeleteAll();
		Console.SetOut(console);
	}

	static finishCollision Driving => Program.car.GetComponent<finishCollision>();

	/// <summary>
	/// FindGameObjectWithTag skips inactive and removed objects, so this turns false once the level
	/// hides all three controls.
	/// </summary>
	static bool ControlsShown => new[] { "Direction", "GasPedalTag", "FrenPedalTag" }
		.Any(tag => GameObject.FindGameObjectWithTag(tag) != null);

	static string Result (int child) =>
		Program.cam.GetComponent<finishedScreen>().levelFinishScreen.transform.GetChild(child).gameObject.GetComponent<Text>().text;

	/// <summary>Ads written to the console since the last call.</summary>
	int Ads () {
		// Trim drops a trailing carriage return, so lines written with either line ending match.
		int ads = console.ToString().Split('\n').Count(line => line.Trim() == "ad: MAINMENU");
		console.GetStringBuilder().Clear();
		return ads;
	}

	[Fact]
	public void MainMenuShowsBestScorePlaysMusicAndOpensLevels () {
		PlayerPrefs.SetInt("coinScore", 75);
		Program.Run("load mainMenu");
		// One frame, so mainMenu's Start has run before the checks.
		Program.Run("wait 0.1");
		Assert.Equal("75", Program.menu.GetComponent<Text>().text);
		Assert.True(Program.menu.GetComponent<AudioSource>().isPlaying);
		Program.Run("click mainMenu OnPlayButtonClicked");
		Assert.Equal("levelSelectMenu", Application.loadedLevelName);
		Program.Run("load mainMenu");
		Ads();
		Program.Run("click mainMenu OnTestDriveButtonClicked");
		Assert.Equal("testdrive", Application.loadedLevelName);
		// The menu's ad, then the level's HudController and finishedScreen at their Start.
		Assert.Equal(3, Ads());
	}

	[Fact]
	public void BackKeyReturnsToMainMenuWithAnAd () {
		Program.Run("load scene1");
		Program.Run("wait 0.1");
		// Clears the Start-time ads of HudController and finishedScreen so only the back key's ad
		// is counted.
		Ads();
		Program.Run("key escape");
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.Equal(1, Ads());
	}

	[Fact]
	public void CountdownOpensTimeOutPanelOnceAtZero () {
		Program.Run("load scene1");
		Program.Run("wait 0.1");
		Assert.Equal("01:20", Driving.timeLeftToFinish.text);
		Assert.Equal("0", Driving.coinsCollected.text);
		GameObject panel = Program.cam.GetComponent<timeoutScreen>().timeOutPanel;
		// 795 more frames: 79.6 of the 80 seconds shown have passed, so the panel is still closed;
		// the 2 seconds after cross zero.
		Program.Run("wait 79.5");
		Assert.False(panel.activeSelf);
		Assert.True(ControlsShown);
		Ads();
		Program.Run("wait 2");
		Assert.True(panel.activeSelf);
		Assert.False(ControlsShown);
		// Opened once: one ad, and no error from hiding the controls a second time.
		Assert.Equal("ad: MAINMENU", console.ToString().Trim());
	}

	[Theory]
	[InlineData("scene2", "02:35")]
	[InlineData("scene15", "04:32")]
	[InlineData("testdrive", "01:00")]
	public void CountdownLengthFollowsSceneName (string level, string shown) {
		Program.Run("load " + level);
		Program.Run("wait 0.1");
		Assert.Equal(shown, Driving.timeLeftToFinish.text);
	}

	[Fact]
	public void CoinIsRemovedCountedAndSounded () {
		Program.Run("load scene1");
		Program.Run("hit coin");
		Assert.Equal("1", Driving.coinsCollected.text);
		// Destroy removes the coin from the scene, so two of Build's three coins remain.
		Assert.Equal(2, Object.FindObjectsOfType<Collider>().Count(c => c.gameObject.tag == "Coins"));
		Assert.True(Program.car.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void FinishUnlocksNextLevelAndShowsAndSavesScore () {
		PlayerPrefs.SetInt("coinScore", 25);
		Program.Run("load scene1");
		Program.Run("hit coin");
		Program.Run("hit coin");
		Program.Run("hit finish");
		Program.Run("wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("sahne2"));
		Assert.True(Program.cam.GetComponent<finishedScreen>().levelFinishScreen.activeSelf);
		Assert.False(ControlsShown);
		// Two coins score 50, above the saved 25: the panel shows the old best and 50 is saved;
		// LowerScoreKeepsTheSavedBest covers the opposite case.
		Assert.Equal("50", Result(3));
		Assert.Equal("25", Result(4));
		Assert.Equal(50, PlayerPrefs.GetInt("coinScore"));
		// The countdown stops at the finish, so no time-out panel opens over the result.
		Program.Run("wait 81");
		Assert.False(Program.cam.GetComponent<timeoutScreen>().timeOutPanel.activeSelf);
	}

	[Theory]
	[InlineData("scene2", "sahne3")]
	[InlineData("scene3", "sahne4")]
	[InlineData("scene4", null)]
	public void FinishUnlocksOnlyAfterScenesOneToThree (string level, string next) {
		Program.Run("load " + level);
		Program.Run("hit finish");
		string[] flags = { "sahne2", "sahne3", "sahne4" };
		// PlayerPrefs starts empty, so only this finish can have set a flag; scene4 expects none.
		Assert.Equal(flags.Where(flag => flag == next), flags.Where(flag => PlayerPrefs.GetInt(flag) == 1));
	}

	[Fact]
	public void LowerScoreKeepsTheSavedBest () {
		PlayerPrefs.SetInt("coinScore", 100);
		Program.Run("load scene1");
		Program.Run("hit coin");
		Program.Run("hit finish");
		Program.Run("wait 0.1");
		Assert.Equal(100, PlayerPrefs.GetInt("coinScore"));
	}

	[Theory]
	[InlineData("water")]
	[InlineData("cop")]
	public void WaterOrPoliceCarOpensCrashPanel (string what) {
		Program.Run("load scene1");
		Program.Run("hit " + what);
		Assert.True(Program.cam.GetComponent<crashedScreen>().crashPanel.activeSelf);
		Assert.False(ControlsShown);
		float at = Program.cop.transform.position.x;
		Program.Run("wait 81");
		// After 81 seconds of frames the police car has stayed put only when it was the one hit;
		// after the water it keeps driving.
		Assert.Equal(what == "cop", Program.cop.transform.position.x == at);
		Assert.False(Program.cam.GetComponent<timeoutScreen>().timeOutPanel.activeSelf);
	}

	[Theory]
	[InlineData("finishedScreen")]
	[InlineData("crashedScreen")]
	[InlineData("timeoutScreen")]
	public void PanelButtonsReplayOrLeaveTheLevel (string panel) {
		Program.Run("load scene2");
		GameObject before = Program.car;
		Program.Run($"click {panel} ButtonClicked PlayAgain");
		Assert.Equal("scene2", Application.loadedLevelName);
		// Build always makes a new car, so a different object shows the level was loaded and built
		// again.
		Assert.NotSame(before, Program.car);
		foreach (var (button, level) in new[] { ("Home", "mainMenu"), ("Level", "levelSelectMenu") }) {
			Program.Run("load scene2");
			Ads();
			// No frame ran in scene2 before the click, so the level's own Start-time ads are not
			// among the one counted.
			Program.Run($"click {panel} ButtonClicked {button}");
			Assert.Equal(level, Application.loadedLevelName);
			Assert.Equal(1, Ads());
		}
	}

	[Fact]
	public void HudRestartsGoesHomeAndSwitchesSound () {
		Program.Run("load scene1");
		Program.Run("hit coin");
		AudioSource carSound = Program.car.GetComponent<AudioSource>();
		Program.Run("click HudController OnSoundButtonClicked");
		// AudioSource.Play sets isPlaying only on an enabled source, so the car sound stays silent
		// while switched off.
		Assert.False(carSound.isPlaying || carSound.enabled);
		Program.Run("click HudController OnSoundButtonClicked");
		Assert.True(Program.cam.GetComponent<AudioSource>().isPlaying && carSound.enabled);
		GameObject before = Program.car;
		Program.Run("click HudController OnRestartButtonClicked");
		Assert.Equal("scene1", Application.loadedLevelName);
		Assert.NotSame(before, Program.car);
		Ads();
		Program.Run("click HudController OnHomeButtonClicked");
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.Equal(1, Ads());
	}
}
