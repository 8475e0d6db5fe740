/*
 * Flashes two light objects in turn, blue for 0.2 seconds and then red for 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class HooterLights : MonoBehaviour {
	public GameObject RedLight;
	public GameObject BlueLight;
	// Use this for initialization
	void Start () {
		StartCoroutine("blinkLights");
	}
	IEnumerator blinkLights()
	{
		RedLight.SetActive(false);
		BlueLight.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		RedLight.SetActive(true);
		BlueLight.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		// Each pass ends by starting a new coroutine, so blinking goes on until the game object is
		// deactivated or destroyed.
		StartCoroutine ("blinkLights");
	}
	// Update is called once per frame
	void Update () 
	{

	}
}
