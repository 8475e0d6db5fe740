/*
 * Plays, stops, mutes and sets the volume of the game's audio sources, reached through
 * game.model.sounds, plus the main camera's music source and the selected vehicle's car sources.
 * Volumes come from PlayerPrefs. A StartMusicVolume or StartSoundVolume flag of 1 means a
 * MusicVolume or SoundVolume value was saved; otherwise 0.5 is used, and the pause-menu sliders
 * are set to match. The slider handlers store the value and set the flag, then reapply it through
 * SetVolumeOfMusic or SetVolumeOfSounds. Each game access runs a scene search through
 * GameElements.
 */
using UnityEngine;
using DG.Tweening;
using EVP;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SoundController : GameElements {

	void Start(){
		// Mode 0 plays the panel music and stops the camera source, and other modes do the
		// reverse, through game.controller.sound; volumes are applied after that choice.
		if (ModeSelection.mode == 0) {
			game.controller.sound.StopCameraSound ();
			game.controller.sound.PlayPanelsSound ();
		}
		else{
			game.controller.sound.PlayCameraSound ();
			game.controller.sound.StopPanelsSound ();
		}
		SetVolumeOfMusic ();
		SetVolumeOfSounds ();
	}
	
	public void PlayShutterSound(){
		// The clip is assigned before Play, so the shared source is reset to this clip each time.
		game.model.sounds.ShutterSource.clip = game.model.sounds.ShutterOpenClose;
		game.model.sounds.ShutterSource.Play ();
    }
	
	public void StopShutterSound(){
		game.model.sounds.ShutterSource.Stop ();
	}
	
	public void PlayPanelsSound(){
		game.model.sounds.PanelsSource.clip = game.model.sounds.PauseMenu;
		game.model.sounds.PanelsSource.Play ();
	}
	
	public void StopPanelsSound(){
		game.model.sounds.PanelsSource.Stop ();
	}
	
	public void PlayLevelCompleteSound(){
		// Level complete and level fail share LevelsSource, so starting one replaces the other.
		game.model.sounds.LevelsSource.clip = game.model.sounds.LevelComplete;
		game.model.sounds.LevelsSource.Play ();
	}
	
	public void PlayLevelFailSound(){
		game.model.sounds.LevelsSource.clip = game.model.sounds.LevelFailed;
		game.model.sounds.LevelsSource.Play ();
	}
	
	public void PlayPoliceSiren(){
		game.model.sounds.PoliceSource.clip = game.model.sounds.PoliceSiren;
		game.model.sounds.PoliceSource.Play ();
	}
	
	public void StopPoliceSiren(){
		game.model.sounds.PoliceSource.Stop ();
	}
	
	/// <summary>
	/// Leaves the panel and camera sources, the music, unmuted. Nothing shown here unmutes these
	/// sources again.
	/// </summary>
	public void MuteAllSources(){
		// Cars are muted only for the vehicle that game.model.general.selectedVehicle indexes.
		game.model.sounds.LevelsSource.mute = true;
		game.model.sounds.PoliceSource.mute = true;
		game.model.sounds.ButtonSource.mute = true;
		game.model.sounds.ShutterSource.mute = true;
		MuteCarsSounds ();
	}
	
#region Updates Volume Levels Functions

	// Functions and Elements of Pause Panel 
	
	public void onMusicVolumeChange(){
		// Setting the flag makes the saved value replace the 0.5 default from now on.
		PlayerPrefs.SetInt ("StartMusicVolume", 1);
		PlayerPrefs.SetFloat ("MusicVolume", game.model.ui.musics.value);
		SetVolumeOfMusic ();
	}
	
	public void onSoundVolumeChange(){
		PlayerPrefs.SetInt ("StartSoundVolume", 1);
		PlayerPrefs.SetFloat ("SoundVolume", game.model.ui.sounds.value);
		SetVolumeOfSounds ();
	}
	
	
	public void StopCameraSound(){
		game.model.sounds.CameraSource.Stop ();
	}
	
	public void PlayCameraSound(){
		game.model.sounds.CameraSource.Play ();
	}
#endregion

#region Sound & Music
	public void SetVolumeOfSounds()
	{
		//Assign volume of audio source present under SOUND VOLUME UI Slider
		if (PlayerPrefs.GetInt ("StartSoundVolume") == 1) {
			// The slider moves to the saved value so the pause menu shows the current setting.
			game.model.ui.sounds.value = PlayerPrefs.GetFloat ("SoundVolume");
			game.model.sounds.LevelsSource.volume = PlayerPrefs.GetFloat ("SoundVolume");
			game.model.sounds.PoliceSource.volume = PlayerPrefs.GetFloat ("SoundVolume");
			game.model.sounds.ButtonSource.volume = PlayerPrefs.GetFloat ("SoundVolume");
			game.model.sounds.ShutterSource.volume = PlayerPrefs.GetFloat ("SoundVolume");
		} else {
			game.model.ui.sounds.value = 0.5f;
			game.model.sounds.LevelsSource.volume = 0.5f;
			game.model.sounds.PoliceSource.volume = 0.5f;
			game.model.sounds.ButtonSource.volume = 0.5f;
			game.model.sounds.ShutterSource.volume = 0.5f;
		}
		// Car sources follow the same sound setting, applied to each child of the selected
		// vehicle.
		VolumeOfCarsSound ();
	}
	
	public void SetVolumeOfMusic()						//Assign volume of audio source present in Main Camera
	{
		// Panel music shares the music setting, so it is updated whenever music volume is.
		SetVolumeOfPanelsSound ();
		if (PlayerPrefs.GetInt ("StartMusicVolume") == 1) {
			game.model.ui.musics.value = PlayerPrefs.GetFloat ("MusicVolume");
			Camera.main.gameObject.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("MusicVolume");
		} else {
			game.model.ui.musics.value = 0.5f;
			Camera.main.gameObject.GetComponent<AudioSource> ().volume = 0.5f;
		}
	}
	
	public void StopCarsSounds(){
		// Toggles the AudioSource component on every child of the selected vehicle's audio object,
		// so each child must carry an AudioSource; disabling the component silences it without
		// touching volume.
		for (int a = 0; a < game.model.sounds.CarsAudioSources [game.model.general.selectedVehicle].transform.childCount; a++) {
			game.model.sounds.CarsAudioSources [game.model.general.selectedVehicle].transform.GetChild (a).GetComponent<AudioSource> ().enabled = false;
		}
	}
	
	public void PlayCarsSounds(){
		for (int a = 0; a < game.model.sounds.CarsAudioSources [game.model.general.selectedVehicle].transform.childCount; a++) {
			game.model.sounds.CarsAudioSources [game.model.general.selectedVehicle].transform.GetChild (a).GetComponent<AudioSource> ().enabled = true;
		}
	}
	
	public void MuteCarsSounds(){
		// Sets mute rather than disabling, so volume and distance settings stay as they were.
		for (int a = 0; a < game.model.sounds.CarsAudioSources [game.model.general.selectedVehicle].transform.childCount; a++) {
			game.model.sounds.CarsAudioSources [game.model.general.selectedVehicle].transform.GetChild (a).GetComponent<AudioSource> ().mute = true;
		}
	}
	
	public void VolumeOfCarsSound(){
		for (int a = 0; a < game.model.sounds.CarsAudioSources [game.model.general.selectedVehicle].transform.childCount; a++) {
			// For each child, a saved 0 mutes it and zeroes distances, volume and the vehicle's
			// impact sound range. Any other saved value v unmutes it with maxDistance v × 500 and
			// minDistance v, e.g. 0.4 gives 200 and 0.4, and restores fixed impact settings. With
			// no saved value, 250 and 0.5 equal what v = 0.5 would give, but mute and impacts stay
			// as they were. An audio object with no children leaves the impacts untouched.
			if (PlayerPrefs.GetInt ("StartSoundVolume") == 1) {
				if (PlayerPrefs.GetFloat ("SoundVolume") == 0) {
					game.model.sounds.CarsAudioSources [game.model.general.selectedVehicle].transform.GetChild (a).GetComponent<AudioSource> ().mute = true;
					game.model.sounds.CarsAudioSources [game.model.general.selectedVehicle].transform.GetChild (a).GetComponent<AudioSource> ().maxDistance = PlayerPrefs.GetFloat ("SoundVolume") * 500f;
					game.model.sounds.CarsAudioSources [game.model.general.selectedVehicle].transform.GetChild (a).GetComponent<AudioSource> ().minDistance = PlayerPrefs.GetFloat ("SoundVolume");
					game.model.sounds.CarsAudioSources [game.model.general.selectedVehicle].transform.GetChild (a).GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("SoundVolume");
					game.view.player.player_vehicle [game.model.general.selectedVehicle].GetComponent<VehicleAudio> ().impacts.minSpeed = 0f;
					game.view.player.player_vehicle [game.model.general.selectedVehicle].GetComponent<VehicleAudio> ().impacts.maxSpeed = 0f;
					game.view.player.player_vehicle [game.model.general.selectedVehicle].GetComponent<VehicleAudio> ().impacts.minVolume = 0f;
					game.view.player.player_vehicle [game.model.general.selectedVehicle].GetComponent<VehicleAudio> ().impacts.maxVolume = 0f;
					game.view.player.player_vehicle [game.model.general.selectedVehicle].GetComponent<VehicleAudio> ().impacts.randomVolume = 0f;
				} else {
					game.model.sounds.CarsAudioSources [game.model.general.selectedVehicle].transform.GetChild (a).GetComponent<AudioSource> ().mute = false;
					game.model.sounds.CarsAudioSources [game.model.general.selectedVehicle].transform.GetChild (a).GetComponent<AudioSource> ().maxDistance = PlayerPrefs.GetFloat ("SoundVolume") * 500f;
					game.model.sounds.CarsAudioSources [game.model.general.selectedVehicle].transform.GetChild (a).GetComponent<AudioSource> ().minDistance = PlayerPrefs.GetFloat ("SoundVolume");
					game.model.sounds.CarsAudioSources [game.model.general.selectedVehicle].transform.GetChild (a).GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("SoundVolume");
					game.view.player.player_vehicle [game.model.general.selectedVehicle].GetComponent<VehicleAudio> ().impacts.minSpeed = 0.1f;
					game.view.player.player_vehicle [game.model.general.selectedVehicle].GetComponent<VehicleAudio> ().impacts.maxSpeed = 10f;
					game.view.player.player_vehicle [game.model.general.selectedVehicle].GetComponent<VehicleAudio> ().impacts.minVolume = .7f;
					game.view.player.player_vehicle [game.model.general.selectedVehicle].GetComponent<VehicleAudio> ().impacts.maxVolume = 1f;
					game.view.player.player_vehicle [game.model.general.selectedVehicle].GetComponent<VehicleAudio> ().impacts.randomVolume = 0.2f;
				}
			} 
			else {
				game.model.sounds.CarsAudioSources [game.model.general.selectedVehicle].transform.GetChild (a).GetComponent<AudioSource> ().maxDistance = 250;
				game.model.sounds.CarsAudioSources [game.model.general.selectedVehicle].transform.GetChild (a).GetComponent<AudioSource> ().minDistance = .5f;
				game.model.sounds.CarsAudioSources [game.model.general.selectedVehicle].transform.GetChild (a).GetComponent<AudioSource> ().volume = 0.5f;
			}
		}
	}
	
	public void buttonClick(){
		// PlayOneShot lets quick clicks overlap instead of restarting a single clip.
		game.model.sounds.ButtonSource.PlayOneShot (game.model.sounds.btnClick);
	
	}
	
	public void MutePanelsSound(){
		game.model.sounds.PanelsSource.mute = true;
	}
	
	public void SetVolumeOfPanelsSound(){
		// Panel volume follows the music setting, not the sound setting.
		if (PlayerPrefs.GetInt ("StartMusicVolume") == 1) {
			game.model.sounds.PanelsSource.volume = PlayerPrefs.GetFloat ("MusicVolume");
		} else {
			game.model.sounds.PanelsSource.volume = 0.5f;
		}
	}
#endregion
}
