/*
 * Builds small scenes of the game's scripts on an empty scene, then advances simulated frames of
 * 0.02 s each (50 frames make one second). Each test checks the resulting positions, visibility,
 * screen settings, stored preferences, drawn labels or logged text. The tests cover keyboard
 * shortcuts, the time-scale tween, view switching and its history, range detection, input
 * switching, character motion and animation, the follow camera, screen enforcement, standby
 * positions and preferences. The two helper scripts declared here give the view tests something to
 * find and something that records view messages.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A scene script that a view's GameObject carries beside the View.
/// </summary>
public class Popup : Singleton<Popup> {
}

/// <summary>
/// Appends each view message it receives to heard, so a test can read the order in which they
/// arrived.
/// </summary>
public class ViewListener : MonoBehaviour {

	public string heard = string.Empty;

	void OnViewEnter() { heard += "enter "; }
	void OnViewEnterDone() { heard += "enter-done "; }
	void OnViewExit() { heard += "exit "; }
	void OnViewExitDone() { heard += "exit-done "; }
}

public class SceneTests : EngineTest {

	[Fact]
	public void ShortcutFiresOnceAndHelpLogsEveryCode() {
		var fired = 0;
		// The code is found even inside surrounding typed junk. Typing help logs every registered
		// code with its description, tab-separated, with boom listed before help and fps.
		ShortcutManager.RegisterShortcut("boom", () => fired++, "explodes");

		Host.Type("xxboomyy");
		// A second frame runs after the match, and the count staying at 1 shows the shortcut does
		// not fire again.
		Frames(2);
		Assert.Equal(1, fired);

		Host.Type("help");
		Host.Frame();
		Assert.Contains("boom\t\texplodes\nhelp\t\t\nfps\t\t", Log);
	}

	[Fact]
	public void TypingBuffersClearInTurnEveryFiveSeconds() {
		var fired = 0;
		ShortcutManager.RegisterShortcut("boom", () => fired++);
		Host.Frame();

		// At 0.02 s per frame, 300 frames are 6 s and 550 frames are 11 s. The split code still
		// fires across the 6 s gap but not across the 11 s one.
		Host.Type("bo");
		Frames(300);
		Host.Type("om");
		Host.Frame();
		Assert.Equal(1, fired);

		Host.Type("bo");
		Frames(550);
		Host.Type("om");
		Host.Frame();
		Assert.Equal(1, fired);
	}

	[Fact]
	public void FpsShortcutPutsACounterOnScreen() {
		// The scene starts empty, so a non-null Instance here shows that reading it brings the
		// manager into being.
		Assert.NotNull(ShortcutManager.Instance);
		Host.Type("fps");
		// At 0.02 s per frame the counter label reads 50.00 FPS.
		Frames(30);
		Assert.Contains("50.00 FPS", Host.Labels);
	}

	[Fact]
	public void SpeedDownTweensTimeScaleOverItsDuration() {
		// The tween runs on unscaled time. After one 0.02 s frame the scale sits at 0.9, a fifth
		// of the way from 1 to 0.5, which matches a 0.1 s tween; it ends exactly on 0.5 within the
		// next five frames.
		SpeedManager.SpeedDown(0.5f);
		Host.Frame();
		Assert.Equal(0.9f, Time.timeScale, 3);
		Frames(5);
		Assert.Equal(0.5f, Time.timeScale);

		SpeedManager.TweenSpeedTo(0.5f);
		// After both calls the log holds a single Tweening line, so asking again for the speed
		// already set adds no second one.
		Assert.Single(Log.Split('\n'), l => l.StartsWith("Tweening"));
		// From 0.5, SpeedUp with no argument settles at 0.55 within six frames.
		SpeedManager.SpeedUp();
		Frames(6);
		Assert.Equal(0.55f, Time.timeScale, 3);
	}

	[Fact]
	public void ShowViewHidesTheOthersAndSendsItsEvents() {
		var menu = Add<View>("Menu");
		menu.showAtStart = true;
		var options = Add<View>("Options");
		var dialog = Add<View>("Dialog");
		options.subviews.Add(dialog);
		var listener = dialog.gameObject.AddComponent<ViewListener>();
		var entered = 0;
		var enterDone = 0;
		dialog.EnterEvent += () => entered++;
		dialog.EnterDoneEvent += () => enterDone++;
		Add<ViewSwitcher>("Switcher");
		// After this first frame only the view marked showAtStart is visible.
		Host.Frame();
		Assert.True(menu.isVisible);
		Assert.False(options.isVisible);

		ViewSwitcher.ShowView(dialog);
		Assert.False(menu.isVisible);
		Assert.True(dialog.isVisible);
		Assert.Equal(1, entered);
		Assert.Equal("enter ", listener.heard);
		Frames(14);
		Assert.Equal(0, enterDone);
		Host.Frame();
		Assert.Equal(1, enterDone);
		Assert.Equal(dialog, ViewSwitcher.Instance.GetLastView());

		// PreviousView brings Menu back and runs Dialog's exit messages, which also finish after
		// 15 frames, so heard ends with the full enter and exit order.
		ViewSwitcher.PreviousView();
		Assert.True(menu.isVisible);
		Assert.False(dialog.isVisible);
		Frames(15);
		Assert.Equal("enter enter-done exit exit-done ", listener.heard);

		// HideViews hides every view and empties the history, so GetLastView returns null.
		ViewSwitcher.HideViews();
		Assert.False(menu.isVisible);
		Assert.Null(ViewSwitcher.Instance.GetLastView());
	}

	[Fact]
	public void ViewsHiddenAtStartAreDeactivatedAndShowViewOfTReachesThem() {
		var popup = Add<Popup>("Popup");
		var view = popup.gameObject.AddComponent<View>();
		view.inactiveWhenHidden = true;
		var independent = Add<View>("Independent");
		independent.independent = true;
		independent.showAtStart = true;
		var switcher = Add<ViewSwitcher>("Switcher");
		Host.Frame();
		Assert.False(popup.gameObject.activeSelf);
		Assert.DoesNotContain(independent, switcher.views);

		ViewSwitcher.ShowView<Popup>();
		Assert.True(popup.gameObject.activeSelf);
		Assert.True(view.isVisible);
		Assert.True(independent.isVisible);

		ViewSwitcher.HideViews();
		Frames(15);
		Assert.False(popup.gameObject.activeSelf);
	}

	[Fact]
	public void WatchtowerShowsTheViewHistory() {
		Add<View>("Menu").showAtStart = true;
		var dialog = Add<View>("Dialog");
		Add<ViewSwitcher>("Switcher");
		Host.Frame();
		ViewSwitcher.ShowView(dialog);
		Frames(2);
		// The drawn labels read View Switcher first, then the shown views with the newest first.
		Assert.Equal(new[] { "View Switcher", "Dialog", "Menu" }, Host.Labels);
	}

	[Fact]
	public void RangeDetectorShowsTheViewWithinRangeAndHidesItPastOutRange() {
		var view = Add<View>("Sign");
		var target = new GameObject("Walker").transform;
		var detector = Add<RangeDetector>("Detector");
		detector.inRange = 2;
		detector.outRange = 3;
		detector.target = target;
		detector.view = view;

		// The view shows only inside inRange 2 and hides only past outRange 3. At 5 it is hidden,
		// at 1.5 shown, at 2.5 still shown because 2.5 lies between the two radii, and at 3.5
		// hidden.
		foreach (var step in new[] { 5f, 1.5f, 2.5f, 3.5f }) {
			target.position = new Vector3(step, 0, 0);
			Host.Frame();
			Assert.Equal(step == 1.5f || step == 2.5f, view.isVisible);
		}
	}

	[Fact]
	public void TabEnablesTheNextItemAndMovesTheCameraTarget() {
		var items = new[] { "A", "B", "C" }.Select(n => (MonoBehaviour) Add<VersionNumber>(n)).ToArray();
		var cam = Add<TPPCamera>("Camera");
		var switcher = Add<InputSwitcher>("Switcher");
		switcher.items = items;
		switcher.cam = cam;

		// Only the item at index is enabled, and the camera target follows it; Tab advances the
		// index and wraps from 2 back to 0. The first pass skips Tab while index is still 0, so
		// the starting item is checked before any press.
		foreach (var expected in new[] { 0, 1, 2, 0 }) {
			if (expected != 0 || switcher.index != 0) {
				Host.Press(KeyCode.Tab);
			}
			Host.Frame();
			Assert.Equal(items.Select((item, i) => i == expected), items.Select(item => item.enabled));
			Assert.Equal(items[expected].transform, cam.target);
		}
	}

	/// <summary>
	/// The CharacterController has to be there before Strider is added, because Strider checks for
	/// it on being added and disables itself if it is absent.
	/// </summary>
	static Strider AddStrider(string name) {
		var go = new GameObject(name);
		go.AddComponent<CharacterController>();
		return go.AddComponent<Strider>();
	}

	[Fact]
	public void DirectStriderMovesAlongItsFacingAndRunsFaster() {
		var strider = AddStrider("Player");
		strider.conf.forwardMulti = 2;
		strider.forwardAxis.Press(1);
		Frames(50);
		Near(new Vector3(0, 0, 2), strider.transform.position);
		Assert.Equal(2, strider.state.forwardSpeed);

		strider.state.run = true;
		Frames(50);
		Near(new Vector3(0, 0, 6), strider.transform.position);
	}

	[Fact]
	public void DirectStriderTurnsByYawAndUsesBackAndSideMultipliers() {
		var strider = AddStrider("Player");
		strider.conf.yawMulti = 90;
		strider.conf.backMutli = 0.5f;
		strider.yawAxis.Press(1);
		Frames(50);
		Assert.Equal(90, strider.transform.eulerAngles.y, 1);

		strider.yawAxis.Press(0);
		strider.forwardAxis.Press(-1);
		Frames(50);
		Near(new Vector3(-0.5f, 0, 0), strider.transform.position);

		strider.forwardAxis.Press(0);
		strider.sideAxis.Press(1);
		Frames(50);
		Near(new Vector3(-0.5f, 0, -0.75f), strider.transform.position);
		Assert.Equal(0.75f, strider.state.sideSpeed);
	}

	[Fact]
	public void StrategyStriderWalksToEachPointInTurn() {
		var strider = AddStrider("Npc");
		strider.conf.mode = Strider.StriderMode.Strategy;
		strider.conf.forwardMulti = strider.conf.backMutli = 2;
		strider.targetPositions.Add(new Vector3(0, 0, 1));
		strider.targetPositions.Add(new Vector3(1, 0, 1));

		Frames(26);
		Near(new Vector3(0, 0, 1), strider.transform.position);
		Assert.Single(strider.targetPositions);
		Frames(27);
		Near(new Vector3(1, 0, 1), strider.transform.position);
		Assert.Empty(strider.targetPositions);
		Assert.Equal(0, strider.state.forwardSpeed);
	}

	[Fact]
	public void StrategyStriderTurnsAtMostYawMultiAndEasesSpeedByTheAngle() {
		var strider = AddStrider("Npc");
		strider.conf.mode = Strider.StriderMode.Strategy;
		strider.conf.yawMulti = 90;
		strider.conf.forwardMulti = 0.01f;
		strider.conf.backMutli = 0.01f;
		strider.targetPositions.Add(new Vector3(10, 0, 0));
		Frames(25);
		Assert.Equal(45, strider.transform.eulerAngles.y, 1);

		strider.conf.rotate = false;
		strider.conf.forwardMulti = 2;
		strider.conf.backMutli = 0;
		Host.Frame();
		Assert.Equal(1.5f, new Vector3(strider.state.sideSpeed, 0, strider.state.forwardSpeed).magnitude, 2);
	}

	[Fact]
	public void StriderInputFeedsAxesAndKeysToTheStrider() {
		var strider = AddStrider("Player");
		strider.gameObject.AddComponent<StriderInput>();
		Host.Axis("Vertical", 1);
		Host.Axis("Horizontal", -0.5f);
		Host.Axis("Mouse X", 0.25f);
		Host.Hold(KeyCode.LeftShift, true);
		Host.Press(KeyCode.Space);
		Host.Frame();
		Assert.Equal(new[] { 1, -0.5f, 0.25f }, new[] { strider.forwardAxis.Value, strider.sideAxis.Value, strider.yawAxis.Value });
		Assert.True(strider.state.run);
		Assert.True(strider.state.jump);
		Host.Frame();
		Assert.False(strider.state.jump);
	}

	[Fact]
	public void StriderMecanimEasesTheAnimatorTowardTheStridersSpeeds() {
		var strider = AddStrider("Player");
		var model = new GameObject("Model");
		model.transform.SetParent(strider.transform);
		var animator = model.AddComponent<Animator>();
		strider.gameObject.AddComponent<StriderMecanim>().swiftness = 5;
		strider.conf.forwardMulti = 2;
		strider.forwardAxis.Press(1);
		strider.state.jump = true;

		Frames(5);
		Assert.Equal(0.5f, animator.GetFloat("speed"), 4);
		Assert.True(animator.GetBool("jump"));
		Frames(20);
		Assert.Equal(2, animator.GetFloat("speed"));
	}

	[Fact]
	public void ScriptsMissingTheirPartsDisableThemselves() {
		var strider = Add<Strider>("Strider");
		var input = Add<StriderInput>("Input");
		var mecanim = Add<StriderMecanim>("Mecanim");
		Assert.False(strider.enabled || input.enabled || mecanim.enabled);
		Assert.Contains("Error: Strider: controller not found", Log);
		Assert.Contains("Error: StriderInput: Strider not found", Log);
		Assert.Contains("Error: StriderMecanim: Animator not found", Log);
	}

	[Fact]
	public void TPPCameraFollowsFromBehindAtDistanceAndHeight() {
		var target = new GameObject("Target").transform;
		target.position = new Vector3(1, 0, 1);
		target.Rotate(0, 90, 0);
		var cam = Add<TPPCamera>("Camera");
		cam.target = target;
		cam.distance = 4;
		cam.height = 1;
		Frames(100);
		Near(new Vector3(-3, 1, 1), cam.transform.position);
	}

	[Fact]
	public void TPPCameraClampsPitchAndDistance() {
		var cam = Add<TPPCamera>("Camera");
		cam.target = new GameObject("Target").transform;
		cam.distance = 4;
		cam.mouseSensivity = 100;
		cam.angleAxis.Press(-1);
		cam.distanceAxis.Press(-1);
		Frames(100);
		Assert.Equal(30, cam.angle);
		Assert.Equal(5, cam.distance);
		Near(new Vector3(0, 2.5f, -4.33f), cam.transform.position);

		cam.angleAxis.Press(1);
		cam.distanceAxis.Press(1);
		Frames(5);
		Assert.Equal(0, cam.angle);
		Assert.Equal(0.1f, cam.distance);
	}

	static ScreenWatchdog AddWatchdog() {
		var dog = Add<ScreenWatchdog>("Watchdog");
		dog.screenMode = ScreenWatchdog.FullscreenMode.Window;
		dog.forceResolution = true;
		dog.width = 1280;
		dog.height = 720;
		return dog;
	}

	[Fact]
	public void ScreenWatchdogSetsTheWantedModeAfterOneSecondAndEveryFive() {
		AddWatchdog();
		Frames(50);
		Assert.True(Screen.fullScreen);
		Host.Frame();
		Assert.Equal(new object[] { 1280, 720, false }, new object[] { Screen.width, Screen.height, Screen.fullScreen });

		Screen.SetResolution(800, 600, true);
		Frames(250);
		Assert.Equal(1280, Screen.width);
		Assert.Equal(2, Log.Split('\n').Count(l => l.Contains("1280x720 windowed")));
	}

	[Fact]
	public void ScreenWatchdogDoesNothingInTheEditorOrWebPlayer() {
		Application.isEditor = true;
		AddWatchdog();
		Frames(60);
		Application.isEditor = false;
		Application.isWebPlayer = true;
		AddWatchdog().name = "Second";
		Frames(60);
		Assert.Equal(1920, Screen.width);
	}

	[Fact]
	public void StandbyPositionSnapsOnAwakeAndStandbyOthersSendsTheRestAway() {
		var parent = new GameObject("Parent").transform;
		parent.position = new Vector3(10, 0, 0);
		var go = new GameObject("Panel");
		go.SetActive(false);
		go.transform.SetParent(parent);
		var panel = go.AddComponent<StandbyPosition>();
		panel.local = true;
		panel.gamePosition = new Vector3(1, 0, 0);
		go.SetActive(true);
		Near(new Vector3(11, 0, 0), panel.transform.position);

		var other = Add<StandbyPosition>("Other");
		other.transform.position = new Vector3(0, 0, -9);
		other.CatchStandbyPosition();
		other.transform.position = new Vector3(3, 3, 3);
		other.CatchGamePosition();
		panel.transform.localPosition = new Vector3(0, 7, 0);
		panel.CatchStandbyPosition();

		panel.StandbyOthers();
		Near(new Vector3(0, 0, -9), other.transform.position);
		Near(new Vector3(11, 0, 0), panel.transform.position);
		parent.position = new Vector3(20, 0, 0);
		panel.GotoStandbyPosition();
		Near(new Vector3(20, 7, 0), panel.transform.position);
		other.GotoGamePosition();
		Near(new Vector3(3, 3, 3), other.transform.position);
	}

	[Fact]
	public void PlayerPrefsGiveTheDefaultThenTheStoredValue() {
		var sound = new PlayerPrefBool("sound", false);
		var volume = new PlayerPrefFloat("volume", 0.5f);
		var player = new PlayerPrefString("player", "anon");
		Assert.Equal((false, 0.5f, "anon"), (sound.Value, volume.Value, player.Value));

		sound.Value = true;
		volume.Value = 0.8f;
		player.Value = "ada";
		Assert.Equal((1, 0.8f, "ada"), (PlayerPrefs.GetInt("sound", 0), PlayerPrefs.GetFloat("volume", 0), PlayerPrefs.GetString("player", "")));
		Assert.True(sound.Value);
		PlayerPrefs.SetInt("sound", 0);
		Assert.False(sound.Value);
		PlayerPrefs.SetInt("sound", 2);
		Assert.True(sound.Value);
	}

	[Fact]
	public void VersionNumberDrawsItsVersion() {
		Add<VersionNumber>("Version").version = "1.2.3";
		Host.Frame();
		Assert.Equal(new[] { "1.2.3" }, Host.Labels);
	}
}
