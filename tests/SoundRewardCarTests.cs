/*
 * Plays the gameplay scene through Session's Play and Live helpers. It checks how saved sound and
 * music settings reach each audio source, how rewarded-video callbacks unlock levels or revive the
 * car, and how switching cars moves control and the minimap. In both reward tests
 * ShowRewardedVideo ends at FailedToShowPanel, so RewardedVideoCompleted is called directly to
 * play the reward.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SoundRewardCarTests : Session
{
	private static AudioSource Source(string name) => Get<AudioSource>(name);

	[Fact]
	public void PauseMenuSlidersSaveAndApplyToEverySource()
	{
		Play(0, 0);
		Live();
		// The sound slider reaches the effect sources and both car sources, and the music slider
		// reaches the camera and panel music; each slider also saves its Start flag and value.
		Run("call GeneralController btnEvents Pause", "set SoundSlider 0.6", "set MusicSlider 0.3");
		Assert.Equal(1, PlayerPrefs.GetInt("StartSoundVolume"));
		Assert.Equal(0.6f, PlayerPrefs.GetFloat("SoundVolume"));
		foreach (string name in new[] { "LevelsSound", "PoliceSound", "ButtonSound", "ShutterSound", "Car1Engine", "Car1Skid" })
			Assert.Equal(0.6f, Source(name).volume);
		// Engine maxDistance follows the sound volume: 300 at 0.6, 250 at 0.5 and 0 at 0, which
		// fits 500 × volume. minDistance is the volume itself.
		Assert.Equal(300f, Source("Car1Engine").maxDistance);
		Assert.Equal(0.6f, Source("Car1Engine").minDistance);
		Assert.Equal(1, PlayerPrefs.GetInt("StartMusicVolume"));
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal(0.3f, Source("MainCamera").volume);
		Assert.Equal(0.3f, Source("PanelsSound").volume);
		Run("call GeneralController btnEvents Restart");
		Assert.Equal(0.6f, Get<Slider>("SoundSlider").value);
		Assert.Equal(0.6f, Source("ShutterSound").volume);
		Assert.Equal(0.3f, Source("MainCamera").volume);
	}

	[Fact]
	public void ZeroSoundVolumeMutesTheCarAndItsImpacts()
	{
		Play(0, 0);
		Live();
		// Volume 0 mutes the engine and skid and zeroes every impact setting; 0.2 unmutes them and
		// restores maxSpeed 10 and minVolume 0.7.
		Run("set SoundSlider 0");
		VehicleAudio.Impacts impacts = Get<VehicleAudio>("Car1").impacts;
		Assert.True(Source("Car1Engine").mute && Source("Car1Skid").mute);
		Assert.Equal(0f, Source("Car1Engine").maxDistance + Source("Car1Engine").volume);
		Assert.Equal(0f, impacts.minSpeed + impacts.maxSpeed + impacts.minVolume + impacts.maxVolume + impacts.randomVolume);
		Run("set SoundSlider 0.2");
		Assert.False(Source("Car1Engine").mute);
		Assert.Equal(10f, impacts.maxSpeed);
		Assert.Equal(0.7f, impacts.minVolume);
	}

	[Fact]
	public void UnsavedVolumesDefaultToHalf()
	{
		// Without Live and with nothing saved, the sliders and sources start at 0.5.
		Play(0, 0);
		Assert.Equal(0.5f, Get<Slider>("SoundSlider").value);
		Assert.Equal(0.5f, Get<Slider>("MusicSlider").value);
		foreach (string name in new[] { "LevelsSound", "ShutterSound", "MainCamera", "PanelsSound", "Car1Engine" })
			Assert.Equal(0.5f, Source(name).volume);
		Assert.Equal(250f, Source("Car1Engine").maxDistance);
	}

	[Fact]
	public void SoundOffMutesEffectsAndCarSoundsButNotTheMusic()
	{
		PlayerPrefs.SetInt("SoundSystem", 1);
		PlayerPrefs.SetInt("StartSoundVolume", 1);
		PlayerPrefs.SetFloat("SoundVolume", 0.8f);
		Play(0, 0);
		Live();
		foreach (string name in new[] { "LevelsSound", "PoliceSound", "ButtonSound", "ShutterSound", "Car1Engine", "Car1Skid" })
			Assert.True(Source(name).mute, name);
		Assert.False(Source("MainCamera").mute || Source("PanelsSound").mute);
		Run("call UIController changedThePositions");
		Assert.True(Source("ShutterSound").mute);
	}

	[Fact]
	public void MusicOffMutesTheMusicAndTheModeChoosesTheTrack()
	{
		// MusicSystem mutes both music sources but leaves the effects alone. Career mode plays the
		// PanelsSound "PauseMenu" clip with the camera silent, while free mode plays the camera
		// instead.
		PlayerPrefs.SetInt("MusicSystem", 1);
		Play(0, 0);
		Assert.True(Source("MainCamera").mute && Source("PanelsSound").mute);
		Assert.False(Source("LevelsSound").mute);
		Assert.True(Source("PanelsSound").isPlaying);
		Assert.Equal("PauseMenu", Source("PanelsSound").clip.name);
		Assert.False(Source("MainCamera").isPlaying);
		Play(1, 0);
		Assert.True(Source("MainCamera").isPlaying);
		Assert.False(Source("PanelsSound").isPlaying);
	}

	[Fact]
	public void RewardedVideoFailsToShowAndItsCallbackUnlocksTheNextLevel()
	{
		// In level selection the reward tag is levelUnlock, and completing it raises Level from 0
		// to 1 and unlocks the second slot. In free mode it raises SecretLevel and leaves both
		// Level and the scene unchanged.
		Run("load level_selection1", "call RewardedVideoScript ShowRewardedVideo");
		Assert.Contains("ShowRewardBasedVideo levelUnlock", Output.ToString());
		Assert.True(Shown("FailedToShowPanel"));
		Run("call LevelSelection1 okbtn");
		Assert.False(Shown("FailedToShowPanel"));
		Assert.False(Shown("UnLock2"));
		Run("call RewardedVideoScript RewardedVideoCompleted");
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.True(Shown("UnLock2"));
		ModeSelection.mode = 1;
		Run("load level_selection2", "call RewardedVideoScript ShowRewardedVideo", "call RewardedVideoScript CrossBtn");
		Assert.False(Shown("FailedToShowPanel"));
		Run("call RewardedVideoScript RewardedVideoCompleted");
		Assert.Equal(1, PlayerPrefs.GetInt("SecretLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.Equal("level_selection2", Scene);
	}

	[Fact]
	public void RewardAfterAGameOverRevivesTheCar()
	{
		Play(0, 0);
		Live();
		// Ten hits from StuckCar1 at 5 end the run, so the reward tag is TimeReward.
		for (int i = 0; i < 10; i++)
			Run("hit Car1 StuckCar1 5");
		Run("call RewardedVideoScript ShowRewardedVideo");
		Assert.Contains("ShowRewardBasedVideo TimeReward", Output.ToString());
		Assert.True(Shown("FailedToShowPanel"));
		Run("call RewardedVideoScript CrossBtn", "call RewardedVideoScript RewardedVideoCompleted");
		// The revive resets the hit count, restores the HUD and leaves Level at 0. A second ten
		// hits fail again, and the callback revives the car again before it finishes.
		Assert.Equal("0", Text("HitCount"));
		Assert.True(Shown("HUD"));
		Assert.False(Shown("FailPanel") || Shown("WatchVideoThings"));
		Assert.Equal(0, PlayerPrefs.GetInt("Level"));
		for (int i = 0; i < 10; i++)
			Run("hit Car1 StuckCar1 5");
		Assert.True(Shown("FailPanel") && Shown("WatchVideoThings"));
		Run("call RewardedVideoScript RewardedVideoCompleted");
		Finish(0);
		Assert.True(Shown("CompletePanel"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void ChangeCarDrivesTheOtherCar()
	{
		Play(0, 0);
		// From cleared prefs the switch saves CurrentCar 0 and shows Car0 with the minimap on it.
		// After Live, GeneralModel drives Car0, and a destination trigger brakes only that car
		// until the 2 s wait ends.
		Run("call GeneralController changePlayerCar");
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentCar"));
		Assert.True(Shown("Car0"));
		Assert.False(Shown("Car1"));
		Assert.Equal("Car0", Get<bl_MiniMap>("MiniMap").m_Target.name);
		Live();
		Assert.Same(Get<VehicleController>("Car0"), General.vc);
		Run("enter Level0Trigger0 Car0Body");
		Assert.Equal(1f, Get<VehicleController>("Car0").brakeInput);
		Assert.Equal(0f, Get<VehicleController>("Car1").brakeInput);
		Run("wait 2");
		Assert.Equal(0f, Get<VehicleController>("Car0").brakeInput + Get<VehicleController>("Car0").handbrakeInput);
		Run("call GeneralController changePlayerCar");
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentCar"));
		Assert.True(Shown("Car1"));
		Assert.False(Shown("Car0"));
	}
}
