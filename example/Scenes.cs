/*
 * Registers each scene's name and builder with Engine.Scenes, and holds the builders and helpers
 * the scenes share. Each builder creates its objects through Obj and writes the scripts' Inspector
 * fields directly, or by field name for the two level-selection types. Builders run inside
 * Engine.Load while its building flag is set, so activations during a build wake no script; the
 * active scripts are woken once the build is done.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes of the build list, built in code with the objects and Inspector values the scripts
/// use. Sprites and clips are placeholders named after their role.
/// </summary>
public static partial class Scenes
{
	public static void Register()
	{
		// Register runs once; a later call finds the list filled and adds nothing.
		if (Engine.Scenes.Count > 0)
			return;
		// The order of these calls gives each scene its index: main_menu is 0 and loading is 5.
		Add("main_menu", MainMenuScene);
		Add("mode_selection", ModeSelectionScene);
		// Both pairs scenes share one generic builder, so the lambdas pick the script type.
		Add("level_selection1", () => PairsScene<LevelSelection1>());
		Add("level_selection2", () => PairsScene<LevelSelection2>());
		Add("level_selection", CarouselScene);
		Add("loading", GameplayScene);
	}

	private static void Add(string name, Action build)
	{
		Engine.Scenes.Add(new Engine.Scene { Name = name, Build = build });
	}

	private static void MainMenuScene()
	{
		MainCamera("MenuMusic");
		GameObject canvas = Obj("Canvas");
		GameObject menu = Obj("MenuPanel", canvas);
		PlayBtnRotateLeft rings = Obj("PlayButton", menu).AddComponent<PlayBtnRotateLeft>();
		rings.btn1 = Obj("PlayRing1", rings.gameObject);
		rings.btn2 = Obj("PlayRing2", rings.gameObject);
		GameObject settings = Obj("SettingsPanel", canvas);
		MainMenu mainMenu = Obj("MainMenu").AddComponent<MainMenu>();
		mainMenu.ad = mainMenu.gameObject.AddComponent<AudioSource>();
		mainMenu.ac = Clip("ButtonClick");
		// The panel order is menu, settings, exit, and all three start active.
		mainMenu.panels = new[] { menu, settings, Obj("ExitPanel", canvas) };
		mainMenu.btn = Obj("RemoveAdsBtn", menu);
		mainMenu.steeringControls = SteeringControls(settings);
		mainMenu.pressedSprites = PressedSprites();
		mainMenu.musics = Slider("MusicSlider", settings, mainMenu.onMusicVolumeChange);
		mainMenu.sounds = Slider("SoundSlider", settings, mainMenu.onSoundVolumeChange);
	}

	private static void ModeSelectionScene()
	{
		MainCamera("MenuMusic");
		ModeSelection selection = Obj("ModeSelection").AddComponent<ModeSelection>();
		selection.ad = selection.gameObject.AddComponent<AudioSource>();
		selection.ac = Clip("ButtonClick");
		selection.ModeBtn = Obj("SelectBtn").AddComponent<Button>();
		selection.modes = new[] { Obj("CareerMode"), Obj("FreeMode") };
	}

	/// <summary>LevelSelection1 and LevelSelection2 hold the same fields: two cards a page.</summary>
	private static void PairsScene<T>() where T : MonoBehaviour, new()
	{
		MainCamera("MenuMusic");
		GameObject canvas = Obj("Canvas");
		T selection = Obj("LevelSelection").AddComponent<T>();
		// Sets a public field by name; a name the type lacks makes GetField return null, so
		// SetValue throws, and both types must declare every name used here.
		void Set(string field, object value) => typeof(T).GetField(field).SetValue(selection, value);
		Set("ad", selection.gameObject.AddComponent<AudioSource>());
		Set("ac", Clip("ButtonClick"));
		// Ten sprites, Level0 to Level9, with ten pressed sprites to match.
		Set("All_Images", Sprites("Level", 10));
		Set("PressedImages", Sprites("LevelPressed", 10));
		// The card number is part of each field name: card 2 fills LevelScreen2, Lock2, UnLock2,
		// Reward2, best_time2 and Trophy2_0 to Trophy2_2.
		for (int card = 1; card <= 2; card++)
		{
			GameObject screen = Obj("LevelScreen" + card, canvas);
			screen.AddComponent<Image>();
			Set("LevelScreen" + card, screen);
			Set("Lock" + card, Obj("Lock" + card, screen));
			Set("UnLock" + card, Obj("UnLock" + card, screen));
			Set("Reward" + card, Obj("Reward" + card, screen));
			Set("best_time" + card, Text("BestTime" + card, screen));
			Set("trophy" + card, Enumerable.Range(0, 3).Select(i => Obj("Trophy" + card + "_" + i, screen)).ToArray());
		}
		Set("FailedToShowPanel", RewardedVideo(canvas));
	}

	private static void CarouselScene()
	{
		MainCamera("MenuMusic");
		GameObject canvas = Obj("Canvas");
		LevelSelection selection = Obj("LevelSelection").AddComponent<LevelSelection>();
		selection.ad = selection.gameObject.AddComponent<AudioSource>();
		selection.ac = Clip("ButtonClick");
		selection.levelSprites = Sprites("Level", 10);
		selection.pressedSprites = Sprites("LevelSide", 10);
		selection.levelLocks = Sprites("LevelLock", 10);
		selection.Levels = Obj("Levels", canvas);
		GameObject slots = Obj("Slots", selection.Levels);
		// Five slots, each with its own animator, so anim[i] belongs to levelImages[i].
		selection.levelImages = Enumerable.Range(0, 5).Select(i => Obj("Slot" + i, slots)).ToArray();
		selection.anim = selection.levelImages.Select(slot => slot.AddComponent<Animator>()).ToArray();
		foreach (GameObject slot in selection.levelImages)
		{
			slot.AddComponent<Image>();
			Obj(slot.name + "Lock", slot);
		}
		// The slide animation of slot i takes its state from the name of LevelIndex's child i.
		selection.LevelIndex = Obj("LevelIndex", canvas);
		// The children are named "1" to "5".
		for (int i = 1; i <= 5; i++)
			Obj(i.ToString(), selection.LevelIndex);
		// The left button is index 0 and the right button index 1.
		selection.leftright = new[] { Obj("LeftBtn", canvas).AddComponent<Button>(), Obj("RightBtn", canvas).AddComponent<Button>() };
		selection.stars = Enumerable.Range(0, 3).Select(i => Obj("Star" + i, canvas)).ToArray();
		selection.TimeText = Text("TimeText", canvas);
		selection.CurrentText = Text("CurrentText", canvas);
		selection.UnlockLevelBtn = Obj("UnlockLevelBtn", canvas, false);
		selection.LockedPanel = Obj("LockedPanel", canvas, false);
		RewardedVideo(canvas);
	}

	/// <summary>
	/// Untagged and active by default; a null parent makes a root object.
	/// </summary>
	private static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.parent = parent?.transform;
		// Activation is set last, after the tag and parent.
		go.SetActive(active);
		return go;
	}

	private static AudioSource MainCamera(string music)
	{
		GameObject camera = Obj("MainCamera", tag: "MainCamera");
		camera.AddComponent<Camera>();
		AudioSource source = camera.AddComponent<AudioSource>();
		source.clip = Clip(music);
		source.Play();
		return source;
	}

	/// <summary>A RewardedVideoScript with its failed-to-show panel, which it returns.</summary>
	private static GameObject RewardedVideo(GameObject canvas)
	{
		// The script object is a root, while its panel starts inactive under the canvas.
		RewardedVideoScript video = Obj("RewardedVideo").AddComponent<RewardedVideoScript>();
		video.FailedToShowPanel = Obj("FailedToShowPanel", canvas, false);
		return video.FailedToShowPanel;
	}

	/// <summary>
	/// One shared order, so index i means the same control in SteeringControls and PressedSprites.
	/// </summary>
	private static readonly string[] steeringNames = { "Steering", "Buttons", "Tilt" };

	/// <summary>Wheel (0), buttons (1) and tilt (2), each with its disabled sprite.</summary>
	private static GameObject[] SteeringControls(GameObject parent)
	{
		// "Tilt" gives TiltBtn, with the Tilt sprite and the TiltDisabled sprite for its disabled
		// state.
		return steeringNames.Select(name =>
		{
			GameObject control = Obj(name + "Btn", parent);
			control.AddComponent<Image>().sprite = Sprite(name);
			control.AddComponent<Button>().spriteState.disabledSprite = Sprite(name + "Disabled");
			return control;
		}).ToArray();
	}

	private static Sprite[] PressedSprites()
	{
		return steeringNames.Select(name => Sprite(name + "Pressed")).ToArray();
	}

	private static Slider Slider(string name, GameObject parent, Action changed)
	{
		Slider slider = Obj(name, parent).AddComponent<Slider>();
		// The callback replaces any earlier one, and null is allowed.
		slider.onValueChanged = changed;
		return slider;
	}

	private static Text Text(string name, GameObject parent)
	{
		return Obj(name, parent).AddComponent<Text>();
	}

	private static Sprite Sprite(string name)
	{
		return new Sprite { name = name };
	}

	private static Sprite[] Sprites(string prefix, int count)
	{
		// Sprites("Level", 3) gives Level0, Level1 and Level2.
		return Enumerable.Range(0, count).Select(i => Sprite(prefix + i)).ToArray();
	}

	private static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}
}
