/*
 * Builds the three scenes on Engine's list. Register gives Engine.AddScene one build action per
 * entry of Names, in the same order, so a name's index in Names is its scene index. Menu wires
 * MainMenu to its panels, its level buttons and three bare vehicles. Game builds one play scene
 * for either mode: GameUI on the camera, its panels and texts, three levels, three airplanes
 * sharing one dashboard, an AI plane on a four-point path and moving water. Small helpers make
 * each object and return what the caller wires next; Pickup and the radar markers go through
 * Engine.Prefab, so they leave the scene and act only as templates.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in code from the real scripts, wired as the scripts expect, with blank
/// placeholders for art. The course lies straight ahead of the start point along +z.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Order matters: Register adds scenes in this order, and the host looks a scene up by its
	/// index here.
	/// </summary>
	public static readonly string[] Names = { "Menu", "TimeMode", "CollectMode" };
	/// <summary>
	/// Indexed by vehicle number: Vehicle(i) copies entry i into the vehicle's unlockNumber, so
	/// vehicle 0 is free, 1 needs 3 and 2 needs 6.
	/// </summary>
	static readonly int[] unlockNumbers = { 0, 3, 6 };
	/// <summary>
	/// Indexed by level number; Level(i, mode) picks one table by mode, e.g. level 2 starts at 8 in
	/// TimeMode and at 50 in CollectMode.
	/// </summary>
	static readonly float[] timeModeStart = { 10f, 9f, 8f }, collectModeStart = { 60f, 55f, 50f };
	/// <summary>
	/// Every star image starts in this colour, both on the menu's level buttons and on the finish
	/// panel.
	/// </summary>
	static readonly Color grey = new Color(0.3f, 0.3f, 0.3f);

	/// <summary>
	/// Each scene is built again on every load, since the lambdas run Game afresh and take nothing
	/// from a previous build.
	/// </summary>
	public static void Register()
	{
		Engine.AddScene(Names[0], Menu);
		Engine.AddScene(Names[1], () => Game(GameMode.TimeMode));
		Engine.AddScene(Names[2], () => Game(GameMode.CollectMode));
	}

	/// <summary>
	/// A null parent leaves the object at the root; the test relies on the engine's object-to-bool
	/// conversion.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, params Type[] components)
	{
		var g = new GameObject(name, components);
		if (parent) g.transform.SetParent(parent);
		return g;
	}

	/// <summary>
	/// Takes no parent, so callers that need one, such as the checkpoints in Level, set it
	/// afterwards.
	/// </summary>
	static GameObject Obj(string name, Vector3 position, string tag = "Untagged")
	{
		GameObject g = Obj(name);
		g.transform.position = position;
		g.tag = tag;
		return g;
	}

	/// <summary>
	/// RectTransform is always added first, ahead of any extra types.
	/// </summary>
	static GameObject Ui(string name, Transform parent, params Type[] more) => Obj(name, parent, [typeof(RectTransform), .. more]);
	static Image Img(string name, Transform parent) => Ui(name, parent).AddComponent<Image>();
	static Text Txt(string name, Transform parent) => Ui(name, parent).AddComponent<Text>();
	/// <summary>
	/// Returns the GameObject, not the Button, so callers that need the component must get it
	/// themselves, as the Pause button does.
	/// </summary>
	static GameObject Btn(string name, Transform parent) => Ui(name, parent, typeof(Button));

	static Image Star(string name, Transform parent)
	{
		Image star = Img(name, parent);
		star.color = grey;
		return star;
	}

	/// <summary>
	/// Gates and pickups pass true so they only report overlaps; ground, plane body and wheels stay
	/// solid.
	/// </summary>
	static void Box(GameObject g, Vector3 size, bool trigger = false)
	{
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
	}

	/// <summary>
	/// Every vehicle sits at the origin with the Player tag; i must be 0 to 2 to index
	/// unlockNumbers.
	/// </summary>
	static GameObject Vehicle(int i)
	{
		GameObject car = Obj("Plane" + i, Vector3.zero, "Player");
		car.AddComponent<Rigidbody>().mass = 0.1f;
		car.AddComponent<VehicleControl>().carSetting = new VehicleControl.CarSetting { unlockNumber = unlockNumbers[i] };
		return car;
	}

	/// <summary>
	/// The menu's vehicles are bare: body, VehicleControl and unlock number only, without the
	/// airplane parts Game adds.
	/// </summary>
	static void Menu()
	{
		MainMenu menu = Obj("MainMenu").AddComponent<MainMenu>();
		menu.packageName = "com.example.airplanes";
		menu.publisherName = "Example Games";
		menu.cars = new[] { Vehicle(0), Vehicle(1), Vehicle(2) };
		Transform canvas = Ui("Canvas", null).transform;
		// The assignment sits inside the expression so one line both stores the panel on MainMenu
		// and points panel at it for the buttons below.
		Transform panel = (menu.panelMenu = Img("PanelMenu", canvas).gameObject).transform;
		foreach (string name in new[] { "Play", "Rate", "More", "Exit" }) Btn(name, panel);
		panel = (menu.panelCar = Img("PanelCar", canvas).gameObject).transform;
		foreach (string name in new[] { "Prev", "Next", "Back" }) Btn(name, panel);
		// Continue and Locked go under PanelCar alongside Prev, Next and Back.
		menu.continueButton = Btn("Continue", panel);
		menu.lockedButton = Btn("Locked", panel);
		menu.unlockInfoPanel = Img("UnlockInfo", canvas).gameObject;
		Txt("UnlockInfoText", menu.unlockInfoPanel.transform);
		panel = (menu.panelLevel = Img("PanelLevel", canvas).gameObject).transform;
		menu.levels = new MainMenu.StarsLevel[3];
		// Each level's three stars are children of its own button, named LevelNStar1 to
		// LevelNStar3.
		for (int i = 0; i < 3; i++)
		{
			Transform button = Btn("Level" + i, panel).transform;
			menu.levels[i] = new MainMenu.StarsLevel
			{
				levelNumber = i, Star1 = Star("Level" + i + "Star1", button), Star2 = Star("Level" + i + "Star2", button), Star3 = Star("Level" + i + "Star3", button)
			};
		}
		menu.panelLoading = Img("PanelLoading", canvas).gameObject;
		menu.starsNumber = Txt("StarsNumber", canvas);
		menu.DownloadCanvas = Img("DownloadCanvas", canvas).gameObject;
	}

	static void Game(GameMode mode)
	{
		// The camera comes first in scene order: GameUI's Awake picks the level and vehicle.
		GameObject cam = Obj("MainCamera", new Vector3(0, 5, -10), "MainCamera");
		cam.AddComponent<Camera>();
		GameUI ui = cam.AddComponent<GameUI>();
		ui.gameMode = mode;

		// The gate stands at z 240, beyond every checkpoint that Level places.
		GameObject finish = Obj("FinishGate", new Vector3(0, 1, 240), "Finish");
		Gear(finish, new Vector3(12, 12, 2));
		finish.AddComponent<TriggerFinish>();
		Obj("StartPoint", new Vector3(0, 1, 0), "StartPoint");
		// Centred at y -1 with height 2, the ground's top face lies at y 0; along z it spans -300
		// to 700.
		Box(Obj("Ground", new Vector3(0, -1, 200)), new Vector3(400, 2, 1000));
		// Off the course to one side: the box covers x 55 to 65 around z 100.
		Box(Obj("LostCollider", new Vector3(60, 5, 100), "LostCollider"), new Vector3(10, 10, 10));

		ui.Levels = new GameObject[3];
		// All three levels are built for the current mode and handed to GameUI.
		for (int i = 0; i < 3; i++) ui.Levels[i] = Level(i, mode);

		Transform canvas = Ui("Canvas", null).transform;
		Obj("HControll", canvas).AddComponent<HControll>();
		ui.gamePanels = new GameUI.GamePanels
		{
			controlButtons = Ui("ControlButtons", canvas).transform,
			puasedPanel = Img("PausePanel", canvas).transform,
			lostPanel = Img("LostPanel", canvas).transform,
			FinishPanel = Img("FinishPanel", canvas).transform,
			LoadingPanel = Img("LoadingPanel", canvas).transform,
			CocpitPanel = Ui("CockpitPanel", canvas).transform,
		};
		foreach (string name in new[] { "Joystick", "Gas", "Brake" }) Btn(name, ui.gamePanels.controlButtons);
		// Only the lost panel gets an Animation component.
		ui.gamePanels.lostPanel.gameObject.AddComponent<Animation>();
		// These three panels start hidden, so Engine wakes nothing under them at load.
		foreach (Transform panel in new[] { ui.gamePanels.puasedPanel, ui.gamePanels.lostPanel, ui.gamePanels.FinishPanel })
			panel.gameObject.SetActive(false);
		Transform finishPanel = ui.gamePanels.FinishPanel;
		ui.star1 = Star("FinishStar1", finishPanel);
		ui.star2 = Star("FinishStar2", finishPanel);
		ui.star3 = Star("FinishStar3", finishPanel);
		ui.FinalTimeText = Txt("FinalTime", finishPanel);
		ui.BestTimeText = Txt("BestTime", finishPanel);
		foreach (string name in new[] { "Restart", "Menu", "NextLevel" }) Btn(name, finishPanel);
		foreach (string name in new[] { "Resume", "PauseRestart", "PauseMenu" }) Btn(name, ui.gamePanels.puasedPanel);
		foreach (string name in new[] { "LostRestart", "LostMenu" }) Btn(name, ui.gamePanels.lostPanel);

		Transform cockpit = ui.gamePanels.CocpitPanel;
		ui.speedtext = Txt("Speed", cockpit);
		ui.currentLevelText = Txt("LevelText", cockpit);
		ui.gameTimeText = Txt("GameTime", cockpit);
		ui.timeArrow = Img("TimeArrow", cockpit);
		ui.speedArrow = Img("SpeedArrow", cockpit);
		// The countdown text carries its own AudioSource and starts hidden.
		ui.finishTime = Txt("Countdown", cockpit).gameObject;
		ui.finishTime.AddComponent<AudioSource>();
		ui.finishTime.SetActive(false);
		ui.timeModeSetting = new GameUI.TimeModeSetting { TargetsText = Txt("Targets", cockpit), scoreTargetsPassed = new GameUI.StarTargets() };
		// These counts match the 3 stars and 2 diamonds each CollectMode level's SpawnBox is set
		// to hold.
		ui.collectModeSetting = new GameUI.CollectModeSetting
		{
			maxStar = 3, maxDiamond = 2, starText = Txt("Stars", cockpit), diamondText = Txt("Diamonds", cockpit), scoreTime = new GameUI.StarTime()
		};
		Transform radar = Ui("Radar", cockpit).transform;
		// The three marker images go through Engine.Prefab, so they leave the scene list and only
		// serve as templates.
		ui.radarSetting = new GameUI.RadarSetting
		{
			radar = radar, radarPanel = Img("RadarPanel", radar),
			TargetPerfab = Engine.Prefab(Img("TargetMarker", null)),
			StarPerfab = Engine.Prefab(Img("StarMarker", null)),
			DiamondPerfab = Engine.Prefab(Img("DiamondMarker", null)),
		};
		ui.PauseButton = Btn("Pause", canvas).GetComponent<Button>();
		ui.audioToggle = Ui("AudioToggle", canvas, typeof(Toggle)).GetComponent<Toggle>();
		ui.musicToggle = Ui("MusicToggle", canvas, typeof(Toggle)).GetComponent<Toggle>();
		ui.Music = Obj("Music").AddComponent<AudioSource>();

		// The dashboard is shared: only the chosen vehicle is active.
		Text dashSpeed = Txt("DashSpeed", cockpit), dashGear = Txt("DashGear", cockpit);
		Image tachometer = Img("Tachometer", cockpit), shiftBar = Img("ShiftBar", cockpit);
		ui.Cars = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Every airplane gets the same finish gate transform.
			ui.Cars[i] = Airplane(i, finish.transform);
			VehicleGUI dash = ui.Cars[i].AddComponent<VehicleGUI>();
			dash.speedText = dashSpeed;
			dash.GearText = dashGear;
			dash.tachometerArrow = tachometer;
			dash.barShiftGUI = shiftBar;
		}

		// The three meters are children of the ControllerManager object itself.
		ControllerManager cars = Ui("ControllerManager", canvas).AddComponent<ControllerManager>();
		cars.speedmeter = Img("SpeedMeter", cars.transform).gameObject;
		cars.nitrometer = Img("NitroMeter", cars.transform).gameObject;
		cars.levelmeter = Img("LevelMeter", cars.transform).gameObject;

		SortTargets path = Obj("AIPath", new Vector3(0, 60, 0)).AddComponent<SortTargets>();
		foreach (Vector3 p in new[] { new Vector3(-100, 60, 0), new Vector3(-100, 60, 200), new Vector3(100, 60, 200), new Vector3(100, 60, 0) })
			Obj((path.transform.childCount + 1).ToString(), path.transform).transform.position = p;
		// Starts below the square's first edge, at z -50, on the path's height.
		GameObject ai = Obj("AIPlane", new Vector3(0, 60, -50));
		AirplaneAI pilot = ai.AddComponent<AirplaneAI>();
		pilot.path = path.transform;
		pilot.forwardspeed = 40f;
		pilot.rotatespeed = 3f;
		Obj("AIPropeller", ai.transform).AddComponent<rotatePropeller>();
		OffsetMove water = Obj("Water", new Vector3(0, -0.5f, 200)).AddComponent<OffsetMove>();
		water.gameObject.AddComponent<Renderer>();
		water.direction = new Vector2(1, 0);
		water.speed = 0.1f;
	}

	/// <summary>Sound, two materials (only the second is recoloured) and a trigger.</summary>
	static void Gear(GameObject g, Vector3 size)
	{
		g.AddComponent<AudioSource>();
		g.AddComponent<Renderer>().materials = new[] { new Material(), new Material() };
		Box(g, size, true);
	}

	static GameObject Level(int i, GameMode mode)
	{
		GameObject level = Obj("Level" + i);
		// The start time comes from the table for the mode; checkpoints exist only in TimeMode,
		// the SpawnBox only in CollectMode.
		level.AddComponent<LevelSettings>().StartTime = mode == GameMode.TimeMode ? timeModeStart[i] : collectModeStart[i];
		if (mode == GameMode.TimeMode)
		{
			GameObject checkpoints = Obj("Checkpoints", level.transform);
			checkpoints.AddComponent<WayTarget>();
			for (int n = 1; n <= 3; n++)
			{
				// For n = 1 to 3 the checkpoints stand at z 60, 120 and 180, named 1 to 3, then
				// move under Checkpoints.
				GameObject target = Obj(n.ToString(), new Vector3(0, 1, 60 * n), "Target");
				target.transform.SetParent(checkpoints.transform);
				Gear(target, new Vector3(10, 10, 2));
				TriggerTarget trigger = target.AddComponent<TriggerTarget>();
				trigger.sprite = Obj("Sprite", target.transform).AddComponent<SpriteRenderer>();
			}
		}
		else
		{
			GizmoObject spawn = Obj("SpawnBox", new Vector3(0, 1, 120)).AddComponent<GizmoObject>();
			spawn.transform.SetParent(level.transform);
			spawn.transform.localScale = new Vector3(2, 1, 160);
			spawn.maxStars = 3;
			spawn.MaxDiamonds = 2;
			spawn.Star = Pickup("Star");
			spawn.Diamond = Pickup("Diamond");
		}
		return level;
	}

	/// <summary>
	/// Tagged Target and built with a trigger box and TriggerTarget, then made a prefab that the
	/// SpawnBox holds as its Star or Diamond template.
	/// </summary>
	static GameObject Pickup(string name)
	{
		GameObject pickup = Obj(name, Vector3.zero, "Target");
		pickup.AddComponent<AudioSource>();
		pickup.AddComponent<Renderer>();
		Box(pickup, new Vector3(2, 2, 2), true);
		pickup.AddComponent<TriggerTarget>();
		return Engine.Prefab(pickup);
	}

	/// <summary>
	/// Starts from Vehicle(i), so it keeps the same Rigidbody, tag and unlock number, then adds the
	/// airplane parts.
	/// </summary>
	static GameObject Airplane(int i, Transform finish)
	{
		GameObject plane = Vehicle(i);
		var body = plane.GetComponent<Rigidbody>();
		plane.AddComponent<AudioSource>().loop = true;
		Box(plane, new Vector3(4, 1, 4));
		AirPlaneControl control = plane.AddComponent<AirPlaneControl>();
		plane.AddComponent<BodyTrigger>();
		control.body = body;
		control.finishPoint = finish;
		control.pivotBody = Obj("Pivot", plane.transform).transform;
		control.pivotBody.gameObject.AddComponent<Animator>();
		control.Wheels = Obj("Wheels", plane.transform).transform;
		control.InWheelPos = new Vector3(0, 0.5f, 0);
		// The two wheels differ only in their x offset, -1 for left and 1 for right.
		control.wheel_front_left = Wheel("WheelLeft", control.Wheels, -1);
		control.wheel_front_right = Wheel("WheelRight", control.Wheels, 1);
		control.trail1 = Obj("Trail1", plane.transform);
		control.trail2 = Obj("Trail2", plane.transform);
		Obj("Propeller", plane.transform).AddComponent<rotatePropeller>();
		return plane;
	}

	/// <summary>
	/// Each wheel gets its own Rigidbody, which is what AirPlaneControl receives.
	/// </summary>
	static Rigidbody Wheel(string name, Transform wheels, float x)
	{
		GameObject wheel = Obj(name, wheels);
		wheel.transform.localPosition = new Vector3(x, -0.75f, 1);
		Box(wheel, new Vector3(0.5f, 0.5f, 0.5f));
		return wheel.AddComponent<Rigidbody>();
	}
}
