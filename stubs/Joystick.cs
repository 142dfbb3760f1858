// Stand-in for Unity's mobile on-screen joystick asset (not the game's own). The host sets
// whether a finger is on it.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public bool fingerDown;

	public bool IsFingerDown() => fingerDown;
}
