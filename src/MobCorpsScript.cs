/*
 * Moves a body each frame using four direction flags, a jump impulse and a circular wobble. Other
 * code sets these through UpdateCorpsMouvement, UpdateCorpsSaut, ReplaceCorps and decalCircle, and
 * Update then applies damped lateral and forward speed, a simulated height with gravity kept in
 * currentY, and a circular offset added each frame.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MobCorpsScript : MonoBehaviour
{
    Transform leperso = null;
    double vitlat = 0;
    double vitavant = 0;
    bool haut = false;
    bool bas = false;
    bool droite = false;
    bool gauche = false;
    double vitesse = 2;
    float friction = 0.95f;
    double vitesseChute = 0;
    double gravite = 0.2f;
    double compteCercle = 0;

    double rayonCercle = 1;

    /// <summary>
    /// A simulated height kept apart from transform.position.y; it only decides when gravity
    /// applies and when the body lands.
    /// </summary>
    double currentY = 0;
    Transform center = null;

    double tourneX = 0;
    double tourneY = 0;
    public virtual void Start()
    {
        // Needs objects named Perso and Centre; if either is missing, .transform throws.
        this.leperso = GameObject.Find("Perso").transform;
        this.center = GameObject.Find("Centre").transform;
    }

    public virtual void decalCircle(double combien, double rayon)
    {
        this.compteCercle = combien;
        this.rayonCercle = rayon;

    }

    public virtual void Update()
    {
        Mouvement();
    }

    public virtual void Mouvement()
    {
        // The phase grows by 0.1 each frame regardless of frame time. Because the offset is added
        // rather than set, the sum traces a loop about ten times rayonCercle across.
        this.compteCercle += 0.1f;
        this.tourneX = rayonCercle * Mathf.Cos((float)compteCercle);
        this.tourneY = rayonCercle * Mathf.Sin((float)compteCercle);

        // Speeds are local; with haut set, vitavant turns negative and -vitavant moves the body
        // along local +z.
        transform.Translate((float)vitlat, (float)-vitesseChute, (float)-vitavant);

        Vector3 position = transform.position;
        position.y = (float)(transform.position.y + tourneY);
        transform.position = position;

        position = transform.position;
        position.x = (float)(transform.position.x + tourneX);
        transform.position = position;

        // Friction is applied per frame: a speed of 1 becomes 0.95, then 0.9025.
        vitavant = vitavant * friction;
        vitlat = vitlat * friction;

        // A jump of force 2 moves currentY from 0 to 2 in the first frame, since gravity only
        // starts above 0, then to 3.8 and 5.4 as the fall speed rises by 0.2 each frame.
        if (currentY > 0)
        {
            vitesseChute = vitesseChute + gravite;
        }
        // On landing, the fall speed is cleared and world y snaps to the current wobble offset.
        if (currentY < 0)
        {

            vitesseChute = 0;
            position = transform.position;
            position.y = (float)tourneY;
            transform.position = position;
            currentY = 0;
        }
        currentY = (currentY - vitesseChute);


        if (gauche)
        {
            vitlat = vitlat - vitesse * Time.deltaTime;
        }
        if (droite)
        {
            vitlat = vitlat + vitesse * Time.deltaTime;
        }
        if (haut)
        {
            vitavant = vitavant - vitesse * Time.deltaTime;
        }
        if (bas)
        {
            vitavant = vitavant + vitesse * Time.deltaTime;
        }
    }
    public virtual void UpdateCorpsMouvement(bool ahaut, bool adroite, bool abas, bool agauche)
    {
        this.haut = ahaut;
        this.droite = adroite;
        this.bas = abas;
        this.gauche = agauche;
    }
    public virtual void UpdateCorpsSaut(double forceSaut)
    {
        this.vitesseChute = -forceSaut;
    }
    public virtual void ReplaceCorps(double X, bool ahaut, bool adroite, bool abas, bool agauche)
    {
        // The current wobble offset is added to X so the body does not jump sideways on the next
        // frame.
        double positionX = X + tourneX;
        Vector3 position = transform.position;

        position.x = (float)positionX;
        transform.position = position;

        this.haut = ahaut;
        this.droite = adroite;
        this.bas = abas;
        this.gauche = agauche;
    }
    public virtual void Main()
    {

    }
}
