/*
 * Runs the end screen: Escape quits and Return loads level 1. From 0.8 s after Start, the endTitle
 * image is drawn centred, and a ring of 40 tree copies is spawned once, coloured between two hex
 * greys. Each frame the object's yaw is rebuilt from the summed, smoothed horizontal mouse
 * movement. The hex helpers turn six-character RRGGBB strings into colours for the trees.
 */
using UnityEngine;

public class EndTitle : MonoBehaviour
{
	public Transform arbre;
	public GUIStyle style;
	public double hauteur;
	public double largeur;
	Vector2 _mouseAbsolute;
	Vector2 _smoothMouse;
	Vector2 clampInDegrees = new Vector2(360, 180);
	bool lockCursor;
	public Vector2 sensitivity = new Vector2(2, 2);
	public Vector2 smoothing = new Vector2(3, 3);
	Vector2 targetDirection;

	double timeInit;
	bool dejaGen = false;
	public Texture2D endTitle;
	
	void Start ()
	{
		timeInit = Time.time;
		Screen.showCursor = false;
	}
		
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		
		if (Input.GetKeyDown(KeyCode.Return))
		{
			Application.LoadLevel(1);
		}
		
		// dejaGen keeps the ring to a single spawn, on the first frame past the same 0.8 s delay
		// OnGUI waits for.
		if (!dejaGen && Time.time > 0.8f + timeInit)
		{
			dejaGen = true;
			GenerateCircle(0,0,200,40,"Degrade",new UnityScript.Lang.Array("FFFFFF","AAAAAA"),10);
		}
		
		Quaternion targetOrientation = Quaternion.Euler(targetDirection);

		// Get raw mouse input for a cleaner reading on more sensitive mice.
		Vector2 mouseDelta = new Vector2(Input.GetAxisRaw("Mouse X"), Input.GetAxisRaw("Mouse Y"));

		// Scale input against the sensitivity setting and multiply that against the smoothing value.
		mouseDelta = Vector2.Scale(mouseDelta, new Vector2(sensitivity.x * smoothing.x, sensitivity.y * smoothing.y));

		// Interpolate mouse movement over time to apply smoothing delta.
		_smoothMouse.x = Mathf.Lerp(_smoothMouse.x, mouseDelta.x, 1f / smoothing.x);
		// With sensitivity 2 and smoothing 3, a raw delta of 1 becomes 6, and the smoothed value
		// moves a third of the way toward it, from 0 to 2.
		_smoothMouse.y = Mathf.Lerp(_smoothMouse.y, mouseDelta.y, 1f / smoothing.y);

		// Find the absolute mouse movement value from point zero.
		_mouseAbsolute += _smoothMouse;

		// Rotate the object against the x axis.
        Quaternion xRotation = Quaternion.AngleAxis(0, targetOrientation * Vector3.right);
        // An angle of 0 resets the local rotation each frame, so the yaw below comes from the
        // running total instead of adding onto last frame's.
        transform.localRotation = xRotation;
				

        // Rotate the object against the y axis.
        Quaternion yRotation = Quaternion.AngleAxis(_mouseAbsolute.x, transform.InverseTransformDirection(Vector3.up));
        transform.localRotation *= yRotation;
		
		// Apply the object orientation.
		transform.rotation *= targetOrientation;

	}
	
	void GenerateCircle(double centerX, double centerY, double radius, int nombre, string modeColor, UnityScript.Lang.Array tabColor, double scale)
	{
		for(int i=0; i<nombre; i++)
		{
			// The int overload gives 0 to 89, and Mathf.Cos and Sin read it as radians, so each
			// tree lands on one of 90 points on the radius-200 circle.
			double angle = Random.Range(0,90);
			double X = radius * Mathf.Cos((float)angle) + centerX;
			double Y = radius * Mathf.Sin((float)angle) + centerY;
			if(modeColor == "Unique")
			GenerateArbre(X,Y,HexToColor((string)tabColor[0]), scale);
			
			// This branch passes a random width from 20 to 60 and a random blend ratio, instead of
			// the scale argument.
			if(modeColor == "Degrade")
			GenerateArbre(X,Y,FadeColor((string)tabColor[0],(string)tabColor[1],Random.Range(0,1f)), Random.Range(20f,60f));
			
			else if(modeColor == "Random")
			GenerateArbre(X,Y,RandomCouleur((string)tabColor[0],(string)tabColor[1]),scale);
		}
	} 
	
	void GenerateArbre(double X, double Y, Color colore, double scale)
	{
        // The 2D point maps to world x and z at height 0; only the copy's x scale is then
        // replaced.
        Transform tempGO = Instantiate(arbre, new Vector3((float)X, 0, (float)Y), Quaternion.identity) as Transform;
		tempGO.renderer.material.color = colore;
		Vector3 echelle = tempGO.localScale;
		echelle.x = (float)scale;
		tempGO.localScale = echelle;
			
	}
	
	void OnGUI()
	{
		if(Time.time > 0.8f + timeInit)
		GUI.DrawTexture(new Rect((float)((Screen.width - largeur)/2),(float)((Screen.height - hauteur)/2),(float)largeur,(float)hauteur), endTitle);
	}
	
	public int HexToInt(char hexChar)
	{
	string hex = string.Empty + hexChar;
	
	switch (hex)
	{
	case "0":
			return 0;
	case "1":
			return 1;
	case "2":
			return 2;
	case "3":
			return 3;
	case "4":
			return 4;
	case "5":
			return 5;
	case "6":
			return 6;
		case "7":
			return 7;
	case "8":
			return 8;
	case "9":
			return 9;
	case "A":
			return 10;
	case "B":
			return 11;
	case "C":
			return 12;
	case "D":
			return 13;
	case "E":
			return 14;
	case "F":
			return 15;
	// Only digits and uppercase A to F are read; anything else, lowercase included, counts as 0.
	default:
			return 0;
    }
	}
	
	public Color HexToColor(string color)
	{
	// Characters 0 to 5 are read as RR, GG, BB with no leading #; for AAAAAA each channel is 10 +
	// 10*16 = 170, and 170/255 is about 0.667.
	double R = ((HexToInt(color[1]) + HexToInt(color[0]) * 16f)/255);
	double G = ((HexToInt(color[3]) + HexToInt(color[2]) * 16f)/255);
	double B = ((HexToInt(color[5]) + HexToInt(color[4]) * 16f)/255);
	
	return new Color((float)R,(float)G,(float)B,1);
	}
	
	public Color RandomCouleur(string couleur1, string couleur2)
	{
	Color color1 = HexToColor(couleur1);
	Color color2 = HexToColor(couleur2);
	
	return new Color(Random.Range(color1.r,color2.r), Random.Range(color1.g,color2.g), Random.Range(color1.b,color2.b), 1);
	}
	
	public Color FadeColor(string color1, string color2, double ratio)
	{
	double R = (HexToInt(color1[1]) + HexToInt(color1[0]) * 16);
	double G = (HexToInt(color1[3]) + HexToInt(color1[2]) * 16);
	double B = (HexToInt(color1[5]) + HexToInt(color1[4]) * 16);
	
	double R2 = (HexToInt(color2[1]) + HexToInt(color2[0]) * 16);
	double G2 = (HexToInt(color2[3]) + HexToInt(color2[2]) * 16);
	double B2 = (HexToInt(color2[5]) + HexToInt(color2[4]) * 16);
	
	// Blending is done on 0 to 255 values; ratio 0.5 between FFFFFF and AAAAAA gives 212.5, which
	// the divide by 255 turns into about 0.833.
	R = R + (R2 - R)*ratio;
	G = G + (G2 - G)*ratio;
	B = B + (B2 - B)*ratio;
	
	return new Color((float)(R/255), (float)(G/255), (float)(B/255), 1);
	}
}
