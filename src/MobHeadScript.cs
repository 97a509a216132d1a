/*
 * Drives a wandering snake-like mob: the head moves itself and passes each steering or jump order
 * down its chain of body segments with a delay, so the body follows in a wave. Start spawns the
 * segments into tabCorps, which Update, the coroutines and the removal code all index. Every
 * frame, Mouvement applies velocity, friction, a small circular wobble and a simple jump arc
 * tracked in currentY. If the head strays beyond distanceMax from the centre object, the head and
 * its segments are destroyed and MainScript is asked for a new snake.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class MobHeadScript : MonoBehaviour
{
	private Transform leperso;
	public Transform mobCorps;
	private double vitlat;
	private double vitavant;
	private bool haut;
	private bool bas;
	private bool droite;
	private bool gauche;
	private double vitesse = 2;
	private float friction = 0.95f;
	/// <summary>
	/// Holds the bodyLength segment transforms in order from the head outward; the coroutines and
	/// the removal loop read them by index.
	/// </summary>
	private UnityScript.Lang.Array tabCorps = new UnityScript.Lang.Array();
	/// <summary>
	/// Counts frames, not seconds: the first direction roll comes after 30 frames, later ones every
	/// 20.
	/// </summary>
	private double timerCompte = 30;
	private double dureeTimer = 20;
	private Transform center;
	private float distanceMax = 1100;
	private uint bodyLength = 7;
	private double decalageCorps = 0.1f;
	private double vitesseChute;
	private double gravite = 0.2f;
	private double forceSaut = 5;
	/// <summary>
	/// Height above the ground line; 0 means grounded, and jumps are only allowed at exactly 0.
	/// </summary>
	private double currentY;
	private double compteCercle;
	private double rayonCercle = 0.8f;

	public Transform particules;
	private AudioSource sourceSon;
	public AudioClip sonJump;
	public AudioClip sonHurt;

	public virtual void Start ()
	{
		leperso = GameObject.Find("Perso").transform;
		center = GameObject.Find("Centre").transform;
		sourceSon = (AudioSource)this.gameObject.GetComponent("AudioSource");
		GenerateCorps();
	}

	public virtual void GenerateCorps ()
	{
		// With bodyLength 7, segment i gets a circle phase of 94*i degrees and a wobble radius of
		// 0.8*(7-i)/7, so the radius shrinks toward the tail.
		for(double i = 0; i < bodyLength; i+=1)
		{
			Transform corps = (Transform)Instantiate(mobCorps, this.transform.position, this.transform.rotation);
			((MobCorpsScript)corps.gameObject.GetComponent("MobCorpsScript")).decalCircle(94f*i, rayonCercle*(bodyLength - i) / bodyLength);
			
			// Segments shrink toward the tail: with a head scale of 1, segment 0 is 7*1.9/20 =
			// 0.665 and segment 6 is 0.095.
			double size = ((bodyLength - i)*1.9f*this.transform.localScale.x)/20;
			corps.localScale = new Vector3((float)size, (float)size, (float)size);

			// The grey level is (i+1)/(bodyLength-1): 1/6 for the first segment, rising to 1 at i
			// = 5.
			corps.renderer.material.color = new Color((float)(1*(i+1) / (bodyLength-1)), (float)(1*(i+1) / (bodyLength-1)), (float)(1*(i+1) / (bodyLength-1)));

			tabCorps[(int)i] = corps;
		}
	}

	public virtual void Update ()
	{
		timerCompte-=1;
		if(timerCompte <= 0)
		{
			timerCompte = dureeTimer;

			// Random.Range with ints excludes the upper bound, so values 6 to 9 pass: a 40% chance
			// per roll.
			if(Random.Range(0,10) > 5) 
				ChangeDirection();

		}

		Mouvement();
	}

	public virtual void ChangeDirection ()
	{
		// 70% chance to set a sideways heading (40% right, 60% left); otherwise the previous
		// sideways flags stay as they were.
		if(Random.Range(0,10) > 2)
		{
			if(Random.Range(0,10) > 5)
			{
				gauche = false;
				droite = true;
			}
			else
			{
				droite = false;
				gauche = true;
			}
		}

		// 50% chance to set a forward or back heading, chosen 40% back and 60% forward; the other
		// two flags are left untouched.
		if(Random.Range(0,10) > 4)
		{
			if(Random.Range(0,10) > 5)
			{
				haut = false;
				bas = true;
			}
			else
			{
				bas = false;
				haut = true;
			}
		}

		StartCoroutine(UpdateCorpsMouvement(haut, droite, bas, gauche));

		// 30% chance to jump, only when grounded; 30% of those jumps also play the jump sound at a
		// random pitch.
		if(Random.Range(0,10) > 6 && currentY == 0)
		{
			if(Random.Range(0,10) > 6)
			{
				sourceSon.clip = sonJump;
				sourceSon.pitch = Random.Range(0.5f, 1.5f);
				sourceSon.Play();
			}
			// A negative vitesseChute means rising, because Mouvement subtracts it from currentY
			// and translates by its negation.
			vitesseChute = -forceSaut;
			StartCoroutine(UpdateCorpsSaut(forceSaut));
		}
	}

	public virtual IEnumerator UpdateCorpsMouvement(bool ahaut, bool adroite, bool abas, bool agauche)
	{
		for(int i = 0; i < bodyLength; i++)
		{
			// The wait comes before each call, so segment i reacts (i+1)*0.1 s after the head, and
			// the tail after 0.7 s.
			yield return new WaitForSeconds((float)decalageCorps);
			((MobCorpsScript)((Transform)tabCorps[i]).gameObject.GetComponent("MobCorpsScript")).UpdateCorpsMouvement(ahaut, adroite, abas, agauche);
		}
	}

	public virtual IEnumerator UpdateCorpsSaut(double aforceSaut)
	{
		for(int i = 0; i < bodyLength; i++)
		{
			yield return new WaitForSeconds((float)decalageCorps);
			((MobCorpsScript)((Transform)tabCorps[i]).gameObject.GetComponent("MobCorpsScript")).UpdateCorpsSaut(aforceSaut);
		}
	}

	public virtual void Mouvement ()
	{
		// The circle offset is added to the position every frame, not set, so the head drifts
		// round a small loop of radius 0.8 in the x/y plane.
		compteCercle += 0.1f;
		double cercleX;
		double cercleZ;
		cercleX = rayonCercle*Mathf.Cos((float)compteCercle);
		cercleZ = rayonCercle*Mathf.Sin((float)compteCercle);
		
		// Moves in local space: vitlat sideways, the negated fall speed vertically and the negated
		// forward speed along z.
		this.transform.Translate((float)vitlat, (float)-vitesseChute, (float)-vitavant);

		Vector3 position = this.transform.position;
		position.y = (float)(position.y + cercleZ);
		position.x = (float)(position.x + cercleX);
		this.transform.position = position;

		vitavant *= friction;
		vitlat *= friction;
		
		// Gravity only acts while airborne: after a jump of -5 it rises by 5, then 4.8, and so on
		// until the speed turns positive after 25 frames.
		if(currentY > 0)
		{
			vitesseChute += gravite;
		}

		// Landing is detected here, before this frame's height update, so the head can sink one
		// step below the line before being snapped back to the wobble's y.
		if(currentY < 0)
		{
			vitesseChute = 0;
			currentY = 0;
			Vector3 sol = this.transform.position;
			sol.y = (float)cercleZ;
			this.transform.position = sol;
		}

		currentY -= vitesseChute;
		
		
		// The direction flags add acceleration each frame; the friction above keeps speed bounded.
		if(gauche) vitlat -= vitesse*Time.deltaTime;
		if(droite) vitlat += vitesse*Time.deltaTime;
		if(haut) vitavant -= vitesse*Time.deltaTime;
		if(bas) vitavant += vitesse*Time.deltaTime;

		float distance = Vector3.Distance(center.position, this.transform.position);
		
		if(distance > distanceMax)
		{
			// Segments are destroyed first, since tabCorps holds the only references to them; then
			// the head, then a single replacement snake is requested.
			for(uint k = 0; k < bodyLength; k++)
			{
				DestroyImmediate(((Transform)tabCorps[(int)k]).gameObject);
			}
			DestroyImmediate(this.gameObject);
			((MainScript)GameObject.Find("MainScript").GetComponent("MainScript")).GenerateSerpent(1);
		
		}

	}

	public virtual void OnTriggerEnter (Collider other)
	{
		// A hit makes the snake hop and ripple even in mid-air, since no ground check is made
		// here, and the bullet is consumed.
		if(other.gameObject.tag == "bullet")
		{
				Instantiate(particules, this.transform.position, Quaternion.identity);
				vitesseChute = -forceSaut;
				sourceSon.clip = sonHurt;
				sourceSon.pitch = Random.Range(0.5f, 1.5f);
				sourceSon.Play();
				StartCoroutine(UpdateCorpsSaut(forceSaut));

				Destroy(other.gameObject);
		}
	}
}
