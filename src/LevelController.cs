/*
 * Prepares the chosen level and moves the player through its destination points as a chain of
 * passenger stops. Start activates the level's map, places the vehicle and sets traffic for the
 * mode and level. Each call to ActivateNextDestinationPoint advances an index: past the last point
 * it reports LevelComplete, otherwise it runs a pickup or a drop-off stop based on the shared
 * isPickup flag, which each stop flips. A stop hides the gameplay UI for 2 s, then frees the
 * vehicle and shows a hint for 5 s.
 */
using UnityEngine;

public class LevelController : GameElements
{
    /// <summary>
    /// Index of the most recent destination point; reset to 0 in Start.
    /// </summary>
    private int currentDestination;

    private void OnEnable()
    {
        ActivateTheSelectedLevel();
    }

    private void Start()
    {
        currentDestination = 0;
        SetTheActiveLevelStartingPosition();
        TrafficManagement();
        enableAllDestinationOfCurrentLevel();
        game.model.general.isPickup = false;
    }

    /// <summary>
    /// Mode 1 turns off the whole traffic root. Mode 0 turns it on and then hides one or two
    /// traffic groups on certain levels, e.g. level 6 hides groups 1 and 2, while levels 7 and 8
    /// keep every group.
    /// </summary>
    private void TrafficManagement()
    {
        if (ModeSelection.mode == 1)
        {
            game.view.Traffic.SetActive(false);
            return;
        }
        game.view.Traffic.SetActive(true);
        if (game.model.general.selectedLevel == 0)
        {
            game.view.Traffic1.SetActive(false);
            return;
        }
        if (game.model.general.selectedLevel == 1)
        {
            game.view.Traffic1.SetActive(false);
            return;
        }
        if (game.model.general.selectedLevel == 2)
        {
            game.view.Traffic2.SetActive(false);
            return;
        }
        if (game.model.general.selectedLevel == 3)
        {
            game.view.Traffic3.SetActive(false);
            return;
        }
        if (game.model.general.selectedLevel == 4)
        {
            game.view.Traffic3.SetActive(false);
            return;
        }
        if (game.model.general.selectedLevel == 5)
        {
            game.view.Traffic2.SetActive(false);
            return;
        }
        if (game.model.general.selectedLevel == 6)
        {
            game.view.Traffic1.SetActive(false);
            game.view.Traffic2.SetActive(false);
            return;
        }
        if (game.model.general.selectedLevel == 9)
        {
            game.view.Traffic1.SetActive(false);
            game.view.Traffic2.SetActive(false);
        }
    }

    public void ActivateTheSelectedLevel()
    {
        for (int i = 0; i < game.view.level.AllLevels.Length; i++)
        {
            if (i == game.model.general.selectedLevel)
            {
                game.view.level.AllLevels[i].SetActive(true);
            }
            else
            {
                game.view.level.AllLevels[i].SetActive(false);
            }
        }
    }

    public void SetTheActiveLevelStartingPosition()
    {
        // Moves the selected vehicle to the level's starting point, copying both position and
        // rotation.
        game.view.player.player_vehicle[game.model.general.selectedVehicle].transform.position = game.view.level.level_no[game.model.general.selectedLevel].starting_point.transform.position;
        game.view.player.player_vehicle[game.model.general.selectedVehicle].transform.rotation = game.view.level.level_no[game.model.general.selectedLevel].starting_point.transform.rotation;
    }

    /// <summary>
    /// With three points, the index starts at 0: the first call shows point 1, the second shows
    /// point 2, and the third reaches 3 and completes the level. Point 0 is not activated here.
    /// </summary>
    public void ActivateNextDestinationPoint()
    {
        currentDestination++;
        if (currentDestination >= game.view.level.level_no[game.model.general.selectedLevel].destination_point.Length)
        {
            game.controller.general.LevelComplete();
            return;
        }
        // isPickup starts false in Start, so the first stop uses civilian1; each wait method flips
        // the flag, so the stops alternate.
        if (!game.model.general.isPickup)
        {
            Passenger1Stop();
        }
        else
        {
            Passenger2Stop();
        }
        game.view.level.level_no[game.model.general.selectedLevel].destination_point[currentDestination].SetActive(true);
    }

    private void Passenger1Stop()
    {
        game.model.ui.GamePlay.SetActive(false);
        game.model.general.civilian1[game.model.general.selectedLevel].SetActive(true);
        Invoke("waitForPassenger1", 2f);
    }

    private void Passenger2Stop()
    {
        game.model.ui.GamePlay.SetActive(false);
        game.model.general.civilian2[game.model.general.selectedLevel].SetActive(true);
        Invoke("waitForPassenger2", 2f);
    }

    /// <summary>
    /// Makes the rigidbody non-kinematic and clears brake and handbrake input, letting the vehicle
    /// drive again after the stop.
    /// </summary>
    private void waitForPassenger1()
    {
        game.model.ui.GamePlay.SetActive(true);
        game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<Rigidbody>().isKinematic = false;
        game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<EVP.VehicleController>().brakeInput = 0f;
        game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<EVP.VehicleController>().handbrakeInput = 0f;
        game.model.general.civilian1[game.model.general.selectedLevel].SetActive(false);
        game.model.ui.HintBoxText.text = game.model.general.Message1[game.model.general.selectedLevel];
        game.model.ui.HintBox.SetActive(true);
        // The hint box hides after 5 s; another stop within that time cancels the earlier Invoke.
        CancelInvoke("HideHintBox");
        Invoke("HideHintBox", 5f);
        game.model.general.isPickup = true;
    }

    private void waitForPassenger2()
    {
        game.model.ui.GamePlay.SetActive(true);
        game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<Rigidbody>().isKinematic = false;
        game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<EVP.VehicleController>().brakeInput = 0f;
        game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<EVP.VehicleController>().handbrakeInput = 0f;
        game.model.general.civilian2[game.model.general.selectedLevel].SetActive(false);
        game.model.ui.HintBoxText.text = game.model.general.Message2[game.model.general.selectedLevel];
        game.model.ui.HintBox.SetActive(true);
        CancelInvoke("HideHintBox");
        Invoke("HideHintBox", 5f);
        game.model.general.isPickup = false;
    }

    private void HideHintBox()
    {
        game.model.ui.HintBox.SetActive(false);
    }

    /// <summary>
    /// Turns on the mini map marker for every destination point of the level, including points not
    /// yet active.
    /// </summary>
    public void enableAllDestinationOfCurrentLevel()
    {
        for (int i = 0; i < game.view.level.level_no[game.model.general.selectedLevel].destination_point.Length; i++)
        {
            game.view.level.level_no[game.model.general.selectedLevel].destination_point[i].GetComponent<bl_MiniMapItem>().enabled = true;
        }
    }

    private void Update()
    {
    }
}
