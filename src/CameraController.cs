/*
 * Points the main camera's VehicleCameraController at one of the selected vehicle's camera_angle
 * transforms, indexed by game.model.camera.camera_no. setCameraAngle cycles that index and sets
 * the follow mode and dashboard to match.
 */
using UnityEngine;
using EVP;
using DG.Tweening;

public class CameraController : GameElements
{

    // use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Reapplies the current index without changing mode.
    /// </summary>
    public void setDefaultCameraAngle()
    {
        Camera.main.GetComponent<VehicleCameraController>().target = game.view.player.properties[game.model.general.selectedVehicle].camera_angle[game.model.camera.camera_no];
    }
    public void setCameraAngle()
    {
        game.model.camera.camera_no++;
        // Wraps past the last angle, so with three angles index 2 goes to 0.
        if (game.model.camera.camera_no >= game.view.player.properties[game.model.general.selectedVehicle].camera_angle.Length)
        {
            game.model.camera.camera_no = 0;
            // Index 0's branch never touches the dashboard, so it is hidden here.
            game.model.ui.Dashboard.SetActive(false);

        }
        // Index 0 follows velocity, index 1 is fixed with the dashboard, and later ones follow
        // without velocity.
        if (game.model.camera.camera_no == 0)
        {
            Camera.main.GetComponent<VehicleCameraController>().mode = VehicleCameraController.Mode.SmoothFollow;
            Camera.main.GetComponent<VehicleCameraController>().smoothFollowSettings.followVelocity = true;
        }
        else if (game.model.camera.camera_no == 1)
        {
            Camera.main.GetComponent<VehicleCameraController>().mode = VehicleCameraController.Mode.Fixed;
            game.model.ui.Dashboard.SetActive(true);
        }
        else
        {
            Camera.main.GetComponent<VehicleCameraController>().mode = VehicleCameraController.Mode.SmoothFollow;
            Camera.main.GetComponent<VehicleCameraController>().smoothFollowSettings.followVelocity = false;
            game.model.ui.Dashboard.SetActive(false);
        }
        Camera.main.GetComponent<VehicleCameraController>().target = game.view.player.properties[game.model.general.selectedVehicle].camera_angle[game.model.camera.camera_no];
    }
}
