/*
 * Spins two objects about Z each frame, 2 and -3 degrees, so speed follows frame rate.
 */
using UnityEngine;


public class PlayBtnRotateLeft : MonoBehaviour {

    public GameObject btn1;
    public GameObject btn2;
	void Start () {
		
	}
	

	void Update () {
        btn1.transform.Rotate(0, 0, 2);
        btn2.transform.Rotate(0, 0, -3);
    }
}
