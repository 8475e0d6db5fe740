/*
 * Turns rewarded-video callbacks into game effects. Load and load-failure callbacks set a loaded
 * flag, and a failed show opens a panel that CrossBtn closes. A completed video either advances a
 * saved level counter and reloads the scene, or revives the player. ShowRewardedVideo asks the
 * shared handler for a time reward after game over and a level unlock otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardedVideoScript : GameElements {

    /// <summary>
    /// Awake overwrites this, so it points to the most recently awakened instance.
    /// </summary>
    public static RewardedVideoScript instance = null;
    private bool isVideoLoaded;
    public GameObject FailedToShowPanel;


    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void RewardedVideoLoaded()
    {
        isVideoLoaded = true;
    }

    public void RewardedVideoCompleted()
    {
        if(ModeSelection.mode == 0 && !ModeSelection.isGameOvers)//mode 0 reward after video is a new level when normal mode selected
        {            
            // GetInt returns 0 for a missing key, so a first reward stores 1. A stored 4 becomes 5
            // before the same scene reloads.
            PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
            Application.LoadLevel(Application.loadedLevel);
        }
        else if(ModeSelection.mode == 1 && !ModeSelection.isGameOvers)
        {            
            PlayerPrefs.SetInt("SecretLevel", PlayerPrefs.GetInt("SecretLevel") + 1);
            Application.LoadLevel(Application.loadedLevel);
        }
        else
        {
            // respawn the player
            game.model.general.WatchVideoThings.SetActive(false);           
            // This branch also runs whenever isGameOvers is true, and for any mode other than 0 or
            // 1.
            game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<AnimationControl>().ishitted = false;
            game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<AnimationControl>().numberofCollissions = 0;
            game.model.general.hitcounts.text = "0";
            game.controller.general.isGameOver = false;
            game.controller.general.isLevelPass = false;
            game.controller.general.activatingPanels(0);
        }
    }

    public void RewardedVideoFailed()
    {
        isVideoLoaded = false;
    }

    public void RewardedVideoFailedToShow()
    {
        FailedToShowPanel.SetActive(true);
    }

    public void ShowRewardedVideo()
    {        
        if (ModeSelection.isGameOvers)
        {
            RewardedVideoHandler.instance.ShowRewardBasedVideo(RewardedVideoType.TimeReward);            
        }
        else
        {
           RewardedVideoHandler.instance.ShowRewardBasedVideo(RewardedVideoType.levelUnlock);           
        }
    }

    public void CrossBtn()
    {
        FailedToShowPanel.SetActive(false);
    }
}
