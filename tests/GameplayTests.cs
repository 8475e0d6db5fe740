/*
 * Each test sets saved PlayerPrefs, starts a level with Play(mode, level) and checks the scene
 * through the Session helpers. Mode 0 is the career and mode 1 the free mode, going by the test
 * names. Run feeds text commands in order: "wait" seconds, "call" of a script method with
 * arguments, "set" of a slider, "tilt", "enter" and "exit" of triggers, "hit" with a speed, "move"
 * and "load". Finish takes a level number that adds ten in free mode, so Play(1, 1) pairs with
 * Finish(11). Results are read from Shown, ActiveSelf, Text, Sprite, Get<T>(name), static game
 * fields and the console lines in Output.
 */
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : Session
{
	/// <summary>
	/// Get runs again on each access, so no reference is kept across a later Play.
	/// </summary>
	private static VehicleController Car1 => Get<VehicleController>("Car1");
	private static Vector3 Position(string name) => Engine.Find(name).transform.position;
	private static GeneralController Controller => Get<GeneralController>("Controller");
	/// <summary>
	/// Counts output lines equal to the text in full; the tests use it to check that an ad call is
	/// printed exactly once.
	/// </summary>
	private int Printed(string line) => Output.ToString().Split('\n').Count(l => l == line);

	[Fact]
	public void CareerLevelStartsFrozenOnItsObjective()
	{
		// Steer 2 is the tilt choice, as InGameSteeringChoice shows, so the tilt icon and copy
		// brake are active before the level runs; SoundVolume 0.4 reappears as the LevelsSound
		// volume.
		PlayerPrefs.SetInt("Steer", 2);
		PlayerPrefs.SetInt("StartSoundVolume", 1);
		PlayerPrefs.SetFloat("SoundVolume", 0.4f);
		PlayerPrefs.SetInt("MusicSystem", 1);
		// Career level index 3 is shown to the player as Level 4 in the objective text.
		Play(0, 3);
		Assert.Equal(new[] { "Level3" }, Get<Levels>("View").AllLevels.Where(l => l.activeSelf).Select(l => l.name));
		Assert.False(Shown("Car0"));
		Assert.Equal(Position("Level3Start"), Position("Car1"));
		// Level 3 keeps Traffic1 and Traffic2 and hides Traffic3, the same row as hidden[3] in
		// TrafficGroupsFollowTheLevelAndMode.
		Assert.True(Shown("Traffic1") && Shown("Traffic2"));
		Assert.False(Shown("Traffic3"));
		Assert.True(Engine.Find("Level3Destination2").GetComponent<bl_MiniMapItem>().enabled);
		Assert.True(Shown("Level3Destination0"));
		Assert.False(Shown("Level3Destination1"));
		Assert.Equal("Level 4: pick up the passengers at each marked stop", Text("ObjText"));
		// The level opens frozen on the objective screen, with time scale 0.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(ActiveSelf("TiltIcon") && ActiveSelf("CopyBreak"));
		Assert.Equal(0.4f, Get<AudioSource>("LevelsSound").volume);
		Assert.True(Get<AudioSource>("MainCamera").mute && Get<AudioSource>("PanelsSound").mute);
		Assert.Equal("Car1", Get<bl_MiniMap>("MiniMap").m_Target.name);
		Vector3 sweepStart = Position("MainCamera");
		// While the objective screen is up, two seconds pass and the camera stays where it began.
		Run("wait 2");
		Assert.Equal(sweepStart, Position("MainCamera"));
		// Ok restores time scale 1; three seconds later the camera has closed on the car while the
		// HUD and vehicle camera are still off.
		Run("call GeneralController btnEvents Ok", "wait 3");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shown("ObjectiveScreen") || Shown("HUD") || Get<VehicleCameraController>("MainCamera").enabled);
		Assert.True(Vector3.Distance(Position("MainCamera"), Position("Car1")) < Vector3.Distance(sweepStart, Position("Car1")));
		// At four seconds after Ok the HUD and vehicle camera take over, following Car1View0, and
		// the game counts as started.
		Run("wait 1");
		Assert.True(Shown("HUD") && Get<VehicleCameraController>("MainCamera").enabled && General.isGameStart);
		Assert.Equal("Car1View0", Get<VehicleCameraController>("MainCamera").target.name);
		Assert.Same(Car1, General.vc);
	}

	[Fact]
	public void FreeLevelShowsItsCharactersAndSirenFirst()
	{
		// Free level index 3 activates Level13, ten above its index, and the distance bar, and
		// hides the whole Traffic root.
		Play(1, 3);
		Assert.True(Shown("Level13") && Shown("DistanceBar"));
		Assert.False(Shown("Level3") || Shown("Traffic"));
		// Four seconds after Ok the characters are shown while the HUD and siren still wait; four
		// more seconds swap them.
		Run("call GeneralController btnEvents Ok", "wait 4");
		Assert.True(Shown("Level14Characters"));
		Assert.False(Shown("HUD") || Get<AudioSource>("PoliceSound").isPlaying);
		Run("wait 4");
		Assert.False(Shown("Level14Characters"));
		Assert.True(Shown("HUD") && Get<AudioSource>("PoliceSound").isPlaying && General.isGameStart);
	}

	[Fact]
	public void TrafficGroupsFollowTheLevelAndMode()
	{
		// Indexed by career level, each row lists the traffic groups that are hidden; levels 7 and
		// 8 hide none. Rows must keep the Traffic1, Traffic2, Traffic3 order, since Where keeps
		// that order.
		string[][] hidden = { new[] { "Traffic1" }, new[] { "Traffic1" }, new[] { "Traffic2" }, new[] { "Traffic3" }, new[] { "Traffic3" },
			new[] { "Traffic2" }, new[] { "Traffic1", "Traffic2" }, new string[0], new string[0], new[] { "Traffic1", "Traffic2" } };
		for (int level = 0; level < 10; level++)
		{
			Play(0, level);
			Assert.True(Shown("Traffic"));
			Assert.Equal(hidden[level], new[] { "Traffic1", "Traffic2", "Traffic3" }.Where(group => !Shown(group)));
		}
	}

	[Fact]
	public void DrivingControlsSetTheVehicleInputs()
	{
		Play(0, 0);
		Live();
		Run("set Wheel 0.5");
		Assert.Equal(0.5f, Car1.steerInput);
		// A wheel value of 3 comes out as a steer input of 1.
		Run("set Wheel 3");
		Assert.Equal(1f, Car1.steerInput);
		// In tilt mode the device acceleration of -0.3 becomes the steer input.
		Run("call GeneralController btnEvents Tilt", "tilt -0.3");
		Assert.Equal(-0.3f, Car1.steerInput);
		// In button mode only PlayerController sets steering; the later tilt of 0.8 and wheel of 0
		// leave the input at -1.
		Run("call GeneralController btnEvents Buttons", "call PlayerController steerInput -1", "tilt 0.8", "set Wheel 0");
		Assert.Equal(-1f, Car1.steerInput);
		Run("call PlayerController goForward");
		Assert.Equal(1f, Car1.throttleInput);
		// changeGear turns on reverse, so goForward gives a throttle of -1; the second changeGear
		// returns to forward.
		Run("call PlayerController changeGear", "call PlayerController goForward");
		Assert.Equal(-1f, Car1.throttleInput);
		Assert.Equal("GearReverse", Sprite("Gear"));
		Run("call PlayerController changeGear", "call PlayerController throttleZero", "call PlayerController Brake 1", "call PlayerController HandBrake 1", "call PlayerController EnableLights");
		Assert.Equal("GearForward", Sprite("Gear"));
		Assert.Equal(0f, Car1.throttleInput);
		Assert.Equal(1f, Car1.brakeInput);
		Assert.Equal(1f, Car1.handbrakeInput);
		Assert.True(Shown("Car1BrakeLights"));
		Run("call PlayerController DisableLights");
		Assert.False(Shown("Car1BrakeLights"));
	}

	[Fact]
	public void InGameSteeringChoice()
	{
		Play(0, 0);
		Live();
		// Choosing tilt saves Steer 2 and swaps the three button sprites, the chosen one pressed
		// and the others disabled.
		Run("call GeneralController btnEvents Tilt");
		Assert.Equal(2, PlayerPrefs.GetInt("Steer"));
		Assert.Equal(new[] { "SteeringDisabled", "ButtonsDisabled", "TiltPressed" }, new[] { Sprite("SteeringBtn"), Sprite("ButtonsBtn"), Sprite("TiltBtn") });
		Assert.True(Shown("TiltIcon") && Shown("CopyBreak"));
		Assert.False(Shown("Wheel") || Shown("OriginalBreak") || Shown("ArrowButtons"));
		// Choosing the wheel brings back the wheel and original brake and hides the tilt controls.
		Run("call GeneralController btnEvents Steering");
		Assert.True(Shown("Wheel") && Shown("OriginalBreak"));
		Assert.False(Shown("TiltIcon") || Shown("CopyBreak"));
		Assert.Equal("SteeringPressed", Sprite("SteeringBtn"));
	}

	[Fact]
	public void LiftUpAndDown()
	{
		Play(0, 0);
		Live();
		Animator lift = Get<Animator>("Car1");
		// CarUp is 2 with the lift up and becomes 1 after the first press.
		Assert.Equal(2f, lift.parameters["CarUp"]);
		Run("call UIController changedThePositions");
		Assert.False(Shown("UpBtn"));
		Assert.True(Shown("DownBtn") && Get<AudioSource>("ShutterSound").isPlaying);
		Assert.Equal(1f, lift.parameters["CarUp"]);
		// Right after the press the wheel is still at its start of -1.089571; one second later it
		// is at -1.7, and the right back wheel at 1.7.
		Assert.Equal(-1.089571f, Engine.Find("Car1WheelLeftFront").transform.localPosition.x);
		Run("wait 1");
		Assert.Equal(-1.7f, Engine.Find("Car1WheelLeftFront").transform.localPosition.x);
		Assert.Equal(1.7f, Engine.Find("Car1WheelRightBack").transform.localPosition.x);
		// A second press sets CarUp back to 2 and at once puts the right back wheel at 1.120173.
		Run("call UIController changedThePositions");
		Assert.True(Shown("UpBtn"));
		Assert.Equal(2f, lift.parameters["CarUp"]);
		Assert.Equal(1.120173f, Engine.Find("Car1WheelRightBack").transform.localPosition.x);
		// After two quick presses half a second apart, one more second leaves the left back wheel
		// at its start of -1.089571.
		Run("call UIController changedThePositions", "wait 0.5", "call UIController changedThePositions", "wait 1");
		Assert.Equal(-1.089571f, Engine.Find("Car1WheelLeftBack").transform.localPosition.x);
	}

	[Fact]
	public void CameraViewsCycle()
	{
		Play(0, 0);
		Live();
		VehicleCameraController camera = Get<VehicleCameraController>("MainCamera");
		// Three presses go Fixed with the dashboard on Car1View1, smooth follow without velocity
		// on Car1View2, then smooth follow with velocity on Car1View0, returning camera_no to 0.
		Run("call CameraController setCameraAngle");
		Assert.Equal(VehicleCameraController.Mode.Fixed, camera.mode);
		Assert.True(Shown("Dashboard"));
		Assert.Equal("Car1View1", camera.target.name);
		Run("call CameraController setCameraAngle");
		Assert.Equal(VehicleCameraController.Mode.SmoothFollow, camera.mode);
		Assert.False(camera.smoothFollowSettings.followVelocity || Shown("Dashboard"));
		Assert.Equal("Car1View2", camera.target.name);
		Run("call CameraController setCameraAngle");
		Assert.True(camera.smoothFollowSettings.followVelocity);
		Assert.Equal("Car1View0", camera.target.name);
		Assert.Equal(0, Get<CameraModel>("Model").camera_no);
	}

	[Fact]
	public void DestinationsAndPassengerStops()
	{
		Play(0, 0);
		Live();
		// Entering the first trigger snaps the car to Stop0, makes it kinematic and brakes fully,
		// hides destination 0 with its minimap item, and shows the next destination and passenger.
		Run("enter Level0Trigger0 Car1Body");
		Assert.Equal(Position("Level0Stop0"), Position("Car1"));
		Assert.True(Get<Rigidbody>("Car1").isKinematic);
		Assert.Equal(1f, Car1.brakeInput);
		Assert.Equal(1f, Car1.handbrakeInput);
		Assert.False(Shown("Level0Destination0") || Engine.Find("Level0Destination0").GetComponent<bl_MiniMapItem>().enabled);
		Assert.True(Shown("Level0Destination1") && Shown("Level0Civilian1"));
		Assert.False(Shown("GamePlay"));
		// After two seconds the gameplay UI returns, the passenger is gone, the car is free again
		// and the first hint is shown.
		Run("wait 2");
		Assert.True(Shown("GamePlay") && Shown("HintBox"));
		Assert.False(Shown("Level0Civilian1") || Get<Rigidbody>("Car1").isKinematic);
		Assert.Equal(0f, Car1.brakeInput + Car1.handbrakeInput);
		Assert.Equal(General.Message1[0], Text("HintText"));
		Run("wait 5");
		Assert.False(Shown("HintBox"));
		// Level 0 has three triggers: the second brings the next passenger and hint, and the third
		// completes the level.
		Run("enter Level0Trigger1 Car1Body");
		Assert.True(Shown("Level0Civilian2") && Shown("Level0Destination2"));
		Run("wait 2");
		Assert.Equal(General.Message2[0], Text("HintText"));
		Assert.False(Shown("CompletePanel"));
		Run("enter Level0Trigger2 Car1Body");
		Assert.True(Shown("CompletePanel"));
	}

	[Fact]
	public void TimerAndMedals()
	{
		Play(0, 0);
		// Before Ok the timer does not run and still reads 00:00.
		Run("wait 1");
		Assert.Equal("00:00", Text("TimerText"));
		// Sixty-one seconds after Ok the timer reads 01:01 as minutes and seconds; at that point
		// two medals remain, and at 121 seconds only one.
		Run("call GeneralController btnEvents Ok", "wait 61");
		Assert.Equal("01:01", Text("TimerText"));
		Assert.Equal("01:01", Text("DialogueTimeText"));
		Assert.False(ActiveSelf("Medal2") || ActiveSelf("DialogueMedal2"));
		Assert.True(ActiveSelf("Medal1"));
		Assert.Equal(2, Get<Timer>("Timer").currentMedals);
		Run("wait 60");
		Assert.False(ActiveSelf("Medal1") || ActiveSelf("DialogueMedal1"));
		Assert.True(ActiveSelf("Medal0"));
		Assert.Equal(1, Get<Timer>("Timer").currentMedals);
	}

	[Fact]
	public void LevelCompleteUnlocksAndSavesTheRecord()
	{
		// The saved Level 3 is the highest one unlocked, so finishing level 3 raises it to 4 and
		// stores three medals and the whole seconds of the time.
		PlayerPrefs.SetInt("Level", 3);
		Play(0, 3);
		Live();
		Finish(3);
		float time = Get<Timer>("Timer").timeStart;
		// A further second leaves timeStart unchanged, so the timer stops at completion.
		Run("wait 1");
		Assert.Equal(time, Get<Timer>("Timer").timeStart);
		Assert.True(Shown("CompletePanel"));
		Assert.False(Shown("HUD") || Shown("RateUsDialogue"));
		Assert.Equal(4, PlayerPrefs.GetInt("Level"));
		Assert.Equal(3, PlayerPrefs.GetInt("Star3"));
		Assert.Equal((int)time, PlayerPrefs.GetInt("Time3"));
		AudioSource levels = Get<AudioSource>("LevelsSound");
		// The level-complete clip plays, the camera's audio stops, the engine source is disabled,
		// and one ad call is printed.
		Assert.True(levels.isPlaying && levels.clip.name == "LevelComplete");
		Assert.False(Get<AudioSource>("MainCamera").isPlaying || Get<AudioSource>("Car1Engine").enabled);
		Assert.Equal(1, Printed("LanletraPlugin.ShowGPAd"));
	}

	[Fact]
	public void UnlockOnlyFromTheHighestLevelInBothModes()
	{
		// Only finishing the highest unlocked level of a mode raises it: career level 3 leaves
		// Level at 5, free level 1 leaves SecretLevel at 2, and free level 2 raises it to 3.
		PlayerPrefs.SetInt("Level", 5);
		PlayerPrefs.SetInt("SecretLevel", 2);
		Play(0, 3);
		Live();
		Finish(3);
		Assert.Equal(5, PlayerPrefs.GetInt("Level"));
		Play(1, 1);
		Live();
		Finish(11);
		Assert.Equal(2, PlayerPrefs.GetInt("SecretLevel"));
		Play(1, 2);
		Live();
		Finish(12);
		Assert.Equal(3, PlayerPrefs.GetInt("SecretLevel"));
		Assert.Equal(5, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void CareerKeepsTheBestMedalsAndTime()
	{
		// Stars keep the larger count, 1 becoming 3, and time keeps the smaller, so the saved 5
		// stays.
		PlayerPrefs.SetInt("Star0", 1);
		PlayerPrefs.SetInt("Time0", 5);
		Play(0, 0);
		Live();
		Finish(0);
		Assert.Equal(3, PlayerPrefs.GetInt("Star0"));
		Assert.Equal(5, PlayerPrefs.GetInt("Time0"));
		// With 100 saved, a restart and new finish store the new lower time.
		PlayerPrefs.SetInt("Time0", 100);
		Run("call GeneralController btnEvents Restart");
		Live();
		Finish(0);
		Assert.Equal((int)Get<Timer>("Timer").timeStart, PlayerPrefs.GetInt("Time0"));
	}

	[Fact]
	public void FreeModeKeepsItsRecordUnderSecretKeys()
	{
		PlayerPrefs.SetInt("SecretStar0", 3);
		Play(1, 0);
		Live();
		// After 55 seconds two medals are earned, yet the saved SecretStar0 of 3 is kept.
		Run("wait 55");
		Finish(10);
		Assert.Equal(2, Get<Timer>("Timer").currentMedals);
		Assert.Equal(3, PlayerPrefs.GetInt("SecretStar0"));
		Assert.Equal((int)Get<Timer>("Timer").timeStart, PlayerPrefs.GetInt("SecretTime0"));
		Assert.Equal(1, PlayerPrefs.GetInt("SecretLevel"));
		// Free mode writes only Secret keys numbered by its level index, never Star10 from the
		// Finish number.
		Assert.False(PlayerPrefs.values.ContainsKey("Star0") || PlayerPrefs.values.ContainsKey("Time0") || PlayerPrefs.values.ContainsKey("Star10"));
	}

	[Fact]
	public void LastFreeLevelShowsTheFinalPanelWithoutUnlock()
	{
		// Free level 9 is the last one: the final panel replaces the complete panel and
		// SecretLevel stays 9.
		PlayerPrefs.SetInt("SecretLevel", 9);
		Play(1, 9);
		Live();
		Finish(19);
		Assert.True(Shown("FinalPanel"));
		Assert.False(Shown("CompletePanel"));
		Assert.Equal(9, PlayerPrefs.GetInt("SecretLevel"));
		Assert.Equal(3, PlayerPrefs.GetInt("SecretStar9"));
	}

	[Fact]
	public void RateUsPromptAfterLevelsTwoAndSixUntilRated()
	{
		// Each tuple is level, saved RateUs value and whether the dialogue is expected; it appears
		// only after levels 2 and 6 while RateUs is 0.
		foreach ((int level, int rated, bool prompt) in new[] { (2, 0, true), (6, 0, true), (3, 0, false), (2, 1, false) })
		{
			PlayerPrefs.SetInt("RateUs", rated);
			Play(0, level);
			Live();
			Finish(level);
			Assert.Equal(prompt, Shown("RateUsDialogue"));
		}
	}

	[Fact]
	public void TheTenthFastTrafficHitEndsTheGameOnce()
	{
		Play(0, 0);
		Live();
		// Neither a hit at 2.8 nor a hit with TrafficCar at 5 adds to the count; a hit at 2.9
		// does.
		Run("hit Car1 StuckCar1 2.8", "hit Car1 TrafficCar 5");
		Assert.Equal("0", Text("HitCount"));
		for (int i = 1; i <= 9; i++)
			Run("hit Car1 StuckCar1 2.9");
		Assert.Equal("9", Text("HitCount"));
		Assert.False(Shown("FailPanel"));
		// The tenth counted hit ends the game with the fail panel, the video offer and the
		// game-over flag.
		Run("hit Car1 StuckCar2 10");
		Assert.Equal("10", Text("HitCount"));
		Assert.True(Shown("FailPanel") && Shown("WatchVideoThings") && ModeSelection.isGameOvers);
		// Later hits still raise the count to 12, but only one ad call is printed, so the game
		// ends once.
		Run("hit Car1 StuckCar1 10", "hit Car1 StuckCar1 10");
		Assert.Equal("12", Text("HitCount"));
		Assert.Equal(1, Printed("LanletraPlugin.ShowGPAd"));
	}

	[Fact]
	public void DistanceFromTheLeaderFailsAFreeLevelOnce()
	{
		Play(1, 0);
		Live();
		// The slider starts at 75 and reads 85 with the car moved to z 160; z 176 fails the level.
		Assert.Equal(75f, Get<Slider>("DistanceSlider").value);
		Run("move Car1 10000 0 160");
		Assert.Equal(85f, Get<Slider>("DistanceSlider").value, 3);
		Assert.False(Shown("FailPanel"));
		Run("move Car1 10000 0 176");
		Assert.True(Shown("FailPanel"));
		// Moving back after the failure changes the slider to 101 but prints no second ad.
		Run("move Car1 10000 0 75");
		Assert.Equal(101f, Get<Slider>("DistanceSlider").value, 3);
		Assert.Equal(1, Printed("LanletraPlugin.ShowGPAd"));
	}

	[Fact]
	public void GameOverShowsTheFailPanelAndStopsTheSounds()
	{
		Play(1, 0);
		Live();
		// A free-mode loss hides the HUD, plays the failed clip, stops the camera and siren sounds
		// and disables the skid source.
		Run("move Car1 10000 0 200");
		Assert.True(Shown("FailPanel") && ModeSelection.isGameOvers && Controller.isGameOver);
		Assert.False(Shown("HUD"));
		AudioSource levels = Get<AudioSource>("LevelsSound");
		Assert.True(levels.isPlaying && levels.clip.name == "LevelFailed");
		Assert.False(Get<AudioSource>("MainCamera").isPlaying || Get<AudioSource>("PoliceSound").isPlaying || Get<AudioSource>("Car1Skid").enabled);
		// Finishing after the loss neither shows the complete panel nor unlocks a free level.
		Finish(10);
		Assert.False(Shown("CompletePanel"));
		Assert.Equal(0, PlayerPrefs.GetInt("SecretLevel"));
	}

	[Fact]
	public void NoGameOverAfterACompletion()
	{
		Play(0, 0);
		Live();
		Finish(0);
		// Ten fast hits after a completion give no game over.
		for (int i = 0; i < 10; i++)
			Run("hit Car1 StuckCar1 5");
		Assert.True(Shown("CompletePanel"));
		Assert.False(Shown("FailPanel") || ModeSelection.isGameOvers);
	}

	[Fact]
	public void PauseAndResultButtons()
	{
		Play(0, 0);
		Live();
		// Pause sets time scale 0, shows its panel with the panel sound and prints one ad call;
		// Resume undoes all of this.
		Run("call GeneralController btnEvents Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shown("PausePanel") && Get<AudioSource>("PanelsSound").isPlaying);
		Assert.Equal(1, Printed("LanletraPlugin.ShowGPAd"));
		Run("call GeneralController btnEvents Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Shown("HUD") && Get<AudioSource>("MainCamera").isPlaying);
		Assert.False(Shown("PausePanel") || Get<AudioSource>("PanelsSound").isPlaying);
		// Restart from the pause panel goes through the loading scene, where the objective screen
		// is shown.
		Run("call GeneralController btnEvents Pause", "call GeneralController btnEvents Restart");
		Assert.Equal("loading", Scene);
		Assert.True(Shown("ObjectiveScreen"));
		Run("call GeneralController btnEvents Next");
		Assert.True(Shown("Level1"));
		// RateUs and the three game buttons each open an address, four in all, and RateUs also
		// saves 1.
		Run("call GeneralController btnEvents RateUs", "call GeneralController btnEvents Game1", "call GeneralController btnEvents Game2", "call GeneralController btnEvents Game3");
		Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
		Assert.Equal(4, Output.ToString().Split('\n').Count(line => line.StartsWith("OpenURL ")));
		PlayerPrefs.SetInt("RateUs", 0);
		Play(0, 2);
		Live();
		Finish(2);
		// Dismiss hides the dialogue without saving, while LikeIt saves RateUs 1.
		Run("call GeneralController btnEvents Dismiss");
		Assert.False(Shown("RateUsDialogue"));
		Assert.Equal(0, PlayerPrefs.GetInt("RateUs"));
		Run("call GeneralController btnEvents LikeIt");
		Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
		// Home loads the main menu and puts time scale back to 1.
		Run("call GeneralController btnEvents Home");
		Assert.Equal("main_menu", Scene);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TrafficStopsForVehicles()
	{
		Play(0, 3);
		NavMeshAgent agent = Get<NavMeshAgent>("TrafficCar");
		// A StuckCar1 in the sensor does not stop the agent, while Car1Body does until it leaves.
		Run("enter TrafficSensor StuckCar1");
		Assert.False(agent.isStopped);
		Run("enter TrafficSensor Car1Body");
		Assert.True(agent.isStopped);
		Run("exit TrafficSensor Car1Body");
		Assert.False(agent.isStopped);
		// With PoliceCar inside, another object leaving does not restart the agent.
		Run("enter TrafficSensor PoliceCar", "exit TrafficSensor StuckCar1");
		Assert.True(agent.isStopped);
	}

	[Fact]
	public void BarriersOpen()
	{
		Play(0, 0);
		// StartAnimation opens only BarrierArm, turning on its animator and off its collider;
		// StartingAnimation opens both BarrierUp objects.
		Run("call BarrierUp StartAnimation");
		Assert.True(Get<Animator>("BarrierArm").enabled);
		Assert.False(Get<Collider>("BarrierArm").enabled);
		Assert.False(Get<Animator>("BarrierUp1").enabled);
		Run("call BarrierUp StartingAnimation");
		Assert.True(Get<Animator>("BarrierUp1").enabled && Get<Animator>("BarrierUp2").enabled);
		Assert.False(Get<Collider>("BarrierUp1").enabled || Get<Collider>("BarrierUp2").enabled);
	}

	[Fact]
	public void Effects()
	{
		// A tenth of a second on the main menu is enough for the play ring to turn away from
		// identity.
		Run("load main_menu", "wait 0.1");
		Assert.NotEqual(Quaternion.identity, Engine.Find("PlayRing1").transform.localRotation);
		Play(0, 0);
		Run("call AIAnimation StartAnimation");
		Assert.Equal(1f, Get<Animator>("AICar").parameters["CarUp"]);
		Run("call AIAnimation EndAnimation");
		Assert.Equal(2f, Get<Animator>("AICar").parameters["CarUp"]);
		Live();
		// Exactly one of the red and blue lights is shown, and after 0.2 seconds they swap.
		bool red = Shown("RedLight");
		Assert.NotEqual(red, Shown("BlueLight"));
		Run("wait 0.2");
		Assert.Equal(!red, Shown("RedLight"));
		Assert.Equal(red, Shown("BlueLight"));
		// After completion the banners appear in turn: Banner0 at 0.1 seconds, Banner3 by 0.7, and
		// Banner0 is off again at 0.8.
		Finish(0);
		Assert.False(Shown("Banner0") || Shown("Banner3"));
		Run("wait 0.1");
		Assert.True(Shown("Banner0"));
		Assert.False(Shown("Banner1"));
		Run("wait 0.6");
		Assert.True(Shown("Banner3"));
		Run("wait 0.1");
		Assert.False(Shown("Banner0"));
	}
}
