/*
 * Drives the truck's physics each FixedUpdate from the on-screen controls. The pedals supply 0 or
 * 1 values, the gear lever picks forward or reverse, and the RotableGui wheel or the Horizontal
 * axis steers the front wheels. Engine RPM, derived from the front wheels, picks an automatic
 * gear, and that gear sets the engine sound pitch and the torque on the middle wheels.
 */
using UnityEngine;
[System.Serializable]
public class CamionManejo : MonoBehaviour
{
    public Transform CenterOfMass;
    public RotableGui volante;
    public PedalAcelerador pedalAcelerador;
    public PedalFreno pedalFreno;
    public PalancaCambios palancaCambios;
    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    public WheelCollider MiddleLeftWheel;
    public WheelCollider MiddleRightWheel;
    public AudioClip CrashSound;
    public float[] GearRatio;
    public int CurrentGear;
    public int MaxSpeedFwd;
    public int MaxSpeedRev;
    public float EngineTorque;
    public float MaxEngineRPM;
    public float MinEngineRPM;
    public float BrakeTorque;
    private float EngineRPM;
    public bool AttachedTrailer;
    public CamionManejo()
    {
        MaxSpeedFwd = 6;
        MaxSpeedRev = 3;
        EngineTorque = 230;
        MaxEngineRPM = 3000;
        MinEngineRPM = 1000;
        BrakeTorque = 1000;
    }
    public virtual void Start()
    {
        this.rigidbody.centerOfMass = this.CenterOfMass.localPosition;
    }
    public virtual void FixedUpdate()
    {
        // Average front wheel rpm times the current gear ratio: rpm 100 and 150 with ratio 4 give
        // 125 * 4 = 500. CurrentGear must be a valid index into GearRatio.
        this.EngineRPM = (this.FrontLeftWheel.rpm + this.FrontRightWheel.rpm) * 0.5f * this.GearRatio[this.CurrentGear];
        this.ShiftGears();
        // Pitch starts at 1 for zero RPM and is capped at 2 below; 500 RPM over a 3000 maximum
        // gives about 1.17.
        this.audio.pitch = Mathf.Abs(this.EngineRPM / this.MaxEngineRPM) + 1f;
        if (this.audio.pitch > 2)
        {
            this.audio.pitch = 2;
        }
        if (!this.palancaCambios.palancaReversa)
        {
            // Torque falls as the ratio grows: 230 / 4 * 1 = 57.5 on each middle wheel while the
            // pedal is down, and 0 when forward is 0.
            this.MiddleLeftWheel.motorTorque = this.EngineTorque / this.GearRatio[this.CurrentGear] * this.pedalAcelerador.forward;
            this.MiddleRightWheel.motorTorque = this.EngineTorque / this.GearRatio[this.CurrentGear] * this.pedalAcelerador.forward;
            // The cap compares speed in units per second, so above 6 forward, or 3 in reverse, the
            // wheels coast instead of being driven.
            if (this.rigidbody.velocity.magnitude > this.MaxSpeedFwd)
            {
                this.MiddleLeftWheel.motorTorque = 0f;
                this.MiddleRightWheel.motorTorque = 0f;
            }
        }
        if (this.palancaCambios.palancaReversa)
        {
            this.MiddleLeftWheel.motorTorque = this.EngineTorque / this.GearRatio[this.CurrentGear] * this.pedalAcelerador.forward * -1;
            this.MiddleRightWheel.motorTorque = this.EngineTorque / this.GearRatio[this.CurrentGear] * this.pedalAcelerador.forward * -1;
            if (this.rigidbody.velocity.magnitude > this.MaxSpeedRev)
            {
                this.MiddleLeftWheel.motorTorque = 0f;
                this.MiddleRightWheel.motorTorque = 0f;
            }
        }
        this.MiddleLeftWheel.brakeTorque = this.BrakeTorque * this.pedalFreno.brake;
        this.MiddleRightWheel.brakeTorque = this.BrakeTorque * this.pedalFreno.brake;
        // With neither pedal pressed, a fixed brake torque of 50 replaces the zero so the truck
        // slows and holds still.
        if (this.pedalAcelerador.forward == 0 && this.pedalFreno.brake == 0)
        {
            this.MiddleLeftWheel.brakeTorque = 50;
            this.MiddleRightWheel.brakeTorque = 50;
        }
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // The GUI wheel angle is negated and divided by five: a wheel angle of 100 steers the
            // front wheels to -20 degrees.
            this.FrontLeftWheel.steerAngle = -this.volante.angle / 5;
            this.FrontRightWheel.steerAngle = -this.volante.angle / 5;
        }
        else
        {
            this.FrontLeftWheel.steerAngle = 30 * Input.GetAxis("Horizontal");
            this.FrontRightWheel.steerAngle = 30 * Input.GetAxis("Horizontal");
            if (Input.GetAxis("Horizontal") == 0)
            {
                this.FrontLeftWheel.steerAngle = -this.volante.angle / 5;
                this.FrontRightWheel.steerAngle = -this.volante.angle / 5;
            }
        }
    }
    public virtual void ShiftGears()
    {
        // Upshift picks the first gear from index 0 whose ratio keeps the front-left wheel below
        // MaxEngineRPM; if none does, the gear is kept.
        if (this.EngineRPM >= this.MaxEngineRPM)
        {
            var ShiftUpAt = this.CurrentGear;
            for (var i = 0; i < this.GearRatio.Length; i++)
            {
                if (this.FrontLeftWheel.rpm * this.GearRatio[i] < this.MaxEngineRPM)
                {
                    ShiftUpAt = i;
                    break;
                }
            }
            this.CurrentGear = ShiftUpAt;
        }
        // Downshift searches backward from the last gear. With ratios {4, 2}, gear 1 and both
        // front wheels at 400 rpm, 800 is not above 1000 but 400 * 4 = 1600 is, so gear 0 is
        // chosen.
        if (this.EngineRPM <= this.MinEngineRPM)
        {
            var ShiftDownAt = this.CurrentGear;
            for (var i = this.GearRatio.Length - 1; i >= 0; i--)
            {
                if (this.FrontLeftWheel.rpm * this.GearRatio[i] > this.MinEngineRPM)
                {
                    ShiftDownAt = i;
                    break;
                }
            }
            this.CurrentGear = ShiftDownAt;
        }
    }
    public virtual void WaitAfterHittingBollard()
    {
    }
    public virtual void Main()
    {
    }
}
