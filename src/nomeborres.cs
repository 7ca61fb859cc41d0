/*
 * Keeps its game object alive across scene loads by calling DontDestroyOnLoad in Awake.
 */
using System;
using UnityEngine;
[Serializable]
public class nomeborres : MonoBehaviour
{
    public void Start()
    {
    }

    public void Awake()
    {
        DontDestroyOnLoad(this.transform.gameObject);
    }
}
