/*
 * Spins its object about the local y axis by inc degrees every physics step, so the turn rate
 * depends on the fixed timestep.
 */
using System;
using UnityEngine;
[Serializable]
public class GIRAR : MonoBehaviour
{
    public float angulo;
    public float inc;
    public float vel;
    public void Start()
    {
    }

    public void FixedUpdate()
    {
        this.gameObject.transform.localEulerAngles = new Vector3(this.gameObject.transform.localEulerAngles.x, (this.gameObject.transform.localEulerAngles.y + this.inc), this.gameObject.transform.localEulerAngles.z);
    }
}
