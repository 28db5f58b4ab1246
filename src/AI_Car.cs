/*
 * Drives a car around a loop of waypoints taken from pathGroup's children. Each Update, GetSteer
 * turns the two front wheel colliders toward the current waypoint and picks a speed cap, then
 * RunJeep applies motor torque below that cap and brakes above it. Start records the spawn pose
 * and starting waypoint, then starts AccidentCheck, which restores that pose when the car has not
 * moved for ten seconds. IsRunnable gates all driving and is also switched from outside, as
 * Acci_Check does.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class AI_Car : MonoBehaviour
{
    public float speed;
    public float maxTroque = 20f;
    public float TurnSpeed = 6f;
    public float MaxSpeed = 25f;
    private float topSpeed = 25f;

    private float currentSpeed1;
    private float currentSpeed;

    public float distance;
    public Transform COM;

    private float decellarationSpeed = 500f;
    private float maxsteer = 50f;

    private Rigidbody MyCarRB;

    public WheelCollider[] WheelColliders;

    private List<Transform> path;
    public Transform pathGroup;
    public int curentObj;

    public bool IsRunnable = false;

    private float ResetTime = 10f;
    public bool Reset = true;
    private Vector3 MyOldPosition;
    private Quaternion MyOldRotation;

    private Vector3 MyLastPosition;

    private int DefaultValue;
    public void Start()
    {
        MyOldPosition = transform.position;
        MyOldRotation = transform.rotation;
        MyCarRB = GetComponent<Rigidbody>();
        // Scales the COM child's local position per axis by the car's own scale; e.g. COM at (0,
        // -0.5, 0) with scale 2 gives a centre of mass of (0, -1, 0).
        MyCarRB.centerOfMass = new Vector3(COM.transform.localPosition.x * transform.localScale.x, COM.transform.localPosition.y * transform.localScale.y, COM.transform.localPosition.z * transform.localScale.z);
        // Must run before the first Update, since GetSteer indexes path.
        GetPath();
        IsRunnable = true;
        MyLastPosition = transform.position;
        StartCoroutine("AccidentCheck");
        // Kept so ResetMe can return to the starting waypoint rather than index 0.
        DefaultValue = curentObj;
    }
    void Update()
    {
        if (IsRunnable)
        {
            GetSteer();
            RunJeep();
        }
    }

    /// <summary>
    /// GetComponentsInChildren includes pathGroup itself, so it is skipped; nested children also
    /// become waypoints, in hierarchy order.
    /// </summary>
    void GetPath()
    {
        Transform[] Path = pathGroup.GetComponentsInChildren<Transform>();
        path = new List<Transform>();
        foreach (var item in Path)
        {
            if (item != pathGroup)
            {
                path.Add(item);
            }
        }
    }
    void GetSteer()
    {
        // Uses the car's own height for the waypoint, so only the horizontal offset in the car's
        // local frame counts.
        Vector3 relative = transform.InverseTransformPoint(path[curentObj].position.x, transform.position.y, path[curentObj].position.z);
        // relative.x / relative.magnitude runs from -1 to 1, so steering spans -50 to 50 degrees:
        // a waypoint straight ahead gives 0, one directly to the right gives 50.
        float newsteer = maxsteer * (relative.x / relative.magnitude);
        WheelColliders[0].steerAngle = newsteer;
        WheelColliders[1].steerAngle = newsteer;

        if (relative.magnitude <= distance)
        {
            curentObj++;
        }
        if (curentObj >= path.Count)
        {
            curentObj = 0;
        }

        // Within 5 units of the waypoint the cap drops to TurnSpeed, 6 by default.
        if (relative.magnitude <= 5)
        {
            topSpeed = TurnSpeed;

        }
        else
        {
            topSpeed = MaxSpeed;
        }

    }

    void RunJeep()
    {
        // The caps are compared against velocity times 3.6: 10 units per second reads as 36, over
        // the default cap of 25, so the car brakes.
        speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
        if (speed <= topSpeed)
        {
            foreach (var item in WheelColliders)
            {
                item.brakeTorque = 0;
            }
            foreach (var item in WheelColliders)
            {
                item.motorTorque = maxTroque;
            }
        }
        else
        {
            foreach (var item in WheelColliders)
            {
                item.motorTorque = 0;
            }
            foreach (var item in WheelColliders)
            {
                item.brakeTorque = decellarationSpeed;
            }
        }
    }

    public void ResetMe()
    {
        if (Reset)
        {
            transform.position = MyOldPosition;
            transform.rotation = MyOldRotation;
            curentObj = DefaultValue;
            IsRunnable = true;
        }
    }
    /// <summary>
    /// Stuck means x and z, rounded to two decimals, both match the sample taken ten seconds
    /// earlier; the sample is refreshed on every pass, whether or not a reset happened.
    /// </summary>
    IEnumerator AccidentCheck()
    {
        while (true)
        {
            yield return new WaitForSeconds(ResetTime);
            double XX = System.Math.Round(this.transform.position.x, 2);
            double ZZ = System.Math.Round(this.transform.position.z, 2);
            double XX1 = System.Math.Round(MyLastPosition.x, 2);
            double ZZ1 = System.Math.Round(MyLastPosition.z, 2);
            if (XX1 == XX && ZZ1 == ZZ)
            {
                ResetMe();
            }
            MyLastPosition = this.transform.position;
        }
    }

    public void BreakCar()
    {
        foreach (var item in WheelColliders)
        {
            item.motorTorque = 0;
        }
        foreach (var item in WheelColliders)
        {
            item.brakeTorque = 90000;
        }
    }
}
