// Stand-in for the vehicle-controller asset's car controller (not the asset's code): the engine
// switch, the gear and the speed the scripts read. Nothing drives by torque; the start moves vehicles.
using System.Collections;
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool semiAutomaticGear;
    public bool engineRunning;
    /// <summary>0 forward, -1 reverse.</summary>
    public int currentGear;

    /// <summary>km/h, from the Rigidbody's velocity.</summary>
    public float speed
    {
        get
        {
            Rigidbody rb = GetComponent<Rigidbody>();
            return rb ? rb.velocity.magnitude * 3.6f : 0;
        }
    }

    /// <summary>Starts the engine when it is off, stops it when it runs.</summary>
    public void KillOrStartEngine()
    {
        engineRunning = !engineRunning;
        Debug.Log(name + ": engine " + (engineRunning ? "started" : "stopped"));
    }

    public IEnumerator ChangingGear(int gear)
    {
        currentGear = gear;
        Debug.Log(name + ": gear " + gear);
        yield break;
    }
}
