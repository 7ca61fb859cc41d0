/*
 * When a collider whose name begins with b enters, sends huir to the object named indiana3.
 */
using System;
using UnityEngine;
[Serializable]
public class invertirdire : MonoBehaviour
{
    public void OnTriggerEnter(Collider other)
    {
        if ((other.transform.name.Substring(0, 1) == "b"))
        {
            GameObject.Find("indiana3").SendMessage("huir");
        }
    }
}
