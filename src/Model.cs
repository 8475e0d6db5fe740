/*
 * Groups the general, UI, sound and camera model components under one reference.
 */
using UnityEngine;


public class Model : GameElements {

    public GeneralModel general;
    public UIModel ui;
    public SoundModel sounds;
    public CameraModel camera;
}
