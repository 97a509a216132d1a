/*
 * Makes a tree always face the player and, for about one tree in ten, play one of three sounds at
 * a random pitch and volume. It can also turn itself white, or pack a colour into a single number.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;




[Serializable]
public class TreeScript : MonoBehaviour
{
	private Transform leperso;

	private AudioSource sourceSon;
	private double deciCouleur;
	private double lacouleur;
	public AudioClip son1;
	public AudioClip son2;
	public AudioClip son3;

	public virtual void Start ()
	{
		leperso = GameObject.Find("Perso").transform;
		sourceSon = (AudioSource)this.gameObject.GetComponent("AudioSource");
		
		// Values above 90 on a 0 to 100 range give roughly a 10% chance of sound.
		if(Random.Range(0f, 100f) > 90)
		{
			// Splits the 0 to 3 range into thirds for son1, son2 and son3.
			double random = Random.Range(0f, 3f);
		
			if(random > 2) sourceSon.clip = son1;
			else if(random > 1) sourceSon.clip = son2;
			else sourceSon.clip = son3;
		
		sourceSon.pitch = Random.Range(0f, 1f);
		sourceSon.volume = Random.Range(0.6f, 1f);
		

		// son1 starts at once; the others start after a random delay of up to 5 seconds.
		if(sourceSon.clip == son1) sourceSon.Play();
		else sourceSon.PlayDelayed(Random.Range(0f, 5f));

		} 


	}

	public virtual void ColorToDecimal (Color color)
	{
		// Packs the channels as 0xRRGGBB: white gives 255*65536 + 255*256 + 255 = 16777215.
		deciCouleur = Mathf.Round(color.r*255)*65536 + Mathf.Round(color.g*255)*256 + Mathf.Round(color.b*255);
	}
	public virtual void Update ()
	{
		this.transform.LookAt(leperso);
	}

	public virtual Color BlancGO()
	{
		this.renderer.material.color = Color.white;
		return default(Color);
	}

	public virtual void OnTriggerEnter (Collider other)
	{

		if (other.gameObject.tag == "bullet")
		{

		}

	}
}
