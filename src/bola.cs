/*
 * Reacts to this object's collisions by the first letter of the other object's name. b frees that
 * object's physics and destroys it 5 s later; P and p free a set of named arch pieces and a
 * pillar; C and d play an impact clip; and F caps this object's speed at 5. Its own audio stops
 * once finpartida or pause turns positive.
 */
using UnityEngine;
using System;
[RequireComponent(typeof(AudioSource))]
[Serializable]
public class bola : MonoBehaviour
{
    private object arcElements;
    public AudioClip otherClip;

    public void Start()
    {
        this.audio.Play();
    }

    public void FixedUpdate()
    {
        if ((interfaz.finpartida > 0) || (interfaz.pause > 0))
        {
            this.audio.Stop();
        }
    }

    public void OnCollisionEnter(Collision collision)
    {
        if ((collision.transform.name.Substring(0, 1) == "b"))
        {
            StartCoroutine(this.activaik(collision.transform.name));
        }
        if ((collision.transform.name.Substring(0, 1) == "P"))
        {
            this.activaiksolo(collision.transform.name);
            // Every active Rigidbody under Dovela, including one on Dovela itself, turns
            // non-kinematic so gravity and collisions act on it.
            arcElements = GameObject.Find("Dovela").GetComponentsInChildren(typeof(Rigidbody));
            foreach (Rigidbody rigid in (Component[])this.arcElements)
            {
                rigid.isKinematic = false;
            }
            GameObject.Find("Pilar2").rigidbody.isKinematic = false;
        }
        if ((collision.transform.name.Substring(0, 1) == "p"))
        {
            arcElements = GameObject.Find("dovela").GetComponentsInChildren(typeof(Rigidbody));
            foreach (Rigidbody rigid in (Component[])this.arcElements)
            {
                rigid.isKinematic = false;
            }
            GameObject.Find("xilarx").rigidbody.isKinematic = false;
        }
        if (((collision.transform.name.Substring(0, 1) == "C") || (collision.transform.name.Substring(0, 1) == "d")))
        {
            // The clip plays only with effects on and no pause, at the speed-based volume that
            // limitvel publishes each OnGUI.
            if ((interfaz.sonidoef > 0) && (interfaz.pause <= 0))
            {
                AudioSource.PlayClipAtPoint(this.otherClip, this.transform.position, limitvel.vel);
            }
        }
        if ((collision.transform.name.Substring(0, 1) == "F"))
        {
            this.rigidbody.velocity = Vector3.ClampMagnitude(this.rigidbody.velocity, 5);
        }
    }

    /// <summary>
    /// Runs as a coroutine; the name is looked up again after the wait, so Destroy hits whichever
    /// object carries that name at that time.
    /// </summary>
    public virtual System.Collections.IEnumerator activaik(object piedra)
    {
        GameObject.Find((piedra as string)).rigidbody.isKinematic = false;
        yield return new WaitForSeconds(5);
        UnityEngine.Object.Destroy(GameObject.Find((piedra as string)));
    }

    public virtual void activaiksolo(object piedra)
    {
        GameObject.Find((piedra as string)).rigidbody.isKinematic = false;
    }
}
