using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's scenes through its typed commands, from cleared PlayerPrefs and
/// statics; what the scripts print is kept in Output.
/// </summary>
public abstract class Session
{
	private readonly Host host = new Host();
	protected readonly StringWriter Output = new StringWriter();

	protected Session()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		Input.acceleration = new Vector3(0, 0, 0);
		ModeSelection.mode = 0;
		ModeSelection.isGameOvers = false;
		LevelSelection.selected_level = 0;
		LevelSelection1.selected_level = 0;
		LevelSelection2.selected_level = 0;
		RewardedVideoScript.instance = null;
		Console.SetOut(Output);
	}

	protected void Run(params string[] commands)
	{
		foreach (string command in commands)
			host.Run(command);
	}

	/// <summary>Opens the gameplay scene on a level chosen in that mode (0 career, 1 free: level + 10).</summary>
	protected void Play(int mode, int level)
	{
		ModeSelection.mode = mode;
		LevelSelection1.selected_level = level;
		LevelSelection2.selected_level = level;
		Run("load loading");
	}

	/// <summary>Ok on the objective screen, then the intro until the HUD and controls are live.</summary>
	protected void Live()
	{
		Run("call GeneralController btnEvents Ok", ModeSelection.mode == 1 ? "wait 8" : "wait 4");
	}

	/// <summary>Drives the car into the level's three destinations in turn.</summary>
	protected void Finish(int level, string car = "Car1")
	{
		Run($"enter Level{level}Trigger0 {car}Body", "wait 2.1", $"enter Level{level}Trigger1 {car}Body", "wait 2.1", $"enter Level{level}Trigger2 {car}Body");
	}

	protected static GeneralModel General => Get<GeneralModel>("Model");

	protected static string Scene => Engine.Scenes[Engine.LoadedScene].Name;

	protected static T Get<T>(string name) => Engine.Find(name).GetComponent<T>();

	protected static bool Shown(string name) => Engine.Find(name).activeInHierarchy;

	protected static bool ActiveSelf(string name) => Engine.Find(name).activeSelf;

	protected static string Sprite(string name) => Get<Image>(name).sprite.name;

	protected static string Text(string name) => Get<Text>(name).text;
}
