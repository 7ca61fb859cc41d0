/*
 * Caps its rigidbody's speed at interfaz.maxvel on every OnGUI call and publishes a sound level,
 * squared speed over 100, in the static vel; speed 5 gives 0.25. The level is 0 once the game has
 * ended, when sonidoef is negative or while paused, and it also sets this object's audio volume.
 */
using UnityEngine;
using System;
[RequireComponent(typeof(AudioSource))]
[Serializable]
public class limitvel : MonoBehaviour
{
    public float maxVelocity;
    private float rbtemp;
    private Rigidbody rb;
    private float sqrMaxVelocity;
    [field: NonSerialized]
    public static float vel;
    
    public void Start()
    {
        this.maxVelocity = interfaz.maxvel;
    }

    public void OnGUI()
    {
        this.rigidbody.velocity = Vector3.ClampMagnitude(this.rigidbody.velocity, this.maxVelocity);
        limitvel.vel = this.rigidbody.velocity.sqrMagnitude / 100;
        if ((interfaz.finpartida > 0) || (interfaz.sonidoef < 0) || (interfaz.pause > 0))
        {
            limitvel.vel = 0;
        }
        this.audio.volume = limitvel.vel;
    }
}
