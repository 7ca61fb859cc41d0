using UnityEngine;
using System;
[Serializable]
public class esq_molino : MonoBehaviour
{
    public float freno = 2;
    public float temp;
    public GameObject destino;

    public void Start()
    {
    }

    public void Update()
    {
    }

    public void OnTriggerStay(Collider other)
    {
        // Only names starting with "i", such as the runner indiana3, spin the destination, as in
        // atropello.
        if ((other.transform.name.Substring(0, 1) != "i"))
        {
            return;
        }
        this.destino.transform.localEulerAngles = new Vector3(this.destino.transform.localEulerAngles.x, (this.destino.transform.localEulerAngles.y + this.freno), this.destino.transform.localEulerAngles.z);
        print("acelero");
    }

    public void OnTriggerExit(Collider other)
    {
        print("melodejo");
    }
}
