/*
 * Runs a paged level picker with two slots per page over level indices 0 to 9, where
 * current_Level, read from the "SecretLevel" pref, is the highest index the player may enter.
 * Start restores the volumes, chooses the page that contains current_Level, and then fills both
 * slots with sprites, lock or reward state, stars and best time. Right and Left move the page by
 * two with wraparound and repeat the same refresh. onLevelBtnClick stores the chosen slot's index
 * in the static selected_level, which Select checks before loading the "loading" scene and which
 * Timer later reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection2 : MonoBehaviour {

	public AudioSource ad;
	public AudioClip ac;
	public GameObject LevelScreen1;
	public GameObject LevelScreen2;
	public GameObject FailedToShowPanel;
	public GameObject Lock1;
	public GameObject Lock2;
	public GameObject UnLock1;
	public GameObject UnLock2;
    public GameObject Reward1;
    public GameObject Reward2;
    public Text best_time1;
	public Text best_time2;
	public GameObject[] trophy1;
	public GameObject[] trophy2;
	public int current_Level;
	/// <summary>
	/// Static, so it keeps its value across scene loads; Start first sets it to current_Level, so
	/// pressing Select without tapping a slot loads the highest unlocked level.
	/// </summary>
	public static int selected_level;
	public Sprite[] All_Images;
	public Sprite[] PressedImages;
	public int index1;
	public int index2;

	void Start () {
		if (PlayerPrefs.GetInt ("FirstCycle") == 1) {
			MoPubAds.showAd (MoPubAds._interstitialOnStartId);
		}
		SoundVolumeSetting ();
		if (PlayerPrefs.GetInt ("StartMusicVolume") == 0) {
			Camera.main.GetComponent<AudioSource> ().volume = 0.5f;
		}
		if (PlayerPrefs.GetInt ("StartSoundVolume") == 0) {
			ad.volume = 0.5f;
		}
        // A missing key reads as 0, which puts a new player on the first page.
        current_Level = PlayerPrefs.GetInt ("SecretLevel");
		selected_level = current_Level;
		SelectTheLastPlayedLevel ();
		ChangeSpriteOfLevels ();
		GetBestTimeAndStars1 ();
		GetBestTimeAndStars2 ();
    }

	void SoundVolumeSetting (){
        if (PlayerPrefs.GetInt ("StartMusicVolume") == 1) {
			Camera.main.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("MusicVolume");
		}
		if (PlayerPrefs.GetInt ("StartSoundVolume") == 1) {
			ad.volume = PlayerPrefs.GetFloat ("SoundVolume");
		}
	}

    void SelectTheLastPlayedLevel() {
        // Pairs run even and odd, so current_Level 5 picks indices 4 and 5. A value of 10 or more
        // matches no branch and leaves the indices as they were.
        if (current_Level<2)
        {
            index1 = 0;
            index2 = 1;
        }
        else if (current_Level<4)
        {
            index1= 2;
            index2= 3;
        }
        else if (current_Level < 6)
        {
            index1 = 4;
            index2 = 5;
        }
        else if (current_Level < 8)
        {
            index1 = 6;
            index2 = 7;
        }
        else if (current_Level < 10)
        {
            index1 = 8;
            index2 = 9;
        }
        ChangeDisplay();
    }
    void ChangeSpriteOfLevels() {
        LevelScreen1.GetComponent<Image>().sprite = All_Images[index1];
        LevelScreen2.GetComponent<Image>().sprite = All_Images[index2];
    }
	void GetBestTimeAndStars1 () {

        // Every trophy is enabled first so that hiding starts from a full set; this clears what
        // the previous page left behind.
        for (int j = 0; j < trophy1.Length; j++) {
			trophy1 [j].SetActive (true);
		}
		int stars = PlayerPrefs.GetInt("SecretStar" + index1);

		// This hides the first Length minus stars trophies. With 3 trophies and 2 stars,
		// trophy1[0] is hidden and trophies 1 and 2 stay visible; 0 stars hides them all.
		for (int i = 0; i < (trophy1.Length - stars); i++) {
			trophy1 [i].SetActive (false);
		}
		// The stored best time is in whole seconds, so 135 splits into 2 minutes and 15 seconds
		// and shows as "02:15"; an unplayed level reads 0 and shows "00:00".
		var minutes1 = Mathf.FloorToInt(PlayerPrefs.GetInt("SecretTime"+index1) / 60F);
		var seconds1 = Mathf.FloorToInt(PlayerPrefs.GetInt("SecretTime"+index1) - minutes1 * 60);
		string Minute1 = string.Format("{00:00}:{01:00}", minutes1, seconds1);
		best_time1.text = ""+Minute1;

    }
	void GetBestTimeAndStars2 () {
		
		for (int j = 0; j < trophy2.Length; j++) {
			trophy2 [j].SetActive (true);
		}
		int stars = PlayerPrefs.GetInt("SecretStar" + index2);

		for (int i = 0; i < (trophy2.Length - stars); i++) {
			trophy2 [i].SetActive (false);
		}
		var minutes2 = Mathf.FloorToInt(PlayerPrefs.GetInt("SecretTime"+index2) / 60F);
		var seconds2 = Mathf.FloorToInt(PlayerPrefs.GetInt("SecretTime"+index2) - minutes2 * 60);
		string Minute2 = string.Format("{00:00}:{01:00}", minutes2, seconds2);
		best_time2.text = ""+Minute2;

	}
	public void onLevelBtnClick (int val) {
        ad.PlayOneShot (ac);
        // The tapped slot shows its normal All_Images sprite and the other slot shows its
        // PressedImages sprite. Any val other than 0 or 1 plays the click and changes nothing
        // else.
        if (val == 0)
        {
            LevelScreen1.GetComponent<Image>().sprite = All_Images[index1];
            LevelScreen2.GetComponent<Image>().sprite = PressedImages[index2];
            selected_level = index1;
        }
        else if (val == 1)
        {   
            LevelScreen1.GetComponent<Image>().sprite = PressedImages[index1];
            LevelScreen2.GetComponent<Image>().sprite = All_Images[index2];
            selected_level = index2;
        }  
    }
    public void okbtn()
    {
        ad.PlayOneShot(ac);
        FailedToShowPanel.SetActive(false);
    }
    public void ChangeDisplay(){
		// Because pages pair an even index with the next odd one, four layouts occur. Both
		// unlocked; only slot 1 unlocked with a reward on slot 2; slot 1 one past current_Level
		// with a reward and slot 2 locked; or both locked. With current_Level 5, page 6/7 hits the
		// third case.
		if (index1 <= current_Level && index2 <= current_Level)
        {
            UnLock1.SetActive(true);
            Lock1.SetActive(false);
            Reward1.SetActive(false);
            UnLock2.SetActive(true);
            Lock2.SetActive(false);
            Reward2.SetActive(false);
        }
        else if (index1 <= current_Level) {
            UnLock1.SetActive(true);
            Lock1.SetActive(false);
            Reward1.SetActive(false);

            UnLock2.SetActive(false);
            Lock2.SetActive(false);
            Reward2.SetActive(true);
        }
        else if (index1>current_Level) {
            if (index1 == current_Level + 1)
            {
                UnLock1.SetActive(false);
                Lock1.SetActive(false);
                Reward1.SetActive(true);

                UnLock2.SetActive(false);
                Lock2.SetActive(true);
                Reward2.SetActive(false);
            }
            else {
                UnLock1.SetActive(false);
                Lock1.SetActive(true);
                Reward1.SetActive(false);

                UnLock2.SetActive(false);
                Lock2.SetActive(true);
                Reward2.SetActive(false);
            }
        }       
    }
    public void Right() {
        ad.PlayOneShot(ac);
        index1 = (index1 + 2);
        index2 = (index2 + 2);
        // Stepping past the last page (8/9) wraps around to 0/1.
        if (index1 == 10)
        {
            index1 = 0;
            index2 = 1;
        }
        Debug.Log (index1);
        Debug.Log(index2);
        ChangeSpriteOfLevels();
        GetBestTimeAndStars1();
        GetBestTimeAndStars2();
        ChangeDisplay();
    }

    public void Left() {
        ad.PlayOneShot(ac);
        index1 = (index1 - 2);
        index2 = (index2 - 2);
        // Stepping before 0/1 wraps around to the last page, 8/9.
        if (index1 == -2)
        {
            index1 = 8;
            index2 = 9;
        }
        Debug.Log(index1);
        Debug.Log(index2);
        ChangeSpriteOfLevels();
        GetBestTimeAndStars1();
        GetBestTimeAndStars2();
        ChangeDisplay();
    }
    public void Select() {
        ad.PlayOneShot(ac);
        // A locked choice only logs, and the scene stays as it is.
        if (selected_level > current_Level)
        {
            Debug.Log("Not Possible");
        }
        else
        {
            Application.LoadLevel("loading");
        }
    }
    public void Back() {
        ad.PlayOneShot(ac);
        Application.LoadLevel("mode_selection");
    }
	void Update () {

	}
}
