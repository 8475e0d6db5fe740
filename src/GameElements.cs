/*
 * Base component whose game property searches the scene for the Game object on every single
 * access.
 */
using UnityEngine;

public class GameElements : MonoBehaviour {

	public Game game
	{
		get
		{
			return FindObjectOfType<Game>();
		}
	}

}
