// One test for each part of the game, through the host's levels and the stand-in's frames.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Engine, Screen, GUI and Random are static, so some state carries from one test to the next.
/// Engine.Load clears the scene, routines and invokes, but Screen.showCursor has to be set back by
/// hand. Random's single seeded generator makes each draw depend on what ran before, which is why
/// counts of random events are checked as ranges.
/// </summary>
public class GameTests : Play
{
	[Fact]
	public void IntroDrawsTheLogoFadesFromTwoAndAHalfSecondsAndLoadsTheGameOnce()
	{
		Start(0, 150);
		Assert.Single(Printed("drawn logo"));
		// GUI.Begin resets GUI.color to white each frame before OnGUI, so the alpha read here is
		// what the last OnGUI left.
		Assert.Equal(1f, GUI.color.a);
		Run(90);
		Assert.InRange(GUI.color.a, 0.5f, 0.6f);
		Run(90);
		// Application.LoadLevel only sets Engine.nextLevel. The load happens at the end of that
		// frame's Step, so loadedLevel moves to 1 one frame later.
		Assert.Equal(0, Application.loadedLevel);
		Run(1);
		Assert.Equal(1, Application.loadedLevel);
		Run(60);
		// A single "level 1 loaded" line after a further second shows that the load is requested
		// only once.
		Assert.Single(Printed("level 1 loaded"));

		Start(0, 1);
		Run(1, KeyCode.Escape);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void WorldGrowsTheForestSnakesMoversAndMilkyWayAndFadesIn()
	{
		Screen.showCursor = true;
		Start(1, 3);
		GameObject[] trees = All("Arbre(Clone)");
		// There are 1848 tree clones in eight distinct scales, from 5 to 200.
		Assert.Equal(1848, trees.Length);
		Assert.Equal(new float[] { 5, 10, 18, 20, 40, 80, 100, 200 }, trees.Select(t => t.transform.localScale.x).Distinct().OrderBy(x => x));
		// The outer ring, between 888888 and FFFFFF.
		GameObject[] ring = trees.Where(t => Math.Abs(Vector3.Distance(t.transform.position, new Vector3(0, 0, 0)) - 1000) < 0.1f && t.transform.localScale.x == 200).ToArray();
		// Two hundred trees make up that ring, each with its red channel equal to its blue.
		Assert.Equal(200, ring.Length);
		Assert.All(ring, t => { Color c = t.renderer.material.color; Assert.InRange(c.r, 0x88 / 255f - 1e-4f, 1); Assert.Equal(c.r, c.b); });
		Assert.Equal(10, All("Serpent(Clone)").Length);
		// There are seven body clones for each of the ten snake heads.
		Assert.Equal(70, All("Corps(Clone)").Length);
		Assert.Equal(20, All("Verti(Clone)").Length);
		GameObject[] particles = All("Particule(Clone)");
		Assert.Equal(1000, particles.Length);
		// Every particle lies 400 to 600 from the y axis and within 200 of y = 0.
		Assert.All(particles, p =>
		{
			Vector3 v = p.transform.position;
			Assert.InRange(Mathf.Sqrt(v.x * v.x + v.z * v.z), 400, 600);
			Assert.InRange(v.y, -200, 200);
		});
		Assert.False(Screen.showCursor);
		// ParticleSystem.isPlaying starts true, so false here means the level paused both systems.
		Assert.False(Find("Boss").GetComponent<ParticleSystem>().isPlaying);
		Assert.False(Find("AntiBoss").GetComponent<ParticleSystem>().isPlaying);
		Run(147);
		// At this point the fade-in's alpha is about half, and it reaches 0 after 150 more frames.
		Assert.InRange(GUI.color.a, 0.49f, 0.51f);
		Run(150);
		Assert.Equal(0f, GUI.color.a, 4);
	}

	[Fact]
	public void MovingWalksWithFrictionBoostsTurnsHumsQuitsAndRestarts()
	{
		Start(1);
		AudioSource hum = Find("BruitBoost").audio;
		Run(60, KeyCode.W);
		float walked = Perso.position.z;
		// Sixty frames of W move Perso more than 5 along +z with no drift on x, and they raise the
		// hum's volume.
		Assert.True(walked > 5);
		Assert.Equal(0f, Perso.position.x, 3);
		Assert.True(hum.volume > 0.03f);
		Run(120);
		Assert.Equal(0f, hum.volume, 2);
		float stopped = Perso.position.z;
		// With no key held, Perso keeps sliding forward while the hum fades to 0.
		Assert.True(stopped > walked);
		Run(60, KeyCode.S);
		Assert.True(Perso.position.z < stopped);
		Run(60, KeyCode.A);
		Assert.True(Perso.position.x < -5);
		Run(120, KeyCode.D);
		Assert.True(Perso.position.x > 0);
		Run(120);
		float from = Perso.position.z;
		Run(60, KeyCode.Z);
		// Z alone gives the plain distance for one second, which is the baseline for the boost.
		float plain = Perso.position.z - from;
		Run(120);
		from = Perso.position.z;
		Run(60, KeyCode.LeftShift, KeyCode.W);
		Assert.InRange((Perso.position.z - from) / plain, 4.4f, 4.6f);
		Run(120);
		from = Perso.position.x;
		// A quarter turn: the smoothed mouse adds up to 6 degrees for each unit of each frame.
		Mouse(15, 1);
		Run(60, KeyCode.W);
		// After the quarter turn, W moves Perso along +x.
		Assert.True(Perso.position.x - from > 5);

		// Return reloads level 1, which prints "level 1 loaded" a second time.
		Run(1, KeyCode.Return);
		Assert.Equal(2, Printed("level 1 loaded").Length);
		Run(1);
		// The rebuilt Perso starts again at z 0.
		Assert.Equal(0f, Perso.position.z);
		Run(1, KeyCode.Escape);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ShootingFiresAtMostEveryFifthOfASecondWithTheMelodyNeverWhileBoosting()
	{
		Start(1);
		Clear("Serpent(Clone)");
		Clear("Verti(Clone)");
		Run(60, KeyCode.Mouse0);
		// Shots at least 12 frames apart give five in 60 frames. Word 2 of each "sound Perso" line
		// is the clip name.
		Assert.Equal(new[] { "note0", "note0", "note1", "note1", "note2" }, Printed("sound Perso").Select(l => l.Split(' ')[2]));
		GameObject[] bullets = All("Balle(Clone)");
		Assert.Equal(5, bullets.Length);
		Assert.All(bullets, b => { Assert.Equal(0f, b.transform.position.x, 3); Assert.True(b.transform.position.z > 1); });
		// Bullets fly along +z from x 0, so the first one fired is the furthest.
		Assert.True(bullets[0].transform.position.z > bullets[4].transform.position.z);
		Run(100);
		Assert.Equal(5, All("Balle(Clone)").Length);
		Run(100);
		// The bullets outlive 100 frames but are gone 100 frames after that.
		Assert.Empty(All("Balle(Clone)"));

		Renderer aim = Find("TheTargetCentre").renderer;
		Run(1, KeyCode.LeftShift);
		Run(30, KeyCode.LeftShift, KeyCode.Mouse0);
		// While boosting, firing plays no note, so the count stays at five.
		Assert.Equal(5, Printed("sound Perso").Length);
		// The aim's centre is black while boosting and turns white again two frames after
		// LeftShift is released.
		Assert.Equal(Color.black, aim.material.color);
		Run(2);
		Assert.Equal(Color.white, aim.material.color);
	}

	[Fact]
	public void KeysTouchedInOrderTurnBlackAndFreeTheHeart()
	{
		Start(1);
		// Cle0 is built at (0, 0, 40); one frame later it has moved off that point, by at most
		// 0.35.
		Vector3 jitter = Find("Cle0").transform.position;
		Run(1);
		Assert.NotEqual(jitter, Find("Cle0").transform.position);
		Assert.InRange(Vector3.Distance(jitter, new Vector3(0, 0, 40)), 0, 0.35f);
		// Eight hundred frames of walking forward take Perso past the keys at z 40 to 200 in
		// order. Word 1 of each " active " line is the key's name.
		Run(800, KeyCode.W);
		Assert.Equal(new[] { "Cle0", "Cle1", "Cle2", "Cle3", "Cle4" }, Printed(" active ").Select(l => l.Split(' ')[1]));
		Assert.Equal(5, Printed("Flash shown").Length);
		for (int i = 0; i < 5; i++) Assert.Equal(Color.black, Find("Cle" + i).renderer.material.color);
		// Once all five keys are black, the CoeurPrison and AntiBoss particles play, and only Cle4
		// sounds "ouvert".
		Assert.True(Find("CoeurPrison").GetComponent<ParticleSystem>().isPlaying);
		Assert.True(Find("AntiBoss").GetComponent<ParticleSystem>().isPlaying);
		Assert.Single(Printed("Cle4 ouvert"));
	}

	[Fact]
	public void BossChasesAndHurtsAtMostEveryThreeSecondsUntilDestroyed()
	{
		Start(1);
		Transform boss = Find("Boss").transform;
		float from = boss.position.z;
		Run(10);
		// The boss covers 9 units in 10 frames, which is 54 a second at 60 frames a second.
		Assert.Equal(from + 9, boss.position.z, 2);
		Forget();
		// Perso's radius 2 sphere is at the origin, so the boss's radius 10 sphere at distance 5
		// overlaps it.
		boss.position = new Vector3(0, 0, -5);
		Run(2);
		string[] hurt = Printed("sound BruitHurt");
		Assert.Single(hurt);
		// Word 4 of the line is the pitch, checked from 0.5 to 1.5.
		Assert.InRange(float.Parse(hurt[0].Split(' ')[4], System.Globalization.CultureInfo.InvariantCulture), 0.5f, 1.5f);
		// The Flash shows with a red of 0 and hides 18 frames later.
		Assert.Single(Printed("Flash shown RGBA(0.000"));
		Run(18);
		Assert.Single(Printed("Flash hidden"));
		Run(160);
		// The 2 + 18 + 160 = 180 frames, three seconds, still give one hurt; 10 more frames give
		// the second.
		Assert.Single(Printed("sound BruitHurt"));
		Run(10);
		Assert.Equal(2, Printed("sound BruitHurt").Length);
		// With BossScript.destroyed set, the boss neither hurts nor moves for 300 frames.
		Find("Boss").GetComponent<BossScript>().destroyed = true;
		Vector3 still = boss.position;
		Run(300);
		Assert.Equal(2, Printed("sound BruitHurt").Length);
		Assert.Equal(still, boss.position);

		// At 30 frames a second the boss covers the same ground in the same time.
		Start(1, 2, 30);
		boss = Find("Boss").transform;
		from = boss.position.z;
		Run(5);
		// Five frames at 30 a second also cover 9 units, so the speed is scaled by Time.deltaTime.
		Assert.Equal(from + 9, boss.position.z, 2);
	}

	[Fact]
	public void EndingFlashesWhitensEveryTreeFadesOutAndLoadsTheEndLevel()
	{
		Start(1);
		// Perso stands past AntiBoss at z 260, with the boss between them at 150.
		Perso.position = new Vector3(0, 0, 300);
		Find("Boss").transform.position = new Vector3(0, 0, 150);
		Run(100);
		Assert.Equal(new[] { "ok" }, Printed("ok"));
		Run(240);
		// The next 240 frames bring four FlashB, four FlashN and eight SonBossBoom sounds.
		Assert.Equal(4, Printed("FlashB shown").Length);
		Assert.Equal(4, Printed("FlashN shown").Length);
		Assert.Equal(8, Printed("sound SonBossBoom").Length);
		Run(120);
		Assert.Equal(5, Printed("FlashN shown").Length);
		// Two seconds later come a fifth FlashN and a last boom at pitch 0.25, and every tree is
		// white.
		Assert.Equal("sound SonBossBoom SonBossBoom pitch 0.25", Printed("sound SonBossBoom").Last());
		Assert.All(All("Arbre(Clone)"), t => Assert.Equal(Color.white, t.renderer.material.color));
		// GoEnd starts 2 s after the last flash, and loads the end level 30 s later.
		Run(120 + 30 * 60 - 20);
		Assert.Equal(1, Application.loadedLevel);
		// Twenty frames before the load, the fade-out's alpha is between 0.4 and 0.5.
		Assert.InRange(GUI.color.a, 0.4f, 0.5f);
		Run(20);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void SnakesGrowShrinkingGreyBodiesJumpAtRandomAndHopWhenHit()
	{
		Start(1, 3);
		GameObject[] bodies = All("Corps(Clone)");
		for (int k = 1; k <= 7; k++)
		{
			// For each k from 1 to 7, ten bodies have scale 0.095k and ten have green k/6, one of
			// each per snake.
			Assert.Equal(10, bodies.Count(b => Math.Abs(b.transform.localScale.x - k * 0.095f) < 1e-4f));
			Assert.Equal(10, bodies.Count(b => Math.Abs(b.renderer.material.color.g - k / 6f) < 1e-4f));
		}
		Assert.All(bodies, b => Assert.Equal(b.renderer.material.color.r, b.renderer.material.color.b));
		Transform head = All("Serpent(Clone)")[0].transform;
		// These are the seven bodies nearest the first head, largest first.
		Transform[] segments = bodies.Select(b => b.transform).OrderBy(b => Vector3.Distance(b.position, head.position)).Take(7).OrderByDescending(b => b.localScale.x).ToArray();

		Clear("Verti(Clone)");
		// The head is placed 12 ahead on z, where the next shot reaches it.
		head.position = new Vector3(0, 0, 12);
		Run(1, KeyCode.Mouse0);
		int[] hops = new int[7];
		float[] heights = segments.Select(s => s.position.y).ToArray();
		for (int frame = 1; frame <= 60; frame++)
		{
			Run(1);
			for (int i = 0; i < 7; i++)
			{
				// A segment counts as hopping on the first frame its y rises by more than 3.
				if (hops[i] == 0 && segments[i].position.y - heights[i] > 3) hops[i] = frame;
				heights[i] = segments[i].position.y;
			}
		}
		Assert.Single(All("Impact(Clone)"));
		Assert.Single(Printed("Serpent(Clone) aie"));
		Assert.Empty(All("Balle(Clone)"));
		// Each segment hops 5 to 7 frames after the one before it.
		for (int i = 1; i < 7; i++) Assert.InRange(hops[i] - hops[i - 1], 5, 7);
		Run(600);
		// Ten more seconds give at least one random jump.
		Assert.NotEmpty(Printed("Serpent(Clone) saut"));
	}

	[Theory, InlineData(60), InlineData(30)]
	public void MoversRiseOrFallAFrameAtATimeAndTakeBullets(int frameRate)
	{
		Start(1, 3, frameRate);
		VertiScript[] movers = All("Verti(Clone)").Select(m => m.GetComponent<VertiScript>()).ToArray();
		// sens is negative for 5 to 15 of the 20 movers.
		Assert.InRange(movers.Count(m => m.sens < 0), 5, 15);
		float[] heights = movers.Select(m => m.transform.position.y).ToArray();
		Run(1);
		for (int i = 0; i < movers.Length; i++)
			if (Math.Abs(heights[i]) < 998) Assert.Equal(72.0 / frameRate * movers[i].sens, movers[i].transform.position.y - heights[i], 3);

		Clear("Serpent(Clone)");
		movers[0].transform.position = new Vector3(0, 0, 20);
		// A mover placed at z 20 is hit by the next shot within 5 frames.
		Run(1, KeyCode.Mouse0);
		Run(5);
		Assert.Single(All("Impact(Clone)"));
		Assert.Single(Printed("Verti(Clone) choc"));
		Assert.Empty(All("Balle(Clone)"));
	}

	[Fact]
	public void TreesFaceThePlayerHumKeepTheirColourAsANumberAndTurnWhite()
	{
		Start(1, 3);
		Perso.position = new Vector3(100, 0, 100);
		Run(1);
		GameObject[] trees = All("Arbre(Clone)");
		Assert.All(trees, t =>
		{
			Vector3 toward = (Perso.position - t.transform.position).normalized;
			Vector3 facing = t.transform.rotation * new Vector3(0, 0, 1);
			// Every tree's +z axis points at Perso, now at (100, 0, 100), to within a cosine of
			// 0.999.
			Assert.True(facing.x * toward.x + facing.y * toward.y + facing.z * toward.z > 0.999f);
		});
		string[] hums = Printed("sound Arbre(Clone)");
		// The hum count comes from random draws, hence the range; only vent1, vent2 and vent3 are
		// played.
		Assert.InRange(hums.Length, 120, 260);
		Assert.Equal(new[] { "vent1", "vent2", "vent3" }, hums.Select(h => h.Split(' ')[2]).Distinct().OrderBy(c => c));

		TreeScript tree = trees[0].GetComponent<TreeScript>();
		tree.ColorToDecimal(Find("MainScript").GetComponent<MainScript>().HexToColor("AD7409"));
		// ColorToDecimal stores in the private field deciCouleur the number written by the same
		// hex digits the colour came from.
		Assert.Equal((double)0xAD7409, typeof(TreeScript).GetField("deciCouleur", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tree));
		tree.BlancGO();
		// BlancGO turns the tree's material white.
		Assert.Equal(Color.white, trees[0].renderer.material.color);
	}

	[Fact]
	public void SphereMakesAWhiteFlashThatShowsForTheTimeGiven()
	{
		Start(1, 1);
		Assert.Equal(2, Printed("particles Boss paused").Length);
		// This picks the one object named Flash whose GUITexture is white.
		GUITexture flash = All("Flash").Select(f => f.GetComponent<GUITexture>()).Single(f => f.color.Equals(Color.white));
		Assert.False(flash.enabled);
		Find("Sphere").GetComponent<SphereScript>().Flash(0.5f);
		Run(29);
		Assert.True(flash.enabled);
		Run(2);
		// Flash(0.5f) keeps the flash shown through 29 frames and hidden by frame 31, since 30
		// frames are 0.5 s.
		Assert.False(flash.enabled);
	}

	[Fact]
	public void EndGrowsARingOfTreesDrawsTheTitleTurnsWithTheMouseAndPlaysAgain()
	{
		Start(2, 45);
		// Right after the build, there are no tree clones and the title is not drawn yet.
		Assert.Empty(All("Arbre(Clone)"));
		Assert.Empty(Printed("drawn titre"));
		Run(10);
		Assert.Single(Printed("drawn titre"));
		GameObject[] trees = All("Arbre(Clone)");
		// The 40 trees stand on a ring of radius 200, with red at least 0xAA/255 and equal to
		// green.
		Assert.Equal(40, trees.Length);
		Assert.All(trees, t =>
		{
			Color c = t.renderer.material.color;
			Assert.InRange(c.r, 0xAA / 255f - 1e-4f, 1);
			Assert.Equal(c.r, c.g);
			Assert.Equal(200, Vector3.Distance(t.transform.position, new Vector3(0, 0, 0)), 2);
		});
		Transform view = Find("EndTitle").transform;
		Mouse(30, 10);
		// After Mouse(30, 10), EndTitle's rotation has a y part above 0.1.
		Assert.True(Math.Abs(view.rotation.y) > 0.1f);
		Run(1, KeyCode.Return);
		Assert.Equal(1, Application.loadedLevel);

		Start(2, 1);
		// Escape quits from the end level.
		Run(1, KeyCode.Escape);
		Assert.True(Engine.quit);
	}
}
