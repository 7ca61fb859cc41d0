/*
 * Moves its object along the waypoints array each physics step and ties its pace to the object
 * roca. Speed grows while roca is within distanciaGirarse, decays otherwise, and drops to zero
 * while roca lags more than 28 units behind. The static currentIndex is readable by other
 * components such as arrancacoche, and huir reverses the walk. The shared interfaz.finpartida
 * gates the loop: it is set to 1 at the end of the path or when roca falls, and to 2 on a hit from
 * an object named bola. Audio pitch, audio volume and the run animation speed all follow
 * moveSpeed.
 */
using UnityEngine;
using System;
[RequireComponent(typeof(AudioSource))]
[Serializable]
public class Desplazar : MonoBehaviour
{
    private object arcElements;
    public GameObject indiana;
    public GameObject vagoneta;
    /// <summary>
    /// Recomputed every FixedUpdate as moveSpeed / 1.3, capped at 6, so the inspector value only
    /// matters before the first step.
    /// </summary>
    public float velaudio = 1;
    /// <summary>
    /// Time.time when the first wait began; 0 means no wait yet. It is never set back to 0 here, so
    /// the 20-second count runs from the first wait.
    /// </summary>
    public float esperando;
    public GameObject roca;
    public float distanciaGirarse;
    public float distancia2;
    /// <summary>
    /// Set to 1 after 20 seconds of waiting; from then on the runner no longer stops for roca.
    /// </summary>
    public float cansado;
    /// <summary>
    /// Added to currentIndex at each reached waypoint; huir flips its sign.
    /// </summary>
    public float incwaypoints = 1;
    public Transform[] waypoints;
    private Transform currentWaypoint;
    [field: NonSerialized]
    public static float currentIndex;
    public float moveSpeed;
    public float minDistance = 1f;
    /// <summary>
    /// Overwritten in Start with interfaz.maxvel + 1.
    /// </summary>
    public float maxvel = 13;
    public void Start()
    {
        this.audio.volume = 0;
        this.currentWaypoint = this.waypoints[0];
        Desplazar.currentIndex = 0;
        this.indiana.animation.Play("correr");
        this.maxvel = interfaz.maxvel + 1;
        this.moveSpeed = 0;
        // Sound plays only when interfaz.sonidoef is positive; volume stays 0 until FixedUpdate
        // sets it to moveSpeed.
        if (interfaz.sonidoef > 0)
        {
            this.audio.Play();
        }
        else
        {
            this.audio.Stop();
        }
        this.audio.volume = 0;
    }

    public void OnGUI()
    {
        if ((interfaz.pause > 0) || (Time.timeScale == 0))
        {
            this.audio.volume = 0;
        }
    }

    public void FixedUpdate()
    {
        // Example: moveSpeed 5.2 gives velaudio 4, pitch 4 and run animation speed 4/3; from
        // moveSpeed 7.8 up the value is held at 6.
        this.velaudio = this.moveSpeed / 1.3f;
        if (this.velaudio > 6)
        {
            this.velaudio = 6;
        }
        this.audio.pitch = this.velaudio;
        this.audio.volume = this.moveSpeed;
        this.indiana.animation["correr"].speed = this.velaudio / 3;
        // Movement runs only while finpartida is 0; any other value stops the audio instead.
        if (interfaz.finpartida == 0)
        {
            this.MoveTowardWaypoint();
            float distanciawaypoint = Vector3.Distance(this.currentWaypoint.transform.position, this.transform.position);
            if (distanciawaypoint < this.minDistance)
            {
                // The index steps by incwaypoints, -1 once huir turns the runner back. Passing the
                // last waypoint, or the first one on the way back, disables this script and sets
                // finpartida to 1.
                Desplazar.currentIndex += this.incwaypoints;
                if ((Desplazar.currentIndex > (this.waypoints.Length - 1)) || (Desplazar.currentIndex < 0))
                {
                    this.enabled = false;
                    interfaz.finpartida = 1;
                }
                else
                {
                    this.currentWaypoint = this.waypoints[(int)Desplazar.currentIndex];
                }
            }
            // Distance is measured from indiana, not from this object.
            this.distancia2 = Vector3.Distance(this.indiana.transform.position, this.roca.transform.position);
            if (this.distancia2 < this.distanciaGirarse)
            {
                this.indiana.animation.Play("correr");
                // Acceleration of a seventh of moveSpeed per tenth of a second, below maxvel and
                // before the last two waypoints. With the decay below also applied, moveSpeed 10
                // at dt 0.02 rises to about 10.29, then falls to about 10.18.
                if ((this.moveSpeed < this.maxvel) && (Desplazar.currentIndex < (this.waypoints.Length - 2)))
                {
                    this.moveSpeed += (this.moveSpeed / 7) * (Time.deltaTime * 10);
                }
            }
            else if ((((this.distancia2 < 30) || (this.cansado == 1)) || (Desplazar.currentIndex > (this.waypoints.Length - 2))))
            {
                this.indiana.animation.Play("correr");
            }
            // Decay of a twentieth per tenth of a second with a floor of 2; for example, 10 at dt
            // 0.02 drops to 9.9. Waiting and a fallen rock set the speed to 0 after this floor.
            this.moveSpeed -= (this.moveSpeed / 20) * (Time.deltaTime * 10);
            if (this.moveSpeed < 2)
            {
                this.moveSpeed = 2;
            }
            // While roca is over 28 units away and the runner is not tired, it stands still. After
            // 1 s it plays the wait animation at half speed, and after 20 s cansado is set.
            if (((this.distancia2 > 28) && (this.cansado == 0)))
            {
                if ((this.esperando == 0))
                {
                    this.esperando = Time.time;
                }
                if ((((Time.time - this.esperando) > 20)))
                {
                    this.cansado = 1;
                }
                this.moveSpeed = 0;
                if (((Time.time - this.esperando) > 1))
                {
                    this.indiana.animation["esperar"].speed = 0.5f;
                    this.indiana.animation.Play("esperar");
                }
            }
            // A rock below y = -20 ends the game with finpartida 1.
            if (this.roca.transform.position.y < -20)
            {
                this.moveSpeed = 0;
                interfaz.finpartida = 1;
            }
        }
        else
        {
            this.audio.Stop();
        }
    }

    /// <summary>
    /// Moves moveSpeed * deltaTime units straight at the current waypoint and eases the local
    /// rotation toward it at a rate of 4 * deltaTime. FixedUpdate calls it before the arrival
    /// check.
    /// </summary>
    public virtual void MoveTowardWaypoint()
    {
        Vector3 direccion = this.currentWaypoint.transform.position - this.transform.position;
        Vector3 paso = direccion.normalized * this.moveSpeed * Time.deltaTime;
        this.transform.position = this.transform.position + paso;
        this.transform.localRotation = Quaternion.Slerp(this.transform.localRotation, Quaternion.LookRotation(direccion), 4 * Time.deltaTime);
    }

    /// <summary>
    /// The first contact with an object named bola sets finpartida to 2, stops the runner, and
    /// plays the crush and cart-tip animations at half speed. The finpartida check keeps later
    /// contacts from restarting them.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (interfaz.finpartida != 2)
        {
            if ((other.transform.name == "bola"))
            {
                interfaz.finpartida = 2;
                this.moveSpeed = 0;
                this.indiana.animation["chafarse"].speed = 0.5f;
                this.indiana.animation.Play("chafarse");
                this.vagoneta.animation["VUELCAVAGO"].speed = 0.5f;
                this.vagoneta.animation.Play("VUELCAVAGO");
            }
        }
    }

    /// <summary>
    /// Inside any trigger whose name starts with M, the speed is held at 4 or more.
    /// </summary>
    public void OnTriggerStay(Collider other)
    {
        if (((other.transform.name.Substring(0, 1) == "M") && (this.moveSpeed < 4)))
        {
            this.moveSpeed = 4;
        }
    }

    /// <summary>
    /// Example: at index 10 the target becomes waypoint 8 and the index becomes 7; reaching
    /// waypoint 8 then steps the index to 6. An index that would drop below 0 is set to 2.
    /// </summary>
    public virtual void huir()
    {
        this.incwaypoints *= -1;
        this.currentWaypoint = this.waypoints[(int)(Desplazar.currentIndex - 2)];
        Desplazar.currentIndex += -3;
        if (Desplazar.currentIndex < 0)
        {
            Desplazar.currentIndex = 2;
        }
    }

    /// <summary>
    /// With timeScale 0, OnGUI mutes this object's audio.
    /// </summary>
    public virtual void paratiempo()
    {
        Time.timeScale = 0;
    }
}
