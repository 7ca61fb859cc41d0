/*
 * Moves padre onto deslizante's position and slides deslizante along its local z so that the rock
 * stays between one third and two thirds of the screen height. controlpad stores the rock in the
 * static roca during its Start, and FixedUpdate reads that rock's screen position. Background
 * audio follows interfaz.sonido.
 */
using UnityEngine;
using System;
[RequireComponent(typeof(AudioSource))]
[Serializable]
public class camara : MonoBehaviour
{
    [field: NonSerialized]
    public static Rigidbody roca;
    public Transform deslizante;
    public int activar;
    public float zdeslizante;
    public float limitdesl;
    public Transform padre;
    public float alturabola;

    public void Start()
    {
        if (interfaz.sonido < 1)
        {
            this.audio.Stop();
        }
        else
        {
            this.audio.Play();
        }
        if ((this.activar == 1))
        {
            // Copies deslizante's world position into padre one axis at a time, so padre starts on
            // it.
            this.padre.transform.position = new Vector3(this.deslizante.transform.position.x, this.padre.transform.position.y, this.padre.transform.position.z);
            this.padre.transform.position = new Vector3(this.padre.transform.position.x, this.padre.transform.position.y, this.deslizante.transform.position.z);
            this.padre.transform.position = new Vector3(this.padre.transform.position.x, this.deslizante.transform.position.y, this.padre.transform.position.z);
        }
    }

    public void FixedUpdate()
    {
        // Screen-space height of the rock, in pixels from the bottom.
        this.alturabola = this.GetComponent<Camera>().WorldToScreenPoint(camara.roca.position).y;
        if ((this.activar == 1))
        {
            this.padre.transform.position = new Vector3(this.deslizante.transform.position.x, this.padre.transform.position.y, this.padre.transform.position.z);
            this.padre.transform.position = new Vector3(this.padre.transform.position.x, this.padre.transform.position.y, this.deslizante.transform.position.z);
            this.padre.transform.position = new Vector3(this.padre.transform.position.x, this.deslizante.transform.position.y, this.padre.transform.position.z);
            // Above two thirds, zdeslizante moves back by a seventeenth of the excess; below one
            // third, it moves forward. For example, at a screen height of 900 a rock at y 700
            // lowers it by (700 - 600) / 17, about 5.9.
            if (((this.alturabola > ((Screen.height / 3) * 2)) && (this.zdeslizante > 0)))
            {
                this.zdeslizante -= (this.alturabola - ((Screen.height / 3) * 2)) / 17;
            }
            if ((this.alturabola < (Screen.height / 3)))
            {
                this.zdeslizante += ((Screen.height / 3) - this.alturabola) / 17;
            }
            // A limitdesl of 0 or less means no upper bound, while the lower bound of 0 is applied
            // every step.
            if (((this.limitdesl > 0)
&& (this.zdeslizante > this.limitdesl)))
            {
                this.zdeslizante = this.limitdesl;
            }
            if ((this.zdeslizante < 0))
            {
                this.zdeslizante = 0;
            }
            this.deslizante.transform.localPosition = new Vector3(this.deslizante.transform.localPosition.x, this.deslizante.transform.localPosition.y, this.zdeslizante);
        }
    }
}
