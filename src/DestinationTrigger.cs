using UnityEngine;
using UnityEngine.UI;


public class DestinationTrigger : GameElements {
    public Sprite DestroyIcon;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// On a player car: snap it to the first child's pose, remove this destination and its minimap
    /// marker, move to the next point, then freeze and brake.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
		if (other.tag == "PlayerCar") {			
			// The Rigidbody is on the collider's parent, so the parent is the part moved.
			other.transform.parent.rotation = transform.GetChild (0).transform.rotation;
			other.transform.parent.position = transform.GetChild (0).transform.position;
            this.gameObject.transform.parent.gameObject.SetActive(false);
            this.gameObject.transform.parent.GetComponent<bl_MiniMapItem>().DestroyReference();
			game.controller.levels.ActivateNextDestinationPoint ();
            other.transform.parent.GetComponent<Rigidbody>().isKinematic = true;
            // Brakes are set on the selected car, the one that is driven.
            game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<EVP.VehicleController>().brakeInput = 1;
            game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<EVP.VehicleController>().handbrakeInput = 1;
        }
    }

}
