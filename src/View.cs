/*
 * Holds scene references for player vehicles, the minimap, traffic groups and level layouts.
 */
using UnityEngine;
using UnityEngine.UI;

public class View : GameElements {

    public PlayerVehicles player;
    public bl_MiniMap mini_map;
	public GameObject Traffic;
	public GameObject Traffic1;
	public GameObject Traffic2;
	public GameObject Traffic3;
	public Levels level;
}
