/*
 * Drives a four-wheel car each frame from joystick or keyboard steering. Engine RPM is derived
 * from the front wheels and current gear, then ShiftGears picks a gear, and the front wheels get
 * steering and motor torque. The longer a turn is held, the lower the rear wheels' sideways
 * stiffness, so the rear slides out. Right-rear sideways slip above slipValue turns on skid audio
 * and, while the GameController's GameScript carries a passenger, adds to its score. Update relies
 * on the GameController object found in Start.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Vehicle/CarControl")]
public class CarControl : MonoBehaviour
{
    public WheelCollider Wheel_FL;
    
    public WheelCollider Wheel_FR;
    
    public WheelCollider Wheel_RL;
    
    public WheelCollider Wheel_RR;
    
    /// <summary>
    /// Indexed by CurrentGear; it multiplies wheel rpm into engine RPM and divides engine torque,
    /// so a larger ratio gives higher RPM and less wheel torque.
    /// </summary>
    public float[] GearRatio;
    
    public int CurrentGear;
    
    public float EngineTorque;
    
    public float MaxEngineRPM;
    
    public float MinEngineRPM;
    
    public float SteerAngle;
    
    public bool controlsEnabled;
    
    public Transform COM;
    
    public float Speed;
    
    public float maxSpeed;
    
    public AudioSource skidAudio;
    
    private float EngineRPM;
    
    private float motorInput;
    
    public float slipValue;
    
    public Joystick moveJoystick;
    
    public Joystick rotateJoystick;
    
    private GameObject gameController;
    
    private float steerInput;
    
    /// <summary>
    /// Hold timer for steering: starts at 1 and climbs 0.01 per frame while steering; about 40
    /// frames passes 1.4 and about 100 frames passes 2, which select the rear grip levels.
    /// </summary>
    private float SteerAngle2;
    
    private float maxAngle;
    
    public CarControl()
    {
        EngineTorque = 600;
        MaxEngineRPM = 3000;
        MinEngineRPM = 1000;
        SteerAngle = 10;
        maxSpeed = 150;
        slipValue = 4;
        SteerAngle2 = 1;
        maxAngle = 40;
    }
    
    public virtual void Start()
    {
        // Each axis of COM's local position is scaled by the car's local scale, e.g. COM
        // (0,-0.5,0) with scale 2 gives (0,-1,0).
        rigidbody.centerOfMass = new Vector3(COM.localPosition.x * transform.localScale.x, COM.localPosition.y * transform.localScale.y, COM.localPosition.z * transform.localScale.z);
        gameController = GameObject.Find("GameController");
    }
    
    public virtual void Update()
    {
        // Repeated every frame, so moving the COM transform at runtime takes effect.
        rigidbody.centerOfMass = new Vector3(COM.localPosition.x * transform.localScale.x, COM.localPosition.y * transform.localScale.y, COM.localPosition.z * transform.localScale.z);
        Speed = rigidbody.velocity.magnitude;
        // Drag grows with speed: 20 units/s gives drag 0.2.
        rigidbody.drag = rigidbody.velocity.magnitude / 100;
        // Mean front-wheel rpm times the current ratio, e.g. wheels at 500 and 700 with ratio 4
        // give 2400.
        EngineRPM = ((Wheel_FL.rpm + Wheel_FR.rpm) / 2) * GearRatio[CurrentGear];
        ShiftGears();
        motorInput = 1;
        // Pitch is 1 at rest and reaches its cap of 2 once |EngineRPM| equals MaxEngineRPM.
        audio.pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 1;
        if (audio.pitch > 2)
        {
            audio.pitch = 2;
        }
        if (controlsEnabled)
        {
            // Positive steering is checked first, so if both joysticks are held, steering goes
            // positive.
            if ((moveJoystick.IsFingerDown() || Input.GetAxis("Horizontal") > 0))
            {
                steerInput = 1;
            }
            else
            {
                if ((rotateJoystick.IsFingerDown() || Input.GetAxis("Horizontal") < 0))
                {
                    steerInput = -1;
                }
                else
                {
                    steerInput = 0;
                }
            }
            if (steerInput != 0)
            {
                // The 2.01 cap lets the value settle just above 2, keeping the strongest slide
                // stage active while the turn is held.
                if (SteerAngle2 < 2.01f)
                {
                    SteerAngle2 += 0.01f;
                }
            }
            else
            {
                SteerAngle2 = 1;
            }
            // Steering is all-or-nothing: plus or minus SteerAngle degrees, with no blending.
            Wheel_FL.steerAngle = SteerAngle * steerInput;
            Wheel_FR.steerAngle = SteerAngle * steerInput;
            // Rear sideways stiffness has three stages: 0.0822 normally, 0.028 once the hold timer
            // passes 1.4, and 0.008 past 2. Both steering directions give the same value.
            if ((steerInput > 0 && SteerAngle2 > 2))
            {
                WheelFrictionCurve wheelRR = Wheel_RR.sidewaysFriction;
                wheelRR.stiffness = 0.008f;
                Wheel_RR.sidewaysFriction = wheelRR;
                WheelFrictionCurve wheelRL = Wheel_RL.sidewaysFriction;
                wheelRL.stiffness = 0.008f;
                Wheel_RL.sidewaysFriction = wheelRL;
            }
            else
            {
                if ((steerInput < 0 && SteerAngle2 > 2))
                {
                    WheelFrictionCurve wheelRL2 = Wheel_RL.sidewaysFriction;
                    wheelRL2.stiffness = 0.008f;
                    Wheel_RL.sidewaysFriction = wheelRL2;
                    WheelFrictionCurve wheelRR2 = Wheel_RR.sidewaysFriction;
                    wheelRR2.stiffness = 0.008f;
                    Wheel_RR.sidewaysFriction = wheelRR2;
                }
                else
                {
                    if ((steerInput != 0 && SteerAngle2 > 1.4f))
                    {
                        WheelFrictionCurve wheelRL3 = Wheel_RL.sidewaysFriction;
                        wheelRL3.stiffness = 0.028f;
                        Wheel_RL.sidewaysFriction = wheelRL3;
                        WheelFrictionCurve wheelRR3 = Wheel_RR.sidewaysFriction;
                        wheelRR3.stiffness = 0.028f;
                        Wheel_RR.sidewaysFriction = wheelRR3;
                    }
                    else
                    {
                        WheelFrictionCurve wheelRL4 = Wheel_RL.sidewaysFriction;
                        wheelRL4.stiffness = 0.0822f;
                        Wheel_RL.sidewaysFriction = wheelRL4;
                        WheelFrictionCurve wheelRR4 = Wheel_RR.sidewaysFriction;
                        wheelRR4.stiffness = 0.0822f;
                        Wheel_RR.sidewaysFriction = wheelRR4;
                    }
                }
            }
            // Above maxSpeed the motor torque is cut. Otherwise it is EngineTorque divided by the
            // ratio, e.g. 600/4 = 150.
            if (Speed > maxSpeed)
            {
                Wheel_FL.motorTorque = 0;
                Wheel_FR.motorTorque = 0;
            }
            else
            {
                Wheel_FL.motorTorque = EngineTorque / GearRatio[CurrentGear];
                Wheel_FR.motorTorque = EngineTorque / GearRatio[CurrentGear];
            }
            // Braking touches only the front wheels: 100 on the press frame, cleared on the
            // release frame.
            if (Input.GetButtonDown("Jump"))
            {
                Wheel_FL.brakeTorque = 100;
                Wheel_FR.brakeTorque = 100;
            }
            if (Input.GetButtonUp("Jump"))
            {
                Wheel_FL.brakeTorque = 0;
                Wheel_FR.brakeTorque = 0;
            }
        }
        // motorInput is set to 1 earlier in Update, so this always takes the release branch.
        if (motorInput <= 0)
        {
            Wheel_RL.brakeTorque = 30;
            Wheel_RR.brakeTorque = 30;
        }
        else
        {
            if (motorInput >= 0)
            {
                Wheel_RL.brakeTorque = 0;
                Wheel_RR.brakeTorque = 0;
            }
        }
        WheelHit hit = default(WheelHit);
        // Skid detection samples only the right-rear wheel.
        Wheel_RR.GetGroundHit(out hit);
        if (Mathf.Abs(hit.sidewaysSlip) > slipValue)
        {
            skidAudio.enabled = true;
            if (gameController.GetComponent<GameScript>().carryPassenger)
            {
                // Adds 0.01 per skidding frame, so the total depends on frame rate.
                gameController.GetComponent<GameScript>().score += 0.01f;
            }
        }
        else
        {
            skidAudio.enabled = false;
        }
    }
    
    /// <summary>
    /// At or above MaxEngineRPM, picks the lowest gear whose front-left rpm times ratio is below
    /// the max. At or below MinEngineRPM, picks the highest gear that keeps it above the min. If no
    /// gear fits, the gear is unchanged. Example: ratios {4,2,1} with FL at 1000 rpm give 4000,
    /// then 2000, so gear 1.
    /// </summary>
    public virtual void ShiftGears()
    {
        int AppropriateGear;
        if (EngineRPM >= MaxEngineRPM)
        {
            AppropriateGear = CurrentGear;
            for (int i = 0; i < GearRatio.Length; i++)
            {
                if (Wheel_FL.rpm * GearRatio[i] < MaxEngineRPM)
                {
                    AppropriateGear = i;
                    break;
                }
            }
            CurrentGear = AppropriateGear;
        }
        if (EngineRPM <= MinEngineRPM)
        {
            AppropriateGear = CurrentGear;
            for (int j = GearRatio.Length - 1; j >= 0; j--)
            {
                if (Wheel_FL.rpm * GearRatio[j] > MinEngineRPM)
                {
                    AppropriateGear = j;
                    break;
                }
            }
            CurrentGear = AppropriateGear;
        }
    }
    
    public virtual void Main()
    {
    }
}
