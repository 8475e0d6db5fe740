/*
 * Forwards a position change to the selected vehicle's AnimationControl component.
 */
using UnityEngine;

public class UIController : GameElements {
	public void changedThePositions()
	{
		game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<AnimationControl>().ChangeThePosition();
	}
}
