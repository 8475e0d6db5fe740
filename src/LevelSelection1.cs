/*
 * Shows levels in pages of two, as pairs 0-1, 2-3 and so on to 8-9. Each slot has its sprite,
 * trophies, best time and a lock, reward or unlock marker, and the loading scene loads for the
 * chosen level. Start reads the saved highest unlocked level, opens on the page that holds it and
 * preselects it in the static selected_level. Right and Left step a page with wraparound and
 * redraw through the same sprite, trophy and ChangeDisplay calls. Clicking a slot changes
 * selected_level, and Select refuses any level above the unlocked one.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection1 : MonoBehaviour {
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
	/// Static, so the chosen level carries into the next scene; LevelSelection also writes it.
	/// </summary>
	public static int selected_level;
	public Sprite[] All_Images;
	public Sprite[] PressedImages;
	/// <summary>
	/// The pair on screen: SelectTheLastPlayedLevel sets index1 even with index2 one above it, and
	/// Right and Left keep that by moving both by 2.
	/// </summary>
	public int index1;
	public int index2;
	void Start ()
	{
		if (PlayerPrefs.GetInt("FirstCycle") == 1) {
			MoPubAds.showAd(MoPubAds._interstitialOnStartId);
		}
		SoundVolumeSetting ();
		if (PlayerPrefs.GetInt ("StartMusicVolume") == 0) {
			Camera.main.gameObject.GetComponent<AudioSource> ().volume = 0.5f;
		}
		
		if (PlayerPrefs.GetInt ("StartSoundVolume") == 0) {
			ad.volume = 0.5f;
		}
		// A saved 10 is rewritten to 9 and persisted, so the last page opens; any value above 10
		// matches no branch in SelectTheLastPlayedLevel and keeps the current indexes.
		if(PlayerPrefs.GetInt("Level") == 10)
		{
			PlayerPrefs.SetInt("Level",9);
		}
		current_Level = PlayerPrefs.GetInt ("Level");
		Debug.Log (current_Level);
		// Preselects the highest unlocked level, so Select works without a click.
		selected_level = current_Level;
		SelectTheLastPlayedLevel ();
		ChangeSpriteOfLevels ();
		GetBestTimeAndStars1 ();
		GetBestTimeAndStars2 ();
	}

	void SoundVolumeSetting(){
		if (PlayerPrefs.GetInt ("StartMusicVolume") == 1) {
			Camera.main.gameObject.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("MusicVolume");
		}
		if (PlayerPrefs.GetInt ("StartSoundVolume") == 1) {
			ad.volume = PlayerPrefs.GetFloat ("SoundVolume");
		}
	}

	void SelectTheLastPlayedLevel()
	{
		// Maps the level to its page, e.g. 5 → pair 4 and 5; negative values fall into the first
		// page.
		if(current_Level < 2)
		{
			index1 = 0;
			index2 = 1;
		}
		else if(current_Level < 4)
		{
			index1 = 2;
			index2 = 3;
		}
		else if(current_Level < 6)
		{
			index1 = 4;
			index2 = 5;
		}
		else if(current_Level < 8)
		{
			index1 = 6;
			index2 = 7;
		}
		else if(current_Level < 10)
		{
			index1 = 8;
			index2 = 9;
		}
		// ChangeDisplay runs here, so Start does not call it again.
		ChangeDisplay ();
	}

	void ChangeSpriteOfLevels()
	{
		// All_Images holds the normal sprites and PressedImages the alternate ones that
		// onLevelBtnClick uses.
		LevelScreen1.GetComponent<Image>().sprite = All_Images[index1];
		LevelScreen2.GetComponent<Image>().sprite = All_Images[index2];
	}

	void GetBestTimeAndStars1()
	{
		for(int i = 0 ; i < trophy1.Length ; i++)
		{
			trophy1[i].SetActive(true);
		}
		int star =0;
		// Reads the Star and Time keys for index1; e.g. 3 trophies with 2 saved stars hide
		// trophy1[0] only, and 75 seconds shows "01:15".
		star = PlayerPrefs.GetInt("Star"+ index1);
		int LevelStars =  trophy1.Length - star;
		for(int i = 0 ; i < LevelStars ; i++)
		{
			trophy1[i].SetActive(false);
		}
		int minutes = Mathf.FloorToInt(PlayerPrefs.GetInt("Time"+ index1)/60F);
		int seconds = Mathf.FloorToInt(PlayerPrefs.GetInt("Time"+ index1) - minutes * 60);
		string timer = string.Format("{00:00}:{01:00}",minutes,seconds);
		best_time1.text = timer.ToString();
	}

	void GetBestTimeAndStars2()
	{
		for(int i = 0 ; i < trophy2.Length ; i++)
		{
			trophy2[i].SetActive(true);
		}
		int star =0;
		// Same logic as GetBestTimeAndStars1, but for index2 and the second slot's widgets.
		star = PlayerPrefs.GetInt("Star"+ index2);
		int LevelStars =  trophy2.Length - star;
		for(int i = 0 ; i < LevelStars ; i++)
		{
			trophy2[i].SetActive(false);
		}
		int minutes = Mathf.FloorToInt(PlayerPrefs.GetInt("Time"+ index2)/60F);
		int seconds = Mathf.FloorToInt(PlayerPrefs.GetInt("Time"+ index2) - minutes * 60);
		string timer = string.Format("{00:00}:{01:00}",minutes,seconds);
		best_time2.text = timer.ToString();
	}

	public void onLevelBtnClick(int val)
	{
		ad.PlayOneShot(ac);
		// val 0 selects the first slot and val 1 the second, and the slot not chosen gets its
		// PressedImages sprite; any other value only plays the click.
		if (val == 0) {
			LevelScreen1.GetComponent<Image> ().sprite = All_Images[index1];
			LevelScreen2.GetComponent<Image>().sprite = PressedImages[index2];
			selected_level = index1;
		} else if (val == 1) {
			LevelScreen1.GetComponent<Image> ().sprite = PressedImages[index1];
			LevelScreen2.GetComponent<Image>().sprite = All_Images[index2];
			selected_level = index2;
		}
	}

	public void ChangeDisplay()
	{
		// Each slot shows one of unlock, lock or reward. Since index2 = index1 + 1, the middle
		// branch means index2 is exactly current_Level + 1 and gets the reward marker. E.g.
		// current_Level 3 with pair 4-5 shows reward on 4 and lock on 5, while pair 6-7 shows both
		// locked.
		if(index1 <= current_Level && index2 <= current_Level)
		{
			UnLock1.SetActive(true);
			Lock1.SetActive(false);
			Reward1.SetActive(false);
			
			UnLock2.SetActive(true);
			Lock2.SetActive(false);
			Reward2.SetActive(false);
		}
		else if(index1 <= current_Level)
		{
			UnLock1.SetActive(true);
			Lock1.SetActive(false);
			Reward1.SetActive(false);

			UnLock2.SetActive(false);
			Lock2.SetActive(false);
			Reward2.SetActive(true);
		}
		else if(index1 > current_Level)
		{
			if(index1 == current_Level+1)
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
	public void Right()
	{
		ad.PlayOneShot(ac);
		index1 = index1 + 2;
		index2 = index2 + 2;
		// Wraps past the last pair back to 0-1; selected_level stays unchanged, so Select still
		// uses the last clicked or starting level.
		if(index1 == 10)
		{
			index1 = 0;
			index2 = 1;
		}
		Debug.Log(index1);
		Debug.Log(index2);
		ChangeSpriteOfLevels ();
		GetBestTimeAndStars1 ();
		GetBestTimeAndStars2 ();
		ChangeDisplay ();
	}

	public void okbtn()
	{
		ad.PlayOneShot(ac);
		FailedToShowPanel.SetActive (false);
	}

	public void Left()
	{
		ad.PlayOneShot(ac);
		index1 = index1 - 2;
		index2 = index2 - 2;
		// Wraps before the first pair to 8-9.
		if(index1 == -2)
		{
			index1 = 8;
			index2 = 9;
		}
		Debug.Log(index1);
		Debug.Log(index2);
		ChangeSpriteOfLevels ();
		GetBestTimeAndStars1 ();
		GetBestTimeAndStars2 ();
		ChangeDisplay ();
	}

	public void Select()
	{
		ad.PlayOneShot(ac);
		// A level above the highest unlocked one only logs, and no scene loads.
		if (selected_level > current_Level) {
			Debug.Log ("Not Possible");
		} else {
			Application.LoadLevel ("loading");
		}
	}

	public void Back()
	{
		ad.PlayOneShot(ac);
		Application.LoadLevel ("mode_selection");
	}
	// Update is called once per frame
	void Update () {
	
	}
}
