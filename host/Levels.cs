// The scenes' part, played by the host: builds each level's objects in code, the least that the scripts look up or use.
// Art is a blank 1x1 texture and each sound a named, silent clip.
using System;
using UnityEngine;

public static class Levels
{
	/// <summary>
	/// Level 0 gets Intro and 1 gets Game; any other number, 2 included, gets End. Engine.Load
	/// calls this only after emptying the scene, so each build starts with no live objects.
	/// </summary>
	public static void Build(int level)
	{
		if (level == 0) Intro();
		else if (level == 1) Game();
		else End();
	}

	static void Intro()
	{
		IntroTitle intro = Make("IntroTitle", 0, typeof(IntroTitle)).GetComponent<IntroTitle>();
		intro.fadeOutTexture = Art("fondu");
		intro.WELVABEXTexture = Art("logo");
	}

	static void End()
	{
		// Once Engine.Prefab takes this template out of the scene, it can be reached only through
		// end.arbre. No Start or Update runs on it, and GameObject.Find cannot see it.
		GameObject arbre = Make("Arbre", 0, typeof(Renderer));
		Engine.Prefab(arbre);
		EndTitle end = Make("EndTitle", 0, typeof(EndTitle)).GetComponent<EndTitle>();
		end.arbre = arbre.transform;
		end.style = new GUIStyle();
		end.endTitle = Art("titre");
		// These are the same 800 by 600 as Screen's default width and height.
		end.largeur = 800;
		end.hauteur = 600;
	}

	static void Game()
	{
		// One Impact template serves both head.particules and verti.particules below.
		Transform impact = Prefab(Make("Impact", 0, typeof(ParticleSystem)));

		GameObject arbre = Make("Arbre", 2, typeof(TreeScript), typeof(AudioSource), typeof(Renderer));
		TreeScript tree = arbre.GetComponent<TreeScript>();
		tree.son1 = new AudioClip("vent1");
		tree.son2 = new AudioClip("vent2");
		tree.son3 = new AudioClip("vent3");

		GameObject serpent = Make("Serpent", 3, typeof(MobHeadScript), typeof(AudioSource), typeof(Renderer));
		MobHeadScript head = serpent.GetComponent<MobHeadScript>();
		head.mobCorps = Prefab(Make("Corps", 0, typeof(MobCorpsScript), typeof(Renderer)));
		head.particules = impact;
		head.sonJump = new AudioClip("saut");
		head.sonHurt = new AudioClip("aie");

		GameObject vertic = Make("Verti", 10, typeof(VertiScript), typeof(AudioSource));
		VertiScript verti = vertic.GetComponent<VertiScript>();
		verti.particules = impact;
		verti.sonLife = new AudioClip("vie");
		verti.sonHurt = new AudioClip("choc");

		// The tag is set before Engine.Prefab because Instantiate copies the tag to each clone.
		// With a Rigidbody, this sphere of radius 1 is among the colliders that Physics tests
		// against every other collider.
		GameObject balle = Make("Balle", 1, typeof(Rigidbody), typeof(BulletScript));
		balle.tag = "bullet";

		// Each template becomes a prefab only after its script's fields are set. Instantiate
		// copies public field values, so every clone shares these same clips and templates.
		MainScript main = Make("MainScript", 0, typeof(MainScript)).GetComponent<MainScript>();
		main.arbre = Prefab(arbre);
		main.serpent = Prefab(serpent);
		main.particule = Prefab(Make("Particule", 0));
		main.vertic = Prefab(vertic);
		main.fadeOutTexture = Art("fondu");

		// Centre must be live when joueur.center is looked up, because GameObject.Find searches
		// only the scene.
		Make("Centre", 0);
		GameObject perso = Make("Perso", 2, typeof(PersoScript), typeof(AudioSource), typeof(Rigidbody));
		GameObject camera = Make("Camera", 0, typeof(Camera), typeof(NoiseAndGrain));
		camera.transform.parent = perso.transform;
		// Each target is placed before it is parented. The parent setter keeps the world position,
		// so with the camera at the origin and unturned, both targets end up 0.33 ahead on z.
		foreach (GameObject target in new[] { Make("TheTarget", 0), Make("TheTargetCentre", 0, typeof(Renderer)) })
		{
			target.transform.position = new Vector3(0, 0, 0.33f);
			target.transform.parent = camera.transform;
		}
		PersoScript joueur = perso.GetComponent<PersoScript>();
		joueur.center = GameObject.Find("Centre").transform;
		joueur.mainCamera = camera.GetComponent<Camera>();
		Prefab(balle);
		// joueur.balle holds the template's Rigidbody. When Instantiate is given a component, it
		// clones the whole object and returns the clone's Rigidbody.
		joueur.balle = balle.GetComponent<Rigidbody>();
		joueur.tabSonTir = new AudioClip[8];
		for (int i = 0; i < 8; i++) joueur.tabSonTir[i] = new AudioClip("note" + i);

		// Boss has a Rigidbody, so Physics moves it by its velocity and tests it against other
		// colliders. AntiBoss has none, so only objects with a Rigidbody can overlap it.
		GameObject boss = Make("Boss", 10, typeof(BossScript), typeof(ParticleSystem), typeof(Rigidbody));
		boss.tag = "boss";
		boss.transform.position = new Vector3(0, 0, -600);
		GameObject antiBoss = Make("AntiBoss", 20, typeof(ParticleSystem));
		antiBoss.tag = "antiboss";
		antiBoss.transform.position = new Vector3(0, 0, 260);
		Make("CoeurPrison", 0, typeof(ParticleSystem)).transform.position = new Vector3(0, 0, 260);

		// The object and its clip share the name, so Play prints lines such as "sound SonBossBoom
		// SonBossBoom pitch 1.00".
		foreach (string name in new[] { "BruitHurt", "BruitBoost", "SonBossBoom" })
			Make(name, 0, typeof(AudioSource)).audio.clip = new AudioClip(name);
		// The hum plays from the start, as the scene's source would on awake; PersoScript sets its volume.
		GameObject.Find("BruitBoost").audio.Play();

		for (int i = 0; i < 5; i++)
		{
			GameObject cle = Make("Cle" + i, 5, typeof(CleScript), typeof(AudioSource), typeof(Renderer));
			cle.tag = "cle";
			// The keys sit at z 40, 80, 120, 160 and 200, each with a radius 5 sphere and its
			// index in numero.
			cle.transform.position = new Vector3(0, 0, 40 * (i + 1));
			CleScript script = cle.GetComponent<CleScript>();
			script.numero = i;
			script.sonActive = new AudioClip("active");
			script.sonAnnule = new AudioClip("annule");
			script.sonOpen = new AudioClip("ouvert");
		}
		for (int i = 1; i <= 6; i++) Make("Cube" + i, 0);
		Make("Sphere", 0, typeof(SphereScript), typeof(AudioSource), typeof(ParticleSystem));
	}

	/// <summary>A scene object with these components, and a sphere collider when the radius is not 0.</summary>
	static GameObject Make(string name, float radius, params Type[] parts)
	{
		GameObject made = new GameObject(name);
		foreach (Type part in parts) made.AddComponent(part);
		// A radius of 0 or less adds no collider, so Physics never sees the object.
		if (radius > 0) made.AddComponent<Collider>().radius = radius;
		return made;
	}

	static Transform Prefab(GameObject template)
	{
		// Out of the scene, the template runs no Start, Update or OnGUI and takes part in no
		// physics. The transform is returned for the fields that hold Transforms.
		Engine.Prefab(template);
		return template.transform;
	}

	static Texture2D Art(string name)
	{
		// The size is ignored and no pixels are kept; the name is what GUI.DrawTexture prints as
		// "drawn" plus the name.
		Texture2D art = new Texture2D(1, 1);
		art.name = name;
		return art;
	}
}
