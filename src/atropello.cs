/*
 * Plays destino's default animation on start. It freezes the clip named animacion while a collider
 * whose name begins with i stays in the trigger, and any collider that leaves sets that clip's
 * speed back to 1.
 */
using UnityEngine;
using System;
[Serializable]
public class atropello : MonoBehaviour
{
    public float freno;
    public float temp;
    public GameObject destino;
    public string animacion;

    public void Start()
    {
        this.destino.animation.Play();
    }

    public void Update()
    {
    }

    public void OnTriggerStay(Collider other)
    {
        if ((other.transform.name.Substring(0, 1) != "i"))
        {
            return;
        }
        this.destino.animation[this.animacion].speed = 0;
    }

    public void OnTriggerExit(Collider other)
    {
        this.destino.animation[this.animacion].speed = 1;
        print("melodejo");
    }
}
