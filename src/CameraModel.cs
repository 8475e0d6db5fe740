/*
 * Stores one camera number as data on a game element.
 */
using UnityEngine;

public class CameraModel : GameElements {

    public int camera_no;
}
