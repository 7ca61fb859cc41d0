/*
 * Turns device tilt, or a mouse drag when interfaz.control is positive, into sideways and forward
 * forces on the rock each physics step, and mirrors the input on two bar transforms and an
 * on-screen pointer. Start resets shared game state in interfaz, hands the rock to camara, tilts
 * origencamara by interfaz.angcamara, and records the starting forward tilt. OnGUI reads the bar
 * angles back to place the pointer.
 */
using UnityEngine;
using System;
[RequireComponent(typeof(AudioSource))]
[Serializable]
public class controlpad : MonoBehaviour
{
    public int carta;
    public int segundos;
    public GUIStyle Boton;
    public Texture2D fondopuntero;
    public Texture2D puntopuntero;
    public float nivelh;
    public float nivelv;
    public GUIStyle estilo;
    public float controlfuego;
    public float actualtiempo;
    public float actualx;
    public float actualy;
    public float actualang;
    public float actualvel;
    public float angulover;
    public float angulohor_inicio;
    public float angulover_inicio;
    public float angulohor;
    public Transform barraver;
    public Transform barrahor;
    public GameObject interfaz2;
    public float angulocamara;
    public Rigidbody roca;
    /// <summary>
    /// Only z is used: it holds the accelerometer y at start, which FixedUpdate subtracts so the
    /// starting pose counts as level.
    /// </summary>
    public Vector3 calibrado;

    public controlpad()
    {
        this.calibrado = Vector3.zero;
    }

    public void Start()
    {
        interfaz.tiempo = Time.time;
        this.interfaz2 = GameObject.Find("interfaz");
        interfaz.segundoscarta = this.segundos;
        interfaz.sacacarta = this.carta;
        interfaz.finpartida = 0;
        camara.roca = this.roca;
        this.calibrado.z = Input.acceleration.y;
        GameObject origencamara = GameObject.Find("origencamara");
        this.angulocamara = interfaz.angcamara;
        origencamara.transform.localEulerAngles = new Vector3((0 + this.angulocamara), origencamara.transform.localEulerAngles.y, origencamara.transform.localEulerAngles.z);
        if (interfaz.sonido < 1)
        {
            this.audio.Stop();
        }
        else
        {
            this.audio.Play();
        }
        // Only z is set, so this normalizes only when its magnitude exceeds 1, bringing it to plus
        // or minus 1.
        if ((this.calibrado.sqrMagnitude > 1))
        {
            this.calibrado.Normalize();
        }
    }

    public void FixedUpdate()
    {
        if ((interfaz.control <= 0))
        {
            Vector3 inclinacion = Vector3.zero;
            // Example: acceleration x 0.2 gives inclinacion.x -0.2, angulohor 2 and a force of -10
            // on x; readings beyond 0.35 either way hit the 3.5 clamp.
            inclinacion.x = -Input.acceleration.x;
            inclinacion.z = Input.acceleration.y;
            if ((inclinacion.sqrMagnitude > 1))
            {
                inclinacion.Normalize();
            }
            this.angulohor = (inclinacion.x * -10);
            this.angulover = ((inclinacion.z - this.calibrado.z) * -10);
            if ((this.angulohor > 3.5))
            {
                this.angulohor = 3.5f;
            }
            if ((this.angulohor < -3.5))
            {
                this.angulohor = -3.5f;
            }
            if ((this.angulover > 3.5))
            {
                this.angulover = 3.5f;
            }
            if ((this.angulover < -3.5))
            {
                this.angulover = -3.5f;
            }
            // The bars tilt by twice the clamped angle, so at most 7 degrees.
            this.barraver.localEulerAngles = new Vector3((this.angulover * 2), 0, 0);
            this.barrahor.localEulerAngles = new Vector3(0, 0, (this.angulohor * 2));
            this.roca.AddForce(new Vector3((this.angulohor * -5), 0, 0));
            // angulover already has calibrado.z taken off, so the tilt at load time pushes nothing.
            this.roca.AddForce(new Vector3(0, 0, (this.angulover * 5)));
        }
        else
        {
            // A zero actualx marks a new drag, so the press point is stored. Each tenth of the
            // screen height dragged changes the angle by 1 from actualvel and actualang; at a
            // height of 800, a 40-pixel drag adds 0.5.
            if (Input.GetMouseButton(0))
            {
                if ((this.actualx == 0))
                {
                    this.actualx = Input.mousePosition.x;
                    this.actualy = Input.mousePosition.y;
                }
                this.angulohor = (this.actualvel - ((this.actualx - Input.mousePosition.x) / (Screen.height / 10)));
                this.angulover = (this.actualang - ((this.actualy - Input.mousePosition.y) / (Screen.height / 10)));
            }
            // Mouse angles clamp to plus or minus 1, so the bars turn at most 10 degrees and each
            // force is at most 8.
            if ((this.angulohor > 1))
            {
                this.angulohor = 1;
            }
            if ((this.angulohor < -1))
            {
                this.angulohor = -1;
            }
            if ((this.angulover > 1))
            {
                this.angulover = 1;
            }
            if ((this.angulover < -1))
            {
                this.angulover = -1;
            }
            this.barraver.localEulerAngles = new Vector3((this.angulover * -10), 0, 0);
            this.barrahor.localEulerAngles = new Vector3(0, 0, (this.angulohor * 10));
            this.roca.AddForce(new Vector3((this.angulohor * -8), 0, 0));
            this.roca.AddForce(new Vector3(0, 0, (this.angulover * -8)));
        }
        // Release clears only the stored press point; angulohor and angulover keep their last
        // values, so the same forces go on after release.
        if (Input.GetMouseButtonUp(0))
        {
            this.actualx = 0;
            this.actualy = 0;
        }
    }

    /// <summary>
    /// Maps the bar angles from 0..360 to signed degrees, so 350 becomes -10, and draws the pointer
    /// at twice that offset over a 50 by 50 background at the top-left. nivelv is computed after
    /// drawing, so the pointer uses the vertical value from the previous GUI event.
    /// </summary>
    public void OnGUI()
    {
        if ((this.barrahor.eulerAngles.z > 300))
        {
            this.nivelh = ((360 - this.barrahor.eulerAngles.z)
* -1);
        }
        else
        {
            this.nivelh = this.barrahor.eulerAngles.z;
        }
        GUI.DrawTexture(new Rect(0, 0, 50, 50), this.fondopuntero);
        GUI.DrawTexture(new Rect((this.nivelh * 2), (this.nivelv * 2), 50, 50), this.puntopuntero);
        if ((this.barraver.eulerAngles.x > 300))
        {
            this.nivelv = ((360 - this.barraver.eulerAngles.x)
* -1);
        }
        else
        {
            this.nivelv = this.barraver.eulerAngles.x;
        }
    }
}
