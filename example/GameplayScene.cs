/*
 * Builds the gameplay scene in code. A Game root has Model, View and Controller children whose
 * components are cross-linked through fields; then come the camera and sound sources, two player
 * cars, the canvas with its panels, twenty levels, the character groups, traffic and props. After
 * the build, Engine.Load wakes the active scripts object by object and, within an object, in the
 * order their components were added, so the order of these AddComponent calls sets the order of
 * Awake. Scripts on objects created inactive here, such as every level and most panels, sleep
 * until Engine.ActiveChanged wakes them on activation.
 */
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Sizes every per-level array below, so index i in each of them refers to the same level
	/// object, Level{i}.
	/// </summary>
	private const int LevelCount = 20;

	/// <summary>
	/// The gameplay scene, loaded as "loading": the Game root with its model, view and controller,
	/// two player cars, 20 levels (0-9 career, 10-19 free), traffic, props and the UI.
	/// </summary>
	private static void GameplayScene()
	{
		GameObject root = Obj("Game");
		Game game = root.AddComponent<Game>();
		GameObject modelObject = Obj("Model", root);
		// Each chained assignment stores the new component in a local and in the owning
		// component's field at once, so later lines can fill it through the short local name.
		Model model = game.model = modelObject.AddComponent<Model>();
		GeneralModel general = model.general = modelObject.AddComponent<GeneralModel>();
		UIModel ui = model.ui = modelObject.AddComponent<UIModel>();
		SoundModel sounds = model.sounds = modelObject.AddComponent<SoundModel>();
		model.camera = modelObject.AddComponent<CameraModel>();
		GameObject viewObject = Obj("View", root);
		View view = game.view = viewObject.AddComponent<View>();
		view.player = viewObject.AddComponent<PlayerVehicles>();
		view.level = viewObject.AddComponent<Levels>();
		view.mini_map = Obj("MiniMap", viewObject).AddComponent<bl_MiniMap>();
		GameObject controllerObject = Obj("Controller", root);
		Controller controller = game.controller = controllerObject.AddComponent<Controller>();
		// Script order: the sound settings start first, so that GeneralController's mutes stand;
		// GeneralController wakes before LevelController, which reads the level it sets.
		controller.sound = controllerObject.AddComponent<SoundController>();
		controller.general = controllerObject.AddComponent<GeneralController>();
		controller.ui = controllerObject.AddComponent<UIController>();
		controller.camera = controllerObject.AddComponent<CameraController>();
		controller.levels = controllerObject.AddComponent<LevelController>();

		// MainCamera starts its clip playing, so the source is stopped here; the gameplay music
		// stays silent until a script plays it.
		sounds.CameraSource = MainCamera("GameplayMusic");
		sounds.CameraSource.Stop();
		// The vehicle camera controller shares the camera object with the music source, so both
		// are reached through sounds.CameraSource.
		sounds.CameraSource.gameObject.AddComponent<VehicleCameraController>();
		// Each UI and game sound gets its own AudioSource under one root, so one sound starting
		// never cuts off another.
		GameObject audio = Obj("Sounds");
		sounds.PoliceSource = Obj("PoliceSound", audio).AddComponent<AudioSource>();
		sounds.PanelsSource = Obj("PanelsSound", audio).AddComponent<AudioSource>();
		sounds.LevelsSource = Obj("LevelsSound", audio).AddComponent<AudioSource>();
		sounds.ShutterSource = Obj("ShutterSound", audio).AddComponent<AudioSource>();
		sounds.ButtonSource = Obj("ButtonSound", audio).AddComponent<AudioSource>();
		sounds.ObjectiveScreen = Clip("ObjectiveScreen");
		sounds.PauseMenu = Clip("PauseMenu");
		sounds.LevelComplete = Clip("LevelComplete");
		sounds.LevelFailed = Clip("LevelFailed");
		sounds.ShutterOpenClose = Clip("ShutterOpenClose");
		sounds.PoliceSiren = Clip("PoliceSiren");
		sounds.btnClick = Clip("ButtonClick");

		// All three arrays have two slots and are filled in the same loop, so index c names the
		// same car in player_vehicle, properties and CarsAudioSources.
		view.player.player_vehicle = new GameObject[2];
		view.player.properties = new PlayerCarProperties[2];
		sounds.CarsAudioSources = new GameObject[2];
		for (int c = 0; c < 2; c++)
		{
			GameObject car = view.player.player_vehicle[c] = Obj("Car" + c);
			car.AddComponent<Rigidbody>();
			car.AddComponent<VehicleController>();
			// Impacts is a class, so setting the fields of this reference sets the component's own
			// impact settings.
			VehicleAudio.Impacts impacts = car.AddComponent<VehicleAudio>().impacts;
			impacts.minSpeed = 0.1f;
			impacts.maxSpeed = 10f;
			impacts.minVolume = 0.7f;
			impacts.maxVolume = 1f;
			impacts.randomVolume = 0.2f;
			AnimationControl lift = car.AddComponent<AnimationControl>();
			lift.this_car = car.AddComponent<Animator>();
			lift.WheelLeftFront = Place(Obj("Car" + c + "WheelLeftFront", car), -1.089571f, 0.4f, 1.3f);
			lift.WheelLeftBack = Place(Obj("Car" + c + "WheelLeftBack", car), -1.089571f, 0.4f, -1.3f);
			lift.WheelRightFront = Place(Obj("Car" + c + "WheelRightFront", car), 1.120173f, 0.4f, 1.3f);
			lift.WheelRightBack = Place(Obj("Car" + c + "WheelRightBack", car), 1.120173f, 0.4f, -1.3f);
			PlayerCarProperties properties = view.player.properties[c] = car.AddComponent<PlayerCarProperties>();
			// The three camera views are children of the car, so their offsets move with it; View0
			// sits behind and above at (0, 3, -8).
			properties.camera_angle = new[]
			{
				Place(Obj("Car" + c + "View0", car), 0, 3, -8),
				Place(Obj("Car" + c + "View1", car), 0, 1.2f, 0.3f),
				Place(Obj("Car" + c + "View2", car), 0, 6, -14),
			};
			// The brake lights start inactive under the car.
			properties.BrakeLights = Obj("Car" + c + "BrakeLights", car, false);
			// The body child carries the PlayerCar tag and the car's collider; Host's enter and
			// hit commands look up a named object and pass its Collider.
			Obj("Car" + c + "Body", car, tag: "PlayerCar").AddComponent<Collider>();
			GameObject carSounds = sounds.CarsAudioSources[c] = Obj("Car" + c + "Sounds", car);
			// Each car gets an Engine and a Skid source, both playing from the moment the scene is
			// built.
			foreach (string name in new[] { "Engine", "Skid" })
			{
				AudioSource source = Obj("Car" + c + name, carSounds).AddComponent<AudioSource>();
				source.clip = Clip(name);
				source.Play();
			}
		}

		GameObject canvas = Obj("Canvas");
		GameObject hud = Obj("HUD", canvas, false);
		GameObject pause = Obj("PausePanel", canvas, false);
		GameObject complete = Obj("CompletePanel", canvas, false);
		GameObject fail = Obj("FailPanel", canvas, false);
		// The order of ui.panels is hud, pause, complete, fail, final, and all five start
		// inactive.
		ui.panels = new[] { hud, pause, complete, fail, Obj("FinalPanel", canvas, false) };
		LevelCompleteAnimation banner = Obj("Banner", complete).AddComponent<LevelCompleteAnimation>();
		// Four banner children, Banner0 to Banner3, in index order.
		banner.Complete = Enumerable.Range(0, 4).Select(i => Obj("Banner" + i, banner.gameObject)).ToArray();
		ui.GamePlay = Obj("GamePlay", hud);
		ui.upBtn = Obj("UpBtn", ui.GamePlay);
		ui.downBtn = Obj("DownBtn", ui.GamePlay);
		// Wheel, arrows and tilt follow the same order as Scenes.steeringNames (Steering, Buttons,
		// Tilt), so index i matches the steering buttons and pressed sprites.
		ui.steers = new[] { Obj("Wheel", ui.GamePlay), Obj("ArrowButtons", ui.GamePlay), Obj("TiltIcon", ui.GamePlay) };
		// Only the wheel gets a SteeringWheel; Host's set command turns it when the named object
		// has no Slider.
		ui.steers[0].AddComponent<SteeringWheel>();
		ui.OriginalBreak = Obj("OriginalBreak", ui.GamePlay);
		ui.CopyBreak = Obj("CopyBreak", ui.GamePlay);
		ui.Gear = Obj("Gear", ui.GamePlay);
		ui.ForwardBack = new[] { Sprite("GearForward"), Sprite("GearReverse") };
		// The gear image starts on the forward sprite, index 0 of ForwardBack.
		ui.Gear.AddComponent<Image>().sprite = ui.ForwardBack[0];
		general.hitcounts = Text("HitCount", hud);
		ui.steeringControls = SteeringControls(pause);
		ui.pressedSprites = PressedSprites();
		// The sliders call the sound controller's handlers; Host's set command writes the value
		// and then invokes this callback.
		ui.sounds = Slider("SoundSlider", pause, controller.sound.onSoundVolumeChange);
		ui.musics = Slider("MusicSlider", pause, controller.sound.onMusicVolumeChange);
		general.WatchVideoThings = Obj("WatchVideoThings", fail, false);
		ui.RateUsDialogue = Obj("RateUsDialogue", canvas, false);
		ui.ObjectiveScreen = Obj("ObjectiveScreen", canvas, false);
		ui.ObjText = Text("ObjText", ui.ObjectiveScreen);
		ui.HintBox = Obj("HintBox", canvas, false);
		ui.HintBoxText = Text("HintText", ui.HintBox);
		ui.Dashboard = Obj("Dashboard", canvas, false);
		ui.DistanceBar = Obj("DistanceBar", canvas, false);
		// The distance slider gets no callback, and Host's ?.Invoke skips it; every leader of
		// levels 10 to 19 shares this one slider.
		Slider distance = Slider("DistanceSlider", ui.DistanceBar, null);
		distance.maxValue = 100;
		Timer timer = ui.timer = Obj("Timer", canvas).AddComponent<Timer>();
		timer.timerText = Text("TimerText", hud);
		timer.DialogueTimeText = Text("DialogueTimeText", complete);
		// Three medal objects on the HUD and three on the complete panel, each indexed 0 to 2.
		timer.Medals = Enumerable.Range(0, 3).Select(i => Obj("Medal" + i, hud)).ToArray();
		timer.DialogueMedals = Enumerable.Range(0, 3).Select(i => Obj("DialogueMedal" + i, complete)).ToArray();
		// One time per level in each array: Time1 is 60 and Time2 is 120 for all twenty levels.
		timer.Time1 = Enumerable.Repeat(60f, LevelCount).ToArray();
		timer.Time2 = Enumerable.Repeat(120f, LevelCount).ToArray();
		// The returned failed-to-show panel is not kept here.
		RewardedVideo(canvas);
		Obj("PlayerController").AddComponent<PlayerController>();

		view.level.AllLevels = new GameObject[LevelCount];
		view.level.level_no = new Level_Design[LevelCount];
		general.level_camera = new Transform[LevelCount];
		general.starting_position = new Transform[LevelCount];
		general.camera_speed = Enumerable.Repeat(10f, LevelCount).ToArray();
		general.civilian1 = new GameObject[LevelCount];
		general.civilian2 = new GameObject[LevelCount];
		general.Message1 = new string[LevelCount];
		general.Message2 = new string[LevelCount];
		ui.Objective = new string[LevelCount];
		// Each level is an inactive root placed at x = i * 1000, so Level3 sits at (3000, 0, 0);
		// its start point is at the level's origin and its camera at local (0, 30, -60).
		for (int i = 0; i < LevelCount; i++)
		{
			string name = "Level" + i;
			GameObject level = view.level.AllLevels[i] = Obj(name, active: false);
			level.transform.position = new Vector3(i * 1000, 0, 0);
			// Level_Design is created with new rather than added as a component, so it lives only
			// in view.level.level_no.
			Level_Design design = view.level.level_no[i] = new Level_Design();
			design.starting_point = Obj(name + "Start", level);
			general.starting_position[i] = design.starting_point.transform;
			general.level_camera[i] = Place(Obj(name + "Camera", level), 0, 30, -60);
			design.destination_point = new GameObject[3];
			for (int d = 0; d < 3; d++)
			{
				// Only destination 0 starts active; destinations 1 and 2 sit at local z = 100 and
				// 150 and stay inactive until activated.
				GameObject destination = design.destination_point[d] = Obj(name + "Destination" + d, level, d == 0);
				Place(destination, 0, 0, 50 * (d + 1));
				// Each destination's minimap item starts disabled, so its marker is hidden.
				destination.AddComponent<bl_MiniMapItem>().enabled = false;
				GameObject trigger = Obj(name + "Trigger" + d, destination);
				trigger.AddComponent<Collider>();
				trigger.AddComponent<DestinationTrigger>();
				// The Stop child sits 4 units along the trigger's x axis, turned 90 degrees about
				// y.
				Place(Obj(name + "Stop" + d, trigger), 4, 0, 0).localRotation = Quaternion.Euler(0, 90, 0);
			}
			general.civilian1[i] = Obj(name + "Civilian1", level, false);
			general.civilian2[i] = Obj(name + "Civilian2", level, false);
			// The texts count from 1, so Level0 reads "Level 1" and Level19 reads "Level 20".
			general.Message1[i] = "Level " + (i + 1) + ": the passenger is on board, take them to the next stop";
			general.Message2[i] = "Level " + (i + 1) + ": drive on to the last stop";
			ui.Objective[i] = "Level " + (i + 1) + ": pick up the passengers at each marked stop";
			if (i >= 10)
			{
				// The leader sits 75 units ahead of the start and knows both cars' transforms and
				// the shared distance slider.
				CheckDistance leader = Obj(name + "Leader", level).AddComponent<CheckDistance>();
				Place(leader.gameObject, 0, 0, 75);
				leader.playerCar = view.player.player_vehicle.Select(car => car.transform).ToArray();
				leader.distance_slider = distance;
			}
		}
		// Each number is used as given in a public field name, Level{n}Characters, on
		// GeneralModel; if a name had no such field, GetField would return null and SetValue would
		// throw a NullReferenceException.
		foreach (int n in new[] { 1, 4, 7, 14, 15, 16, 17, 18, 19, 20 })
		{
			// Each group is an inactive root with one Officer child, so its scripts sleep until
			// the group is activated.
			GameObject characters = Obj("Level" + n + "Characters", active: false);
			Obj("Level" + n + "Officer", characters);
			typeof(GeneralModel).GetField("Level" + n + "Characters").SetValue(general, characters);
		}

		view.Traffic = Obj("Traffic");
		view.Traffic1 = Obj("Traffic1", view.Traffic);
		view.Traffic2 = Obj("Traffic2", view.Traffic);
		view.Traffic3 = Obj("Traffic3", view.Traffic);
		// One traffic car carries the trafficVehicles tag, a collider and a NavMeshAgent; the
		// sensor child's StopVehicle holds that same agent.
		GameObject trafficCar = Obj("TrafficCar", view.Traffic1, tag: "trafficVehicles");
		trafficCar.AddComponent<Collider>();
		GameObject sensor = Obj("TrafficSensor", trafficCar);
		sensor.AddComponent<Collider>();
		sensor.AddComponent<StopVehicle>().agent = trafficCar.AddComponent<NavMeshAgent>();
		// Both stuck cars carry the stucktraffic tag and a collider, one in Traffic2 and one in
		// Traffic3.
		Obj("StuckCar1", view.Traffic2, tag: "stucktraffic").AddComponent<Collider>();
		Obj("StuckCar2", view.Traffic3, tag: "stucktraffic").AddComponent<Collider>();
		// The police car carries the security tag and has red and blue light children.
		HooterLights hooter = Obj("PoliceCar", tag: "security").AddComponent<HooterLights>();
		hooter.gameObject.AddComponent<Collider>();
		hooter.RedLight = Obj("RedLight", hooter.gameObject);
		hooter.BlueLight = Obj("BlueLight", hooter.gameObject);
		// The barrier has three animators, each disabled by the Animator helper and each with a
		// collider on its own object.
		BarrierUp barrier = Obj("Barrier").AddComponent<BarrierUp>();
		barrier.anim = Animator("BarrierArm", barrier.gameObject);
		barrier.col = barrier.anim.gameObject.AddComponent<Collider>();
		barrier.barup = Animator("BarrierUp1", barrier.gameObject);
		barrier.barup2 = Animator("BarrierUp2", barrier.gameObject);
		barrier.col1 = barrier.barup.gameObject.AddComponent<Collider>();
		barrier.col2 = barrier.barup2.gameObject.AddComponent<Collider>();
		AIAnimation aiCar = Obj("AICar").AddComponent<AIAnimation>();
		aiCar.this_car = aiCar.gameObject.AddComponent<Animator>();
	}

	/// <summary>
	/// Sets the local position and returns the transform, so callers can keep it or go on to set a
	/// rotation.
	/// </summary>
	private static Transform Place(GameObject go, float x, float y, float z)
	{
		go.transform.localPosition = new Vector3(x, y, z);
		return go.transform;
	}

	/// <summary>A barrier's animator, off until the barrier is opened.</summary>
	private static Animator Animator(string name, GameObject parent)
	{
		Animator animator = Obj(name, parent).AddComponent<Animator>();
		// Host's show command lists a disabled animator with enabled=False.
		animator.enabled = false;
		return animator;
	}
}
