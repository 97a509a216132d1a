/*
 * Runs the player: keyboard movement with friction and a boost, mouse-look yaw, firing bullets
 * toward an on-screen reticle, and keeping the player inside a circular world. Each shot plays the
 * next note of a fixed tune taken from tabPartition. Touching the boss gives a hurt sound and a
 * black screen flash at most every touchRate seconds. Touching the key objects in order 0 to 4
 * lights the heart and anti-boss particles; a wrong key resets the sequence. The distance to the
 * centre also drives the camera noise intensity.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public partial class PersoScript : MonoBehaviour
{
	/// <summary>
	/// Acceleration per second: 1 normally, 4.5 while Left Shift is held.
	/// </summary>
	private float increment = 1;
	private float friction = 0.95f;
	private float vitavant;
	private float vitlat;
	
	private Vector2 _mouseAbsolute;
	private Vector2 _smoothMouse;
	private Vector2 clampInDegrees = new Vector2(360, 180);
	private bool lockCursor;
	
	public Vector2 sensitivity = new Vector2(2, 2);
	public Vector2 smoothing = new Vector2(3, 3);
	private Vector2 targetDirection;

	/// <summary>
	/// Radius of the playable area; Update pulls the player back onto it when they go beyond.
	/// </summary>
	private float distanceMax = 950;

	public Transform center;
	private Transform cible;
	private Transform cibleCentre;
	public Camera mainCamera;


	public Rigidbody balle;
	private double speedBullet = 1000;
	private float fireRate = 0.2f;
	private float nextFire;

	/// <summary>
	/// Minimum seconds between two boss-contact hurts.
	/// </summary>
	private float touchRate = 3;
	private float nextTouch;

	/// <summary>
	/// Index into tabPartition; it cycles 0 to 95, matching the array's 96 entries.
	/// </summary>
	private double compteSonBalle;

	private bool haut;
	private bool bas;
	private bool droite;
	private bool gauche;
	private bool boost;


	public AudioClip[] tabSonTir;
	/// <summary>
	/// Each entry picks a clip from tabSonTir, so that array needs at least 8 clips (indices 0 to
	/// 7).
	/// </summary>
	private int[] tabPartition = new int[]{0,0,1,1,2,2,1,1,0,0,1,1,2,2,1,1,0,0,1,1,2,2,1,1,3,3,1,1,2,2,1,1,0,0,1,1,2,2,1,1,0,0,1,1,2,2,1,1,0,0,1,1,2,2,1,1,4,4,1,1,2,2,1,1,5,5,1,1,2,2,1,1,5,5,1,1,2,2,1,1,5,5,1,1,2,2,0,0,6,6,6,6,7,7,6,6};
	private AudioSource sourceSon;
	private AudioSource sourceHurt;
	private bool isImmobile;
	
	public NoiseAndGrain theNoise;
	private GUITexture flash;
	

	/// <summary>
	/// The number of the next key expected in the sequence; reaching 5 completes it.
	/// </summary>
	private double nextCle;
	private bool coeurActive;

	private Transform lecoeur;
	private Transform lantiboss;

	/// <summary>
	/// Track the reticle's current colour so the switch back to white is made only once per change
	/// of mode.
	/// </summary>
	private bool dejaBlanc = true;
	private bool dejaNoir;

	
	public virtual bool GetImmobile()
	{
		return isImmobile;
	}

	/// <summary>
	/// Toggles rather than sets, so two calls restore the original state.
	/// </summary>
	public virtual void SetImmobile()
	{
		isImmobile = !isImmobile;
	}

	public virtual void Start ()
	{
		cible = GameObject.Find("TheTarget").transform;
		lecoeur = GameObject.Find("CoeurPrison").transform;
		lantiboss = GameObject.Find("AntiBoss").transform;
		((ParticleSystem)lecoeur.gameObject.GetComponent(typeof(ParticleSystem))).Clear();
		((ParticleSystem)lecoeur.gameObject.GetComponent(typeof(ParticleSystem))).Pause();
		cibleCentre = GameObject.Find("TheTargetCentre").transform;
		
		// A random heading of 0 to 360 degrees about the vertical axis.
		Quaternion rotation = this.transform.rotation;
		rotation *= Quaternion.Euler(0, Random.Range(0f, 360f), 0);
		this.transform.rotation = rotation;

		sourceSon = (AudioSource)this.gameObject.GetComponent(typeof(AudioSource));
		sourceHurt = (AudioSource)GameObject.Find("BruitHurt").GetComponent(typeof(AudioSource));
		
		theNoise = (NoiseAndGrain)mainCamera.GetComponent(typeof(NoiseAndGrain));

		// A 1x1 white texture tinted black; with the object scaled to zero, the pixel inset alone
		// sizes the overlay to the full screen.
		Texture2D texture = new Texture2D(1, 1);
		texture.SetPixel(0, 0, Color.white);
		texture.Apply();
			  
		GameObject flashGO = new GameObject("Flash");
		flashGO.transform.localScale = new Vector3(0,0,1);
		flash = (GUITexture)flashGO.AddComponent(typeof(GUITexture));
		flash.pixelInset = new Rect(0,0,Screen.width, Screen.height);
		flash.color = Color.black;
		flash.texture = texture;
		// Hidden until Flash enables it; Cancel hides it again.
		flash.enabled = false;
		
		((AudioSource)GameObject.Find("BruitBoost").GetComponent(typeof(AudioSource))).volume = 0;
	}
			
	public virtual void Flash (float duration)
	{
		flash.enabled = true;
		// Invoke looks up Cancel by name, so renaming that method silently stops the flash from
		// ending.
		Invoke("Cancel", duration);
	}

	public virtual void Cancel()
	{
		flash.enabled = false;
	}

	public virtual void GenerateBalle ()
	{
		// Spawns at the reticle with the camera's rotation and aims from the player toward the
		// reticle's centre; the vector is not normalized, so speed grows with that distance.
		Rigidbody ball = (Rigidbody)Instantiate(balle, cible.transform.position, mainCamera.transform.rotation);
		ball.velocity = new Vector3(cibleCentre.position.x - this.transform.position.x, cibleCentre.position.y - this.transform.position.y, cibleCentre.position.z - this.transform.position.z)*(float)speedBullet;
			
		sourceSon.clip = tabSonTir[tabPartition[(int)compteSonBalle]];
		sourceSon.Play();
		
		
			// After entry 95 the index wraps to 0, so the tune loops.
			if(compteSonBalle != 95) compteSonBalle += 1;
			else compteSonBalle = 0;

	}

	public virtual void Update ()
	{

		((AudioSource)GameObject.Find("BruitBoost").GetComponent(typeof(AudioSource))).volume = Mathf.Sqrt(vitavant*vitavant + vitlat*vitlat)/6;
		
		//Tir
		if(!boost)
		{
			// Boosting disables firing and turns the reticle black; releasing boost restores white
			// and allows firing again.
			if(!dejaBlanc)
			{
				cibleCentre.renderer.material.color = Color.white;
				dejaBlanc = true;
				dejaNoir = false;
			}

			if ((Input.GetMouseButton(0)) && !(Time.time <= nextFire))
			{

					nextFire = Time.time + fireRate;
					GenerateBalle();
			}
		}
		else
		{
			cibleCentre.renderer.material.color = Color.black;
			
			if(!dejaNoir)
			{
				cibleCentre.renderer.material.color = Color.black;
				dejaBlanc = false;
				dejaNoir = true;
			}

		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}

		if(Input.GetKeyDown(KeyCode.Return))
		{
			Application.LoadLevel(1);
		}
		
		// Only the reticle's height follows the mouse, taken from the mouse position projected at
		// depth 0.33 in front of the camera.
		float hauteur = mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.33f)).y;
		Vector3 ciblepos = cible.transform.position;
		ciblepos.y = hauteur;
		cible.transform.position = ciblepos;
		Vector3 ciblecentpos = cibleCentre.transform.position;
		ciblecentpos.y = hauteur;
		cibleCentre.transform.position = ciblecentpos;
		
		
		// Déplacement avant
		this.transform.Translate(vitlat, 0 , -vitavant);

		// Friction of 0.95 per frame is applied after moving, so speed decays geometrically once
		// keys are released.
		vitavant *= friction;
		vitlat *= friction;
		


		// Boost
		if(Input.GetKeyDown(KeyCode.LeftShift))
		{
			// GetKeyDown and GetKeyUp fire once per press, so boost stays on exactly while Shift
			// is held.
			increment = 4.5f;
			boost = true;
		}
		if(Input.GetKeyUp(KeyCode.LeftShift))
		{
			increment = 1;
			boost = false;
		}
		// Both q/a and z/w are accepted so AZERTY and QWERTY layouts work.
		if(Input.GetKey("q") || Input.GetKey("a")) vitlat -= increment*Time.deltaTime;
		if(Input.GetKey("d")) vitlat += increment*Time.deltaTime;
		if(Input.GetKey("z") || Input.GetKey("w")) vitavant -= increment*Time.deltaTime;
		if(Input.GetKey("s")) vitavant += increment*Time.deltaTime;
		
		
		// Control Souris
		Quaternion targetOrientation = Quaternion.Euler(targetDirection);
		Vector2 mouseDelta = new Vector2(Input.GetAxisRaw("Mouse X"), Input.GetAxisRaw("Mouse Y"));
		mouseDelta = Vector2.Scale(mouseDelta, new Vector2(sensitivity.x*smoothing.x, sensitivity.y*smoothing.y));
		
		// Lerping by 1/smoothing (1/3 here) blends a third of the new mouse delta in each frame,
		// and _mouseAbsolute accumulates it into a total yaw.
		_smoothMouse.x = Mathf.Lerp(_smoothMouse.x, mouseDelta.x, 1f/smoothing.x);
		_smoothMouse.y = Mathf.Lerp(_smoothMouse.y, mouseDelta.y, 1f/smoothing.y);
		_mouseAbsolute += _smoothMouse;
		
		var xQuaternion = Quaternion.AngleAxis(0, targetOrientation * Vector3.right);
		// The local rotation is rebuilt from scratch each frame, then given the accumulated yaw,
		// so rotation does not compound between frames.
		this.transform.localRotation = xQuaternion;
		
		var yQuaternion = Quaternion.AngleAxis(_mouseAbsolute.x, transform.InverseTransformDirection(Vector3.up));
		this.transform.localRotation *= yQuaternion;
		
		this.transform.rotation *= targetOrientation;
		
		float distance = Vector3.Distance(center.position, this.transform.position);
		
		// Noise grows with distance from the centre, reaching 4.3 at 800 units and held at 4.3
		// beyond.
		if(distance <= 800)
			theNoise.generalIntensity = 4.3f * distance / 800 - (10 / 120)*(800 - distance);
		else theNoise.generalIntensity = 4.3f;
		


		//Limites du monde

		if(distance > distanceMax)
		{
			
			Vector3 veccenter = center.position - this.transform.position;
			veccenter = veccenter.normalized;
			
			// Moves the player back toward the centre by exactly the overshoot, so they end on the
			// 950 radius: at 1000 units they are pulled in by 50.
			veccenter *= (distance - distanceMax);
			this.transform.position = this.transform.position + veccenter;
		}

		
		
	}

	public virtual void OnTriggerStay (Collider other)
	{
		if(other.gameObject.tag == "boss")
		{
			// Hurts again only after touchRate seconds, and only while the boss is not destroyed.
			if(!(Time.time <= nextTouch))
			{
				BossScript leboss = (BossScript)other.gameObject.GetComponent("BossScript");
				if(!leboss.destroyed)
				{
					nextTouch = Time.time + touchRate;
					sourceHurt.pitch = Random.Range(0.5f, 1.5f);
					sourceHurt.Play();
					Flash(0.3f);
				}
			}

		}
	}

	public virtual void OnTriggerEnter (Collider other)
	{
		// Once the heart is active, keys are ignored.
		if(!coeurActive)
		{
			if (other.gameObject.tag == "cle")
			{
					CleScript cl = (CleScript)other.gameObject.GetComponent("CleScript");
					if(!cl.activated)
					{
					// Keys must be touched in order 0 to 4; for example, after 0 and 1, touching
					// key 3 instead of 2 resets all keys to white and the count to 0.
					if(cl.numero == nextCle)
					{	
						cl.GoNoir();
						Flash(0.2f);
						nextCle += 1;
						if(nextCle == 5)
						{
							ActiveCoeur();
							cl.SonFinal();
						}
					}
					else
					{
						if(nextCle > 0)
							AnnuleCles();
					}
					}
				}
			}
		
	}

	public virtual void ActiveCoeur()
	{
		coeurActive = true;
		((ParticleSystem)lecoeur.gameObject.GetComponent(typeof(ParticleSystem))).Play();
		((ParticleSystem)lantiboss.gameObject.GetComponent(typeof(ParticleSystem))).Play();
	}

	public virtual void AnnuleCles()
	{

		for(uint i = 0; i < 5; i++)
		{
			// Finds the keys by the names Cle0 to Cle4 and turns each white.
			CleScript clee = (CleScript)GameObject.Find("Cle" + i).GetComponent("CleScript");
			clee.GoBlanc();
			nextCle = 0;
		}
	}
}
