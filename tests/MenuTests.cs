/*
 * Drives the menu, mode-selection and level-selection scenes through Session's typed commands and
 * checks what they show, save in PlayerPrefs and print. Each test seeds PlayerPrefs or statics,
 * loads a scene with Run, then reads the results back through Shown, Sprite, Text, Get or the
 * captured Output. xUnit builds a new instance for each test, so Session's constructor clears that
 * state before every one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Session
{
	[Fact]
	public void MainMenuOpensWithSavedSettings()
	{
		// StartMusicVolume 1 makes the stored 0.3 apply to the camera and the slider, while the
		// unsaved sound volume falls back to 0.5. SoundSystem 1 mutes only the menu source,
		// RemoveAds hides its button, and with FirstCycle set the ad calls print.
		PlayerPrefs.SetInt("StartMusicVolume", 1);
		PlayerPrefs.SetFloat("MusicVolume", 0.3f);
		PlayerPrefs.SetInt("RemoveAds", 1);
		PlayerPrefs.SetInt("SoundSystem", 1);
		PlayerPrefs.SetInt("FirstCycle", 1);
		Run("load main_menu");
		Assert.True(Shown("MenuPanel"));
		Assert.False(Shown("SettingsPanel") || Shown("ExitPanel") || Shown("RemoveAdsBtn"));
		Assert.Equal(0.3f, Get<AudioSource>("MainCamera").volume);
		Assert.Equal(0.3f, Get<Slider>("MusicSlider").value);
		Assert.Equal(0.5f, Get<AudioSource>("MainMenu").volume);
		Assert.Equal(0.5f, Get<Slider>("SoundSlider").value);
		Assert.True(Get<AudioSource>("MainMenu").mute);
		Assert.False(Get<AudioSource>("MainCamera").mute);
		Assert.Contains("MoPubAds.initBanner", Output.ToString());
		Assert.Contains("MoPubAds.loadAd", Output.ToString());
		Assert.Contains("MoPubAds.showAd", Output.ToString());
	}

	[Fact]
	public void MainMenuWithoutFirstCycleShowsNoAdAndMusicOffMutesTheCamera()
	{
		// MusicSystem alone mutes the camera instead, and without FirstCycle no ad call is
		// printed.
		PlayerPrefs.SetInt("MusicSystem", 1);
		Run("load main_menu");
		Assert.True(Get<AudioSource>("MainCamera").mute);
		Assert.False(Get<AudioSource>("MainMenu").mute);
		Assert.True(Shown("RemoveAdsBtn"));
		Assert.DoesNotContain("MoPubAds", Output.ToString());
	}

	[Fact]
	public void MainMenuButtons()
	{
		PlayerPrefs.SetInt("Steer", 2);
		Run("load main_menu", "call MainMenu BtnEvents Settings");
		Assert.True(Shown("SettingsPanel"));
		Assert.False(Shown("MenuPanel"));
		Assert.Equal("TiltPressed", Sprite("TiltBtn"));
		Run("call MainMenu BtnEvents Cross");
		Assert.True(Shown("MenuPanel"));
		Run("call MainMenu BtnEvents Exit");
		Assert.True(Shown("ExitPanel"));
		Assert.Contains("MoPubAds.showAd", Output.ToString());
		Run("call MainMenu BtnEvents No");
		Assert.True(Shown("MenuPanel"));
		Run("call MainMenu BtnEvents Yes", "call MainMenu BtnEvents RateUs", "call MainMenu BtnEvents MoreApp",
			"call MainMenu BtnEvents Game1", "call MainMenu BtnEvents Game2", "call MainMenu BtnEvents Game3");
		string printed = Output.ToString();
		Assert.Contains("Application.Quit", printed);
		// Yes prints the quit call, and each of the other five calls prints one line starting with
		// "OpenURL ", hence 5.
		Assert.Equal(5, printed.Split('\n').Count(line => line.StartsWith("OpenURL ")));
		Run("call MainMenu BtnEvents Play");
		Assert.Equal("mode_selection", Scene);
	}

	[Fact]
	public void SettingsSaveSteeringTogglesAndVolumes()
	{
		Run("load main_menu", "call MainMenu BtnEvents Settings", "call MainMenu BtnEvents Buttons");
		Assert.Equal(1, PlayerPrefs.GetInt("Steer"));
		Assert.Equal("ButtonsPressed", Sprite("ButtonsBtn"));
		Assert.Equal("SteeringDisabled", Sprite("SteeringBtn"));
		Assert.Equal("TiltDisabled", Sprite("TiltBtn"));
		// From cleared prefs each toggle flips its flag from 0 to 1 and mutes its source; a second
		// press flips it back and unmutes.
		Run("call MainMenu BtnEvents Sounds", "call MainMenu BtnEvents Music");
		Assert.Equal(1, PlayerPrefs.GetInt("SoundSystem"));
		Assert.True(Get<AudioSource>("MainMenu").mute);
		Assert.True(Get<AudioSource>("MainCamera").mute);
		Run("call MainMenu BtnEvents Sounds", "call MainMenu BtnEvents Music");
		Assert.Equal(0, PlayerPrefs.GetInt("MusicSystem"));
		Assert.False(Get<AudioSource>("MainMenu").mute || Get<AudioSource>("MainCamera").mute);
		// A slider move saves its Start flag and its value and applies the value at once; the next
		// scene's sources read the same saved values.
		Run("set MusicSlider 0.2", "set SoundSlider 0.7");
		Assert.Equal(1, PlayerPrefs.GetInt("StartMusicVolume"));
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal(0.2f, Get<AudioSource>("MainCamera").volume);
		Assert.Equal(1, PlayerPrefs.GetInt("StartSoundVolume"));
		Assert.Equal(0.7f, PlayerPrefs.GetFloat("SoundVolume"));
		Assert.Equal(0.7f, Get<AudioSource>("MainMenu").volume);
		Run("load mode_selection");
		Assert.Equal(0.2f, Get<AudioSource>("MainCamera").volume);
		Assert.Equal(0.7f, Get<AudioSource>("ModeSelection").volume);
	}

	[Fact]
	public void SoundToggleLeavesAnUnknownStoredValueAlone()
	{
		// A stored 2 is neither 0 nor 1, so the toggle leaves it as it is and the source stays
		// unmuted.
		PlayerPrefs.SetInt("SoundSystem", 2);
		Run("load main_menu", "call MainMenu BtnEvents Sounds");
		Assert.Equal(2, PlayerPrefs.GetInt("SoundSystem"));
		Assert.False(Get<AudioSource>("MainMenu").mute);
	}

	[Fact]
	public void ModeSelectionOpensOnCareerAndLoadsTheChosenPairs()
	{
		// Both statics are set away from their defaults to show that loading mode_selection resets
		// them to career mode and no game over.
		ModeSelection.mode = 1;
		ModeSelection.isGameOvers = true;
		Run("load mode_selection");
		Assert.Equal(0, ModeSelection.mode);
		Assert.False(ModeSelection.isGameOvers);
		Run("call ModeSelection FreeMode");
		Assert.Equal(1, ModeSelection.mode);
		Run("call ModeSelection Select");
		Assert.Equal("level_selection2", Scene);
		Run("load mode_selection", "call ModeSelection FreeMode", "call ModeSelection CareerMode", "call ModeSelection Select");
		Assert.Equal("level_selection1", Scene);
		Run("load mode_selection", "call ModeSelection Back");
		Assert.Equal("main_menu", Scene);
	}

	[Fact]
	public void CareerPairsOpenOnTheSavedLevelAndPage()
	{
		// Saved Level 10 is lowered to 9, and the page shown is the pair holding levels 8 and 9.
		// Time8 of 135 s prints as 2 × 60 + 15, "02:15", and Star8 of 2 shows two trophies.
		PlayerPrefs.SetInt("Level", 10);
		PlayerPrefs.SetInt("Star8", 2);
		PlayerPrefs.SetInt("Time8", 135);
		Run("load level_selection1");
		Assert.Equal(9, PlayerPrefs.GetInt("Level"));
		Assert.Equal("Level8", Sprite("LevelScreen1"));
		Assert.Equal("Level9", Sprite("LevelScreen2"));
		Assert.Equal("02:15", Text("BestTime1"));
		Assert.False(Shown("Trophy1_0"));
		Assert.True(Shown("Trophy1_1") && Shown("Trophy1_2"));
		Assert.True(Shown("UnLock1") && Shown("UnLock2"));
		// Right from the last pair wraps to the first, which has no saved time.
		Run("call LevelSelection1 Right");
		Assert.Equal("Level0", Sprite("LevelScreen1"));
		Assert.Equal("00:00", Text("BestTime1"));
		Run("call LevelSelection1 Left", "call LevelSelection1 onLevelBtnClick 1");
		Assert.Equal("LevelPressed8", Sprite("LevelScreen1"));
		Assert.Equal(9, LevelSelection1.selected_level);
		Run("call LevelSelection1 Select");
		Assert.Equal("loading", Scene);
	}

	[Fact]
	public void PairsShowLocksAndRewardsAndRefuseALockedLevel()
	{
		// With Level 2 the first pair is unlocked except for a reward in its second slot, and the
		// next pair is locked; Level 3 moves the reward to that pair's first slot.
		PlayerPrefs.SetInt("Level", 2);
		Run("load level_selection1");
		Assert.True(Shown("UnLock1") && Shown("Reward2"));
		Assert.False(Shown("Lock2") || Shown("UnLock2"));
		Run("call LevelSelection1 Right");
		Assert.True(Shown("Lock1") && Shown("Lock2"));
		Assert.False(Shown("Reward1"));
		PlayerPrefs.SetInt("Level", 3);
		Run("load level_selection1", "call LevelSelection1 Right");
		Assert.True(Shown("Reward1") && Shown("Lock2"));
		// Select on the reward slot loads nothing.
		Run("call LevelSelection1 onLevelBtnClick 0", "call LevelSelection1 Select");
		Assert.Equal("level_selection1", Scene);
		Run("call LevelSelection1 Back");
		Assert.Equal("mode_selection", Scene);
	}

	[Fact]
	public void FreePairsUseTheSecretKeys()
	{
		// Free pairs ignore Level 9 and read the Secret keys instead, so SecretLevel 3 opens the
		// pair of levels 2 and 3, and 75 s prints as "01:15".
		PlayerPrefs.SetInt("Level", 9);
		PlayerPrefs.SetInt("SecretLevel", 3);
		PlayerPrefs.SetInt("SecretStar2", 1);
		PlayerPrefs.SetInt("SecretTime3", 75);
		Run("load level_selection2");
		Assert.Equal("Level2", Sprite("LevelScreen1"));
		Assert.True(Shown("Trophy1_2"));
		Assert.False(Shown("Trophy1_1"));
		Assert.Equal("01:15", Text("BestTime2"));
		Run("call LevelSelection2 Right");
		Assert.True(Shown("Reward1") && Shown("Lock2"));
		Run("call LevelSelection2 Left", "call LevelSelection2 Left");
		Assert.Equal("Level0", Sprite("LevelScreen1"));
		Run("call LevelSelection2 onLevelBtnClick 1", "call LevelSelection2 Select");
		Assert.Equal(1, LevelSelection2.selected_level);
		Assert.Equal("loading", Scene);
	}

	[Fact]
	public void CarouselPagesLocksAndStartsTheChosenLevel()
	{
		// Titles count from 1 and sprites from 0, so saved Level 3 opens centred as sprite Level3,
		// titled "Level 4" and unlocked.
		PlayerPrefs.SetInt("Level", 3);
		PlayerPrefs.SetInt("Star4", 1);
		PlayerPrefs.SetInt("Time4", 61);
		Run("load level_selection");
		Assert.Equal("Level 4", Text("CurrentText"));
		Assert.Equal("Level3", Sprite("Slot2"));
		Assert.False(Shown("Slot2Lock"));
		// Next centres index 4, which is above the saved 3 and so locked. Slot0, two to the left,
		// shows side 2, and 61 s gives "01:01".
		Run("call LevelSelection Next");
		Assert.Equal("Level 5", Text("CurrentText"));
		Assert.Equal("Level4", Sprite("Slot2"));
		Assert.Equal("LevelSide2", Sprite("Slot0"));
		Assert.True(Shown("Slot2Lock"));
		Assert.Equal("01:01", Text("TimeText"));
		Assert.True(Shown("Star2") && !Shown("Star1"));
		// While moving, the slot animators hold negative isAnimate values, -1 on Slot0 and -5 on
		// Slot4, and the controls stay off until one second passes; Previous sets Slot0 to 1.
		Assert.Equal(-1f, Get<Animator>("Slot0").parameters["isAnimate"]);
		Assert.Equal(-5f, Get<Animator>("Slot4").parameters["isAnimate"]);
		Assert.False(Get<Button>("LeftBtn").interactable || Get<Button>("RightBtn").interactable || Shown("UnlockLevelBtn"));
		Run("wait 1");
		Assert.Equal(0f, Get<Animator>("Slot0").parameters["isAnimate"]);
		Assert.True(Get<Button>("LeftBtn").interactable && Shown("UnlockLevelBtn"));
		Run("call LevelSelection Select");
		Assert.True(Shown("LockedPanel"));
		Assert.Equal("level_selection", Scene);
		Run("call LevelSelection Ok", "call LevelSelection Previous");
		Assert.False(Shown("LockedPanel"));
		Assert.Equal(1f, Get<Animator>("Slot0").parameters["isAnimate"]);
		Run("call LevelSelection Previous", "call LevelSelection Select");
		Assert.Equal("loading", Scene);
		// The carousel stores its pick in LevelSelection1: index 2, after two Previous steps from
		// 4.
		Assert.Equal(2, LevelSelection1.selected_level);
	}

	[Fact]
	public void CarouselWrapsOverTenLevels()
	{
		Run("load level_selection");
		// From index 0, Slot0 wraps to side 8 and Previous wraps to index 9, "Level 10"; two Next
		// steps from 9 pass 0 and reach "Level 2".
		Assert.Equal("LevelSide8", Sprite("Slot0"));
		Run("call LevelSelection Previous");
		Assert.Equal("Level 10", Text("CurrentText"));
		Assert.Equal("Level9", Sprite("Slot2"));
		Assert.True(Shown("Slot2Lock"));
		Run("wait 1", "call LevelSelection Next", "call LevelSelection Next");
		Assert.Equal("Level 2", Text("CurrentText"));
		Assert.Equal("Level1", Sprite("Slot2"));
		Run("call LevelSelection Back");
		Assert.Equal("mode_selection", Scene);
	}
}
