// Stand-in for the on-screen steering wheel control: the host turns it (-1 full left, 1 full right).
using System;
using UnityEngine;

public class SteeringWheel : MonoBehaviour
{
	public float turn;

	public float GetClampedValue()
	{
		return Math.Clamp(turn, -1f, 1f);
	}
}
