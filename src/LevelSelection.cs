/*
 * Drives a carousel level picker. Five image slots show a window of level sprites centred on
 * currentIndex, and the arrows shift that window by one with animated sibling reordering. Select
 * loads the loading scene when the centred level is unlocked. The saved "Level" preference is the
 * highest unlocked index and also the starting position, and the per-level "Star" and "Time" keys
 * feed the star and best-time display. Next and Previous call Right or Left first, which disable
 * the arrows until StopAnimation re-enables them a second later, then recompute inner and redraw
 * the slots; several wraps are written for ten levels, indexes 0 to 9.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
	public GameObject UnlockLevelBtn;
	public GameObject LevelIndex;
	public Animator[] anim;
	public GameObject Levels;
	public static int selected_level;
	public int index;
	public int levelPlayed;
	public GameObject LockedPanel;
	public Sprite[] pressedSprites;
	public GameObject[] levelImages;
	public int[] indexing;
	/// <summary>
	/// Running sprite index used while filling the slots; each fill starts it at the leftmost
	/// slot's level, two below currentIndex, and it ends past the last slot.
	/// </summary>
	public int inner;
	/// <summary>
	/// Level shown in the centre slot, 0-based, moving through 0 to levelSprites.Length - 1 with
	/// wraparound.
	/// </summary>
	public int currentIndex;
	public AudioSource ad;
	public AudioClip ac;
	public Sprite[] levelSprites;
	public Sprite[] levelLocks;
	public Button[] leftright;
	public GameObject[] stars;
	public Text TimeText;
	public Text CurrentText;

	void Start ()
	{
		// An interstitial ad is shown only when the FirstCycle preference equals 1.
		if (PlayerPrefs.GetInt("FirstCycle") == 1) {
			MoPubAds.showAd(MoPubAds._interstitialOnStartId);
		}
		SoundVolumeSetting ();
		// A flag of 0 means no volume was saved, so the 0.5 default applies; SoundVolumeSetting
		// covers the flag-1 case.
		if (PlayerPrefs.GetInt ("StartMusicVolume") == 0) {
			Camera.main.gameObject.GetComponent<AudioSource> ().volume = 0.5f;
		}
		
		if (PlayerPrefs.GetInt ("StartSoundVolume") == 0) {
			ad.volume = 0.5f;
		}

		// The highest unlocked level becomes the first centred level.
		inner = PlayerPrefs.GetInt ("Level");
		currentIndex = inner;
		Starting();
		GetBestTimeAndStars ();
		CurrentTextShow (currentIndex);
	}

	void SoundVolumeSetting(){
		if (PlayerPrefs.GetInt ("StartMusicVolume") == 1) {
			Camera.main.gameObject.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("MusicVolume");
		}
		if (PlayerPrefs.GetInt ("StartSoundVolume") == 1) {
			ad.volume = PlayerPrefs.GetFloat ("SoundVolume");
		}
	}

	void CurrentTextShow(int val){
		// Display is 1-based, so index 0 reads "Level 1".
		val = val+1;
		string currentLevel ="Level " +val.ToString();
		CurrentText.text = currentLevel;
	}

	void ShowUnlockBtn(int val){
		// levelVideo is the first locked level; e.g. a saved 3 gives 4, so only level index 4
		// shows the button, and at 10 or more the button is left as it is.
		int levelVideo = PlayerPrefs.GetInt ("Level") + 1;
		if (levelVideo < 10) {
			if (val == levelVideo) {
				// The button appears after the same one-second delay that StopAnimation uses.
				Invoke ("showLockVid", 1);
			} else {
				UnlockLevelBtn.SetActive (false);
			}
		}
	}

	void showLockVid(){
		UnlockLevelBtn.SetActive (true);
	}
		
	public void Starting()
	{
			// Wraps 10 and 11 back to 0 and 1.
			if(currentIndex == 10)
			{
				currentIndex = 0;
			}
			if(currentIndex == 11)
			{
				currentIndex = 1;
			}
		// The leftmost slot shows the level two before the centre; e.g. currentIndex 0 gives -2,
		// wrapped to 8, so the slots read 8, 9, 0, 1, 2.
		inner = currentIndex - 2;
			if (inner == -2) {
				inner = 8;
			}
			if (inner == -1) {
				inner = 9;
			}

		for (int i = 0; i < levelImages.Length; i++) {
			if(inner > levelSprites.Length -1)
			{
				inner = 0;
			}
			// Slot 2 is the centre: only it gets the normal sprite and the lock overlay (child 0),
			// which shows when the level is above the highest unlocked one; side slots get pressed
			// sprites.
			if(i != 2)
				levelImages [i].GetComponent<Image> ().sprite = pressedSprites [inner];
			else {
				if(currentIndex > PlayerPrefs.GetInt("Level")){
					levelImages [i].transform.GetChild(0).gameObject.SetActive(true);
				}
				else{
					levelImages [i].transform.GetChild(0).gameObject.SetActive(false);
				}
				levelImages [i].GetComponent<Image> ().sprite = levelSprites [inner];
			}
			inner = inner+1;
			}
		Debug.Log (currentIndex);
	}

	public void Right()
	{
		ChangeSiblingsRight();
		// The arrows stay disabled until StopAnimation runs one second later, so a second click
		// cannot start an overlapping rotation.
		for(int i = 0 ; i < leftright.Length ; i++)
		{
			leftright[i].interactable = false;
		}
	}

	public void Left()
	{
		ChangeSiblingsLeft();
		for(int i = 0 ; i < leftright.Length ; i++)
		{
			leftright[i].interactable = false;
		}
	}
	void GetBestTimeAndStars()
	{
		// Shows every star, then hides the first stars.Length - star of them, leaving the last
		// star entries visible; e.g. 3 stars and a saved 1 hide stars[0] and stars[1], and a count
		// above stars.Length gives a negative bound and shows all of them.
		for(int i = 0 ; i < stars.Length ; i++)
		{
			stars[i].SetActive(true);
		}
		int star =0;
		star = PlayerPrefs.GetInt("Star"+ currentIndex);
		int LevelStars =  stars.Length - star;
		for(int i = 0 ; i < LevelStars ; i++)
		{
			stars[i].SetActive(false);
		}
		// Time is stored as whole seconds: 125 gives minutes 2 and seconds 5, shown as "02:05",
		// and a missing key reads 0, shown as "00:00".
		int minutes = Mathf.FloorToInt(PlayerPrefs.GetInt("Time"+ currentIndex)/60F);
		int seconds = Mathf.FloorToInt(PlayerPrefs.GetInt("Time"+ currentIndex) - minutes * 60);
		string timer = string.Format("{00:00}:{01:00}",minutes,seconds);
		TimeText.text = timer.ToString();
	}
	void ChangeNextSpriteAfterSomeTime()
	{
		for( int i = 0 ; i < levelImages.Length ; i++)
		{
			// Wraps at 9; by the time i reaches 2, inner equals currentIndex, so the lock test
			// below matches the one Starting makes.
			if(inner > 9)
			{
				inner = 0;
			}
			if(i != 2)
				levelImages [i].GetComponent<Image> ().sprite = pressedSprites [inner];
			else {
				if(inner > PlayerPrefs.GetInt("Level")){
					levelImages [i].transform.GetChild(0).gameObject.SetActive(true);
				}
				else{
					levelImages [i].transform.GetChild(0).gameObject.SetActive(false);
				}
				levelImages [i].GetComponent<Image> ().sprite = levelSprites [inner];
			}
			inner = inner+1;
		}
	}

	void ChangePrevSpriteAfterSomeTime()
	{
		for( int i = 0 ; i < levelImages.Length ; i++)
		{
			// Same fill as ChangeNextSpriteAfterSomeTime, but it wraps on levelSprites.Length and
			// tests currentIndex directly for the lock.
			if(inner > levelSprites.Length -1)
			{
				inner = 0;
			}
			if(i != 2)
				levelImages [i].GetComponent<Image> ().sprite = pressedSprites [inner];
			else {
				if(currentIndex > PlayerPrefs.GetInt("Level")){
					levelImages [i].transform.GetChild(0).gameObject.SetActive(true);
				}
				else{
					levelImages [i].transform.GetChild(0).gameObject.SetActive(false);
				}
				levelImages [i].GetComponent<Image> ().sprite = levelSprites [inner];
			}
			inner = inner+1;
		}
	}
	public void Next()
	{
		// Right runs before currentIndex changes; it only reorders and animates the slots, and the
		// sprite refresh at the end redraws them for the new index.
		Right ();
		ad.PlayOneShot(ac);
		currentIndex = currentIndex + 1;
		// Wraps from the last level to 0; the text, unlock button and stars must run after this so
		// they read the new index.
		if(currentIndex > levelSprites.Length -1)
		{
			currentIndex = 0;
		}
		Debug.Log(currentIndex);
		CurrentTextShow (currentIndex);
		ShowUnlockBtn (currentIndex);
		GetBestTimeAndStars ();
		// Recomputes the leftmost slot's level with the same -2 → 8 and -1 → 9 wrap as Starting.
		inner = currentIndex - 2;
		if(inner == -2)
		{
			inner = 8;
		}
		if(inner == -1)
		{
			inner = 9;
		}
		ChangeNextSpriteAfterSomeTime ();
	}

	public void Previous()
	{
		Left ();
		ad.PlayOneShot(ac);
		currentIndex = currentIndex - 1;
		// Going back from 0 wraps to the last level.
		if(currentIndex < 0)
		{
			currentIndex = levelSprites.Length -1;
		}
		Debug.Log(currentIndex);
		CurrentTextShow (currentIndex);
		ShowUnlockBtn (currentIndex);
		GetBestTimeAndStars ();
		inner = currentIndex - 2;
		if(inner == -2)
		{
			inner = 8;
		}
		if(inner == -1)
		{
			inner = 9;
		}
		ChangePrevSpriteAfterSomeTime ();
	}

	void StopAnimation()
	{
		// Invoked one second after each rotation: resets every animator's isAnimate to 0 and then
		// re-enables the arrows.
		for(int i = 0 ; i < anim.Length ; i++)
		{
			anim[i].SetInteger("isAnimate" , 0);
		}
		for(int i = 0 ; i < leftright.Length ; i++)
		{
			leftright[i].interactable = true;
		}
	}

	public void ChangeSiblingsRight()
	{

		// Later siblings draw over earlier ones in a UI canvas, so this order puts levelImages[2]
		// on top with [3] just under it; ChangeSiblingsLeft swaps those two.
		levelImages[4].transform.SetSiblingIndex(0);
		levelImages[0].transform.SetSiblingIndex(1);
		levelImages[1].transform.SetSiblingIndex(2);
		levelImages[3].transform.SetSiblingIndex(3);
		levelImages[2].transform.SetSiblingIndex(4);

		for(int i = 0 ; i < levelImages.Length ; i++)
		{

			// Each animator gets the negated integer name of LevelIndex's matching child, so those
			// names must parse as integers, and there must be at least levelImages.Length children
			// and animators; Left uses the positive value.
			anim[i].SetInteger("isAnimate", -int.Parse(LevelIndex.transform.GetChild(i).name));
		}
		Invoke("StopAnimation",1);

	}

	public void ChangeSiblingsLeft()
	{
		levelImages[4].transform.SetSiblingIndex(0);
		levelImages[0].transform.SetSiblingIndex(1);
		levelImages[1].transform.SetSiblingIndex(2);
		levelImages[2].transform.SetSiblingIndex(3);
		levelImages[3].transform.SetSiblingIndex(4);

		for(int i = 0 ; i < levelImages.Length ; i++)
		{
			
			anim[i].SetInteger("isAnimate", int.Parse(LevelIndex.transform.GetChild(i).name));
			}
		Invoke("StopAnimation",1);
	}

	public void Select()
	{
		// A level is playable only if it is not above the highest unlocked one. The choice is
		// passed on through LevelSelection1's static selected_level before the "loading" scene
		// loads; otherwise the locked panel opens.
		if (currentIndex <= PlayerPrefs.GetInt ("Level")) {
			LevelSelection1.selected_level = currentIndex;
			Application.LoadLevel ("loading");
			} else {
			LockedPanel.SetActive (true);
			}
		ad.PlayOneShot (ac);
	
}

	public void Ok()
	{
		LockedPanel.SetActive (false);
		ad.PlayOneShot(ac);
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
