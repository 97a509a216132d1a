/*
 * Drives a chaser that turns toward the object named Perso each frame and moves forward. It stops
 * when a trigger tagged antiboss hits it while Perso is within 100 units. That hit sets destroyed,
 * which halts the chase and blocks a second hit, and starts FinJeu: alternating full-screen white
 * and black flashes with low-pitched blasts, then calls into MainScript to whiten the scene and go
 * to the end. Start must run first, since it builds the two hidden overlays that the flashes
 * toggle.
 */
using UnityEngine;
using System.Collections;

public class BossScript : MonoBehaviour 
{
	
	Transform leperso;
	Transform lantiboss;
	public bool destroyed = false;
	GUITexture flashB;
	GUITexture flashN;
	AudioSource sourceEnd;
	
	void Start()
	{
		leperso = GameObject.Find ("Perso").transform;
		sourceEnd = GameObject.Find("SonBossBoom").audio;
		//Texture blanche
		Texture2D TextureB = new Texture2D(1,1);
		TextureB.SetPixel(0,0,Color.white);
		TextureB.Apply();
		GameObject newB = new GameObject("FlashB");
		// Zero x and y scale lets pixelInset alone set the overlay's size, so it covers the screen
		// as sized when Start ran.
		newB.transform.localScale = new Vector3 (0,0,1);
		flashB = newB.AddComponent<GUITexture>();
		flashB.pixelInset = new Rect(0,0,Screen.width,Screen.height);
		flashB.color = Color.white;
		flashB.texture = TextureB;
		flashB.enabled = false;
		//Texture noire
		Texture2D TextureN = new Texture2D(1,1);
		TextureN.SetPixel(0,0,Color.white);
		TextureN.Apply();
		GameObject newN = new GameObject("FlashN");
		newN.transform.localScale = new Vector3 (0,0,1);
		flashN = newN.AddComponent<GUITexture>();
		flashN.pixelInset = new Rect(0,0,Screen.width,Screen.height);
		flashN.color = Color.black;
		flashN.texture = TextureN;
		flashN.enabled = false;
	}
	//Flash Blanc
	void FlashB(float duration)
	{
		flashB.enabled = true;
		// In FinJeu each flash lasts at most 0.5 s and flashes come 0.5 s apart, so each overlay
		// is hidden again before its next showing.
		Invoke("CancelB", duration);
	}
	
	void CancelB ()
	{
		flashB.enabled = false;
	}
	//Flash Noir
	void FlashN(float duration)
	{
		flashN.enabled = true;
		Invoke("CancelN", duration);
	}
	
	void CancelN ()
	{
		flashN.enabled = false;
	}
	
	void Update()
	{
		if (!destroyed)
		{
			this.transform.LookAt(leperso);
			// Moves 54 units a second, 0.9 a frame at 60 frames a second, whatever the frame rate.
			this.transform.Translate(0,0,54*Time.deltaTime);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "antiboss" && !destroyed && !(Vector3.Distance(this.transform.position, leperso.transform.position) >= 100)) 
		{
			StartCoroutine(FinJeu());
			destroyed = true;
			Debug.Log("ok");
		}
	}
	
	// Fin du jeu 
	IEnumerator FinJeu()
	{
		for(int i = 0; i<4; i++)
		{
			yield return new WaitForSeconds(0.5f);
			FlashB(Random.Range(0.2f,0.5f));
			sourceEnd.pitch = Random.Range(0.3f,0.6f);
			sourceEnd.Play();
			yield return new WaitForSeconds(0.5f);
			FlashN(Random.Range(0.2f,0.5f));
			sourceEnd.pitch = Random.Range(0.3f,0.6f);
			sourceEnd.Play();
		}
		// The loop takes about 4 s, so GoEnd starts roughly 8 s after the hit.
		yield return new WaitForSeconds(2);
		FlashN(1);
		sourceEnd.pitch = 0.25f;
		sourceEnd.Play();
		GameObject.Find("MainScript").GetComponent<MainScript>().ToutBlanc();
		yield return new WaitForSeconds(2);
		StartCoroutine(GameObject.Find("MainScript").GetComponent<MainScript>().GoEnd());
		
	}
}
