using System;
using UnityEngine;

/// <summary>
/// Sits on the "GameController" object. CarControl's drift bonus raises the score while a
/// passenger is carried.
/// </summary>
[Serializable]
public class GameScript : MonoBehaviour
{
	public bool carryPassenger;

	public float score;
}
