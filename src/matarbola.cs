/*
 * Any collider entering this trigger ends the game by setting interfaz.finpartida to 1.
 */
using UnityEngine;
using System;
[Serializable]
public class matarbola : MonoBehaviour
{
    public void Start()
    {
    }

    public void OnTriggerEnter(Collider other)
    {
        interfaz.finpartida = 1;
    }
}
