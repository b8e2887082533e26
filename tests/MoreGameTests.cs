/*
 * Further scene tests cover the collect mode from pickups to finish, the star bands of both modes,
 * losing by crash or by time, pause and level changes, the sound toggles, the touch car controls
 * and dashboard, the AI plane's path, the gizmos, the propeller and water, and removing
 * checkpoints. Most tests set a value directly, such as UI.gameTime, step a counted number of
 * frames, and compare the UI with the value they set. WhiteStars counts how many of the three
 * result stars are white, which the tests treat as the number earned.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MoreGameTests
{
	static GameUI UI => Play.UI;
	static readonly Vector3 Gate = new Vector3(0, 1, 240);
	static int WhiteStars => new[] { UI.star1, UI.star2, UI.star3 }.Count(s => s.color == Color.white);

	[Fact]
	public void G5_CollectingEverythingOpensTheGateAndTheFinishPanel()
	{
		Play.Scene("CollectMode", ("Level", 1));
		GameObject[] pickups = GameObject.FindGameObjectsWithTag("Target").OrderBy(p => p.transform.position.z).ToArray();
		// Names are sorted because the pickups' order along z is not fixed.
		Assert.Equal(new[] { "Diamond", "Diamond", "Star", "Star", "Star" }, pickups.Select(p => p.name).OrderBy(n => n));
		// These bounds match the spawn box that the gizmo test expects: centre z 120 and size 2 by
		// 160, so x lies within 1 and z between 40 and 200.
		Assert.All(pickups, p => Assert.True(Mathf.Abs(p.transform.position.x) <= 1 && Mathf.Abs(p.transform.position.z - 120) <= 80));
		HControll.instanceHControll.Gas(1);
		Play.Until(() => pickups[0].GetComponent<TriggerTarget>().passed);
		// A pickup taken hides its renderer and plays its sound, and 26 frames later it is
		// destroyed and compares equal to null.
		Assert.False(pickups[0].GetComponent<Renderer>().enabled);
		Assert.True(pickups[0].GetComponent<AudioSource>().isPlaying);
		Engine.Frames(26);
		Assert.True(pickups[0] == null);
		Play.Until(() => AirPlaneControl.instanceAirPlaneControl.gameFinish);
		Assert.Equal("3/3", UI.collectModeSetting.starText.text);
		Assert.Equal("2/2", UI.collectModeSetting.diamondText.text);
		float stopped = UI.gameTime;
		Engine.Frames(5);
		// Once gameFinish is set, the clock must not move.
		Assert.Equal(stopped, UI.gameTime);
		Play.Until(() => UI.gamePanels.FinishPanel.gameObject.activeSelf);
		// Collect mode shows one decimal and saves the time as CMBestTime1 for level 1.
		Assert.Equal("Time: " + stopped.ToString("F1"), UI.FinalTimeText.text);
		Assert.Equal("Best: " + stopped.ToString("F1"), UI.BestTimeText.text);
		Assert.Equal(stopped, PlayerPrefs.GetFloat("CMBestTime1"));
		Assert.Equal(1, PlayerPrefs.GetInt("currentCMLevel"));
		Assert.Equal(3, WhiteStars);
	}

	[Theory]
	[InlineData(10f, 3)]
	[InlineData(8f, 2)]
	[InlineData(6f, 1)]
	[InlineData(5.9f, 0)]
	public void G4_TimeModeStarsFollowTheTimeLeft(float timeLeft, int stars)
	{
		Play.Scene("TimeMode");
		Engine.Frames(41);
		for (int n = 1; n <= 3; n++) Play.FlyTo(new Vector3(0, 1, 60 * n));
		Play.FlyTo(Gate);
		Play.Until(() => AirPlaneControl.instanceAirPlaneControl.gameFinish);
		// The time is overwritten after the finish flag is set but before the panel opens, so the
		// stars and the saved LevelStar0 come from the set value. The cases fit bands of 10, 8 and
		// 6 seconds, with 5.9 giving none.
		UI.gameTime = timeLeft;
		Engine.Frames(1);
		Assert.True(UI.gamePanels.FinishPanel.gameObject.activeSelf);
		Assert.Equal(stars, WhiteStars);
		Assert.Equal(timeLeft, PlayerPrefs.GetFloat("LevelStar0"));
	}

	[Theory]
	[InlineData(40f, 3)]
	[InlineData(30f, 2)]
	[InlineData(20f, 1)]
	[InlineData(19.9f, 0)]
	public void G5_CollectModeStarsFollowTheTimeLeft(float timeLeft, int stars)
	{
		Play.Scene("CollectMode");
		foreach (GameObject pickup in GameObject.FindGameObjectsWithTag("Target")) Play.FlyTo(pickup.transform.position);
		Engine.Frames(30);
		// The cases fit collect-mode bands of 40, 30 and 20 seconds, with 19.9 giving none.
		UI.gameTime = timeLeft;
		Play.FlyTo(Gate);
		Assert.True(UI.gamePanels.FinishPanel.gameObject.activeSelf);
		Assert.Equal(stars, WhiteStars);
	}

	[Fact]
	public void G6_HittingTheLostColliderShowsTheLostPanel()
	{
		Play.Scene("TimeMode");
		// This point lies on the lost collider, away from the course along x.
		Play.FlyTo(new Vector3(60, 5, 100));
		Assert.True(UI.gamePanels.lostPanel.gameObject.activeSelf);
		Assert.True(UI.gamePanels.lostPanel.GetComponent<Animation>().IsPlaying("lostpanel"));
		Assert.False(UI.gamePanels.controlButtons.gameObject.activeSelf || UI.PauseButton.gameObject.activeSelf);
		Assert.False(Play.Plane.GetComponent<AudioSource>().loop);
	}

	[Fact]
	public void G6_CountdownUnderTenSecondsThenTimeOut()
	{
		Play.Scene("TimeMode");
		// At 0.02 a frame, as the other tests count, one frame leaves 10.08 and no countdown. Ten
		// more bring it to 9.88, which is expected to read "10". From 0.03, three frames run the
		// clock out and start the time-out animation.
		UI.gameTime = 10.1f;
		Engine.Frames(1);
		Assert.False(UI.finishTime.activeSelf);
		Engine.Frames(10);
		Assert.True(UI.finishTime.activeSelf);
		Assert.Equal("10", UI.finishTime.GetComponent<Text>().text);
		Assert.False(UI.gamePanels.lostPanel.gameObject.activeSelf);
		UI.gameTime = 0.03f;
		Engine.Frames(3);
		Assert.True(UI.gamePanels.lostPanel.GetComponent<Animation>().IsPlaying("lostpaneltime"));
	}

	[Fact]
	public void G7_PauseResumeNextLevelRestartAndMenu()
	{
		Play.Scene("TimeMode", ("Level", 1));
		// While paused, 10 frames must leave the clock unchanged, the plane's audio disabled and
		// the controls hidden.
		UI.PuasedLevel();
		float time = UI.gameTime;
		Engine.Frames(10);
		Assert.Equal(time, UI.gameTime);
		Assert.False(Play.Plane.GetComponent<AudioSource>().enabled);
		Assert.True(UI.gamePanels.puasedPanel.gameObject.activeSelf);
		Assert.False(UI.gamePanels.controlButtons.gameObject.activeSelf || UI.PauseButton.gameObject.activeSelf);
		UI.ResumeLevel();
		Assert.True(Play.Plane.GetComponent<AudioSource>().enabled && UI.gamePanels.controlButtons.gameObject.activeSelf);
		Assert.False(UI.gamePanels.puasedPanel.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		// From level 1, NextLevel loads level 2. RestLevel reloads the scene with a new GameUI.
		// NextLevel from level 2 returns to the menu, leaving Level saved as 2. Collect mode
		// instead stays in its scene and shows the second level.
		UI.NextLevel();
		Engine.Frames(1);
		Assert.Equal("LEVEL 2", UI.currentLevelText.text);
		GameUI before = UI;
		UI.RestLevel();
		Engine.Frames(1);
		Assert.NotSame(before, UI);
		// The reload is expected to print the ad load line with False.
		Assert.Contains("Ad: interstitial loaded (False)", Play.Output.ToString());
		UI.NextLevel();
		Engine.Frames(1);
		Assert.Equal("Menu", Engine.sceneName);
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		Play.Scene("CollectMode");
		UI.NextLevel();
		Engine.Frames(1);
		Assert.Equal("CollectMode", Engine.sceneName);
		Assert.True(UI.Levels[1].activeSelf);
		UI.MenuLevel();
		Engine.Frames(1);
		Assert.Equal("Menu", Engine.sceneName);
	}

	[Fact]
	public void G8_AudioAndMusicToggles()
	{
		Play.Scene("TimeMode");
		// Turning the toggles off mutes the sound and music, yet saves AudioActive and MusicActive
		// as 1. Turning them on saves MusicActive as 0, so 1 stores "off".
		UI.audioToggle.isOn = false;
		UI.DisableAudioButton(UI.audioToggle);
		UI.musicToggle.isOn = false;
		UI.DisableMusicButton(UI.musicToggle);
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(UI.Music.mute);
		Assert.Equal(1, PlayerPrefs.GetInt("AudioActive"));
		Assert.Equal(1, PlayerPrefs.GetInt("MusicActive"));
		UI.audioToggle.isOn = UI.musicToggle.isOn = true;
		UI.DisableAudioButton(UI.audioToggle);
		UI.DisableMusicButton(UI.musicToggle);
		Assert.Equal(1f, AudioListener.volume);
		Assert.False(UI.Music.mute);
		Assert.Equal(0, PlayerPrefs.GetInt("MusicActive"));
	}

	[Fact]
	public void G9_TouchCarControlsMoveTheVehicleAndHideShowsTheMeters()
	{
		Play.Scene("TimeMode");
		ControllerManager controls = Play.Find<ControllerManager>("ControllerManager");
		Assert.False(controls.speedmeter.activeSelf);
		// Hide is expected to show the three meters, which start hidden.
		controls.Hide();
		Assert.True(controls.speedmeter.activeSelf && controls.nitrometer.activeSelf && controls.levelmeter.activeSelf);
		Engine.Frames(41);
		// After waiting for the engine, forward and right steering for 20 frames must move the
		// plane along z and turn it past 10 degrees. Shifting must draw powerShift below 100. The
		// hand brake must halve the speed within 10 frames, and reversing must give a backward
		// velocity in the plane's own frame.
		controls.CarAccelForwardBASE(1);
		controls.CarSteerBASE(1);
		Engine.Frames(20);
		Transform plane = Play.Plane.transform;
		Assert.True(plane.position.z > 1);
		Assert.True(plane.eulerAngles.y > 10);
		controls.CarSteerBASE(0);
		controls.CarShiftBASE(true);
		Engine.Frames(10);
		Assert.True(VehicleControl.instanceControl.powerShift < 100);
		float speed = VehicleControl.instanceControl.speed;
		controls.CarAccelForwardBASE(0);
		controls.CarHandBrakeBASE(true);
		Engine.Frames(10);
		Assert.True(VehicleControl.instanceControl.speed < speed / 2);
		controls.CarHandBrakeBASE(false);
		controls.CarAccelBackBASE(1);
		Engine.Frames(20);
		Assert.True(plane.InverseTransformDirection(Play.Plane.GetComponent<Rigidbody>().velocity).z < 0);
	}

	[Fact]
	public void G10_DashboardShowsSpeedGearRpmAndShift()
	{
		Play.Scene("TimeMode");
		VehicleGUI dash = Play.Plane.GetComponent<VehicleGUI>();
		// At rest the gear reads N in white. Driving forward shows the gear number in green, and
		// reverse shows R in red.
		Assert.Equal("N", dash.GearText.text);
		Assert.Equal(Color.white, dash.GearText.color);
		Engine.Frames(41);
		VehicleControl.instanceControl.CarAccelForward(1);
		VehicleControl.instanceControl.CarShift(true);
		Engine.Frames(20);
		Assert.Equal(VehicleControl.instanceControl.currentGear.ToString(), dash.GearText.text);
		Assert.Equal(Color.green, dash.GearText.color);
		Assert.Equal(((int)VehicleControl.instanceControl.speed).ToString(), dash.speedText.text);
		// The shift bar's x scale is powerShift as a fraction of 100.
		Assert.Equal(VehicleControl.instanceControl.powerShift / 100, dash.barShiftGUI.rectTransform.localScale.x);
		Vector3 needle = dash.tachometerArrow.rectTransform.rotation.eulerAngles;
		// The needle angle is RPM / 20 - 175, clamped to -180..90, with its sign flipped on z. For
		// example, 3000 RPM gives -25, which matches a z of 25. A z over 180 is read as 360 - z,
		// so an expected 60 matches z 300.
		Assert.Equal(Mathf.Clamp(VehicleControl.instanceControl.motorRPM / 20 - 175, -180, 90), needle.z > 180 ? 360 - needle.z : -needle.z, 1);
		VehicleControl.instanceControl.CarAccelForward(0);
		VehicleControl.instanceControl.CarAccelBack(1);
		Engine.Frames(60);
		Assert.Equal("R", dash.GearText.text);
		Assert.Equal(Color.red, dash.GearText.color);
	}

	[Fact]
	public void G11_AiPlaneFliesThePathInTurnAndStartsOver()
	{
		Play.Scene("TimeMode");
		Transform ai = GameObject.Find("AIPlane").transform, path = GameObject.Find("AIPath").transform;
		var visited = new List<string>();
		for (int i = 0; i < 1500; i++)
		{
			Engine.Frames(1);
			foreach (Transform point in path)
				if (Vector3.Distance(ai.position, point.position) < 20 && (visited.Count == 0 || visited[^1] != point.name)) visited.Add(point.name);
		}
		Assert.Equal(new[] { "1", "2", "3", "4", "1" }, visited.Take(5));
	}

	[Fact]
	public void G12_GizmosNumberThePathAndDrawTheSpawnBox()
	{
		Play.Scene("CollectMode");
		Transform path = GameObject.Find("AIPath").transform;
		path.FindChild("3").name = "x";
		Engine.DrawGizmos();
		List<string> drawn = Engine.DrawGizmos();
		// Drawing the gizmos is expected to give the renamed point its number back.
		Assert.Equal("3", path.FindChild("3").name);
		Assert.Equal(3, drawn.Count(d => d.StartsWith("line")));
		// Lines are listed with two-decimal ends and an orange colour, and the cube with its
		// centre and size.
		Assert.Contains("line (-100.00, 60.00, 200.00) (100.00, 60.00, 200.00) " + new Color(1, 0.5f, 0), drawn);
		Assert.Contains("cube (0.00, 1.00, 120.00) (2.00, 1.00, 160.00) " + Color.white, drawn);
	}

	[Fact]
	public void G13_PropellerSpinsAndTheSurfaceScrolls()
	{
		Play.Scene("TimeMode");
		Engine.Frames(49);
		// The expected values fit one second, which is 50 steps of 0.02 counting the step at load
		// as in G1. That gives the propeller 100 degrees back, read as 260, and the water an
		// offset of 0.1.
		Assert.Equal(360 - 100, Play.Plane.transform.FindChild("Propeller").localEulerAngles.z, 1);
		OffsetMove water = Play.Find<OffsetMove>("Water");
		Assert.Equal(1f * 0.1f, water.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x, 3);
	}

	[Fact]
	public void G14_RemoveAndClearTargetsDestroyPassedCheckpoints()
	{
		Play.Scene("TimeMode");
		Play.FlyTo(new Vector3(0, 1, 60));
		Play.FlyTo(new Vector3(0, 1, 120));
		WayTarget way = GameObject.Find("Checkpoints").GetComponent<WayTarget>();
		GameObject first = way.targetList[0], second = way.targetList[1];
		// removeTarget destroys the checkpoint one frame later and shortens the list to one.
		// clearTargets empties the list and destroys the second checkpoint, leaving only the
		// third, never passed, under the checkpoints object.
		way.removeTarget(first);
		Engine.Frames(1);
		Assert.True(first == null);
		Assert.Single(way.targetList);
		way.clearTargets();
		Engine.Frames(1);
		Assert.Empty(way.targetList);
		Assert.True(second == null);
		Assert.Equal(1, way.transform.childCount);
	}

	[Theory]
	[InlineData(1, 0.1f, false)]
	[InlineData(1, 0.3f, true)]
	[InlineData(0, 0.1f, true)]
	public void G2_StickThresholdsOfDigitalAndAnalogSteering(int steeringAssist, float stickX, bool right)
	{
		Play.Scene("TimeMode", ("steeringassist", steeringAssist));
		HControll.instanceHControll.JoystickControl(new Vector2(stickX, 0));
		Engine.Frames(1);
		Assert.Equal(right, HControll.instanceHControll.rightDown);
		Assert.Equal(right ? -stickX : 0, HControll.instanceHControll.horzAmount);
	}
}
