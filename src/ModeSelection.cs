/*
 * Lets the player choose between career mode (0) and free mode (1), held in the static mode field.
 * Select reads it to load level_selection1 or level_selection2, and Timer reads it later to decide
 * how level numbers are counted. Start clears isGameOvers, restores volumes the same way as the
 * menus, and resets mode to 0. This means each visit starts in career mode until FreeMode is
 * pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeSelection : MonoBehaviour {

	public Button ModeBtn;
	public GameObject[] modes;
	public AudioSource ad;
	public AudioClip ac;
    public static int mode =0;
    public static bool isGameOvers;
	void Start () {
		isGameOvers = false;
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
        DefaultMode();
    }

	void SoundVolumeSetting (){
		if (PlayerPrefs.GetInt ("StartMusicVolume") == 1) {
			Camera.main.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("MusicVolume");
		}
		if (PlayerPrefs.GetInt ("StartSoundVolume") == 1) {
			ad.volume = PlayerPrefs.GetFloat ("SoundVolume");
		}
	}
	public void FreeMode () {
		ad.PlayOneShot (ac);
		mode = 1;
        Debug.Log("Mode is now "+ mode);

    }

    public void CareerMode () {
        mode = 0;
        Debug.Log("Mode is now " + mode);
    }
    public void DefaultMode() {
        mode = 0;
        Debug.Log("Mode is now " + mode);
    }
	public void Select () {
        // Values other than 0 and 1 load nothing.
        if (mode==0)
        {
            Application.LoadLevel("level_selection1");
        }else if (mode == 1) {
            Application.LoadLevel("level_selection2");
        }
    }
	public void Back () {
		ad.PlayOneShot (ac);
        Application.LoadLevel("main_menu");
    }

	void Update () {
		
	}
}
