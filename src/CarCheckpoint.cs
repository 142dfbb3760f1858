using System;
using UnityEngine;

/// <summary>
/// Sits on each car and lists the checkpoints it must pass in order. The statics are the race
/// counters that checkpoints and checkpoints1 share. Laps count from 1.
/// </summary>
[Serializable]
public class CarCheckpoint : MonoBehaviour
{
	public Transform[] checkPointArray;

	[NonSerialized]
	public static int currentCheckpoint;

	[NonSerialized]
	public static int currentLap;

	[NonSerialized]
	public static float currentValue;

	[NonSerialized]
	public static int currentenemy1Checkpoint;

	[NonSerialized]
	public static int currentenemy1Lap;

	[NonSerialized]
	public static float currentenemy1Value;

	[NonSerialized]
	public static int currentenemy2Checkpoint;

	[NonSerialized]
	public static int currentenemy2Lap;

	[NonSerialized]
	public static float currentenemy2Value;

	[NonSerialized]
	public static int currentenemy3Checkpoint;

	[NonSerialized]
	public static int currentenemy3Lap;

	[NonSerialized]
	public static float currentenemy3Value;

	static CarCheckpoint()
	{
		currentLap = 1;
		currentenemy1Lap = 1;
		currentenemy2Lap = 1;
		currentenemy3Lap = 1;
	}
}
