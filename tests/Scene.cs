using UnityEngine;
using Xunit;

// The scripts share static state, so no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The example's scene, built afresh with the shared counters and input reset.</summary>
static class Scene
{
	public static void Fresh()
	{
		CarCheckpoint.currentCheckpoint = CarCheckpoint.currentenemy1Checkpoint = CarCheckpoint.currentenemy2Checkpoint = CarCheckpoint.currentenemy3Checkpoint = 0;
		CarCheckpoint.currentLap = CarCheckpoint.currentenemy1Lap = CarCheckpoint.currentenemy2Lap = CarCheckpoint.currentenemy3Lap = 1;
		CarCheckpoint.currentValue = CarCheckpoint.currentenemy1Value = CarCheckpoint.currentenemy2Value = CarCheckpoint.currentenemy3Value = 0;
		StartScript.GameState = 0;
		Input.axes.Clear();
		Input.buttonsDown.Clear();
		Input.buttonsUp.Clear();
		Race.Build();
	}

	public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	/// <summary>A car entering checkpoint i, as the host reports it.</summary>
	public static void Enter(int i, string car) => Race.Send(Race.track[i].gameObject, "OnTriggerEnter", Get<Collider>(car));

	public static string Text(string name) => Get<TextMesh>(name).text;
}
