/*
 * Turns UI events and per-frame steering into input on the vehicle controller stored in the model
 * as vc, which GeneralController assigns at handover. Update steers only after the game has
 * started: scheme 0 reads the on-screen wheel's clamped value, scheme 2 reads device tilt, and
 * scheme 1 leaves steering to steerInput button calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : GameElements
{
    public void Start()
    {
        game.model.ui.isForward = true;
    }

    public void Update()
    {
        if (game.model.general.isGameStart)
        {
            if (PlayerPrefs.GetInt("Steer") == 0)
            {
                game.model.general.vc.steerInput = game.model.ui.steers[0].GetComponent<SteeringWheel>().GetClampedValue();
            }
            if (PlayerPrefs.GetInt("Steer") == 2)
            {
                game.model.general.vc.steerInput = Input.acceleration.x;
            }
        }
    }

    public void ThrottleInput(int val)
    {
        game.model.general.vc.throttleInput = val;
    }

    public void steerInput(int val)
    {
        game.model.general.vc.steerInput = val;
    }

    /// <summary>
    /// Throttle is +1 in forward gear and −1 in reverse; a gear change takes effect on the next
    /// call, not on throttle already applied.
    /// </summary>
    public void goForward()
    {
        game.model.general.vc.throttleInput = game.model.ui.isForward ? 1 : -1;
    }

    public void throttleZero()
    {
        game.model.general.vc.throttleInput = 0f;
    }

    public void Brake(int val)
    {
        game.model.general.vc.brakeInput = val;
    }

    /// <summary>
    /// Brake lights belong to the selected vehicle's properties entry, not to the controller.
    /// </summary>
    public void EnableLights()
    {
        game.view.player.properties[game.model.general.selectedVehicle].BrakeLights.SetActive(true);
    }

    public void DisableLights()
    {
        game.view.player.properties[game.model.general.selectedVehicle].BrakeLights.SetActive(false);
    }

    public void HandBrake(int val)
    {
        game.model.general.vc.handbrakeInput = val;
    }

    /// <summary>
    /// Switches the gear flag and its icon: ForwardBack[1] shows reverse, and ForwardBack[0] shows
    /// forward.
    /// </summary>
    public void changeGear()
    {
        if (game.model.ui.isForward)
        {
            game.model.ui.isForward = false;
            game.model.ui.Gear.GetComponent<Image>().sprite = game.model.ui.ForwardBack[1];
        }
        else
        {
            game.model.ui.isForward = true;
            game.model.ui.Gear.GetComponent<Image>().sprite = game.model.ui.ForwardBack[0];
        }
    }
}
