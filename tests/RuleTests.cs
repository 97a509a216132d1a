// The rules the game rests on, related cases grouped.
using System.Linq;
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;

public class RuleTests : Play
{
	[Fact]
	public void ColoursComeFromRRGGBBPairs()
	{
		// One frame is enough here, since the checks call MainScript's colour helpers directly.
		Start(1, 1);
		MainScript main = Find("MainScript").GetComponent<MainScript>();
		// Each pair is read as hex and divided by 255: AD is 173, 74 is 116 and 09 is 9.
		Assert.Equal(new Color(173 / 255f, 116 / 255f, 9 / 255f), main.HexToColor("AD7409"));
		// Halfway from black to 0088FF halves each channel: green 136 becomes 68 and blue 255
		// becomes 127.5.
		Assert.Equal(new Color(0, 68 / 255f, 127.5f / 255f), main.FadeColor("000000", "0088FF", 0.5));
		Assert.Equal(main.HexToColor("0088FF"), main.FadeColor("000000", "0088FF", 1));
		// The draw is random, so it is repeated to catch an out-of-range channel.
		for (int i = 0; i < 20; i++)
		{
			Color c = main.RandomCouleur("FF00FF", "00FF00");
			Assert.InRange(c.r, 0, 1);
			Assert.InRange(c.g, 0, 1);
			Assert.InRange(c.b, 0, 1);
			Assert.NotEqual(c.r, c.g);
		}

		// A line places its trees from one step past A to B, shading linearly from the first colour to the second.
		main.GenerateLigne(new Vector2(0, 0), new Vector2(30, 0), 3, "DegradeLineaire", new Array("000000", "FFFFFF"), 7);
		// Skip(1848) passes over the trees that already exist after the start, leaving the three
		// this line just added.
		GameObject[] line = All("Arbre(Clone)").Skip(1848).ToArray();
		// A length of 30 over 3 trees gives a step of 10, so the first tree sits at 10, not at A.
		Assert.Equal(new float[] { 10, 20, 30 }, line.Select(t => t.transform.position.x));
		// The shade runs 0, 0.5, 1 across the three trees.
		Assert.Equal(new float[] { 0, 0.5f, 1 }, line.Select(t => t.renderer.material.color.g));
		Assert.All(line, t => Assert.Equal(7, t.transform.localScale.x));
	}

	[Fact]
	public void AWrongKeyAfterProgressTurnsEveryKeyWhiteAgain()
	{
		Start(1);
		Perso.position = new Vector3(0, 0, 80);
		Run(3);
		Assert.Empty(Printed("sound Cle"));
		Perso.position = new Vector3(0, 0, 40);
		Run(3);
		Assert.Equal(Color.black, Find("Cle0").renderer.material.color);
		Perso.position = new Vector3(0, 0, 120);
		Run(3);
		// Every key prints its own cancel line, so five keys give five.
		Assert.Equal(5, Printed(" annule ").Length);
		for (int i = 0; i < 5; i++) Assert.Equal(Color.white, Find("Cle" + i).renderer.material.color);
		// After the reset, the first key can be taken again.
		Perso.position = new Vector3(0, 0, 40);
		Run(3);
		Assert.Equal(Color.black, Find("Cle0").renderer.material.color);
	}

	[Fact]
	public void TheMelodyLoopsAfterItsNinetySixthNote()
	{
		Start(1);
		Run(1400, KeyCode.Mouse0);
		// Printed drops the time, so word 2 is the note name.
		string[] notes = Printed("sound Perso").Select(l => l.Split(' ')[2]).ToArray();
		// Past 104 notes, there are eight notes after the loop point at 96 to compare.
		Assert.True(notes.Length > 104);
		Assert.Equal("note6", notes[95]);
		Assert.Equal(notes.Take(8), notes.Skip(96).Take(8));
	}

	[Fact]
	public void ThePlayerStaysWithin950OfCentreAndTheNoiseGrowsWithTheDistance()
	{
		Start(1);
		NoiseAndGrain noise = Find("Camera").GetComponent<NoiseAndGrain>();
		Assert.Equal(0f, noise.generalIntensity);
		Perso.position = new Vector3(0, 0, 400);
		Run(1);
		Assert.Equal(2.15f, noise.generalIntensity, 3);
		Perso.position = new Vector3(0, 0, 900);
		Run(1);
		Assert.Equal(4.3f, noise.generalIntensity);
		// This point lies 1000 from the origin, so the player is pulled back onto the 950 limit.
		Perso.position = new Vector3(600, 0, 800);
		Run(1);
		Assert.Equal(950, Vector3.Distance(Perso.position, Find("Centre").transform.position), 2);
	}

	[Fact]
	public void TheAntiBossSparesTheBossWhenThePlayerIsAHundredAway()
	{
		Start(1);
		Perso.position = new Vector3(0, 0, 400);
		Find("Boss").transform.position = new Vector3(0, 0, 150);
		Run(200);
		Assert.Empty(Printed("ok"));
		Assert.False(Find("Boss").GetComponent<BossScript>().destroyed);
	}

	[Fact]
	public void ASnakeBeyond1100IsReplacedWithItsBody()
	{
		Start(1, 3);
		GameObject head = All("Serpent(Clone)")[0];
		// The seven body parts nearest the head are taken as its own.
		GameObject[] body = All("Corps(Clone)").OrderBy(b => Vector3.Distance(b.transform.position, head.transform.position)).Take(7).ToArray();
		head.transform.position = new Vector3(1200, 0, 0);
		Run(2);
		Assert.DoesNotContain(head, Engine.objects);
		Assert.All(body, b => Assert.DoesNotContain(b, Engine.objects));
		Assert.Equal(10, All("Serpent(Clone)").Length);
		// Ten snakes with seven parts each make 70, so the replacement restores the full count.
		Assert.Equal(70, All("Corps(Clone)").Length);
	}

	[Fact]
	public void MoversTurnBackAtAThousandUpOrDownSomewhereElse()
	{
		Start(1, 3);
		VertiScript mover = All("Verti(Clone)")[0].GetComponent<VertiScript>();
		mover.sens = 1;
		// From 999.5 one upward step passes 1000, so the mover is clamped there and turned.
		mover.transform.position = new Vector3(0, 999.5f, 0);
		Run(1);
		Assert.Equal(new[] { 1000f, -1f }, new[] { mover.transform.position.y, (float)mover.sens });
		Assert.NotEqual(0f, mover.transform.position.x);
		Run(1);
		// Going down from 1000 to 998.8 shows a step of 1.2 per frame.
		Assert.Equal(998.8f, mover.transform.position.y, 3);
		mover.transform.position = new Vector3(0, -999.5f, 0);
		Run(1);
		Assert.Equal(new[] { -1000f, 1f }, new[] { mover.transform.position.y, (float)mover.sens });
	}
}
