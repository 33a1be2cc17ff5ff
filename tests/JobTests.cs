// What the scripts do, run through the example's scenes and frame step. One class, so
// that the tests, which share the engine's static state, run one at a time.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Each helper sets the screen itself because its size is static, zero until set, and no build
/// resets it.
/// </summary>
public class JobTests {

	// Taps at 1280x720 on the level screen: a mouse line, then a blank line for the release.
	const string Tile2 = "mouse 490 460", Next = "mouse 940 110", Back = "mouse 340 110";
	/// <summary>
	/// At 100 pixels a unit about the center 640, 360, tile 2 at -1.5, 1 is 490, 460, and the
	/// bottom row at y -2.5 is 110; OK sits at dialog-local 0, -1, which is 640, 260.
	/// </summary>
	const string Left = "mouse 90 110", Right = "mouse 1190 110", Ok = "mouse 640 260";
	// A quarter turn left round the wheel's center (216, 154): from 45 to 135 degrees.
	const string Wheel45 = " 316 254", Wheel135 = " 116 254";

	static LevelSelection1 Level (params string[] lines) {
		Screen.width = 1280;
		Screen.height = 720;
		Host.BuildLevelScreen ();
		Play (lines);
		return Host.levelScreen;
	}

	static Rotation Race (string platform, params string[] lines) {
		Screen.width = 1280;
		Screen.height = 720;
		Application.platform = (RuntimePlatform)Enum.Parse (typeof (RuntimePlatform), platform);
		Host.BuildRace ();
		Play (lines);
		return Host.wheel;
	}

	static void Play (params string[] lines) {
		foreach (string line in lines)
			Host.Step (line);
	}

	static bool Locked (LevelSelection1 screen, int level) {
		// Child 0 is the Lock object the builder added under each tile.
		return screen.Levels[level - 1].transform.GetChild (0).gameObject.activeSelf;
	}

	[Fact]
	public void OpeningTheScreenUnlocksLevelOneAndShowsEarnings () {
		// Pref lines make no frame, so the blank line is the first frame and runs Start, which the
		// asserts expect to reset racer and show the stored earning.
		LevelSelection1 screen = Level ("pref TotalEarning 700", "pref racer 3", "");
		Assert.Equal (1, PlayerPrefs.GetInt ("UnlockedLevel"));
		Assert.Equal ("$ 700", screen.earning.text);
		Assert.Equal (0, PlayerPrefs.GetInt ("racer"));
		Assert.False (Locked (screen, 1));
		Assert.True (Locked (screen, 2));
	}

	[Theory]
	[InlineData ("key Escape")]
	[InlineData (Back)]
	[InlineData ("click Backbutton")]
	public void BackGoesToVehicleSelection (string line) {
		// Each form of back runs in its own frame; the blank line adds one more, releasing a tap.
		LevelSelection1 screen = Level (line, "");
		Assert.True (screen.loading.activeSelf);
		Assert.True (screen.loading.transform.GetChild (0).animation.isPlaying);
		Assert.Equal ("Vehicle Selection", Application.loadedLevelName);
	}

	[Fact]
	public void NextOnALockedLevelOpensTheLockDialogAndOkClosesIt () {
		// Selecting the locked tile 2 stores Level 2, and Next then opens the dialog instead of
		// loading.
		LevelSelection1 screen = Level (Tile2, "", Next, "");
		Assert.Equal (2, PlayerPrefs.GetInt ("Level"));
		Assert.Null (Application.loadedLevelName);
		Assert.True (screen.lockDialog.activeSelf);
		Assert.True (screen.lockDialog.transform.GetChild (1).animation.isPlaying);
		Play (Ok, "");
		Assert.False (screen.lockDialog.activeSelf);
		Assert.False (screen.RaceLeftText.transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled);
		Assert.Equal ("", screen.RaceLeftText.text);
	}

	[Fact]
	public void PageButtonsShowTheirPage () {
		LevelSelection1 screen = Level (Right, "");
		Assert.Equal (2, screen.pageNo);
		Assert.True (screen.page2.activeSelf);
		Assert.False (screen.page1.activeSelf);
		Play (Left, "");
		Assert.True (screen.page1.activeSelf);
		Assert.False (screen.page2.activeSelf);
	}

	[Theory]
	[InlineData (2, 10000)]
	[InlineData (3, 20000)]
	[InlineData (4, 30000)]
	public void BuyingALevelTakesItsPriceAndOpensItForNext (int level, int price) {
		// One short of the price, the lock dialog opens, not unlocknow; with the price plus 500
		// and yes, 500 is left.
		LevelSelection1 screen = Level ("pref TotalEarning " + (price - 1), "click buylevel" + level);
		Assert.True (screen.lockDialog.activeSelf);
		Assert.False (screen.unlocknow.activeSelf);
		Play ("click ok", "pref TotalEarning " + (price + 500), "click buylevel" + level, "click no");
		Assert.False (screen.lockDialog.activeSelf);
		Assert.False (screen.unlocknow.activeSelf);
		Play ("click buylevel" + level);
		Assert.True (screen.unlocknow.activeSelf);
		Play ("click yes");
		Assert.Equal (500, PlayerPrefs.GetInt ("TotalEarning"));
		Assert.Equal ("$ 500", screen.earning.text);
		Assert.Equal (level, PlayerPrefs.GetInt ("UnlockedLevel"));
		Assert.False (Locked (screen, level));
		// Tile x is 190 plus 300 per level above 1: level 2 gives 490, which is world x -1.5.
		Play ("mouse " + (190 + 300 * (level - 1)) + " 460", "", Next, "");
		Assert.Equal ("Level" + level, Application.loadedLevelName);
	}

	[Theory]
	[InlineData (2)]
	[InlineData (3)]
	[InlineData (4)]
	public void LevelButtonsPlayOnlyUnlockedLevels (int level) {
		// UnlockedLevel one below the level does not open it; an equal value does, and level 1
		// plays too.
		LevelSelection1 screen = Level ("pref UnlockedLevel " + (level - 1), "click level" + level);
		Assert.Null (Application.loadedLevelName);
		Assert.False (screen.loading.activeSelf);
		Play ("pref UnlockedLevel " + level, "click level" + level);
		Assert.Equal (level, PlayerPrefs.GetInt ("Level"));
		Assert.Equal ("Level" + level, Application.loadedLevelName);
		Play ("click level1");
		Assert.Equal ("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void SpriteFitsTheScreenRatioInLandscape () {
		// Level with no lines runs no frame, so the orientation and position set here are what
		// Start sees; 12.8 is 1280/720 times 7.2, and x 2 scales by 12.8/12 to 2.133.
		Level ();
		Screen.orientation = ScreenOrientation.Portrait;
		Host.background.transform.localPosition = new Vector3 (2, 0, 1);
		Play ("");
		Assert.Equal (12.8, Host.background.transform.localScale.x, 3);
		Assert.Equal (2.133, Host.background.transform.localPosition.x, 3);
		Assert.Equal (ScreenOrientation.Landscape, Screen.orientation);
	}

	[Theory]
	[InlineData (1)]
	[InlineData (2)]
	[InlineData (3)]
	[InlineData (4)]
	public void WheelTakesTheStoredVehicle (int vehicle) {
		Rotation wheel = Race ("WindowsEditor", "pref Vehicle " + vehicle, "");
		Assert.Equal ("Vehicle" + vehicle, wheel.Vehicle.name);
	}

	[Fact]
	public void KeyboardTurnsTheDrawnWheelAndStopsStoringAtFullLock () {
		Rotation wheel = Race ("WindowsEditor", "axis 1", "axis 1", "axis 1");
		// The asserts fit 8 degrees a frame, steer being wheel degrees over 180: 3 frames give 24
		// and 22 frames give 176, and the 184 of the next frame lies past 180, so steer stays at
		// 176/180.
		Assert.Equal (24 / 180f, PlayerPrefs.GetFloat ("steer"), 4);
		Assert.Equal (24, GUI.drawnRotation, 3);
		Assert.Same (wheel.texture_steering, GUI.drawnTexture);
		for (int i = 0; i < 27; i++)
			Play ("axis 1");
		Assert.Equal (176 / 180f, PlayerPrefs.GetFloat ("steer"), 4);
		// Turning back from past full lock stores nothing until steer is inside -1 to 1 again.
		Play ("axis 1", "axis 1", "axis -1");
		Assert.Equal (176 / 180f, PlayerPrefs.GetFloat ("steer"), 4);
	}

	[Fact]
	public void DraggingTurnsTheWheelAndReleaseZeroesSteerAndUnwindsIt () {
		Race ("WindowsEditor", "mouse" + Wheel45, "mouse" + Wheel135, "mouse" + Wheel135);
		// Dragging counterclockwise from 45 to 135 degrees turns the wheel to -90, and steer is
		// -90/180.
		Assert.Equal (-0.5, PlayerPrefs.GetFloat ("steer"), 4);
		Assert.Equal (-90, GUI.drawnRotation, 3);
		// Releasing zeroes steer at once while the wheel unwinds over several frames.
		Play ("");
		Assert.Equal (0, PlayerPrefs.GetFloat ("steer"));
		Assert.InRange (GUI.drawnRotation, -89, -1);
		Play ("", "", "", "");
		Assert.Equal (0, GUI.drawnRotation);
	}

	[Fact]
	public void DraggingPastFullLockAndBackStoresNoSteerBeyondIt () {
		// Round the wheel to the -270 stop, then an eighth turn back, to -225.
		Race ("WindowsEditor", "mouse" + Wheel45, "mouse" + Wheel135, "mouse 116 54", "mouse 316 54", "mouse" + Wheel45, "mouse" + Wheel135, "mouse 116 54", "mouse 316 54", "mouse 216 54", "mouse 216 54");
		// -225/180 = -1.25 lies outside -1 to 1, so the -1 kept is an earlier frame's value.
		Assert.Equal (-225, GUI.drawnRotation, 3);
		Assert.Equal (-1, PlayerPrefs.GetFloat ("steer"), 4);
	}

	[Theory]
	[InlineData ("Android", Wheel45, Wheel135, -0.5)]
	[InlineData ("WindowsEditor", Wheel45, Wheel135, 0)]
	[InlineData ("Android", " 616 554", " -184 554", 0)]
	public void TouchesTurnTheWheelOnPhonesInsideItsArea (string platform, string from, string to, double steer) {
		// Each case runs three frames: Began, then two Moved; touches steer only on Android and
		// only from inside the wheel, and 616, 554 lies outside it.
		Race (platform, "touch Began" + from, "touch Moved" + to, "touch Moved" + to);
		Assert.Equal (steer, PlayerPrefs.GetFloat ("steer"), 4);
	}

	[Fact]
	public void OnlyTheWheelsOwnFingerReleasesIt () {
		// The wheel's finger comes second, then is first once the finger before it lifts.
		Race ("Android", "touch Began 1000 100", "touch Moved 1000 100 Began" + Wheel45, "touch Ended 1000 100 Moved" + Wheel135, "touch Moved" + Wheel135);
		// Finger numbers: the wheel took 1 and the first finger 0; once 0 lifts, the two Begans
		// here take 0 and 2, and the wheel stays 1 until its own Ended.
		Play ("touch Moved" + Wheel135 + " Began 1000 100 Began 1100 100", "touch Moved" + Wheel135 + " Ended 1000 100 Moved 1100 100");
		Assert.Equal (-0.5, PlayerPrefs.GetFloat ("steer"), 4);
		Play ("touch Ended" + Wheel135 + " Moved 1100 100");
		Assert.Equal (0, PlayerPrefs.GetFloat ("steer"));
	}

	[Fact]
	public void PauseMenuHoldsAndHidesTheWheel () {
		Race ("WindowsEditor", "pref pausemenu 1", "axis 1", "mouse" + Wheel45);
		Assert.Equal (0, PlayerPrefs.GetFloat ("steer"));
		Assert.Null (GUI.drawnTexture);
	}

	[Fact]
	public void RivalsStoreTheirMarkersSteerByName () {
		Race ("WindowsEditor");
		// Added after the build but before the first frame, so it gets Start too; the assert
		// expects rivalsteer7 to stay 0.
		Host.Add ("Motorcycle7Rival", null).AddComponent<SteerControlling> ();
		Play ("enter Motorcycle7Rival right");
		for (int i = 1; i <= 7; i++)
			Assert.Equal (0, PlayerPrefs.GetFloat (i == 1 ? "rivalsteer" : "rivalsteer" + i));
		string[] tags = { "right", "straight", "left" };
		// Marker tags right, straight and left should store 0.5, 0 and -0.5.
		float[] steers = { 0.5f, 0, -0.5f };
		for (int t = 0; t < 3; t++) {
			for (int i = 1; i <= 6; i++) {
				Play ("enter Motorcycle" + i + "Rival " + tags[t]);
				Assert.Equal (steers[t], PlayerPrefs.GetFloat (i == 1 ? "rivalsteer" : "rivalsteer" + i));
			}
		}
	}

	[Fact]
	public void OneFingerPansAndTheStepFromTwoFingersDoesNotJump () {
		Race ("WindowsEditor", "touch Began 640 360", "touch Moved 540 360");
		// One finger moves 100 pixels left; at 72 pixels a unit, the camera moves 100/72 = 1.389
		// right.
		Assert.Equal (1.389, Host.raceCamera.transform.position.x, 3);
		Play ("touch Began 100 100 Began 300 100", "touch Moved 0 100 Moved 400 100");
		Vector3 before = Host.raceCamera.transform.position;
		// The first one-finger frame after two must not move the camera; the next 100 pixels move
		// it 100/144, written 500/720, since size 2.5 makes 144 pixels a unit.
		Play ("touch Moved 500 500");
		Assert.Equal (before.x, Host.raceCamera.transform.position.x, 3);
		Play ("touch Moved 400 500");
		Assert.Equal (before.x + 500 / 720.0, Host.raceCamera.transform.position.x, 3);
	}

	[Fact]
	public void TwoFingersZoomAndTurnAboutTheirMidpoint () {
		Race ("WindowsEditor", "touch Began 100 100 Began 300 100", "touch Moved 0 100 Moved 400 100");
		// Fingers 200 apart spread to 400, halving size 5 to 2.5; the midpoint 200, 100 is world
		// (-6.111, -3.611), and the camera moves halfway to it, which keeps that point fixed on
		// screen.
		Assert.Equal (2.5, Host.raceCamera.orthographicSize, 3);
		Assert.Equal (-3.056, Host.raceCamera.transform.position.x, 3);
		Assert.Equal (-1.806, Host.raceCamera.transform.position.y, 3);
		// The fingers turn a quarter turn from horizontal to vertical while staying 400 apart, so
		// size holds and the camera turns -90.
		Play ("touch Moved 200 -100 Moved 200 300");
		Quaternion turn = Host.raceCamera.transform.localRotation;
		Assert.Equal (-90, 2 * Math.Atan2 (turn.z, turn.w) * 180 / Math.PI, 2);
		Assert.Equal (2.5, Host.raceCamera.orthographicSize, 3);
	}
}
