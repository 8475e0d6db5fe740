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
		Input.acceleration = Vector3.zero;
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

	protected static string Scene => Engine.Scenes[Engine.LoadedScene].Name;

	protected static T Get<T>(string name) => Engine.Find(name).GetComponent<T>();

	protected static bool Shown(string name) => Engine.Find(name).activeInHierarchy;

	protected static string Sprite(string name) => Get<Image>(name).sprite.name;

	protected static string Text(string name) => Get<Text>(name).text;
}
