/*
 * Moves this object up and down between y = -1000 and 1000 while spinning the six scene objects
 * named Cube1 to Cube6, and reacts to bullet hits. Start picks random spin rates and looks up the
 * cubes and the audio source. Update then turns each cube and steps the object along sens. When
 * the object passes a bound, it reappears at a random x and z on that bound, reverses, and gets
 * new spin rates. OnTriggerEnter spawns particles, plays a hurt sound at a random pitch and
 * destroys the bullet.
 */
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
        // Spin rates are in degrees per second. Range(-10, 10) is scaled by 10, 20 or 30, so cubes
        // 1 and 4 turn at up to 100, cubes 2 and 5 at up to 200, and cubes 3 and 6 at up to 300.
        // The sign sets the direction.
        this.etatRotation1 = UnityEngine.Random.Range(-10f, 10f) * 10f;
        this.etatRotation2 = UnityEngine.Random.Range(-10f, 10f) * 20f;
        this.etatRotation3 = UnityEngine.Random.Range(-10f, 10f) * 30f;
        this.etatRotation4 = UnityEngine.Random.Range(-10f, 10f) * 10f;
        this.etatRotation5 = UnityEngine.Random.Range(-10f, 10f) * 20f;
        this.etatRotation6 = UnityEngine.Random.Range(-10f, 10f) * 30f;
        // Each named object must exist and be active when Start runs, because Find returns null
        // otherwise and reading transform then fails.
        this.cube1 = GameObject.Find("Cube1").transform;
        this.cube2 = GameObject.Find("Cube2").transform;
        this.cube3 = GameObject.Find("Cube3").transform;
        this.cube4 = GameObject.Find("Cube4").transform;
        this.cube5 = GameObject.Find("Cube5").transform;
        this.cube6 = GameObject.Find("Cube6").transform;
        // The component is looked up by type name, so this object needs an AudioSource or the hit
        // sound cannot play.
        this.sourceSon = (AudioSource)this.gameObject.GetComponent("AudioSource");
    }

    public virtual void Update()
    {
        // Multiplying on the right turns the cube about its own up axis. For example, a rate of
        // 150 with deltaTime 0.02 adds 3 degrees this frame.
        this.cube1.rotation = this.cube1.rotation * Quaternion.AngleAxis((float)(this.etatRotation1 * Time.deltaTime), Vector3.up);
        this.cube2.rotation = this.cube2.rotation * Quaternion.AngleAxis((float)(this.etatRotation2 * Time.deltaTime), Vector3.up);
        this.cube3.rotation = this.cube3.rotation * Quaternion.AngleAxis((float)(this.etatRotation3 * Time.deltaTime), Vector3.up);
        this.cube4.rotation = this.cube4.rotation * Quaternion.AngleAxis((float)(this.etatRotation4 * Time.deltaTime), Vector3.up);
        this.cube5.rotation = this.cube5.rotation * Quaternion.AngleAxis((float)(this.etatRotation5 * Time.deltaTime), Vector3.up);
        this.cube6.rotation = this.cube6.rotation * Quaternion.AngleAxis((float)(this.etatRotation6 * Time.deltaTime), Vector3.up);
        // vitesse is 1.2 units a frame at 60 frames a second; like the cube spin above, the travel is
        // scaled by deltaTime, so its speed does not depend on the frame rate.
        this.transform.position = new Vector3(this.transform.position.x, (float)(this.transform.position.y + this.vitesse * this.sens * 60 * Time.deltaTime), this.transform.position.z);
        // With y = 999.5, deltaTime 1/60 and sens 1, the step is 1.2 and y becomes 1000.7. The
        // object is then placed at y = 1000 and sens becomes -1, so the next frame gives 998.8 and
        // the bound does not fire again.
        if (this.transform.position.y > 1000f)
        {
            this.transform.position = new Vector3(UnityEngine.Random.Range(-800f, 800f), 1000f, UnityEngine.Random.Range(-800f, 800f));
            this.sens = -1f;
            this.etatRotation1 = UnityEngine.Random.Range(-10f, 10f) * 10f;
            this.etatRotation2 = UnityEngine.Random.Range(-10f, 10f) * 20f;
            this.etatRotation3 = UnityEngine.Random.Range(-10f, 10f) * 30f;
            this.etatRotation4 = UnityEngine.Random.Range(-10f, 10f) * 10f;
            this.etatRotation5 = UnityEngine.Random.Range(-10f, 10f) * 20f;
            this.etatRotation6 = UnityEngine.Random.Range(-10f, 10f) * 30f;
        }
        else if (this.transform.position.y < -1000f)
        {
            // This mirrors the upper bound: sens 1 sends the object back up from y = -1000.
            this.transform.position = new Vector3(UnityEngine.Random.Range(-800f, 800f), -1000f, UnityEngine.Random.Range(-800f, 800f));
            this.sens = 1f;
            this.etatRotation1 = UnityEngine.Random.Range(-10f, 10f) * 10f;
            this.etatRotation2 = UnityEngine.Random.Range(-10f, 10f) * 20f;
            this.etatRotation3 = UnityEngine.Random.Range(-10f, 10f) * 30f;
            this.etatRotation4 = UnityEngine.Random.Range(-10f, 10f) * 10f;
            this.etatRotation5 = UnityEngine.Random.Range(-10f, 10f) * 20f;
            this.etatRotation6 = UnityEngine.Random.Range(-10f, 10f) * 30f;
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // Only colliders tagged "bullet" count, and this method is only called for trigger
        // contacts.
        if (other.gameObject.tag == "bullet")
        {
            Instantiate(this.particules, this.transform.position, Quaternion.identity);
            this.sourceSon.clip = this.sonHurt;
            // The clip is reassigned on each hit, and a pitch between 0.5 and 1.5 keeps repeated
            // hits from sounding the same.
            this.sourceSon.pitch = UnityEngine.Random.Range(0.5f, 1.5f);
            this.sourceSon.Play();
            Destroy(other.gameObject);
        }
    }

    private double etatRotation = 10f;
    private double etatRotation1;
    private double etatRotation2;
    private double etatRotation3;
    private double etatRotation4;
    private double etatRotation5;
    private double etatRotation6;
    private Transform cube1;
    private Transform cube2;
    private Transform cube3;
    private Transform cube4;
    private Transform cube5;
    private Transform cube6;
    /// <summary>
    /// sens is 1 or -1 and sets the direction of each vertical step.
    /// </summary>
    public double sens;
    private double vitesse;
    /// <summary>
    /// This prefab is cloned at the object's position with no rotation on every bullet hit.
    /// </summary>
    public Transform particules;
    public AudioClip sonLife;
    public AudioClip sonHurt;
    private AudioSource sourceSon;
}
