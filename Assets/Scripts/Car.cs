/*
 * Drives a four-wheeled vehicle from the Vertical and Horizontal axes and the space key. Colliders
 * 0 and 1 steer, colliders 2 and 3 take motor torque, and all four brake. The visual wheels are
 * then turned to match their colliders, so wheels and wheelColliders each need at least four
 * entries in the same order.
 */
using System;
using UnityEngine;

[Serializable]
public class Car : MonoBehaviour
{
	public Transform[] wheelColliders;
	public Transform[] wheels;
	public float enginePower;
	public float power;
	public float brake;
	public float steer;
	public float maxSteer;

	public Car()
	{
		this.enginePower = 150f;
		this.maxSteer = 20f;
	}
	
	public virtual void Start()
	{
		// Update overwrites this with (0, -1, 0) on every frame, so this value holds only until
		// the first Update.
		GetComponent<Rigidbody>().centerOfMass = new Vector3(0f, 2f, 0f);
	}

	public virtual void f1()
	{
	}

	public virtual void Update()
	{
		GetComponent<Rigidbody>().centerOfMass = new Vector3(0f, -1f, 0f);
		
		// Scaled by the fixed physics step, so the torque is the same at any frame rate; full
		// throttle is 150 × 0.02 × 115 = 345.
		power = Input.GetAxis("Vertical") * enginePower * Time.fixedDeltaTime * 115f;
		steer = Input.GetAxis("Horizontal") * maxSteer;
		// Brake torque is a tenth of the rigidbody's mass; for example, a body of 1000 gives a
		// torque of 100.
		brake = Input.GetKey("space") ? GetComponent<Rigidbody>().mass * 0.1f : 0f;

		GetCollider(0).steerAngle = steer;
		GetCollider(1).steerAngle = steer;

		if (brake > 0)
		{
			// If there is braking torque do not send motor torque		
			GetCollider(0).brakeTorque = brake;
			GetCollider(1).brakeTorque = brake;
			GetCollider(2).brakeTorque = brake;
			GetCollider(3).brakeTorque = brake;
			GetCollider(2).motorTorque = 0f;
			GetCollider(3).motorTorque = 0f;
		}
		else
		{
			GetCollider(0).brakeTorque = 0f;
			GetCollider(1).brakeTorque = 0f;
			GetCollider(2).brakeTorque = 0f;
			GetCollider(3).brakeTorque = 0f;
			GetCollider(2).motorTorque = power;
			GetCollider(3).motorTorque = power;
		}

		// Set the rotation of the wheels
		wheels[0].gameObject.transform.localEulerAngles = new Vector3(0f, GetCollider(0).steerAngle, 0f);
		wheels[1].gameObject.transform.localEulerAngles = new Vector3(0f, GetCollider(1).steerAngle, 0f);

		// Multiplying rpm by 6 converts it to degrees per second (360 / 60), so 100 rpm spins the
		// wheel 600° per second, scaled here to this frame.
		wheels[0].gameObject.transform.Rotate((GetCollider(0).rpm * 6) * Time.deltaTime, 0f, 0f);
		wheels[1].gameObject.transform.Rotate((GetCollider(1).rpm * 6) * Time.deltaTime, 0f, 0f);
		wheels[2].gameObject.transform.Rotate((GetCollider(2).rpm * 6) * Time.deltaTime, 0f, 0f);
		wheels[3].gameObject.transform.Rotate((GetCollider(3).rpm * 6) * Time.deltaTime, 0f, 0f);
	}

	public virtual WheelCollider GetCollider(int n)
	{
		// Fetches the component on every call, many times per frame; n must be a valid index into
		// wheelColliders.
		return this.wheelColliders[n].gameObject.GetComponent<WheelCollider>();
	}
}
