/*
 * Shows a centred 800 by 600 title image. From 2.5 s after launch, it fades a full-screen overlay
 * from opaque toward clear at fadeSpeed per second, since fadeIn sets the direction to -1. At 5.5
 * s it loads level 1 once, and Escape quits at any time.
 */
using UnityEngine;

public class IntroTitle : MonoBehaviour {

public Texture2D fadeOutTexture;	
public Texture2D WELVABEXTexture;
public float fadeSpeed = 0.3f;

private int drawDepth = -1000;
private float alphaFade = 1f;
private int fadeDir = -1;

bool startedGame;
	
double hauteur = 600;
double largeur = 800;

void Start()
{	

	Screen.showCursor = false;
	alphaFade = 1;
	fadeIn();
}

void OnGUI()
{
	if(Time.time > 2.5f)
	{
        // OnGUI can run more than once a frame, and each call steps the alpha by that frame's
        // deltaTime.
        alphaFade += fadeDir * fadeSpeed * Time.deltaTime;
        alphaFade = Mathf.Clamp01(alphaFade);

        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alphaFade);
        GUI.depth = drawDepth;

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
	}
	
	GUI.DrawTexture(new Rect((float)((Screen.width - largeur)/2),(float)((Screen.height - hauteur)/2),(float)largeur,(float)hauteur), WELVABEXTexture);
	
}

public void fadeIn()
{
	fadeDir = -1;
}


public void fadeOut()
{
	fadeDir = 1;
}

void Update()
{
	if(Time.time > 5.5 && !startedGame)
	{
	startedGame = true;
    Application.LoadLevel(1);
	}
	
	if (Input.GetKeyDown(KeyCode.Escape))
	{
	Application.Quit();
	}

}
}
