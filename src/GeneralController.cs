/*
 * Runs one play session from setup to result. It works out the level and vehicle, then freezes
 * time behind an objective screen. It sweeps the main camera from a per-level spot toward the
 * start position, hands driving to the chosen vehicle, and then switches UI panels on pass, fail
 * or pause. Modes 0 and 1 share one level list: mode 1 levels are offset by 10, so mode 1
 * selection 3 becomes level 13, and its saved progress subtracts the 10 again. Control moves
 * through Unity callbacks and timed Invokes (Start, then StartingMovingCamera, then StartGame,
 * then HandOverControl), while PlayerPrefs hold unlocks, medals, best times, car choice and
 * settings.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;

public class GeneralController : GameElements
{
    /// <summary>
    /// Main camera object, cached in Start and driven by Update during the intro sweep.
    /// </summary>
    private GameObject cam;

    /// <summary>
    /// Start-position object of the current level; the intro camera keeps looking at it while it
    /// moves.
    /// </summary>
    private GameObject campos;

    /// <summary>
    /// True from StartingMovingCamera until StartGame; Update moves the camera only while it is
    /// set.
    /// </summary>
    private bool isCameraMoving;

    /// <summary>
    /// Set by LevelComplete and also at the end of GameOver, so after either one runs,
    /// LevelComplete and GameOver both do nothing.
    /// </summary>
    public bool isLevelPass;

    public bool isGameOver;

    /// <summary>
    /// Copied from ModeSelection.mode in OnEnable; only 0 and 1 change behaviour below.
    /// </summary>
    private int mode;

    /// <summary>
    /// Per-level camera spot where the intro sweep begins.
    /// </summary>
    private Transform spotPosition;

    /// <summary>
    /// Hides the plugin banner and calls LoadGPAd ahead of the ShowGPAd calls made on pause, level
    /// complete and game over.
    /// </summary>
    private void Awake()
    {
        LanletraPlugin.instance.HideBanner();
        LanletraPlugin.instance.LoadGPAd();
    }

    /// <summary>
    /// Runs before this component's Start, so selectedLevel and selectedVehicle are already set
    /// when Start uses them.
    /// </summary>
    private void OnEnable()
    {
        mode = ModeSelection.mode;
        // Mode 1 adds 10 to its selection, e.g. selection 2 becomes level 12; any other mode
        // leaves selectedLevel as it was.
        if (mode == 0)
        {
            game.model.general.selectedLevel = LevelSelection1.selected_level;
        }
        else if (mode == 1)
        {
            game.model.general.selectedLevel = LevelSelection2.selected_level + 10;
        }
        SetPlayerMiniMapIcon();
        // The car saved by changePlayerCar, car 1 when none is saved.
        game.model.general.selectedVehicle = PlayerPrefs.GetInt("CurrentCar", 1);
        // Keeps PlayerController from writing to the vehicle controller until HandOverControl sets
        // this back to true.
        game.model.general.isGameStart = false;
        StartObjective();
    }

    /// <summary>
    /// Freezes time and shows the objective for the current level; Objective needs an entry at
    /// every level index, e.g. index 15 for mode 1 selection 5. The "Ok" button hides it and sets
    /// timeScale back to 1.
    /// </summary>
    private void StartObjective()
    {
        Time.timeScale = 0f;
        game.model.ui.ObjectiveScreen.SetActive(true);
        game.model.ui.ObjText.text = game.model.ui.Objective[game.model.general.selectedLevel];
    }

    private void Start()
    {
        Time.timeScale = 0f;
        isGameOver = false;
        PlayerPrefs.SetInt("FirstCycle", 1);
        isLevelPass = false;
        activateTheSelectedVehicle();
        SetPlayerMiniMapIcon();
        game.controller.sound.SetVolumeOfSounds();
        game.controller.sound.SetVolumeOfMusic();
        // A stored value of 1 means the player muted sound; the same holds for music below.
        if (PlayerPrefs.GetInt("SoundSystem") == 1)
        {
            game.controller.sound.MuteAllSources();
        }
        if (PlayerPrefs.GetInt("MusicSystem") == 1)
        {
            Camera.main.GetComponent<AudioSource>().mute = true;
            game.controller.sound.MutePanelsSound();
        }
        // Restores the steering scheme chosen in an earlier session (0 wheel, 1 buttons, 2 tilt).
        SteerControlsSet(PlayerPrefs.GetInt("Steer"));
        cam = Camera.main.gameObject;
        campos = game.model.general.starting_position[game.model.general.selectedLevel].gameObject;
        spotPosition = game.model.general.level_camera[game.model.general.selectedLevel];
        cam.transform.position = spotPosition.transform.position;
        cam.transform.rotation = spotPosition.transform.rotation;
        // The follow camera is disabled so it does not fight the scripted intro sweep;
        // HandOverControl turns it back on.
        Camera.main.GetComponent<VehicleCameraController>().enabled = false;
        cam.transform.Translate(Vector3.forward * Time.deltaTime);
        // Invoke counts scaled time, and timeScale is still 0 here, so both delays start counting
        // only after "Ok" resumes time: the sweep starts 1.5 s after that and ends at 4 s.
        Invoke("StartGame", 4f);
        Invoke("StartingMovingCamera", 1.5f);
        if (mode == 1)
        {
            game.model.ui.DistanceBar.SetActive(true);
        }
    }

    private void StartingMovingCamera()
    {
        isCameraMoving = true;
    }

    /// <summary>
    /// Each frame during the sweep, the camera turns toward the start position and then moves
    /// forward camera_speed[level] units per second. Because the LookAt comes first, the forward
    /// move always closes in on that point.
    /// </summary>
    private void Update()
    {
        if (isCameraMoving)
        {
            cam.transform.LookAt(campos.transform);
            cam.transform.Translate(Vector3.forward * Time.deltaTime * game.model.general.camera_speed[game.model.general.selectedLevel]);
        }
    }

    /// <summary>
    /// Mode 1 levels 10 to 19 each show their own character group for 3.5 or 4 s before control
    /// passes to the player; mode 0 passes control at once.
    /// </summary>
    private void StartGame()
    {
        isCameraMoving = false;
        if (mode == 1)
        {
            if (game.model.general.selectedLevel == 10)
            {
                game.model.general.Level1Characters.SetActive(true);
                Invoke("HandOverControl", 3.5f);
            }
            else if (game.model.general.selectedLevel == 11)
            {
                game.model.general.Level4Characters.SetActive(true);
                Invoke("HandOverControl", 3.5f);
            }
            else if (game.model.general.selectedLevel == 12)
            {
                game.model.general.Level7Characters.SetActive(true);
                Invoke("HandOverControl", 4f);
            }
            else if (game.model.general.selectedLevel == 13)
            {
                game.model.general.Level14Characters.SetActive(true);
                Invoke("HandOverControl", 4f);
            }
            else if (game.model.general.selectedLevel == 14)
            {
                game.model.general.Level15Characters.SetActive(true);
                Invoke("HandOverControl", 3.5f);
            }
            else if (game.model.general.selectedLevel == 15)
            {
                game.model.general.Level16Characters.SetActive(true);
                Invoke("HandOverControl", 4f);
            }
            else if (game.model.general.selectedLevel == 16)
            {
                game.model.general.Level17Characters.SetActive(true);
                Invoke("HandOverControl", 4f);
            }
            else if (game.model.general.selectedLevel == 17)
            {
                game.model.general.Level18Characters.SetActive(true);
                Invoke("HandOverControl", 4f);
            }
            else if (game.model.general.selectedLevel == 18)
            {
                game.model.general.Level19Characters.SetActive(true);
                Invoke("HandOverControl", 4f);
            }
            else if (game.model.general.selectedLevel == 19)
            {
                game.model.general.Level20Characters.SetActive(true);
                Invoke("HandOverControl", 4f);
            }
        }
        else
        {
            HandOverControl();
        }
    }

    /// <summary>
    /// Keeps the highest medal count per level under "Star"+n in mode 0 or "SecretStar"+n in mode
    /// 1. A missing key reads as 0, so the first result is always written; a tie rewrites the same
    /// value.
    /// </summary>
    private void SetMedals(int lvl_no, int current_medal)
    {
        if (mode == 0)
        {
            if (current_medal >= PlayerPrefs.GetInt("Star" + lvl_no))
            {
                PlayerPrefs.SetInt("Star" + lvl_no, current_medal);
            }
            return;
        }
        if (mode == 1 && current_medal >= PlayerPrefs.GetInt("SecretStar" + lvl_no))
        {
            PlayerPrefs.SetInt("SecretStar" + lvl_no, current_medal);
        }
    }

    /// <summary>
    /// Keeps the lowest time; a stored 0 counts as no record, so the first time is always written.
    /// For example, stored 95 and new 80 gives 80, while new 120 keeps 95.
    /// </summary>
    private void SetBestTime(int lvl_no, int currentTime)
    {
        if (mode == 0)
        {
            if (PlayerPrefs.GetInt("Time" + lvl_no) == 0)
            {
                PlayerPrefs.SetInt("Time" + lvl_no, currentTime);
            }
            else if (currentTime <= PlayerPrefs.GetInt("Time" + lvl_no))
            {
                PlayerPrefs.SetInt("Time" + lvl_no, currentTime);
            }
            return;
        }
        if (mode == 1)
        {
            if (PlayerPrefs.GetInt("SecretTime" + lvl_no) == 0)
            {
                PlayerPrefs.SetInt("SecretTime" + lvl_no, currentTime);
            }
            else if (currentTime <= PlayerPrefs.GetInt("SecretTime" + lvl_no))
            {
                PlayerPrefs.SetInt("SecretTime" + lvl_no, currentTime);
            }
        }
    }

    /// <summary>
    /// Hides every character group, whichever one was shown, then turns the follow camera back on.
    /// It binds the vehicle controller, sets smooth follow and the default angle, and shows panel
    /// 0, the gameplay panel.
    /// </summary>
    private void HandOverControl()
    {
        game.model.general.Level1Characters.SetActive(false);
        game.model.general.Level4Characters.SetActive(false);
        game.model.general.Level7Characters.SetActive(false);
        game.model.general.Level14Characters.SetActive(false);
        game.model.general.Level15Characters.SetActive(false);
        game.model.general.Level16Characters.SetActive(false);
        game.model.general.Level17Characters.SetActive(false);
        game.model.general.Level18Characters.SetActive(false);
        game.model.general.Level19Characters.SetActive(false);
        game.model.general.Level20Characters.SetActive(false);
        if (mode == 1)
        {
            game.controller.sound.PlayPoliceSiren();
        }
        Camera.main.GetComponent<VehicleCameraController>().enabled = true;
        selectCurrentVehicleController();
        Camera.main.GetComponent<VehicleCameraController>().mode = VehicleCameraController.Mode.SmoothFollow;
        game.controller.camera.setDefaultCameraAngle();
        activatingPanels(0);
    }

    private void SetPlayerMiniMapIcon()
    {
        // Points the mini map at the selected vehicle object.
        game.view.mini_map.m_Target = game.view.player.player_vehicle[game.model.general.selectedVehicle];
    }

    private void UseDynamicMap()
    {
        game.view.mini_map.DynamicRotation = true;
    }

    /// <summary>
    /// Switches between cars 0 and 1 (1 goes to 2, which wraps to 0), saves the choice and reloads
    /// the scene; OnEnable then reads it back from "CurrentCar".
    /// </summary>
    public void changePlayerCar()
    {
        game.model.general.selectedVehicle++;
        if (game.model.general.selectedVehicle > 1)
        {
            game.model.general.selectedVehicle = 0;
        }
        PlayerPrefs.SetInt("CurrentCar", game.model.general.selectedVehicle);
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Leaves only the selected vehicle object active, so a selectedVehicle outside the array hides
    /// them all.
    /// </summary>
    private void activateTheSelectedVehicle()
    {
        for (int i = 0; i < game.view.player.player_vehicle.Length; i++)
        {
            if (i == game.model.general.selectedVehicle)
            {
                game.view.player.player_vehicle[i].SetActive(true);
            }
            else
            {
                game.view.player.player_vehicle[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// vc is assigned before isGameStart is set, so PlayerController's Update never reads vc before
    /// it exists.
    /// </summary>
    private void selectCurrentVehicleController()
    {
        game.model.general.vc = game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<VehicleController>();
        game.model.general.isGameStart = true;
    }

    /// <summary>
    /// Makes panel val the only active panel; a val outside the array hides them all. Indices in
    /// use: 0 gameplay, 1 pause, 2 level complete, 3 game over, 4 final level complete.
    /// </summary>
    public void activatingPanels(int val)
    {
        for (int i = 0; i < game.model.ui.panels.Length; i++)
        {
            if (i == val)
            {
                game.model.ui.panels[i].SetActive(true);
            }
            else
            {
                game.model.ui.panels[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Does nothing after GameOver has run. Level 19, the last mode 1 level, shows panel 4 and
    /// unlocks nothing. Otherwise the unlock counter goes up only when the current level equals it,
    /// so replaying an older level unlocks nothing; mode 1 compares against the level minus 10,
    /// e.g. level 13 against 3.
    /// </summary>
    public void LevelComplete()
    {
        if (!isGameOver)
        {
            isLevelPass = true;
            game.model.ui.timer.isComplete = false;
            LikeItDialogue();
            if (game.model.general.selectedLevel == 19)
            {
                activatingPanels(4);
            }
            else
            {
                if (mode == 0)
                {
                    if (PlayerPrefs.GetInt("Level") == game.model.general.selectedLevel)
                    {
                        PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
                    }
                }
                else if (mode == 1 && PlayerPrefs.GetInt("SecretLevel") == game.model.general.selectedLevel - 10)
                {
                    PlayerPrefs.SetInt("SecretLevel", PlayerPrefs.GetInt("SecretLevel") + 1);
                }
                activatingPanels(2);
            }
            int current_medal = game.model.ui.timer.currentMedals;
            // The timer value is floored to whole seconds, e.g. 83.7 is stored as 83.
            int currentTime = Mathf.FloorToInt(game.model.ui.timer.timeStart);
            if (mode == 0)
            {
                SetMedals(game.model.general.selectedLevel, current_medal);
                SetBestTime(game.model.general.selectedLevel, currentTime);
            }
            else if (mode == 1)
            {
                // Mode 1 records are keyed without the offset, e.g. level 12 saves as SecretStar2
                // and SecretTime2.
                SetMedals(game.model.general.selectedLevel - 10, current_medal);
                SetBestTime(game.model.general.selectedLevel - 10, currentTime);
            }
            Debug.Log("LevelComplete");
            game.controller.sound.PlayLevelCompleteSound();
            game.controller.sound.StopCameraSound();
            game.controller.sound.StopCarsSounds();
            game.controller.sound.StopPoliceSiren();
            game.controller.sound.StopShutterSound();
            LanletraPlugin.instance.ShowGPAd();
        }
    }

    /// <summary>
    /// Shows the game over panel only if the level was not passed. It also sets isLevelPass so that
    /// later calls to GameOver or LevelComplete do nothing.
    /// </summary>
    public void GameOver()
    {
        if (!isLevelPass)
        {
            activatingPanels(3);
            ModeSelection.isGameOvers = true;
            game.controller.sound.PlayLevelFailSound();
            game.controller.sound.StopCameraSound();
            game.controller.sound.StopCarsSounds();
            game.controller.sound.StopPoliceSiren();
            game.controller.sound.StopShutterSound();
            isGameOver = true;
            LanletraPlugin.instance.ShowGPAd();
            isLevelPass = true;
        }
    }

    /// <summary>
    /// Takes the button name as a string, so each UI button's argument must match one of these
    /// names exactly; any other name only plays the click.
    /// </summary>
    public void btnEvents(string name)
    {
        game.controller.sound.buttonClick();
        if (name == "Pause")
        {
            // A timeScale of 0 also stops any pending Invokes and the intro camera, because Update
            // scales its movement by deltaTime.
            Time.timeScale = 0f;
            activatingPanels(1);
            game.controller.sound.PlayPanelsSound();
            game.controller.sound.StopCameraSound();
            game.controller.sound.StopCarsSounds();
            game.controller.sound.StopShutterSound();
            if (mode == 1)
            {
                game.controller.sound.StopPoliceSiren();
            }
            LanletraPlugin.instance.ShowGPAd();
        }
        else if (name == "Ok")
        {
            // Dismisses the objective screen and resumes time, which lets the intro Invokes from
            // Start begin counting.
            game.model.ui.ObjectiveScreen.SetActive(false);
            Time.timeScale = 1f;
            game.controller.sound.StopPanelsSound();
            game.controller.sound.PlayCameraSound();
            game.controller.sound.PlayCarsSounds();
        }
        else if (name == "Resume")
        {
            Time.timeScale = 1f;
            activatingPanels(0);
            game.controller.sound.StopPanelsSound();
            game.controller.sound.PlayCameraSound();
            game.controller.sound.PlayCarsSounds();
            if (mode == 1)
            {
                game.controller.sound.PlayPoliceSiren();
            }
        }
        else if (name == "Next")
        {
            if (mode == 0)
            {
                // Moves the selection index forward and reloads; OnEnable then works out the new
                // level, with the mode 1 offset added again.
                LevelSelection1.selected_level++;
                Application.LoadLevel(Application.loadedLevel);
            }
            else if (mode == 1)
            {
                LevelSelection2.selected_level++;
                Application.LoadLevel(Application.loadedLevel);
            }
        }
        else if (name == "Restart")
        {
            // timeScale is global and stays the same across scene loads, so it is reset before
            // reloading or leaving.
            Time.timeScale = 1f;
            Application.LoadLevel(Application.loadedLevel);
        }
        else if (name == "Home")
        {
            Time.timeScale = 1f;
            Application.LoadLevel("main_menu");
        }
        else if (name == "RateUs")
        {
            // Sets RateUs to 1 so LikeItDialogue never shows the rating dialogue again.
            AGameUtils.rateUsLink();
            PlayerPrefs.SetInt("RateUs", 1);
        }
        else if (name == "Game1")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.galvetra.police.car.chase.night.escape3d");
        }
        else if (name == "Game2")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.galvetra.yakuza.mad.crime.city.simulator");
        }
        else if (name == "Game3")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.galvetra.offroad.transporter.truck.simulator3d");
        }
        else if (name == "Dismiss")
        {
            game.model.ui.RateUsDialogue.SetActive(false);
        }
        else if (name == "LikeIt")
        {
            PlayerPrefs.SetInt("RateUs", 1);
            game.model.ui.RateUsDialogue.SetActive(false);
            AGameUtils.rateUsLink();
        }
        else if (name == "Tilt")
        {
            SteerControlsSet(2);
        }
        else if (name == "Steering")
        {
            SteerControlsSet(0);
        }
        else if (name == "Buttons")
        {
            SteerControlsSet(1);
        }
    }

    /// <summary>
    /// Saves the scheme, then shows the matching control set with its pressed sprite and gives
    /// every other control its button's disabled sprite. Tilt uses the CopyBreak object instead of
    /// OriginalBreak. steers and pressedSprites must be at least as long as steeringControls.
    /// </summary>
    public void SteerControlsSet(int val)
    {
        PlayerPrefs.SetInt("Steer", val);
        for (int i = 0; i < game.model.ui.steeringControls.Length; i++)
        {
            if (i == PlayerPrefs.GetInt("Steer"))
            {
                game.model.ui.steers[i].SetActive(true);
                game.model.ui.steeringControls[i].GetComponent<Image>().sprite = game.model.ui.pressedSprites[i];
                if (val == 2)
                {
                    game.model.ui.OriginalBreak.SetActive(false);
                    game.model.ui.CopyBreak.SetActive(true);
                }
                else
                {
                    game.model.ui.OriginalBreak.SetActive(true);
                    game.model.ui.CopyBreak.SetActive(false);
                }
            }
            else
            {
                game.model.ui.steers[i].SetActive(false);
                game.model.ui.steeringControls[i].GetComponent<Image>().sprite = game.model.ui.steeringControls[i].GetComponent<Button>().spriteState.disabledSprite;
            }
        }
    }

    /// <summary>
    /// Shows the rating dialogue after levels 2 and 6 only, and only while RateUs is 0; every other
    /// level hides it. Mode 1 levels are 10 or higher, so they never show it.
    /// </summary>
    public void LikeItDialogue()
    {
        if (game.model.general.selectedLevel == 2)
        {
            if (PlayerPrefs.GetInt("RateUs") == 0)
            {
                game.model.ui.RateUsDialogue.SetActive(true);
            }
        }
        else if (game.model.general.selectedLevel == 6)
        {
            if (PlayerPrefs.GetInt("RateUs") == 0)
            {
                game.model.ui.RateUsDialogue.SetActive(true);
            }
        }
        else
        {
            game.model.ui.RateUsDialogue.SetActive(false);
        }
    }
}
