/*
 * Drives the time-trial scene and checks how the game responds to the saved level, vehicle and
 * sound settings, to gas and stick input, to checkpoints taken in and out of order, and to the
 * finish. Each test first calls Play.Scene with the scene name and optional name and value pairs.
 * It then steps frames with Engine.Frames, moves the plane with Play.FlyTo or waits with
 * Play.Until, and reads the UI and objects afterward. The static helpers reach the current UI and
 * controller through their shared instances, so they are only read after the scene has loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	static GameUI UI => Play.UI;
	static AirPlaneControl Control => AirPlaneControl.instanceAirPlaneControl;
	/// <summary>
	/// Points 60 units apart along z at height 1, so checkpoint 3 lies at z 180.
	/// </summary>
	static Vector3 Checkpoint(int n) => new Vector3(0, 1, 60 * n);
	static readonly Vector3 Gate = new Vector3(0, 1, 240);

	[Fact]
	public void G1_LevelStartsWithTheSavedLevelVehicleAndSettings()
	{
		Play.Scene("TimeMode", ("Level", 1), ("Car", 2), ("AudioActive", 1));
		Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(UI.Levels, l => l.activeSelf));
		Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(UI.Cars, c => c.activeSelf));
		Assert.Equal(new Vector3(0, 1, 0), Play.Plane.transform.position);
		// Level 1 is expected to start at 9 seconds less one 0.02 step, so the clock has already
		// counted once by the time the scene is read.
		Assert.Equal(9f - 0.02f, UI.gameTime, 3);
		Assert.Equal("LEVEL 1", UI.currentLevelText.text);
		Assert.False(UI.gamePanels.LoadingPanel.gameObject.activeSelf);
		// AudioActive 1 is expected to mean sound off: listener volume 0 and the toggle off, while
		// the music stays unmuted.
		Assert.Equal(0f, AudioListener.volume);
		Assert.False(UI.audioToggle.isOn);
		Assert.False(UI.Music.mute);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Target").Length);
		Assert.NotNull(UI.radarSetting.radar.FindChild("2"));
	}

	[Fact]
	public void G2_GasSpoolsTheEngineAndPushesThePlaneAlongTheGround()
	{
		Play.Scene("TimeMode");
		HControll.instanceHControll.Gas(1);
		// After 39 frames of gas the plane must not have moved yet. A short release follows, and
		// then 200 frames must carry it past z 20 while it stays on the ground.
		Engine.Frames(39);
		Assert.Equal(new Vector3(0, 1, 0), Play.Plane.transform.position);
		HControll.instanceHControll.Gas(0);
		Engine.Frames(2);
		HControll.instanceHControll.Gas(1);
		Engine.Frames(200);
		Assert.True(Play.Plane.transform.position.z > 20);
		Assert.True(Control.onGround);
		Assert.True(Control.trail1.activeSelf && Control.trail2.activeSelf);
		Assert.True(int.Parse(UI.speedtext.text) > 5);
		// Compare the 8 expected in the air in the next test.
		Assert.Equal(0.3f, Play.Find<Camera>("MainCamera").nearClipPlane);
		Assert.True(Play.Plane.GetComponent<AudioSource>().pitch > 0.5f);
		HControll.instanceHControll.Gas(0);
		Engine.Frames(2);
		Assert.False(Control.trail1.activeSelf);
	}

	[Fact]
	public void G2_InTheAirTheStickRollsThePlaneWhichLevelsItselfWhenLetGo()
	{
		Play.Scene("TimeMode");
		HControll.instanceHControll.Gas(1);
		Engine.Frames(41);
		// FlyTo lifts the plane to height 100 before the stick is pushed left.
		Play.FlyTo(new Vector3(0, 100, -400));
		HControll.instanceHControll.JoystickControl(new Vector2(-1, 0));
		Engine.Frames(100);
		Assert.False(Control.onGround);
		Assert.Equal(8f, Play.Find<Camera>("MainCamera").nearClipPlane);
		// Once airborne, the wheels are expected to sit tucked at InWheelPos.
		Assert.Equal(Control.InWheelPos, Control.Wheels.localPosition);
		float rolled = Mathf.Abs(Control.getRollDegrees());
		Assert.True(rolled > 5, "rolled " + rolled);
		HControll.instanceHControll.JoystickControl(new Vector2(0, 0));
		Engine.Frames(300);
		// With the stick centred, the roll only has to shrink within 300 frames, not reach zero.
		Assert.True(Mathf.Abs(Control.getRollDegrees()) < rolled);
	}

	[Fact]
	public void G3_CheckpointsInOrderAddTimeAndTurnGreen()
	{
		Play.Scene("TimeMode");
		float before = UI.gameTime;
		Play.FlyTo(Checkpoint(1));
		TriggerTarget first = GameObject.Find("1").GetComponent<TriggerTarget>();
		Assert.True(first.passed);
		// Passing checkpoint 1 adds 10 seconds, less the one 0.02 step counted during the flight.
		Assert.Equal(before + 10f - 0.02f, UI.gameTime, 3);
		Assert.True(first.GetComponent<AudioSource>().isPlaying);
		// The checkpoint's second material turns green and its sprite turns half-transparent
		// green.
		Assert.Equal(Color.green, first.GetComponent<Renderer>().materials[1].GetColor("_Color"));
		Assert.Equal(new Color(0, 1, 0, 0.5f), first.sprite.color);
		Assert.Equal("1/3", UI.timeModeSetting.TargetsText.text);
		Engine.Frames(5);
		// Five frames later the next checkpoint is expected to be scaling, and the radar marks the
		// passed one green and the next red.
		Assert.NotEqual(Vector3.one, GameObject.Find("2").transform.localScale);
		Assert.Equal(Color.green, UI.radarSetting.radar.FindChild("0").GetComponent<Image>().color);
		Assert.Equal(Color.red, UI.radarSetting.radar.FindChild("1").GetComponent<Image>().color);
		UI.transform.position = new Vector3(0, 0, -1000);
		Engine.Frames(1);
		Assert.Equal(Color.yellow, UI.radarSetting.radar.FindChild("1").GetComponent<Image>().color);
	}

	[Fact]
	public void G3_CheckpointsOutOfOrderOrTwiceDoNotCount()
	{
		Play.Scene("TimeMode");
		Play.FlyTo(Checkpoint(2));
		Assert.False(GameObject.Find("2").GetComponent<TriggerTarget>().passed);
		Play.FlyTo(Checkpoint(1));
		float after = UI.gameTime;
		Play.FlyTo(new Vector3(0, 1, 30));
		Play.FlyTo(Checkpoint(1));
		// The flight away and the flight back each cost one 0.02 step, so the clock drops by
		// exactly 0.04 and the second pass of checkpoint 1 adds nothing.
		Assert.Equal(after - 0.04f, UI.gameTime, 3);
		Play.FlyTo(Checkpoint(3));
		// Checkpoint 3, taken out of order, leaves the count at 1/3.
		Assert.Equal("1/3", UI.timeModeSetting.TargetsText.text);
	}

	[Fact]
	public void G4_FlyingTheCourseEndsOnTheFinishPanel()
	{
		Play.Scene("TimeMode");
		HControll.instanceHControll.Gas(1);
		TriggerFinish gate = GameObject.Find("FinishGate").GetComponent<TriggerFinish>();
		Play.Until(() => UI.GetCurrentTarget() == 3);
		Engine.Frames(3);
		Assert.NotEqual(Vector3.one, gate.transform.localScale);
		Play.Until(() => Play.Plane.transform.position.z > 250);
		Assert.True(gate.GetPassed());
		Assert.Equal(Color.green, gate.GetComponent<Renderer>().materials[1].GetColor("_Color"));
		HControll.instanceHControll.Gas(0);
		Play.Until(() => UI.gamePanels.FinishPanel.gameObject.activeSelf);
		Assert.True(UI.gameTime > 10);
		// The score keeps two decimals and is saved as TMBestScore0 for this scene, which was
		// started with no Level value.
		Assert.Equal("Score: " + UI.gameTime.ToString("F2") + " s", UI.FinalTimeText.text);
		Assert.Equal(UI.gameTime, PlayerPrefs.GetFloat("TMBestScore0"));
		Assert.Equal(Color.white, UI.star3.color);
		Assert.False(UI.gamePanels.controlButtons.gameObject.activeSelf || UI.gamePanels.CocpitPanel.gameObject.activeSelf);
		// The finish panel is expected to stop time altogether.
		Assert.Equal(0f, Time.timeScale);
	}
}
