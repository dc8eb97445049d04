using System;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh launch of the console player, driven by typed commands as a user would; keeps what it
/// prints.
/// </summary>
public sealed class Play : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	/// <summary>Four frames: the Preloader's 0.1 s and the scene load; the next frame starts the scene.</summary>
	public Play(bool toGame = false, bool isStar = false, int location = 4, string prefs = null, int wait = 4)
	{
		Console.SetOut(output);
		ConsolePlayer.launch(toGame, isStar, location, prefs);
		ConsolePlayer.frames(wait);
	}

	/// <summary>What was printed since the last call.</summary>
	public string printed()
	{
		var s = output.ToString();
		output.GetStringBuilder().Clear();
		return s;
	}

	public Play run(params string[] commands)
	{
		foreach (var c in commands) ConsolePlayer.command(c);
		return this;
	}

	public static GameObject find(string name) => GameObject.Find(name);
	public static Vector3 pos(string name) => find(name).transform.position;
	public static Game game => find("mainScript").GetComponent<Game>();
	public static Menu menu => find("Menu").GetComponent<Menu>();

	/// <summary>A prefs file holding the first run's saves and these.</summary>
	public static string prefs(params (string key, int value)[] saves)
	{
		var file = Path.GetTempFileName();
		var all = new[] { ("gameEx_07", 1), ("rally_level_1", 1), ("ratedGame", 1) }.Concat(saves).GroupBy(s => s.Item1);
		File.WriteAllLines(file, all.Select(g => g.Key + "=" + g.Last().Item2));
		return file;
	}

	public void Dispose() => Console.SetOut(console);
}
