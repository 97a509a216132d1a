// Drives the real scripts through the host's own levels and the stand-in's frames, with input as a player gives it.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
	readonly StringWriter printed = new StringWriter();

	protected Play() { Console.SetOut(printed); }

	/// <summary>A new game on this level, run for the frames that start its objects.</summary>
	protected static void Start(int level, int frames = 2, int frameRate = 60)
	{
		Engine.Start(Levels.Build, level, frameRate);
		Run(frames);
	}

	protected static void Run(int frames, params KeyCode[] keys) { Mouse(frames, 0, keys); }

	protected static void Mouse(int frames, float mouseX, params KeyCode[] keys)
	{
		for (int i = 0; i < frames; i++) Engine.Step(keys, mouseX, 0);
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static GameObject[] All(string name) { return Engine.objects.Where(o => o.name == name).ToArray(); }
	protected static Transform Perso { get { return Find("Perso").transform; } }

	/// <summary>The printed lines that hold this text, without their time.</summary>
	protected string[] Printed(string text)
	{
		return printed.ToString().Split('\n').Where(l => l.Contains(text)).Select(l => l.Substring(l.IndexOf(' ') + 1).TrimEnd()).ToArray();
	}

	/// <summary>Takes these objects out of the way of the bullets.</summary>
	protected static void Clear(string name)
	{
		foreach (GameObject o in All(name)) UnityEngine.Object.DestroyImmediate(o);
	}

	protected void Forget() { printed.GetStringBuilder().Clear(); }
}
