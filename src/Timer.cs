/*
 * Measures elapsed play time each frame while isComplete is true, shows it as mm:ss in both texts,
 * and takes medals away as the time passes per-level thresholds in Time1 and Time2. isComplete is
 * set in StartTimer and acts as the running flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : GameElements {

	public float[] Time1;
	public float[] Time2;
    public float timeStart;
    public Text timerText;
	public Text DialogueTimeText;
	public int levelnumber;
	public GameObject[] Medals;
	public GameObject[] DialogueMedals;
	public int currentMedals;
	public bool isComplete;
    private int mode;
	void Start () {
        timeStart = 0;
        mode = ModeSelection.mode;
		if (mode == 0) {
			levelnumber = LevelSelection1.selected_level;
		} else if (mode == 1) {
			// Free-mode levels use indices 10 and up, so Time1 and Time2 need entries for both
			// ranges; free level 3 reads index 13.
			levelnumber = LevelSelection2.selected_level + 10;
		}
		StartTimer();
	}
    private void StartTimer()
    {
		isComplete = true;
    }


    void Update () {
		if (isComplete) {
			updateTime ();
			updateMedals ();
		}
	}

	public void updateTime () {
		timeStart += Time.deltaTime;
		// For 75.4 seconds this gives 1 minute and 15 seconds, shown as "01:15".
		var minutes = Mathf.FloorToInt(timeStart / 60F);
		var seconds = Mathf.FloorToInt(timeStart - minutes * 60);
		string myTime = string.Format("{00:00}:{1:00}", minutes, seconds);
		timerText.text = string.Empty +myTime;
		DialogueTimeText.text = string.Empty +myTime;
    }

	public void updateMedals () {
		// With Time1 60 and Time2 120, a time of 90 hides medal 2 and scores 2. A time of 130 also
		// hides medal 1 and scores 1, and medal 2 stays hidden because nothing re-enables it.
		if ((timeStart > Time1[levelnumber]) && (timeStart < Time2[levelnumber])) {
			Medals [2].SetActive (false);
			DialogueMedals [2].SetActive (false);
			currentMedals = 2;
		} else if (timeStart > Time2[levelnumber]) {
			Medals [1].SetActive (false);
			DialogueMedals [1].SetActive (false);
			currentMedals = 1;
		} else {
			currentMedals = 3;
		}
	}

}
