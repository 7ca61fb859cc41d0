/*
 * Alpha is Lerp(1, 0, 1 - elapsed), which equals the elapsed time clamped to 0..1. The black
 * overlay therefore goes from clear to opaque over the first second, and yo is destroyed after
 * refadeTime seconds.
 */
using System;
using UnityEngine;
[Serializable]
public class fadein : MonoBehaviour
{
    public Texture2D fadeTexture;
    public int refadeTime = 3;
    public float start;
    public GameObject yo;
    public void Start()
    {
        this.start = Time.time;
    }

    public void FixedUpdate()
    {
        if ((Time.time - this.start) >= this.refadeTime)
        {
            UnityEngine.Object.Destroy(this.yo);
        }
    }

    public void OnGUI()
    {
        GUI.color = Color.black;
        float alpha = Mathf.Lerp(1f, 0, (1 - (Time.time - this.start) * 1));
        Color color = GUI.color;
        GUI.color = new Color(color.r, color.g, color.b, alpha);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.fadeTexture);
    }
}
