/*
 * Stores gameplay audio sources, clips and car audio objects as plain references. Other components
 * pick a source and clip from here to play.
 */
using UnityEngine;

public class SoundModel : GameElements {

    public AudioSource CameraSource;
    public AudioSource PoliceSource;
    public AudioSource PanelsSource;
    public AudioSource LevelsSource;
    public AudioSource ShutterSource;
    public AudioSource ButtonSource;
    public AudioClip ObjectiveScreen;
    public AudioClip PauseMenu;
    public AudioClip LevelComplete;
    public AudioClip LevelFailed;
    public AudioClip ShutterOpenClose;
    public AudioClip PoliceSiren;
    public AudioClip btnClick;
    public GameObject[] CarsAudioSources;
}
