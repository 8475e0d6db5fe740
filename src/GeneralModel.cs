/*
 * Shared gameplay data with no logic of its own: the chosen level and vehicle indices, per-level
 * camera and start transforms, message texts, and a separate character group for several levels.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeneralModel : GameElements {

    public int selectedLevel;
    /// <summary>
    /// Index into View.player.player_vehicle; the destination trigger uses it to put the brakes on
    /// the car being driven.
    /// </summary>
    public int selectedVehicle;
	public EVP.VehicleController vc;
	public Transform[] level_camera;
	public Transform[] starting_position;
	public float[] camera_speed;
	public bool isPickup;
	public string[] Message1;
	public string[] Message2;
	public bool isGameStart;
	public GameObject[] civilian1;
	public GameObject[] civilian2;
	public GameObject Level1Characters;
	public GameObject Level4Characters;
	public GameObject Level7Characters;
	public GameObject Level14Characters;
	public GameObject Level15Characters;
	public GameObject Level16Characters;
	public GameObject Level17Characters;
	public GameObject Level18Characters;
	public GameObject Level19Characters;
	public GameObject Level20Characters;
	public Text hitcounts;
	public GameObject WatchVideoThings;
}
