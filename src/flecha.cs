/*
 * Eases its object toward punto[indice] each physics step at three times the remaining distance
 * per second, so at 2 units away it moves 6 units per second. It stops once within 0.3 units.
 * indice is public and static, and indicelabel copies it each step.
 */
using System;
using UnityEngine;
[Serializable]
public class flecha : MonoBehaviour
{
    public Transform[] punto;
    [field: NonSerialized]
    public static int indice;
    [field: NonSerialized]
    public static int indicelabel;

	static flecha() { indice = 0; }

    public void Start()
    {
        GUI.depth = 0;
    }

    public void FixedUpdate()
    {
        indicelabel = flecha.indice;
        Vector3 direccion = this.punto[flecha.indice].transform.position - this.transform.position;
        float distancia = Vector3.Distance(this.punto[flecha.indice].transform.position, this.transform.position);
        if ((distancia > 0.3f))
        {
            Vector3 paso = direccion.normalized * (distancia * 3) * Time.deltaTime;
            this.transform.position = this.transform.position + paso;
        }
    }
}
