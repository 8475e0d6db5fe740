/*
 * Hides every object in Complete, then shows them one by one, and repeats this sequence without
 * end.
 */
using UnityEngine;
using System.Collections;

public class LevelCompleteAnimation : MonoBehaviour {

	public GameObject[] Complete;
	// Use this for initialization
	void Start () {
		StartCoroutine("animating");
	}
	
	IEnumerator animating()
	{
		for(int i = 0  ; i < Complete.Length ; i++)
		{
			Complete[i].SetActive(false);
		}
		for(int i = 0  ; i < Complete.Length ; i++)
		{
			// Each object waits 0.1 s before and 0.1 s after it appears, so N objects take 0.2 × N
			// seconds per pass.
			yield return new WaitForSeconds(0.1f);
			Complete[i].SetActive(true);
			yield return new WaitForSeconds(0.1f);
		}
		StartCoroutine ("animating");
	}
	// Update is called once per frame
	void Update () {
	
	}
}
