/*
 * Stops the parent AI_Car while this trigger touches an object tagged Player, AI_Car, trailer,
 * Gate, Male or Female, and lets the car drive again once such an object leaves. On entry the
 * car's velocity is zeroed and IsRunnable is cleared, so AI_Car.Update stops steering and driving.
 * Motor torque is cut and every wheel gets a brake torque of 90000, far above the 500 RunJeep
 * uses. On exit only the brakes are released and IsRunnable is set; RunJeep then restores torque
 * on the next frame.
 */
using UnityEngine;

public class Acci_Check : MonoBehaviour
{
    private AI_Car PC;

    void Start()
    {
        // Expects this object to be a direct child of the car; the parent's AI_Car is looked up
        // once and reused for every contact.
        PC = transform.parent.gameObject.GetComponent<AI_Car>();
    }
    /// <summary>
    /// Every tag branch performs the same stop; other tags are ignored.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // An inactive car is left untouched, so a disabled car is not altered by leftover
            // contacts.
            if (PC.gameObject.activeSelf == true)
            {
                PC.GetComponent<Rigidbody>().velocity = Vector3.zero;
                PC.IsRunnable = false;
                foreach (var item in PC.WheelColliders)
                {
                    item.motorTorque = 0;
                }
                foreach (var item in PC.WheelColliders)
                {
                    item.brakeTorque = 90000;
                }
            }
        }
        else if (other.gameObject.tag == "AI_Car")
        {
            if (PC.gameObject.activeSelf == true)
            {
                PC.GetComponent<Rigidbody>().velocity = Vector3.zero;
                PC.IsRunnable = false;
                foreach (var item in PC.WheelColliders)
                {
                    item.motorTorque = 0;
                }
                foreach (var item in PC.WheelColliders)
                {
                    item.brakeTorque = 90000;
                }
            }
        }
        else if (other.gameObject.tag == "trailer")
        {
            if (PC.gameObject.activeSelf == true)
            {
                PC.GetComponent<Rigidbody>().velocity = Vector3.zero;
                PC.IsRunnable = false;
                foreach (var item in PC.WheelColliders)
                {
                    item.motorTorque = 0;
                }
                foreach (var item in PC.WheelColliders)
                {
                    item.brakeTorque = 90000;
                }
            }
        }
        else if (other.gameObject.tag == "Gate")
        {
            if (PC.gameObject.activeSelf == true)
            {
                PC.GetComponent<Rigidbody>().velocity = Vector3.zero;
                PC.IsRunnable = false;
                foreach (var item in PC.WheelColliders)
                {
                    item.motorTorque = 0;
                }
                foreach (var item in PC.WheelColliders)
                {
                    item.brakeTorque = 90000;
                }
            }
        }
        else if (other.gameObject.tag == "Male")
        {
            if (PC.gameObject.activeSelf == true)
            {
                PC.GetComponent<Rigidbody>().velocity = Vector3.zero;
                PC.IsRunnable = false;
                foreach (var item in PC.WheelColliders)
                {
                    item.motorTorque = 0;
                }
                foreach (var item in PC.WheelColliders)
                {
                    item.brakeTorque = 90000;
                }
            }
        }
        else if (other.gameObject.tag == "Female")
        {
            if (PC.gameObject.activeSelf == true)
            {
                PC.GetComponent<Rigidbody>().velocity = Vector3.zero;
                PC.IsRunnable = false;
                foreach (var item in PC.WheelColliders)
                {
                    item.motorTorque = 0;
                }
                foreach (var item in PC.WheelColliders)
                {
                    item.brakeTorque = 90000;
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Any single matching object leaving restarts the car, even if another matching object
        // still overlaps this trigger.
        if (other.gameObject.tag == "AI_Car" || other.gameObject.tag == "Player" || other.gameObject.tag == "trailer" || other.gameObject.tag == "Male" || other.gameObject.tag == "Female" || other.gameObject.tag == "Gate")
        {
            if (PC.gameObject.activeSelf == true)
            {
                // Velocity is zeroed again here, so the car restarts from rest rather than keeping
                // any push from the contact.
                PC.GetComponent<Rigidbody>().velocity = Vector3.zero;
                PC.IsRunnable = true;
                foreach (var item in PC.WheelColliders)
                {
                    item.brakeTorque = 0;
                }
            }
        }
    }
}
