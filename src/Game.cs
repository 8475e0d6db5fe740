/*
 * Holds the scene's model, view and controller references for other components to reach.
 */
using UnityEngine;

public class Game : MonoBehaviour {

	public Model model;
	public View view;
	public Controller controller;

}
