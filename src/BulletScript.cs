/*
 * Removes its own game object on the first frame more than three seconds after Start.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour 
{
		
	double tempsBorn;
	
	void Start () 
	{
		tempsBorn = Time.time;
	}
	
	void Update () 
	{
		if(Time.time - tempsBorn > 3)
			DestroyImmediate(this.gameObject);
	}
}
