/*
 * A key that trembles around its spawn point and, when told, turns black and sets activated or
 * turns white and clears it. Each change plays its own sound at a random pitch, and SonFinal plays
 * the opening sound at normal pitch.
 */
using UnityEngine;

public class CleScript : MonoBehaviour 
{
	
	public double numero;
	public bool activated = false;
	Vector3 initPos;
	bool retourInit = false;
	AudioSource sourceSon;
	public AudioClip sonActive;
	public AudioClip sonAnnule;
	public AudioClip sonOpen;
	
	void Start ()
	{
		initPos = this.transform.position;
		sourceSon = this.gameObject.GetComponent<AudioSource>();
	}
	
	void Update () 
	{
		// Offsets are taken from initPos every frame, so the jitter stays within 0.2 units per
		// axis and never drifts.
		this.transform.position = new Vector3(initPos.x + Random.Range(-0.2f,0.2f), initPos.y + Random.Range(-0.2f,0.2f), initPos.z + Random.Range(-0.2f,0.2f));		
	}
	
	//Passe la clé en noir
	public void GoNoir()
	{
		this.renderer.material.color = Color.black;
		activated = true;
		sourceSon.pitch = Random.Range (0.5f,1.2f);
		sourceSon.clip = sonActive;
		sourceSon.Play();
	}
	//Passe la clé en blanc
	public void GoBlanc()
	{
		this.renderer.material.color = Color.white;
		activated = false;
		sourceSon.pitch = Random.Range (0.5f,1.2f);
		sourceSon.clip = sonAnnule;
		sourceSon.Play();
	}
	
	public void SonFinal()
	{
		sourceSon.pitch = 1;
		sourceSon.clip = sonOpen;
		sourceSon.Play();
	}
}
