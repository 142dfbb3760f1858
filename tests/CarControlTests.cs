/*
 * Checks CarControl on the example's Player car. Each test starts from a freshly built scene and a
 * call to Start, sets wheel, joystick, button or axis values, then calls Update directly, with no
 * host frame loop or physics step. It then asserts the steering, friction, torque, drag, gear,
 * audio and score the test expects.
 */
using UnityEngine;
using Xunit;

public class CarControlTests
{
	readonly CarControl car;

	/// <summary>
	/// xUnit makes a new instance for each test, so every test gets its own freshly built scene and
	/// reset counters.
	/// </summary>
	public CarControlTests()
	{
		Scene.Fresh();
		car = Scene.Get<CarControl>("Player");
		car.Start();
	}

	/// <summary>
	/// Asserts first that both rear wheels agree, so one value stands for the pair.
	/// </summary>
	float RearStiffness()
	{
		Assert.Equal(car.Wheel_RL.sidewaysFriction.stiffness, car.Wheel_RR.sidewaysFriction.stiffness);
		return car.Wheel_RR.sidewaysFriction.stiffness;
	}

	/// <summary>
	/// The Horizontal axis stays at this value after the call returns; only Scene.Fresh clears it.
	/// </summary>
	void Hold(float axis, int frames)
	{
		Input.axes["Horizontal"] = axis;
		for (int i = 0; i < frames; i++)
		{
			car.Update();
		}
	}

	[Fact]
	public void SteeringTurnsTheFrontWheelsAndAHeldTurnLoosensTheRear()
	{
		Hold(1, 1);
		Assert.Equal(10, car.Wheel_FL.steerAngle);
		Assert.Equal(10, car.Wheel_FR.steerAngle);
		Assert.Equal(0.0822f, RearStiffness());
		// Counting the earlier frame, the turn is now held 46 frames, then 106; stiffness keeps
		// falling and settles at 0.008.
		Hold(1, 45);
		Assert.Equal(0.028f, RearStiffness());
		Hold(1, 60);
		Assert.Equal(0.008f, RearStiffness());
		// Letting go of the axis restores full rear stiffness in one frame, and so does turning
		// the other way.
		Hold(0, 1);
		Assert.Equal(0, car.Wheel_FL.steerAngle);
		Assert.Equal(0.0822f, RearStiffness());
		Hold(-1, 1);
		Assert.Equal(-10, car.Wheel_FR.steerAngle);
		Assert.Equal(0.0822f, RearStiffness());
		Hold(-1, 110);
		Assert.Equal(0.008f, RearStiffness());
		// The test expects a finger on the move joystick to turn the steering to +10 even while
		// the axis says -1, and the rotate joystick to give -10 with the axis at 0.
		car.moveJoystick.fingerDown = true;
		Hold(-1, 1);
		Assert.Equal(10, car.Wheel_FL.steerAngle);
		car.moveJoystick.fingerDown = false;
		car.rotateJoystick.fingerDown = true;
		Hold(0, 1);
		Assert.Equal(-10, car.Wheel_FL.steerAngle);
	}

	[Fact]
	public void ThrottleBrakesDragAndCentreOfMass()
	{
		// Build puts COM at (0, -0.5, 0.2); at scale 2 the centre of mass is expected at y = -0.5
		// × 2 = -1 and z = 0.2 × 2 = 0.4.
		car.transform.localScale = new Vector3(2, 2, 2);
		car.Update();
		Assert.Equal(150, car.Wheel_FL.motorTorque);
		Assert.Equal(150, car.Wheel_FR.motorTorque);
		Assert.Equal(-1, car.rigidbody.centerOfMass.y);
		Assert.Equal(0.4f, car.rigidbody.centerOfMass.z);
		// 46 is just above the maxSpeed of 45 that Race.Build sets, and the test expects no torque
		// then.
		car.rigidbody.velocity = new Vector3(0, 0, 46);
		Input.buttonsDown.Add("Jump");
		car.Update();
		Assert.Equal(0, car.Wheel_FL.motorTorque);
		Assert.Equal(0, car.Wheel_FR.motorTorque);
		Assert.Equal(0.46f, car.rigidbody.drag);
		Assert.Equal(100, car.Wheel_FL.brakeTorque);
		Assert.Equal(100, car.Wheel_FR.brakeTorque);
		// Clearing Jump from buttonsDown keeps the brake on; it lets go only once Jump is in
		// buttonsUp.
		Input.buttonsDown.Clear();
		car.Update();
		Assert.Equal(100, car.Wheel_FR.brakeTorque);
		Input.buttonsUp.Add("Jump");
		car.Update();
		Assert.Equal(0, car.Wheel_FL.brakeTorque);
		Assert.Equal(0, car.Wheel_FR.brakeTorque);
	}

	void Run(int gear, float rpm)
	{
		car.CurrentGear = gear;
		car.Wheel_FL.rpm = car.Wheel_FR.rpm = rpm;
		car.Update();
	}

	[Fact]
	public void GearboxShiftsToTheGearThatFitsAndPitchFollowsRpm()
	{
		// Ratios 4, 3, 2, 1.5, 1 between 1000 and 3000 engine rpm.
		Run(0, 1000);
		Assert.Equal(2, car.CurrentGear);
		Assert.Equal(2, car.audio.pitch);
		Run(4, 500);
		Assert.Equal(1, car.CurrentGear);
		Assert.Equal(1 + 500f / 3000, car.audio.pitch, 5);
		Run(1, 4000);
		Assert.Equal(1, car.CurrentGear);
		Run(0, 100);
		Assert.Equal(0, car.CurrentGear);
		// The expected pitch of 1.2 is 1 + 600/3000, the same form as the pitch at 500 rpm, so the
		// rpm counts by its size.
		Run(4, -600);
		Assert.Equal(4, car.CurrentGear);
		Assert.Equal(1.2f, car.audio.pitch, 5);
	}

	[Fact]
	public void RearSlipSkidsAndEarnsTheDriftBonusOnlyWithAPassenger()
	{
		GameScript game = Scene.Get<GameScript>("GameController");
		// A slip of 3 or 5 is expected to leave the skid sound off and the score at 0; the -5 on
		// the right rear turns the sound on and adds 0.01.
		car.Wheel_RR.groundHit.sidewaysSlip = 3;
		car.Wheel_RL.groundHit.sidewaysSlip = 5;
		car.Update();
		Assert.False(car.skidAudio.enabled);
		Assert.Equal(0, game.score);
		car.Wheel_RR.groundHit.sidewaysSlip = -5;
		car.Update();
		Assert.True(car.skidAudio.enabled);
		Assert.Equal(0.01f, game.score);
		// Without a passenger, the same slip leaves the score unchanged.
		game.carryPassenger = false;
		car.Update();
		Assert.Equal(0.01f, game.score);
	}
}
