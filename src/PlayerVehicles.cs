using UnityEngine;

/// <summary>
/// player_vehicle and properties are separate arrays. Keep their lengths in step.
/// </summary>
public class PlayerVehicles : GameElements {

    public GameObject[] player_vehicle;
    public PlayerCarProperties[] properties;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
