// The host: starts the game at level 0, then reads standard input, a line at a time: a number of frames, the keys held
// during them by KeyCode name (w, a, s, d, z, q, leftshift, escape, return, mouse0), and optionally mousex=N and mousey=N,
// the raw mouse axes; text after # is ignored. After each line it prints a status line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Engine.Start(Levels.Build, 0);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			List<KeyCode> keys = new List<KeyCode>();
			float mouseX = 0, mouseY = 0;
			foreach (string word in words.Skip(1).Select(w => w.ToLowerInvariant()))
			{
				if (word.StartsWith("mousex=")) mouseX = float.Parse(word.Substring(7), CultureInfo.InvariantCulture);
				else if (word.StartsWith("mousey=")) mouseY = float.Parse(word.Substring(7), CultureInfo.InvariantCulture);
				else keys.Add(Enum.Parse<KeyCode>(word, true));
			}
			for (int frames = int.Parse(words[0]); frames > 0 && !Engine.quit; frames--)
				Engine.Step(keys, mouseX, mouseY);
			Engine.Print(Status());
		}
	}

	/// <summary>The level, Perso's position when there is one, GUI.color's alpha, and how many live objects bear each name.</summary>
	static string Status()
	{
		GameObject perso = GameObject.Find("Perso");
		string counts = string.Join(" ", Engine.objects.GroupBy(o => o.name).OrderBy(g => g.Key, StringComparer.Ordinal).Select(g => g.Key + "=" + g.Count()));
		return FormattableString.Invariant($"status level {Application.loadedLevel}{(perso == null ? "" : " perso " + perso.transform.position)} alpha {GUI.color.a:F2} | {counts}");
	}
}
