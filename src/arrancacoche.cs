/*
 * Once the shared Desplazar.currentIndex equals exactly 22, plays yo's default animation and hides
 * indi's renderer; temp limits this to one time.
 */
using System;
using UnityEngine;
[Serializable]
public class arrancacoche : MonoBehaviour
{
    public GameObject yo;
    public GameObject indi;
    public int temp = 1;
    public void Start()
    {
    }

    public void FixedUpdate()
    {
        if (((Desplazar.currentIndex == 22) && (this.temp == 1)))
        {
            this.yo.animation.Play();
            this.temp = 0;
            this.indi.renderer.enabled = false;
        }
    }
}
