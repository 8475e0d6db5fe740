/*
 * Holds the sub-controllers that other scripts reach through game.controller.
 */
using UnityEngine;

public class Controller : GameElements
{
    public GeneralController general;
    public UIController ui;
    public SoundController sound;
    public CameraController camera;
    public LevelController levels;   
}
