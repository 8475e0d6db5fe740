/*
 * Holds every level root and, for each level, a start point and its destination points. The
 * Serializable attribute lets these be edited in the Inspector.
 */
using System;
using UnityEngine;

public class Levels : GameElements {

    public GameObject[] AllLevels;
    public Level_Design[] level_no;
}

[Serializable]
public class Level_Design {
    public GameObject starting_point;
    public GameObject[] destination_point;
}
