/*
 * Advances the same checkpoint and lap counters as checkpoints when a car touches the checkpoint
 * this component sits on, and ends the race when the player's lap counter reaches 4. Unlike
 * checkpoints it never scores or ranks cars: FixedUpdate always reports position 1, and visualAid
 * does nothing. Start fills the car transforms that OnTriggerEnter reads, so it must run before
 * any trigger.
 */
using System;
using UnityEngine;

/// <summary>
/// This shares the CarCheckpoint counters with checkpoints but keeps its own statics.
/// </summary>
[Serializable]
public class checkpoints1 : MonoBehaviour
{
	/// <summary>
	/// These three text references are never assigned by this class.
	/// </summary>
	[NonSerialized]
	public static GameObject enemy1PositionText;

	[NonSerialized]
	public static GameObject enemy2PositionText;

	[NonSerialized]
	public static GameObject enemy3PositionText;

	[NonSerialized]
	public static Transform playerTransform;

	[NonSerialized]
	public static Transform enemy1Transform;

	[NonSerialized]
	public static Transform enemy2Transform;

	[NonSerialized]
	public static Transform enemy3Transform;

	public virtual void Start()
	{
		playerTransform = GameObject.Find("Player").transform;
		enemy1Transform = GameObject.Find("Enemy1").transform;
		enemy2Transform = GameObject.Find("Enemy2").transform;
		enemy3Transform = GameObject.Find("Enemy3").transform;
	}

	/// <summary>
	/// Writes the current lap with position fixed at 1 every physics step; no scores are updated
	/// here.
	/// </summary>
	public virtual void FixedUpdate()
	{
		int position = 1;
		staticText.text = " Lap: " + CarCheckpoint.currentLap + " Position: " + position;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// Same due-checkpoint test as checkpoints: a touch counts only when this object is the
		// car's checkpoint at its current index.
		if (other.CompareTag("Player") && transform == playerTransform.GetComponent<CarCheckpoint>().checkPointArray[CarCheckpoint.currentCheckpoint].transform)
		{
			if (CarCheckpoint.currentCheckpoint + 1 < playerTransform.GetComponent<CarCheckpoint>().checkPointArray.Length)
			{
				++CarCheckpoint.currentCheckpoint;
			}
			else
			{
				CarCheckpoint.currentCheckpoint = 0;
				++CarCheckpoint.currentLap;
				if (CarCheckpoint.currentLap == 4)
				{
					// The final rank reads currentValue and the enemy scores, which this class
					// never writes; they hold whatever another component last stored, or their
					// initial values.
					int position = 1;
					if (CarCheckpoint.currentValue < CarCheckpoint.currentenemy1Value)
					{
						position++;
					}
					if (CarCheckpoint.currentValue < CarCheckpoint.currentenemy2Value)
					{
						position++;
					}
					if (CarCheckpoint.currentValue < CarCheckpoint.currentenemy3Value)
					{
						position++;
					}
					StartScript.GameState = 2;
					GameObject.Find("GameCamera").camera.enabled = false;
					GameObject.Find("StartCamera").camera.enabled = true;
					GameObject.Find("GUI").SetActive(false);
					GameObject.Find("StartGame").GetComponent<TextMesh>().text = "Start Game";
					GameObject.Find("ResultText").GetComponent<TextMesh>().text = "Position " + position;
				}
			}
			// visualAid is empty here, so checkpoint colours stay as they are.
			visualAid();
		}
		if (other.CompareTag("Enemy"))
		{
			// Enemy counters wrap and add laps as in checkpoints, with no end-of-race step.
			if (other.name == "Enemy1" && transform == enemy1Transform.GetComponent<CarCheckpoint>().checkPointArray[CarCheckpoint.currentenemy1Checkpoint].transform)
			{
				if (CarCheckpoint.currentenemy1Checkpoint + 1 < enemy1Transform.GetComponent<CarCheckpoint>().checkPointArray.Length)
				{
					++CarCheckpoint.currentenemy1Checkpoint;
				}
				else
				{
					CarCheckpoint.currentenemy1Checkpoint = 0;
					++CarCheckpoint.currentenemy1Lap;
				}
			}
			if (other.name == "Enemy2" && transform == enemy2Transform.GetComponent<CarCheckpoint>().checkPointArray[CarCheckpoint.currentenemy2Checkpoint].transform)
			{
				if (CarCheckpoint.currentenemy2Checkpoint + 1 < enemy2Transform.GetComponent<CarCheckpoint>().checkPointArray.Length)
				{
					++CarCheckpoint.currentenemy2Checkpoint;
				}
				else
				{
					CarCheckpoint.currentenemy2Checkpoint = 0;
					++CarCheckpoint.currentenemy2Lap;
				}
			}
			if (other.name == "Enemy3" && transform == enemy3Transform.GetComponent<CarCheckpoint>().checkPointArray[CarCheckpoint.currentenemy3Checkpoint].transform)
			{
				if (CarCheckpoint.currentenemy3Checkpoint + 1 < enemy3Transform.GetComponent<CarCheckpoint>().checkPointArray.Length)
				{
					++CarCheckpoint.currentenemy3Checkpoint;
				}
				else
				{
					CarCheckpoint.currentenemy3Checkpoint = 0;
					++CarCheckpoint.currentenemy3Lap;
				}
			}
		}
	}

	public virtual void visualAid()
	{
	}

	public virtual void Main()
	{
	}
}
