// The example: plays Unity's part for one race through the game's own scripts. It builds the scene
// under the names that src/ looks up, calls Start once and then, each frame, FixedUpdate, a plain
// physics step and Update on every active behaviour, until the race ends.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Race
{
	public const float checkpointRadius = 5;

	const float wheelRadius = 0.35f;

	const float playerMass = 20;

	static readonly HashSet<(Transform, Collider)> inside = new HashSet<(Transform, Collider)>();

	public static Transform[] track;

	public static void Main()
	{
		Build();
		Run(20000, Console.WriteLine);
		Console.WriteLine("Result: " + GameObject.Find("ResultText").GetComponent<TextMesh>().text);
		Console.WriteLine("Menu: " + GameObject.Find("StartGame").GetComponent<TextMesh>().text);
		Console.WriteLine("Camera on: " + (GameObject.Find("StartCamera").camera.enabled ? "StartCamera" : "GameCamera"));
		CarControl car = GameObject.Find("Player").GetComponent<CarControl>();
		Console.WriteLine("Gear: " + car.CurrentGear + ", score: " + GameObject.Find("GameController").GetComponent<GameScript>().score);
	}

	/// <summary>Empties the scene and builds a square track with the player and three rivals.</summary>
	public static void Build()
	{
		GameObject.scene.Clear();
		inside.Clear();
		new GameObject("GameController").AddComponent<GameScript>().carryPassenger = true;
		float[,] corners = { { 100, 100 }, { 100, -100 }, { -100, -100 }, { -100, 100 } };
		track = new Transform[4];
		for (int i = 0; i < track.Length; i++)
		{
			GameObject checkpoint = new GameObject("Checkpoint" + i);
			checkpoint.transform.position = new Vector3(corners[i, 0], 0, corners[i, 1]);
			checkpoint.AddComponent<checkpoints>();
			checkpoint.AddComponent<Renderer>().material = new Material { color = new Color(1, 1, 0, 0.2f) };
			track[i] = checkpoint.transform;
		}
		GameObject player = Car("Player", "Player", -90);
		player.AddComponent<AudioSource>();
		CarControl car = player.AddComponent<CarControl>();
		car.Wheel_FL = new GameObject("Wheel_FL").AddComponent<WheelCollider>();
		car.Wheel_FR = new GameObject("Wheel_FR").AddComponent<WheelCollider>();
		car.Wheel_RL = new GameObject("Wheel_RL").AddComponent<WheelCollider>();
		car.Wheel_RR = new GameObject("Wheel_RR").AddComponent<WheelCollider>();
		car.COM = new GameObject("COM").transform;
		car.COM.localPosition = new Vector3(0, -0.5f, 0.2f);
		car.skidAudio = new GameObject("SkidAudio").AddComponent<AudioSource>();
		car.moveJoystick = new GameObject("MoveJoystick").AddComponent<Joystick>();
		car.rotateJoystick = new GameObject("RotateJoystick").AddComponent<Joystick>();
		car.GearRatio = new float[] { 4, 3, 2, 1.5f, 1 };
		car.maxSpeed = 45;
		car.controlsEnabled = true;
		for (int i = 1; i <= 3; i++)
		{
			movecubeTest rival = Car("Enemy" + i, "Enemy", -90 + i * 4).AddComponent<movecubeTest>();
			rival.waypoint = track;
			rival.speed = 40 + i * 2;
			new GameObject("Enemy" + i + "Position").AddComponent<TextMesh>();
		}
		GameObject gui = new GameObject("GUI");
		gui.AddComponent<GUIText>();
		gui.AddComponent<staticText>();
		new GameObject("GameCamera").AddComponent<Camera>();
		new GameObject("StartCamera").AddComponent<Camera>().enabled = false;
		new GameObject("StartGame").AddComponent<TextMesh>();
		new GameObject("ResultText").AddComponent<TextMesh>();
	}

	/// <summary>A car on the start line, just past the last checkpoint.</summary>
	static GameObject Car(string name, string tag, float x)
	{
		GameObject car = new GameObject(name, tag);
		car.transform.position = new Vector3(x, 0, 100);
		car.AddComponent<Collider>();
		car.AddComponent<Rigidbody>();
		car.AddComponent<CarCheckpoint>().checkPointArray = track;
		return car;
	}

	/// <summary>Runs frames until the race ends or maxFrames pass, printing the HUD when it changes.</summary>
	public static void Run(int maxFrames, Action<string> print)
	{
		SendAll("Start");
		string hud = null;
		for (int frame = 0; frame < maxFrames && StartScript.GameState != 2; frame++)
		{
			SendAll("FixedUpdate");
			Physics();
			SendAll("Update");
			if (staticText.text != hud)
			{
				hud = staticText.text;
				print(hud + "  rivals:" + Label(1) + Label(2) + Label(3));
			}
		}
	}

	static string Label(int rival) => " " + GameObject.Find("Enemy" + rival + "Position").GetComponent<TextMesh>().text;

	/// <summary>
	/// The player heads for its next checkpoint, sped up by its front wheels' torque and slowed by
	/// drag; every rigidbody moves by its velocity; a car entering a checkpoint's radius triggers it.
	/// </summary>
	static void Physics()
	{
		GameObject player = GameObject.Find("Player");
		CarControl car = player.GetComponent<CarControl>();
		Rigidbody body = player.GetComponent<Rigidbody>();
		float speed = body.velocity.magnitude + (car.Wheel_FL.motorTorque + car.Wheel_FR.motorTorque) / playerMass * Time.deltaTime;
		speed *= 1 - body.drag * Time.deltaTime;
		Vector3 target = player.GetComponent<CarCheckpoint>().checkPointArray[CarCheckpoint.currentCheckpoint].position;
		body.velocity = (target - player.transform.position).normalized * speed;
		car.Wheel_FL.rpm = car.Wheel_FR.rpm = speed * 60 / (2 * MathF.PI * wheelRadius);
		foreach (GameObject o in GameObject.scene.ToArray())
		{
			Rigidbody rigidbody = o.GetComponent<Rigidbody>();
			if (!o.activeSelf || rigidbody == null)
			{
				continue;
			}
			o.transform.position = o.transform.position + rigidbody.velocity * Time.deltaTime;
			Collider collider = o.GetComponent<Collider>();
			foreach (Transform checkpoint in track)
			{
				if (Vector3.Distance(o.transform.position, checkpoint.position) >= checkpointRadius)
				{
					inside.Remove((checkpoint, collider));
				}
				else if (inside.Add((checkpoint, collider)))
				{
					Send(checkpoint.gameObject, "OnTriggerEnter", collider);
				}
			}
		}
	}

	static void SendAll(string message)
	{
		foreach (GameObject o in GameObject.scene.ToArray())
		{
			Send(o, message);
		}
	}

	/// <summary>Calls a message's method, where it has one, on each enabled behaviour of an active object.</summary>
	public static void Send(GameObject o, string message, params object[] args)
	{
		foreach (Component component in o.components.ToArray())
		{
			if (o.activeSelf && component is MonoBehaviour behaviour && behaviour.enabled)
			{
				component.GetType().GetMethod(message)?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}
	}
}
