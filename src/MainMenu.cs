/*
 * Drives the main menu. It shows one entry of panels at a time, keeps music and sound volume, mute
 * toggles and steering choice in PlayerPrefs, and routes named button events to scene loads,
 * external links and panel changes. Awake sets up the banner and loads the interstitial ad when
 * "FirstCycle" is 1, and Start shows that ad. For each volume, a flag set to 1 means a saved level
 * exists and a flag of 0 means the 0.5 default is used.
 */
using UnityEngine;
using UnityEngine.UI;


public class MainMenu : MonoBehaviour {

	public GameObject[] panels;
	public GameObject[] steeringControls;
	public AudioSource ad;
	public AudioClip ac;
	public Sprite[] pressedSprites;
    public GameObject btn;
	public Slider musics;
	public Slider sounds;
	public static float musicVolume;
	public static float soundVolume;

	/// <summary>
	/// The interstitial is loaded here so that it can be shown later in Start of this scene.
	/// </summary>
	void Awake () {
		if (PlayerPrefs.GetInt ("FirstCycle") == 1) {
			MoPubAds.initBanner (MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
			MoPubAds.loadAd (MoPubAds._interstitialOnStartId);
		}
	}

	void Start () {
		SoundVolumeSetting ();
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            btn.SetActive(false);
        }
        // The saved-value branch in SoundVolumeSetting and this default branch test opposite flag
        // values, so at most one of them sets each source and its slider.
        if (PlayerPrefs.GetInt ("StartMusicVolume") == 0) {
			Camera.main.GetComponent<AudioSource> ().volume = 0.5f;
			musics.value = 0.5f;
		}
		if (PlayerPrefs.GetInt ("StartSoundVolume") == 0) {
			ad.volume = 0.5f;
			sounds.value = 0.5f;
		}
		activatingPanels(0);
		if (PlayerPrefs.GetInt ("FirstCycle") == 1) {
			MoPubAds.showAd (MoPubAds._interstitialOnStartId);
		}
		// A SoundSystem or MusicSystem value of 1 means muted; BtnEvents flips these between 0 and
		// 1.
		if (PlayerPrefs.GetInt ("SoundSystem") == 1) {
			ad.mute = true;
		} else {
			
		}
		if (PlayerPrefs.GetInt ("MusicSystem") == 1) 
		{
			Camera.main.GetComponent<AudioSource> ().mute = true;
		} else {
			
		}
	}

	void activatingPanels(int val) {
		for (int i = 0; i < panels.Length; i++) {
			// Index 0 is the menu that No and Cross return to, 1 is opened by Settings and 2 by
			// Exit; an out-of-range val hides every panel.
			if (i == val)
			{
				panels [i].SetActive (true);
			}
			else
			{
				panels [i].SetActive (false);
			}
		}
	}
	public void onMusicVolumeChange (){
		// Setting the flag makes later scenes use the saved value instead of the 0.5 default.
		PlayerPrefs.SetInt ("StartMusicVolume", 1);
		Camera.main.GetComponent<AudioSource> ().volume = musics.value;
		PlayerPrefs.SetFloat ("MusicVolume", musics.value);
	}
	public void onSoundVolumeChange (){
		PlayerPrefs.SetInt ("StartSoundVolume", 1);
		ad.volume = sounds.value;
		PlayerPrefs.SetFloat ("SoundVolume", sounds.value);
	}
	void SoundVolumeSetting (){
		if (PlayerPrefs.GetInt ("StartMusicVolume") == 1) {
			Camera.main.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("MusicVolume");
			musics.value = PlayerPrefs.GetFloat ("MusicVolume");
		}
		if (PlayerPrefs.GetInt ("StartSoundVolume") == 1) {
			ad.volume = PlayerPrefs.GetFloat ("SoundVolume");
			sounds.value = PlayerPrefs.GetFloat ("SoundVolume");
		}
	}
	public void BtnEvents(string name) {
		ad.PlayOneShot (ac);
		if (name=="Play")
		{
			Application.LoadLevel("mode_selection");
		}
		else if (name=="RateUs") {		
            AGameUtils.rateUsLink();
        }
		else if (name=="MoreApp") {
            AGameUtils.moreAppsLink();
        }
		else if (name=="Game1") {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.game1");
		}
		else if (name=="Game2") {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.game2");
		}
		else if (name == "Game3")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game3");
        }

        else if (name=="Settings") {
			// The settings panel opens with the saved steering choice already highlighted.
			SteerControlsSet(PlayerPrefs.GetInt("Steer"));
			activatingPanels(1);
		}
		else if (name=="Exit") {
			activatingPanels(2);
			MoPubAds.showAd (MoPubAds._interstitialOnStartId);
		}
		else if (name=="Yes") {
			Application.Quit();
		}
		else if (name=="No") {
			activatingPanels(0);
		}
		else if (name=="Cross") {
			activatingPanels(0);
		}
		else if (name=="Tilt") {
			SteerControlsSet(2);
		}
		else if (name=="Steering") {
			SteerControlsSet(0);
		}
		else if (name=="Buttons") {
			SteerControlsSet(1);
		}
		else if (name=="Sounds") {
			// A stored value other than 0 or 1 matches neither branch, so the toggle does nothing.
			if (PlayerPrefs.GetInt ("SoundSystem") == 0) {
				PlayerPrefs.SetInt ("SoundSystem", 1);
				ad.mute = true;
			} else if (PlayerPrefs.GetInt ("SoundSystem") == 1) {
				PlayerPrefs.SetInt ("SoundSystem", 0);
				ad.mute = false;
			}
		} 
		else if (name=="Music") {
			if (PlayerPrefs.GetInt ("MusicSystem") == 0) {
				PlayerPrefs.SetInt ("MusicSystem", 1);
				Camera.main.GetComponent<AudioSource>().mute = true;
			} else if (PlayerPrefs.GetInt ("MusicSystem") == 1) {
				PlayerPrefs.SetInt ("MusicSystem", 0);
				Camera.main.GetComponent<AudioSource>().mute = false;
			}
		}
	}
	public void SteerControlsSet(int val)
	{
		PlayerPrefs.SetInt ("Steer", val);
		// Steering is index 0, Buttons 1 and Tilt 2. The chosen button gets its pressedSprites
		// entry and every other button shows its Button's disabled-state sprite.
		for (int i = 0; i < steeringControls.Length; i++) 
		{
			if (i == PlayerPrefs.GetInt ("Steer")) 
			{
				steeringControls [i].GetComponent<Image> ().sprite = pressedSprites [i];
			} 
			else 
			{
				steeringControls [i].GetComponent<Image> ().sprite = steeringControls [i].GetComponent<Button> ().spriteState.disabledSprite;  
			}
		}
	}

}
