/*
 * Tracks race progress for the player and three enemy cars and shows their standings. Each physics
 * step, FixedUpdate turns every car's lap, checkpoint index and distance to its next checkpoint
 * into one score. It ranks the cars by comparing those scores and writes the ranks to text meshes
 * and the player's lap line to staticText. OnTriggerEnter runs on the checkpoint object itself and
 * advances a car's counters in CarCheckpoint only when that car touches the checkpoint it is due
 * at. Start must run first, since both methods read the static transforms it finds.
 */
using System;
using UnityEngine;

[Serializable]
public class checkpoints : MonoBehaviour
{
	/// <summary>
	/// Static, so every instance of this component shares one set of scene references; each
	/// instance's Start reassigns the same objects by name.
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

	/// <summary>
	/// GameObject.Find returns null when no active object has the name, so a missing Player or
	/// Enemy object makes the .transform access throw here.
	/// </summary>
	public virtual void Start()
	{
		playerTransform = GameObject.Find("Player").transform;
		enemy1Transform = GameObject.Find("Enemy1").transform;
		enemy1PositionText = GameObject.Find("Enemy1Position");
		enemy2Transform = GameObject.Find("Enemy2").transform;
		enemy2PositionText = GameObject.Find("Enemy2Position");
		enemy3Transform = GameObject.Find("Enemy3").transform;
		enemy3PositionText = GameObject.Find("Enemy3Position");
	}

	public virtual void FixedUpdate()
	{
		int position = 1;
		// Distance from the enemy to the checkpoint it must touch next, looked up in the array
		// held by its own CarCheckpoint component.
		float distanceToNextCheckpoint = Vector3.Distance(enemy1Transform.position, enemy1Transform.GetComponent<CarCheckpoint>().checkPointArray[CarCheckpoint.currentenemy1Checkpoint].transform.position);
		// Score is lap * 100 plus checkpoint index plus the inverse distance, so a closer car
		// scores higher within the same checkpoint. Example: lap 2, checkpoint 5, 4 units away
		// gives 200 + 5 + 0.25 = 205.25. The lap term keeps a later lap ahead while checkpoint +
		// 1/distance stays below 100; the division is in float, so a distance of zero yields
		// infinity.
		CarCheckpoint.currentenemy1Value = CarCheckpoint.currentenemy1Lap * 100 + CarCheckpoint.currentenemy1Checkpoint + 1 / distanceToNextCheckpoint;
		position = 1;
		// Rank is 1 plus the number of cars with a strictly higher score, so tied cars share a
		// rank.
		if (CarCheckpoint.currentenemy1Value < CarCheckpoint.currentValue)
		{
			position++;
		}
		if (CarCheckpoint.currentenemy1Value < CarCheckpoint.currentenemy2Value)
		{
			position++;
		}
		if (CarCheckpoint.currentenemy1Value < CarCheckpoint.currentenemy3Value)
		{
			position++;
		}
		enemy1PositionText.GetComponent<TextMesh>().text = position.ToString();
		distanceToNextCheckpoint = Vector3.Distance(enemy2Transform.position, enemy2Transform.GetComponent<CarCheckpoint>().checkPointArray[CarCheckpoint.currentenemy2Checkpoint].transform.position);
		CarCheckpoint.currentenemy2Value = CarCheckpoint.currentenemy2Lap * 100 + CarCheckpoint.currentenemy2Checkpoint + 1 / distanceToNextCheckpoint;
		position = 1;
		if (CarCheckpoint.currentenemy2Value < CarCheckpoint.currentValue)
		{
			position++;
		}
		// Enemy2 is compared with enemy1's score from this step but with enemy3's and the player's
		// from the previous step, because those are recomputed further down.
		if (CarCheckpoint.currentenemy2Value < CarCheckpoint.currentenemy1Value)
		{
			position++;
		}
		if (CarCheckpoint.currentenemy2Value < CarCheckpoint.currentenemy3Value)
		{
			position++;
		}
		enemy2PositionText.GetComponent<TextMesh>().text = position.ToString();
		distanceToNextCheckpoint = Vector3.Distance(enemy3Transform.position, enemy3Transform.GetComponent<CarCheckpoint>().checkPointArray[CarCheckpoint.currentenemy3Checkpoint].transform.position);
		CarCheckpoint.currentenemy3Value = CarCheckpoint.currentenemy3Lap * 100 + CarCheckpoint.currentenemy3Checkpoint + 1 / distanceToNextCheckpoint;
		position = 1;
		if (CarCheckpoint.currentenemy3Value < CarCheckpoint.currentValue)
		{
			position++;
		}
		if (CarCheckpoint.currentenemy3Value < CarCheckpoint.currentenemy2Value)
		{
			position++;
		}
		if (CarCheckpoint.currentenemy3Value < CarCheckpoint.currentenemy1Value)
		{
			position++;
		}
		enemy3PositionText.GetComponent<TextMesh>().text = position.ToString();
		// The player is scored last, so its rank uses all three enemy scores from this step.
		distanceToNextCheckpoint = Vector3.Distance(playerTransform.position, playerTransform.GetComponent<CarCheckpoint>().checkPointArray[CarCheckpoint.currentCheckpoint].transform.position);
		CarCheckpoint.currentValue = CarCheckpoint.currentLap * 100 + CarCheckpoint.currentCheckpoint + 1 / distanceToNextCheckpoint;
		position = 1;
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
		// The player's lap and rank go into the shared staticText string, which staticText copies
		// into its GUIText each frame.
		staticText.text = " Lap: " + CarCheckpoint.currentLap + " Position: " + position;
	}

	/// <summary>
	/// Runs on the checkpoint this component is attached to; a car counts only if this checkpoint
	/// is the one at its current index, so skipped or repeated checkpoints change nothing.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player") && transform == playerTransform.GetComponent<CarCheckpoint>().checkPointArray[CarCheckpoint.currentCheckpoint].transform)
		{
			// Past the last array entry the index wraps to 0 and the lap counter increases; with 8
			// checkpoints, touching index 7 sets the index to 0 and adds a lap.
			if (CarCheckpoint.currentCheckpoint + 1 < playerTransform.GetComponent<CarCheckpoint>().checkPointArray.Length)
			{
				++CarCheckpoint.currentCheckpoint;
			}
			else
			{
				CarCheckpoint.currentCheckpoint = 0;
				++CarCheckpoint.currentLap;
				// The race ends only when the lap counter becomes exactly 4; the final rank reuses
				// the scores from the latest FixedUpdate rather than recomputing them.
				if (CarCheckpoint.currentLap == 4)
				{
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
					// Switches to the start screen: game camera off, start camera on, GUI hidden,
					// and the result text set to the player's final rank.
					StartScript.GameState = 2;
					GameObject.Find("GameCamera").camera.enabled = false;
					GameObject.Find("StartCamera").camera.enabled = true;
					GameObject.Find("GUI").SetActive(false);
					GameObject.Find("StartGame").GetComponent<TextMesh>().text = "Start Game";
					GameObject.Find("ResultText").GetComponent<TextMesh>().text = "Position " + position;
				}
			}
			// Refreshes checkpoint highlighting after every player advance, including the one that
			// ends the race.
			visualAid();
		}
		if (other.CompareTag("Enemy"))
		{
			// Enemies are told apart by object name, and each advances only through its own
			// CarCheckpoint array; reaching any lap count has no further effect for them here.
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

	/// <summary>
	/// Dims every checkpoint to alpha 0.2, then sets the player's current one to 0.8; the order
	/// matters, since running the loop afterwards would overwrite the highlight.
	/// </summary>
	public virtual void visualAid()
	{
		foreach (Transform checkpoint in playerTransform.GetComponent<CarCheckpoint>().checkPointArray)
		{
			// Only the alpha changes; the colour's RGB values are read back and kept.
			Color color = checkpoint.renderer.material.color;
			color.a = 0.2f;
			checkpoint.renderer.material.color = color;
		}
		Color color2 = playerTransform.GetComponent<CarCheckpoint>().checkPointArray[CarCheckpoint.currentCheckpoint].renderer.material.color;
		color2.a = 0.8f;
		playerTransform.GetComponent<CarCheckpoint>().checkPointArray[CarCheckpoint.currentCheckpoint].renderer.material.color = color2;
	}

	public virtual void Main()
	{
	}
}
