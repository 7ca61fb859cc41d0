/*
 * Shows a texture over the screen, holds it for two seconds, fades it out, then loads scene index
 * 1. Start runs the steps in order, the fade coroutines change the shared alpha each frame, and
 * OnGUI uses alpha to draw the texture.
 */
using System.Collections;
using UnityEngine;

[System.Serializable()]
public class fadepingpong : MonoBehaviour {
	public Texture2D theTexture;
	public Texture2D fondo;
	float alpha;
	public float duration = 0.5f;

	public virtual IEnumerator Start()
	{
		yield return StartCoroutine_Auto(FadeIn());
		yield return new WaitForSeconds(2);
		yield return StartCoroutine_Auto(FadeOut());
		yield return StartCoroutine_Auto(NextLevel());
	}
	
	public virtual IEnumerator FadeIn()
	{
		// With duration 0.5 the rate is 0.6 per second, so fading in takes about 1.7 seconds.
		var d = 0.3f / duration;
		while (alpha < 1) {
			alpha += Time.deltaTime * d;
			yield return null;
		}
	}
	
	public virtual IEnumerator FadeOut()
	{
		// This rate is twice the fade-in rate, so the fade-out takes half as long.
		var d = 0.3f / duration * 2;
		while (alpha > 0) {
			alpha -= Time.deltaTime * d;
			yield return null;
		}
	}
	
	public virtual IEnumerator NextLevel()
	{
		yield return StartCoroutine_Auto(FadeOut());
		Application.LoadLevel(1);
	}
	
	public virtual void OnGUI()
	{
		GUI.color = new Color(1, 1, 1, alpha);
		// Draws the texture at full screen width and half that height, centred vertically.
		GUI.DrawTexture(new Rect(0, Screen.height/2 - Screen.width/4, Screen.width, Screen.width/2), theTexture);
	}

	public virtual void Main()
	{
	}
}
