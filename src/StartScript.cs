using System;
using UnityEngine;

/// <summary>
/// Holds the game state. The race end sets it to 2.
/// </summary>
[Serializable]
public class StartScript : MonoBehaviour
{
	[NonSerialized]
	public static int GameState;
}
