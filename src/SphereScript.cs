/*
 * Sets up a sphere object: it caches the player, the boss and its own audio and particles, and
 * clears and pauses the boss's particle system at start. It also builds a full-screen white
 * overlay that Flash shows for a given number of seconds, using Invoke to call Cancel, which hides
 * it.
 */
using System;
using UnityEngine;

[Serializable]
public class SphereScript : MonoBehaviour
{
	private AudioSource sourceSon;
	
	private ParticleSystem parti;
	public Transform particules;
	private Transform leperso;
	

	private Transform leboss;

	private bool sphereActivated = true;
	
	private GUITexture flash;
	public virtual void Start ()
	{
		leperso = GameObject.Find("Perso").transform;
		leboss = GameObject.Find("Boss").transform;
		sourceSon = (AudioSource)this.gameObject.GetComponent(typeof(AudioSource));
		parti = (ParticleSystem)this.gameObject.GetComponent(typeof(ParticleSystem));
		((ParticleSystem)leboss.gameObject.GetComponent(typeof(ParticleSystem))).Clear();
		((ParticleSystem)leboss.gameObject.GetComponent(typeof(ParticleSystem))).Pause();
		Texture2D texture = new Texture2D(1, 1);
		texture.SetPixel(0, 0, Color.white);
		texture.Apply();
			  
		// With zero scale on the holder object, the pixel inset sets the overlay to the whole
		// screen.
		GameObject flashGO = new GameObject("Flash");
		flashGO.transform.localScale = new Vector3(0,0,1);
		flash = (GUITexture)flashGO.AddComponent(typeof(GUITexture));
		flash.pixelInset = new Rect(0,0,Screen.width, Screen.height);
		flash.color = Color.white;
		flash.texture = texture;
		flash.enabled = false;

	}
	public virtual void Flash (float duration)
	{
		flash.enabled = true;
		// Cancel is called by name after the delay; renaming it breaks the timed hide.
		Invoke("Cancel", duration);
	}

	public virtual void Cancel()
	{
		flash.enabled = false;
	}

	
	public virtual void Update ()
	{
	}
	
}
