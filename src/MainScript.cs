/*
 * Builds a scene procedurally at startup and drives a full-screen fade overlay. Start calls
 * GenerateForest, which places tree prefabs along circles, lines and a spiral through
 * GenerateArbre, and also spawns snakes, vertical movers and a band of particles. Each tree's
 * colour comes from six-character hex strings through HexToColor, FadeColor or RandomCouleur, and
 * each tree is recorded in tabTrees so ToutBlanc can reach it later. OnGUI moves alphaFade toward
 * 0 or 1 according to fadeDir, which fadeIn, fadeOut and the GoEnd coroutine set; GoEnd ends by
 * loading scene 2.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class MainScript : MonoBehaviour
{
    public Transform arbre = null;
    public Transform serpent = null;
    public Transform particule = null;
    public Transform vertic = null;
    /// <summary>
    /// Every tree made by GenerateArbre is stored here; lengthTabTrees holds the count and is also
    /// the index of the next write, so the two must change together.
    /// </summary>
    Array tabTrees = new Array();
    double lengthTabTrees = 0;
    public Texture2D fadeOutTexture;
    public float fadeSpeed = 0.2f;
    /// <summary>
    /// Unity draws lower GUI.depth values on top, so -1000 keeps the overlay above other GUI drawn
    /// at higher depths.
    /// </summary>
    int drawDepth = -1000;
    float alphaFade = 1.0f;
    /// <summary>
    /// -1 lowers alphaFade toward transparent, +1 raises it toward opaque; OnGUI reads it on every
    /// call.
    /// </summary>
    int fadeDir = -1;

    Transform lantiboss;
    Transform leboss;

    public virtual void Start()
    {
        // Trees are generated before the fade starts, so the scene is already built while the
        // overlay is still opaque.
        GenerateForest();
        Screen.showCursor = false;

        // Starting fully opaque with fadeDir -1 reveals the scene gradually rather than showing it
        // at once.
        this.alphaFade = 1;
        this.fadeIn();
        // Needs objects named AntiBoss and Boss, each with a ParticleSystem; if either object or
        // component is absent, the lines below throw a NullReferenceException.
        this.lantiboss = GameObject.Find("AntiBoss").transform;
        this.leboss = GameObject.Find("Boss").transform;
        ((ParticleSystem)this.lantiboss.gameObject.GetComponent(typeof(ParticleSystem))).Clear();
        ((ParticleSystem)this.lantiboss.gameObject.GetComponent(typeof(ParticleSystem))).Pause();
        ((ParticleSystem)this.leboss.gameObject.GetComponent(typeof(ParticleSystem))).Clear();
        ((ParticleSystem)this.leboss.gameObject.GetComponent(typeof(ParticleSystem))).Pause();

    }

    public virtual void OnGUI()
    {
        // The step is scaled by deltaTime; with fadeSpeed 0.2 and a deltaTime of 0.02, alphaFade
        // changes by 0.004 per call.
        this.alphaFade = this.alphaFade + this.fadeDir * this.fadeSpeed * Time.deltaTime;
        // Clamping stops alphaFade from drifting past 0 or 1, so reversing fadeDir takes effect
        // straight away.
        this.alphaFade = Mathf.Clamp01(this.alphaFade);
        Color color = GUI.color;
        color.a = this.alphaFade;
        GUI.color = color;
        GUI.depth = this.drawDepth;
        // GUI.color's alpha, set just above, makes the full-screen texture partly transparent.
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.fadeOutTexture);
    }

    public virtual void fadeIn()
    {
        this.fadeDir = -1;
    }

    public virtual void fadeOut()
    {
        this.fadeDir = 1;
    }

    public virtual void Update()
    {

    }

    public virtual void GenerateForest()
    {
        // Each call draws its colours from a hex pair, and the last argument sets the trees' x
        // scale; Degrade circles pick a random point between the two colours for each tree.
        GenerateCircle(0, 0, 1000, 200, "Degrade", new Array(new string[] { "888888", "FFFFFF" }), 200);
        GenerateCircle(0, 0, 900, 200, "Degrade", new Array(new string[] { "000000", "888888" }), 200);
        GenerateCircle(0, 0, 700, 200, "Degrade", new Array(new string[] { "452029", "AD7409" }), 100);
        GenerateCircle(0, 0, 100, 200, "Degrade", new Array(new string[] { "FFFF00", "FF0000" }), 10);
        GenerateLigne(new Vector2(-200, -400), new Vector2(0, 400), 30, "DegradeLineaire", new Array(new string[] { "FF5500", "C3FF5C" }), 40);
        GenerateLigne(new Vector2(200, -400), new Vector2(0, 400), 30, "DegradeLineaire", new Array(new string[] { "FF5500", "C3FF5C" }), 40);
        GenerateLigne(new Vector2(-200, -380), new Vector2(0, -480), 14, "DegradeLineaire", new Array(new string[] { "FF5500", "000000" }), 18);
        GenerateLigne(new Vector2(200, -380), new Vector2(0, -480), 14, "DegradeLineaire", new Array(new string[] { "FF5500", "000000" }), 18);
        GenerateCircle(180, 180, 340, 140, "Degrade", new Array(new string[] { "FFFFFF", "99FF00" }), 80);
        GenerateCircle(-250, -250, 500, 140, "Degrade", new Array(new string[] { "003B02", "27DB54" }), 80);
        GenerateLigne(new Vector2(140, 900), new Vector2(900, 0), 20, "DegradeRandom", new Array(new string[] { "FF005D", "FFDD00" }), 40);
        GenerateLigne(new Vector2(140, -900), new Vector2(900, 0), 20, "DegradeRandom", new Array(new string[] { "FF005D", "FFDD00" }), 40);
        GenerateCircle(950, 0, 50, 100, "Degrade", new Array(new string[] { "FFFF00", "FF00FF" }), 5);
        GenerateCircle(950, 0, 50, 100, "Degrade", new Array(new string[] { "00FFFF", "FFFFFF" }), 5);
        GenerateLigne(new Vector2(-114, 737), new Vector2(-728, 544), 30, "DegradeRandom", new Array(new string[] { "4FCCE8", "16488A" }), 40);
        GenerateLigne(new Vector2(-728, 544), new Vector2(-267, 122), 30, "DegradeRandom", new Array(new string[] { "4FCCE8", "16488A" }), 40);
        GenerateLigne(new Vector2(-267, 122), new Vector2(-114, 737), 30, "DegradeRandom", new Array(new string[] { "4FCCE8", "16488A" }), 40);
        GenerateCircle(-325, 451, 50, 100, "Degrade", new Array(new string[] { "FFFFFF", "B9D5FA" }), 10);
        GenerateCircle(-325, 451, 20, 10, "Degrade", new Array(new string[] { "FFFFFF", "B9D5FA" }), 10);
        GenerateSpirale(430, -350, 100, 180, "DegradeLineaire", new Array(new string[] { "1600D9", "FFFFFF" }), 20);
        GenerateLigne(new Vector2(-550, -450), new Vector2(-650, -550), 15, "DegradeRandom", new Array(new string[] { "FFFF00", "000000" }), 20);
        GenerateLigne(new Vector2(-450, -550), new Vector2(-550, -650), 15, "DegradeRandom", new Array(new string[] { "FFFF00", "000000" }), 20);
        GenerateLigne(new Vector2(-550, -450), new Vector2(-550, -650), 15, "DegradeRandom", new Array(new string[] { "FFFF00", "000000" }), 20);
        GenerateLigne(new Vector2(-650, -550), new Vector2(-450, -550), 15, "DegradeRandom", new Array(new string[] { "FFFF00", "000000" }), 20);
        // The counts passed here decide how many snakes, vertical movers and particles are
        // spawned.
        GenerateSerpent(10);
        GenerateVerti(20);
        GenerateVoieLactee(0, 0, 500, 100, 1000);

    }

    public virtual void GenerateCircle(double centerX, double centerY, double radius, int nombre, string modeColor, Array tabColor, double scale)
    {
        for (int i = 0; i < nombre; i++)
        {
            // The integer overload of Random.Range returns 0 to 89; Mathf.Cos and Mathf.Sin take
            // radians, so this picks one of 90 fixed points spread round the circle, and a point
            // can be chosen twice.
            double angle = UnityEngine.Random.Range(0, 90);
            double X = radius * Mathf.Cos((float)angle) + centerX;
            double Y = radius * Mathf.Sin((float)angle) + centerY;

            // Only Unique, Degrade and Random produce trees here; any other mode string places
            // nothing.
            if (modeColor == "Unique")
            {
                GenerateArbre(X, Y, HexToColor((string)tabColor[0]), scale);
            }
            else if (modeColor == "Degrade")
            {
                GenerateArbre(X, Y, this.FadeColor((string)tabColor[0], (string)tabColor[1], UnityEngine.Random.Range(0f, 1f)), scale);
            }
            else if (modeColor == "Random")
            {
                GenerateArbre(X, Y, this.RandomCouleur((string)tabColor[0], (string)tabColor[1]), scale);
            }
        }
    }
    public virtual void GenerateSpirale(double centerX, double centerY, double radius, int nombre, string modeColor, Array tabColor, double scale)
    {
        for (float i = 0; (i < nombre); i = i + 1f)
        {
            // The angle grows from 0 to just under 22.5 radians (about 3.6 turns) while the radius
            // shrinks linearly; with nombre 180 and i 90 the angle is 11.25 and the radius is half
            // of radius.
            double angle = (0.5f * i / nombre) * 45f;
            double X = (radius * (1f - (i / nombre))) * Mathf.Cos((float)angle) + centerX;
            double Y = (radius * (1f - (i / nombre))) * Mathf.Sin((float)angle) + centerY;

            if (modeColor == "Unique")
            {
                GenerateArbre(X, Y, HexToColor((string)tabColor[0]), scale);
            }
            else if (modeColor == "DegradeRandom")
            {
                GenerateArbre(X, Y, this.FadeColor((string)tabColor[0], (string)tabColor[1], UnityEngine.Random.Range(0f, 1f)), scale);
            }
            else if (modeColor == "DegradeLineaire")
            {
                // i/(nombre-1) runs from 0 at the first tree to exactly 1 at the last, so the
                // spiral starts at the first colour and ends at the second.
                GenerateArbre(X, Y, this.FadeColor((string)tabColor[0], (string)tabColor[1], (i / (nombre - 1f))), scale);
            }
            else if (modeColor == "Random")
            {
                GenerateArbre(X, Y, this.RandomCouleur((string)tabColor[0], (string)tabColor[1]), scale);
            }

        }


    }
    public virtual void GenerateLigne(Vector2 pointA, Vector2 pointB, double nombre, string modeColor, Array tabColor, double scale)
    {
        for (int i = 0; i < nombre; i++)
        {
            double angle = UnityEngine.Random.Range(0, 90);
            // Uses (i+1)/nombre, so the first tree lies one step past pointA and the last sits
            // exactly on pointB; pointA itself gets no tree. For A(-200,-400), B(0,400) and 30
            // trees, the first is near (-193.3,-373.3).
            double X = pointA.x + ((i + 1) * (pointB.x - pointA.x) / nombre);
            double Y = pointA.y + ((i + 1) * (pointB.y - pointA.y) / nombre);

            if (modeColor == "Unique")
            {
                GenerateArbre(X, Y, HexToColor((string)tabColor[0]), scale);
            }
            else if (modeColor == "DegradeLineaire")
            {
                // Here the ratio comes from i, not from the (i+1) step used for position, so the
                // colour reaches the second hex only at the last tree.
                GenerateArbre(X, Y, this.FadeColor((string)tabColor[0], (string)tabColor[1], (i / (nombre - 1f))), scale);
            }
            else if (modeColor == "DegradeRandom")
            {
                GenerateArbre(X, Y, this.FadeColor((string)tabColor[0], (string)tabColor[1], UnityEngine.Random.Range(0f, 1f)), scale);
            }
            else if (modeColor == "Random")
            {
                GenerateArbre(X, Y, this.RandomCouleur((string)tabColor[0], (string)tabColor[1]), scale);
            }

        }
    }
    public virtual void GenerateVoieLactee(double centerX, double centerY, int radiusMoyen, int epaisseur, int nombre)
    {
        for (int i = 0; (i < nombre); i++)
        {
            double angle = UnityEngine.Random.Range(0, 90);
            // X and Y each draw their own integer radius in [radiusMoyen-epaisseur,
            // radiusMoyen+epaisseur), so the particles fill a band rather than a thin ring.
            double X = UnityEngine.Random.Range((radiusMoyen - epaisseur), (radiusMoyen + epaisseur)) * Mathf.Cos((float)angle) + centerX;
            double Y = UnityEngine.Random.Range((radiusMoyen - epaisseur), (radiusMoyen + epaisseur)) * Mathf.Sin((float)angle) + centerY;

            double Z;
            // tirage lies in [0,10): values from 9 up (about 10%) spread height by ±200, values
            // from 6 (about 30%) by ±150, and the rest by ±50.
            double tirage = UnityEngine.Random.Range(0f, 10f);

            if (tirage >= 9)
            {
                Z = UnityEngine.Random.Range(-200f, 200f);
            }
            else if (tirage >= 6)
            {
                Z = UnityEngine.Random.Range(-150f, 150f);
            }
            else
            {
                Z = UnityEngine.Random.Range(-50f, 50f);
            }

            // The height goes in the second Vector3 slot, so the band lies flat in the ground
            // plane with Z as vertical spread.
            Transform tempGO = (Transform)Instantiate(particule, new Vector3((float)X, (float)Z, (float)Y), Quaternion.identity);

            // Each quaternion component is read, changed and written back in turn, because
            // localRotation returns a copy.
            Quaternion rotation = tempGO.transform.localRotation;
            rotation.x = UnityEngine.Random.Range(0f, 1f);
            tempGO.transform.localRotation = rotation;
            rotation = tempGO.transform.localRotation;
            rotation.y = UnityEngine.Random.Range(0f, 1f);
            tempGO.transform.localRotation = rotation;
            rotation = tempGO.transform.localRotation;
            rotation.z = UnityEngine.Random.Range(0f, 1f);
            tempGO.transform.localRotation = rotation;

            // The same random value is used for all three axes, so each particle is scaled
            // uniformly by 1 to 3.
            float taille = UnityEngine.Random.Range(1f, 3f);
            Vector3 echelle = tempGO.transform.localScale;
            echelle.z = taille;
            tempGO.transform.localScale = echelle;
            echelle = tempGO.transform.localScale;
            echelle.y = taille;
            tempGO.transform.localScale = echelle;
            echelle = tempGO.transform.localScale;
            echelle.x = taille;
            tempGO.transform.localScale = echelle;

        }
    }

    public virtual void GenerateArbre(double X, double Y, Color colore, double scale)
    {
        // Trees stand at height 0; the 2D Y coordinate becomes world z.
        Transform tempGO = (Transform)Instantiate(arbre, new Vector3((float)X, 0, (float)Y), Quaternion.identity);
        tempGO.renderer.material.color = colore;

        Vector3 echelle = tempGO.localScale;
        // Only x is changed, so y and z keep the prefab's scale.
        echelle.x = (float)scale;
        tempGO.localScale = echelle;

        tabTrees[(int)lengthTabTrees] = tempGO;
        lengthTabTrees = lengthTabTrees + 1;

        // Requires a TreeScript on the prefab and passes it the same colour applied to the
        // material.
        TreeScript script = (TreeScript)tempGO.gameObject.GetComponent("TreeScript");
        script.ColorToDecimal(colore);

    }
    public virtual void ToutBlanc()
    {
        // Walks only the lengthTabTrees entries written by GenerateArbre.
        for (int i = 0; i < lengthTabTrees; i++)
        {
            Transform caisse = (Transform)tabTrees[i];
            ((TreeScript)caisse.gameObject.GetComponent("TreeScript")).BlancGO();
        }
    }

    public virtual void GenerateSerpent(int nombre)
    {
        for (int i = 0; (i < nombre); i++)
        {
            // Snakes are placed at ground height in a 1400-by-1400 square centred on the origin.
            Vector3 pos = new Vector3(UnityEngine.Random.Range(-700f, 700f), 0, UnityEngine.Random.Range(-700f, 700f));
            Instantiate(serpent, pos, Quaternion.identity);
        }
    }

    public virtual void GenerateVerti(int nombre)
    {
        for (int i = 0; (i < nombre); i++)
        {
            // These objects may start anywhere from 3000 below to 3000 above the ground, inside a
            // 1600-by-1600 footprint.
            Vector3 pos = new Vector3(UnityEngine.Random.Range(-800f, 800f), UnityEngine.Random.Range(-3000f, 3000f), UnityEngine.Random.Range(-800f, 800f));
            Transform tempGO = (Transform)Instantiate(vertic, pos, Quaternion.identity);

            // A roughly even draw sets the object's sens to -1 or +1.
            if (UnityEngine.Random.Range(0f, 2f) <= 1f)
            {
                ((VertiScript)tempGO.gameObject.GetComponent(typeof(VertiScript))).sens = -1f;
            }
            else
            {
                ((VertiScript)tempGO.gameObject.GetComponent(typeof(VertiScript))).sens = 1f;
            }
        }
    }

    public virtual int HexToInt(char hexChar)
    {
        // The character is turned into a one-character string so the switch can match string
        // cases.
        string hex = (string.Empty + hexChar);
        switch (hex)
        {
            // Only digits and uppercase A–F are recognised; lowercase letters and any other
            // character fall to the default and count as 0.
            case "0":
            {
                return 0;
            }
            case "1":
            {
                return 1;
            }
            case "2":
            {
                return 2;
            }
            case "3":
            {
                return 3;
            }
            case "4":
            {
                return 4;
            }
            case "5":
            {
                return 5;
            }
            case "6":
            {
                return 6;
            }
            case "7":
            {
                return 7;
            }
            case "8":
            {
                return 8;
            }
            case "9":
            {
                return 9;
            }
            case "A":
            {
                return 10;
            }
            case "B":
            {
                return 11;
            }
            case "C":
            {
                return 12;
            }
            case "D":
            {
                return 13;
            }
            case "E":
            {
                return 14;
            }
            case "F":
            {
                return 15;
            }
            default:
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Expects at least six characters, in the form RRGGBB with no '#'; shorter strings throw.
    /// </summary>
    public virtual Color HexToColor(string color)
    {
        // Each channel is high digit times 16 plus low digit, over 255; "FF5500" gives red 1,
        // green 85/255 (about 0.333) and blue 0. Characters past index 5 are ignored.
        double red = (((HexToInt(color[1])) + ((HexToInt(color[0])) * 16f)) / 255);
        double green = (((HexToInt(color[3])) + ((HexToInt(color[2])) * 16f)) / 255);
        double blue = (((HexToInt(color[5])) + ((HexToInt(color[4])) * 16f)) / 255);

        return new Color((float)red, (float)green, (float)blue, 1f);

    }

    public virtual Color RandomCouleur(string couleur1, string couleur2)
    {
        Color color1 = HexToColor(couleur1);
        Color color2 = HexToColor(couleur2);

        // Each channel is drawn on its own between the two colours, so the result need not lie on
        // the straight line between them.
        return new Color(UnityEngine.Random.Range(color1.r, color2.r), UnityEngine.Random.Range(color1.g, color2.g), UnityEngine.Random.Range(color1.b, color2.b), 1f);
    }

    public virtual Color FadeColor(string color1, string color2, double ratio)
    {
        // The channels stay in 0–255 here and are divided by 255 only at the end, with the same
        // indexing as HexToColor.
        double red = ((HexToInt(color1[1])) + ((HexToInt(color1[0])) * 16f));
        double green = ((HexToInt(color1[3])) + ((HexToInt(color1[2])) * 16f));
        double blue = ((HexToInt(color1[5])) + ((HexToInt(color1[4])) * 16f));
        double red1 = ((HexToInt(color2[1])) + ((HexToInt(color2[0])) * 16f));
        double green1 = ((HexToInt(color2[3])) + ((HexToInt(color2[2])) * 16f));
        double blue1 = ((HexToInt(color2[5])) + ((HexToInt(color2[4])) * 16f));

        // Linear interpolation: FF5500 to C3FF5C at ratio 0.5 gives red 225, green 170 and blue
        // 46, each then divided by 255.
        red += (red1 - red) * ratio;
        green += (green1 - green) * ratio;
        blue += (blue1 - blue) * ratio;

        return new Color(((float)red / 255), ((float)green / 255), ((float)blue / 255), 1f);
    }
    public virtual System.Collections.IEnumerator GoEnd()
    {
        // A lower speed makes the fade to opaque last much longer than the opening fade-in.
        this.fadeSpeed = 0.015f;
        // Resetting alpha to 0 makes the fade start from fully transparent, whatever state the
        // overlay was in.
        this.alphaFade = 0;
        this.fadeOut();
        yield return new WaitForSeconds(30f);
        // The scene at build index 2 loads after the 30-second wait, however far the fade has got.
        Application.LoadLevel(2);
        yield break;
    }
    public virtual void Main()
    {

    }
}
