/*
 * An empty component whose Start and Update do nothing.
 */
using UnityEngine;

[System.Serializable]
public class NewBehaviourScript : MonoBehaviour {
    public void Start() {
    }

    public void Update() {
    }
}
