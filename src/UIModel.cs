/*
 * Holds references to gameplay UI objects, sliders and sprites, plus state fields such as isDown,
 * isForward and val, with no logic of its own. Other components read and set these fields, and
 * timer links the UI to the running Timer.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIModel : MonoBehaviour {

    public GameObject GamePlay;
    public GameObject upBtn;
    public GameObject downBtn;
    public bool isDown;
    public GameObject[] steeringControls;
    public GameObject[] steers;
    public GameObject OriginalBreak;
    public GameObject CopyBreak;
    public Sprite[] pressedSprites;
    public GameObject[] panels;
    public GameObject RateUsDialogue;
    public GameObject ObjectiveScreen;
    public GameObject HintBox;
    public Text HintBoxText;
    public Slider sounds;
    public Slider musics;
    public GameObject Gear;
    public Sprite[] ForwardBack;
    public bool isForward;
    public int val;
    public Timer timer;
    public string[] Objective;
    public Text ObjText;
    public GameObject Dashboard;
    public GameObject DistanceBar;
}
