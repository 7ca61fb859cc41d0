/*
 * Deactivates buitrevuela once at start and does nothing else.
 */
using System;
using UnityEngine;
[Serializable]
public class buitre : MonoBehaviour
{
    public GameObject buitrevuela;
    public void Start()
    {
        this.buitrevuela.active = false;
    }

    public void FixedUpdate()
    {
    }
}
