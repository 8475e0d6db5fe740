/*
 * Each frame shows the distance from this object to the selected player car on a slider. Once it
 * exceeds the slider's maximum, GameOver is called and levelfail stops further checks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CheckDistance : GameElements
{

    public Transform[] playerCar;
    public Slider distance_slider;
    private bool levelfail;
    private float distance;
	// Use this for initialization
	void Start () {
        levelfail = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (!levelfail)
        {
            distance = Vector3.Distance(transform.position, playerCar[game.model.general.selectedVehicle].position);
            distance_slider.value = distance;
            if (distance > distance_slider.maxValue)
            {
                levelfail = true;
                game.controller.general.GameOver();
            }
        }
	}
}
