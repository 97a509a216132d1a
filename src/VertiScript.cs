using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class VertiScript : MonoBehaviour
{
    /// <summary>
    /// Starts moving upward at 1.2 units a frame at 60 frames a second.
    /// </summary>
    public VertiScript()
    {
        this.sens = 1f;
        this.vitesse = 1.2f;
    }

    public virtual void Start()
    {
        // Cubes 1 and 4 spin up to ±100 deg/s, 2 and 5 up to ±200, 3 and 6 up to ±300; a value
        // near zero leaves a cube almost still.
        this.etatRotation1 = UnityEngine.Random.Range(-10f, 10f) * 10f;
        this.etatRotation2 = UnityEngine.Random.Range(-10f, 10f) * 20f;
        this.etatRotation3 = UnityEngine.Random.Range(-10f, 10f) * 30f;
        this.etatRotation4 = UnityEngine.Random.Range(-10f, 10f) * 10f;
        this.etatRotation5 = UnityEngine.Random.Range(-10f, 10f) * 20f;
        this.etatRotation6 = UnityEngine.Random.Range(-10f, 10f) * 30f;
        // Find searches the whole scene by name, so with several of these pieces every instance
        // drives the same six cubes; a missing cube throws here.
        this.cube1 = ((UnityEngine.GameObject)UnityEngine.GameObject.Find("Cube1")).transform;
        this.cube2 = ((UnityEngine.GameObject)UnityEngine.GameObject.Find("Cube2")).transform;
        this.cube3 = ((UnityEngine.GameObject)UnityEngine.GameObject.Find("Cube3")).transform;
        this.cube4 = ((UnityEngine.GameObject)UnityEngine.GameObject.Find("Cube4")).transform;
        this.cube5 = ((UnityEngine.GameObject)UnityEngine.GameObject.Find("Cube5")).transform;
        this.cube6 = ((UnityEngine.GameObject)UnityEngine.GameObject.Find("Cube6")).transform;
        // Requires an AudioSource on this object; without one the hit handler throws when it sets
        // the clip.
        this.sourceSon = (UnityEngine.AudioSource)((UnityEngine.Component)this).gameObject.GetComponent("AudioSource");
    }

    public virtual void Update()
    {
        this.cube1.rotation = this.cube1.rotation * UnityEngine.Quaternion.AngleAxis((float)(this.etatRotation1 * UnityEngine.Time.deltaTime), UnityEngine.Vector3.up);
        this.cube2.rotation = this.cube2.rotation * UnityEngine.Quaternion.AngleAxis((float)(this.etatRotation2 * UnityEngine.Time.deltaTime), UnityEngine.Vector3.up);
        this.cube3.rotation = this.cube3.rotation * UnityEngine.Quaternion.AngleAxis((float)(this.etatRotation3 * UnityEngine.Time.deltaTime), UnityEngine.Vector3.up);
        this.cube4.rotation = this.cube4.rotation * UnityEngine.Quaternion.AngleAxis((float)(this.etatRotation4 * UnityEngine.Time.deltaTime), UnityEngine.Vector3.up);
        this.cube5.rotation = this.cube5.rotation * UnityEngine.Quaternion.AngleAxis((float)(this.etatRotation5 * UnityEngine.Time.deltaTime), UnityEngine.Vector3.up);
        this.cube6.rotation = this.cube6.rotation * UnityEngine.Quaternion.AngleAxis((float)(this.etatRotation6 * UnityEngine.Time.deltaTime), UnityEngine.Vector3.up);
        // vitesse is 1.2 units a frame at 60 frames a second; like the cube spin above, the travel is
        // scaled by deltaTime, so its speed does not depend on the frame rate.
        float num = (float)(((UnityEngine.Component)this).transform.position.y + this.vitesse * this.sens * 60 * UnityEngine.Time.deltaTime);
        ((UnityEngine.Component)this).transform.position = new UnityEngine.Vector3(((UnityEngine.Component)this).transform.position.x, num, ((UnityEngine.Component)this).transform.position.z);
        // Each edge snaps the piece back onto the boundary at a new random x and z within ±800 and
        // reverses sens, so it never leaves the ±1000 band for more than one frame.
        if (((UnityEngine.Component)this).transform.position.y > 1000f)
        {
            ((UnityEngine.Component)this).transform.position = new UnityEngine.Vector3(UnityEngine.Random.Range(-800f, 800f), 1000f, UnityEngine.Random.Range(-800f, 800f));
            this.sens = -1f;
            // Fresh spin rates on each bounce: Range(-10,10) times 10, 20 or 30 gives up to ±100,
            // ±200 or ±300 degrees per second, either direction.
            this.etatRotation1 = UnityEngine.Random.Range(-10f, 10f) * 10f;
            this.etatRotation2 = UnityEngine.Random.Range(-10f, 10f) * 20f;
            this.etatRotation3 = UnityEngine.Random.Range(-10f, 10f) * 30f;
            this.etatRotation4 = UnityEngine.Random.Range(-10f, 10f) * 10f;
            this.etatRotation5 = UnityEngine.Random.Range(-10f, 10f) * 20f;
            this.etatRotation6 = UnityEngine.Random.Range(-10f, 10f) * 30f;
        }
        else if (((UnityEngine.Component)this).transform.position.y < -1000f)
        {
            ((UnityEngine.Component)this).transform.position = new UnityEngine.Vector3(UnityEngine.Random.Range(-800f, 800f), -1000f, UnityEngine.Random.Range(-800f, 800f));
            this.sens = 1f;
            this.etatRotation1 = UnityEngine.Random.Range(-10f, 10f) * 10f;
            this.etatRotation2 = UnityEngine.Random.Range(-10f, 10f) * 20f;
            this.etatRotation3 = UnityEngine.Random.Range(-10f, 10f) * 30f;
            this.etatRotation4 = UnityEngine.Random.Range(-10f, 10f) * 10f;
            this.etatRotation5 = UnityEngine.Random.Range(-10f, 10f) * 20f;
            this.etatRotation6 = UnityEngine.Random.Range(-10f, 10f) * 30f;
        }
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        // Only objects tagged "bullet" react; the bullet is destroyed after the effects so its
        // position is no longer needed.
        if (((UnityEngine.Component)other).gameObject.tag == "bullet")
        {
            UnityEngine.Object.Instantiate((UnityEngine.Object)this.particules, ((UnityEngine.Component)this).transform.position, UnityEngine.Quaternion.identity);
            this.sourceSon.clip = this.sonHurt;
            // A random pitch from 0.5 to 1.5 varies repeated hits; assigning the clip restarts the
            // source, cutting off any sound still playing.
            this.sourceSon.pitch = UnityEngine.Random.Range(0.5f, 1.5f);
            this.sourceSon.Play();
            UnityEngine.Object.Destroy((UnityEngine.Object)((UnityEngine.Component)other).gameObject);
        }
    }

    private double etatRotation = 10f;
    private double etatRotation1;
    private double etatRotation2;
    private double etatRotation3;
    private double etatRotation4;
    private double etatRotation5;
    private double etatRotation6;
    private UnityEngine.Transform cube1;
    private UnityEngine.Transform cube2;
    private UnityEngine.Transform cube3;
    private UnityEngine.Transform cube4;
    private UnityEngine.Transform cube5;
    private UnityEngine.Transform cube6;
    public double sens;
    private double vitesse;
    public UnityEngine.Transform particules;
    public UnityEngine.AudioClip sonLife;
    public UnityEngine.AudioClip sonHurt;
    private UnityEngine.AudioSource sourceSon;
}
