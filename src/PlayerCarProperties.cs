/*
 * Per-car data: a set of camera angle transforms and the brake light object.
 */
using UnityEngine;

public class PlayerCarProperties : GameElements {

    public Transform[] camera_angle;
    public GameObject BrakeLights;
}
