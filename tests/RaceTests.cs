/*
 * Checks the race scripts on the example's scene. Cars report entering a checkpoint through
 * Scene.Enter, and the tests look at checkpoint order, lap counting, the ranking values and HUD
 * text, and the race end in both checkpoints and checkpoints1 modes. They also cover
 * movecubeTest's waypoint driving, the second HUD text and a whole race through Race.Run. Most
 * tests call Start on the first checkpoint's script by hand, because the host's Start pass is not
 * run here.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	public RaceTests()
	{
		Scene.Fresh();
	}

	static void StartCheckpoints() => Race.track[0].gameObject.GetComponent<checkpoints>().Start();

	/// <summary>
	/// Build gives every checkpoint an alpha of 0.2; the tests expect 0.8 on the player's next
	/// checkpoint.
	/// </summary>
	static float Alpha(int i) => Race.track[i].renderer.material.color.a;

	[Fact]
	public void CarsAdvanceOnlyOnTheirExpectedCheckpointAndCountLaps()
	{
		StartCheckpoints();
		// Entering checkpoint 1 first counts for nothing. Of the two entries into 0, only the
		// first advances the counter, because after it the expected checkpoint is 1.
		Scene.Enter(1, "Player");
		Assert.Equal(0, CarCheckpoint.currentCheckpoint);
		Scene.Enter(0, "Player");
		Scene.Enter(0, "Player");
		Assert.Equal(1, CarCheckpoint.currentCheckpoint);
		Assert.Equal(new[] { 0.2f, 0.8f, 0.2f, 0.2f }, Enumerable.Range(0, 4).Select(Alpha));
		Scene.Enter(1, "Player");
		Scene.Enter(2, "Player");
		// Passing checkpoint 3 wraps the counter to 0 and raises the lap from 1 to 2.
		Scene.Enter(3, "Player");
		Assert.Equal(0, CarCheckpoint.currentCheckpoint);
		Assert.Equal(2, CarCheckpoint.currentLap);
		Assert.Equal(new[] { 0.8f, 0.2f, 0.2f, 0.2f }, Enumerable.Range(0, 4).Select(Alpha));
		Assert.Equal(0, StartScript.GameState);
		// Each enemy has its own counters, so Enemy2's progress leaves Enemy1 and Enemy3 at 0.
		Scene.Enter(1, "Enemy2");
		Scene.Enter(0, "Enemy2");
		Assert.Equal(1, CarCheckpoint.currentenemy2Checkpoint);
		Assert.Equal(0, CarCheckpoint.currentenemy1Checkpoint);
		Assert.Equal(0, CarCheckpoint.currentenemy3Checkpoint);
		// Putting Enemy3 on its last checkpoint lets a single entry finish its lap.
		CarCheckpoint.currentenemy3Checkpoint = 3;
		Scene.Enter(3, "Enemy3");
		Assert.Equal(0, CarCheckpoint.currentenemy3Checkpoint);
		Assert.Equal(2, CarCheckpoint.currentenemy3Lap);
		Assert.Equal(1, CarCheckpoint.currentenemy1Lap);
		Scene.Enter(0, "Enemy1");
		Assert.Equal(1, CarCheckpoint.currentenemy1Checkpoint);
	}

	[Fact]
	public void RankingSharesEqualProgressAndShowsLapAndPosition()
	{
		StartCheckpoints();
		// Player and Enemy1 level on lap 2, Enemy2 a lap behind, Enemy3 ahead, 4 units from its next checkpoint.
		CarCheckpoint.currentLap = CarCheckpoint.currentenemy1Lap = 2;
		CarCheckpoint.currentenemy3Lap = 3;
		CarCheckpoint.currentenemy3Checkpoint = 2;
		// Checkpoint 2 sits at (-100, 0, -100), so this places Enemy3 4 units short of it.
		Scene.Get<Transform>("Enemy3").position = new Vector3(-96, 0, -100);
		Scene.Get<Transform>("Enemy1").position = Scene.Get<Transform>("Player").position;
		checkpoints ranking = Race.track[2].gameObject.GetComponent<checkpoints>();
		ranking.FixedUpdate();
		ranking.FixedUpdate();
		Scene.Get<staticText>("GUI").Update();
		Assert.Equal(302.25f, CarCheckpoint.currentenemy3Value);
		Assert.Equal(CarCheckpoint.currentValue, CarCheckpoint.currentenemy1Value);
		Assert.Equal(" Lap: 2 Position: 2", Scene.Get<GUIText>("GUI").text);
		// Enemy3 ranks 1, Player and Enemy1 share 2 on equal progress, and Enemy2, a lap behind,
		// is 4.
		Assert.Equal(new[] { "2", "4", "1" }, new[] { "Enemy1Position", "Enemy2Position", "Enemy3Position" }.Select(Scene.Text));
	}

	/// <summary>
	/// The player enters checkpoint 3 on lap 3 and so starts lap 4. Enemy3 (305) and Enemy1 (304)
	/// are ahead of the player's 303 and Enemy2 (302) is behind, so the expected result is
	/// "Position 3".
	/// </summary>
	static void FinishThirdLap()
	{
		CarCheckpoint.currentLap = 3;
		CarCheckpoint.currentCheckpoint = 3;
		CarCheckpoint.currentValue = 303;
		CarCheckpoint.currentenemy1Value = 304;
		CarCheckpoint.currentenemy2Value = 302;
		CarCheckpoint.currentenemy3Value = 305;
		Scene.Enter(3, "Player");
	}

	/// <summary>
	/// The race end must switch the cameras, deactivate the GUI object so that Find returns null,
	/// and fill in the menu and result texts.
	/// </summary>
	static void AssertRaceEnded(string result)
	{
		Assert.Equal(4, CarCheckpoint.currentLap);
		Assert.Equal(2, StartScript.GameState);
		Assert.False(Scene.Get<Camera>("GameCamera").enabled);
		Assert.True(Scene.Get<Camera>("StartCamera").enabled);
		Assert.Null(GameObject.Find("GUI"));
		Assert.Equal("Start Game", Scene.Text("StartGame"));
		Assert.Equal(result, Scene.Text("ResultText"));
	}

	[Fact]
	public void EnteringLapFourEndsTheRaceWithThePlayersPosition()
	{
		StartCheckpoints();
		FinishThirdLap();
		AssertRaceEnded("Position 3");
	}

	[Fact]
	public void LapOnlyModeCountsLapsWithoutRankingOrHighlight()
	{
		// Swaps each checkpoint's checkpoints script for checkpoints1 and runs the lap-only mode
		// on the same scene.
		foreach (Transform checkpoint in Race.track)
		{
			checkpoint.gameObject.components.RemoveAll(c => c is checkpoints);
			checkpoint.gameObject.AddComponent<checkpoints1>();
		}
		checkpoints1 lapOnly = Race.track[0].gameObject.GetComponent<checkpoints1>();
		lapOnly.Start();
		CarCheckpoint.currentLap = 2;
		// Enemy1's value of 500 would put it ahead, yet the HUD still shows position 1, because
		// this mode does no ranking.
		CarCheckpoint.currentenemy1Value = 500;
		lapOnly.FixedUpdate();
		Assert.Equal(" Lap: 2 Position: 1", staticText.text);
		Scene.Enter(1, "Player");
		Scene.Enter(0, "Player");
		Scene.Enter(0, "Enemy1");
		Assert.Equal(1, CarCheckpoint.currentCheckpoint);
		Assert.Equal(1, CarCheckpoint.currentenemy1Checkpoint);
		// In this mode the next checkpoint keeps its 0.2 alpha, with no highlight.
		Assert.Equal(0.2f, Race.track[1].renderer.material.color.a);
		FinishThirdLap();
		AssertRaceEnded("Position 3");
	}

	[Fact]
	public void RivalsDriveToEachWaypointInTurnAndLoop()
	{
		// Enemy1 starts at (-86, 0, 100) with speed 40 + 1 × 2 = 42. Checkpoint 0 is at (100, 0,
		// 100), straight along +x.
		movecubeTest rival = Scene.Get<movecubeTest>("Enemy1");
		rival.Update();
		Assert.Equal(42, rival.rigidbody.velocity.x, 4);
		Assert.Equal(0, rival.rigidbody.velocity.z);
		// Half a unit from checkpoint 0 counts as reached. The next target, (100, 0, -100), lies
		// along -z.
		rival.transform.position = new Vector3(100, 0, 99.5f);
		rival.Update();
		Assert.Equal(1, rival.currentWaypoint);
		rival.Update();
		Assert.Equal(-42, rival.rigidbody.velocity.z, 4);
		// An index past the last of the 4 waypoints goes back to 0.
		rival.currentWaypoint = 4;
		rival.Update();
		Assert.Equal(0, rival.currentWaypoint);
		// With no waypoints, Update is expected to leave the velocity at zero.
		rival.waypoint = new Transform[0];
		rival.rigidbody.velocity = new Vector3();
		rival.Update();
		Assert.Equal(0, rival.rigidbody.velocity.magnitude);
	}

	[Fact]
	public void SecondHudTextIsIndependentOfTheFirst()
	{
		// staticText and staticText2 each copy their own static text into their own object's
		// GUIText.
		GameObject second = new GameObject("GUI2");
		second.AddComponent<GUIText>();
		second.AddComponent<staticText2>();
		staticText.text = "first";
		staticText2.text = "second";
		Race.Send(second, "Update");
		Race.Send(GameObject.Find("GUI"), "Update");
		Assert.Equal("second", second.GetComponent<GUIText>().text);
		Assert.Equal("first", Scene.Get<GUIText>("GUI").text);
	}

	[Fact]
	public void TheExampleRaceRunsToItsEndAndPlacesThePlayer()
	{
		// Runs the whole example race with the HUD output dropped, and expects it to end within
		// 20000 frames.
		Race.Run(20000, _ => { });
		Assert.Equal(2, StartScript.GameState);
		Assert.Matches("^Position [1-4]$", Scene.Text("ResultText"));
	}
}
