/*
 * Draws fadeTexture over the whole screen, tinted black, with alpha falling from 1 to 0 over the
 * first second (0.5 at half a second). It destroys yo once refadeTime seconds, 3 by default, have
 * passed.
 */
using System;
using UnityEngine;
[Serializable]
public class fade : MonoBehaviour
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
        float alpha = Mathf.Lerp(1f, 0, (Time.time - this.start) * 1);
        Color color = GUI.color;
        GUI.color = new Color(color.r, color.g, color.b, alpha);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.fadeTexture);
    }
}
