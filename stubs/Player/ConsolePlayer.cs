// Stand-in for the Unity player: launches the game and turns typed commands into frames of input.
using System;
using System.Linq;
using UnityEngine;

public static class ConsolePlayer
{
	/// <summary>A fresh launch, as a new process on a phone: statics, objects and saves from the prefs file (none: an empty store).</summary>
	public static void launch(bool toGame = false, bool isStar = false, int location = 4, string prefs = null)
	{
		Engine.reset(prefs);
		Main.init = Main.initSaveDone = Main.soundsAdded = Main.testMode = false;
		Main.location = Main.gameMode = 1;
		Main.timeAds = Main.nOfDeath = Main.firstAds = Main.toChose = 0;
		Scenes.register();
		Scenes.preloader(toGame, isStar, location);
	}

	public static void frames(int n)
	{
		for (int k = 0; k < n; k++) Engine.step();
	}

	static void mouse(float x, float y, bool held)
	{
		Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
		Input.mouseHeld = held;
		Engine.step();
	}

	/// <summary>Press this frame and release the next, at a world point.</summary>
	public static void tap(float x, float y)
	{
		mouse(x, y, true);
		mouse(x, y, false);
	}

	/// <summary>Runs one typed command: tap X Y | tap NAME | press X Y | move X Y | release X Y | key Escape | wait N | look [NAME] | prefs KEY...</summary>
	public static void command(string line)
	{
		var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		float at(int k) => float.Parse(w[k], System.Globalization.CultureInfo.InvariantCulture);
		switch (w[0])
		{
			case "tap" when w.Length == 2:
				var o = GameObject.Find(w[1]);
				if (o == null) Console.WriteLine("no active object " + w[1]);
				else tap(o.transform.position.x, o.transform.position.y);
				break;
			case "tap": tap(at(1), at(2)); break;
			case "press": mouse(at(1), at(2), true); break;
			case "move": mouse(at(1), at(2), Input.mouseHeld); break;
			case "release": mouse(at(1), at(2), false); break;
			case "key": Input.pressKey(Enum.Parse<KeyCode>(w[1])); Engine.step(); break;
			case "wait": frames(int.Parse(w[1])); break;
			case "look": look(w.Length > 1 ? w[1] : null); break;
			case "prefs": foreach (var key in w.Skip(1)) Console.WriteLine(key + "=" + PlayerPrefs.GetInt(key)); break;
			default: Console.WriteLine("unknown command " + w[0]); break;
		}
	}

	/// <summary>Active objects with a sprite, collider or text: name, position, sprite, text.</summary>
	public static void look(string name)
	{
		foreach (var o in Engine.objects.Where(o => o.activeInHierarchy && (name == null || o.name == name)))
		{
			var sr = o.GetComponent<SpriteRenderer>();
			var text = o.GetComponent<UnityEngine.UI.Text>();
			if (sr == null && text == null && o.GetComponent<BoxCollider2D>() == null) continue;
			var p = o.transform.position;
			var s = $"{o.name} ({p.x:0.00}, {p.y:0.00})";
			if (sr != null) s += sr.enabled ? " sprite=" + sr.sprite?.name : " hidden";
			if (sr != null && sr.color.a < 1) s += $" alpha={sr.color.a:0.##}";
			var up = o.transform.up;
			if (Math.Abs(up.x) > 1e-4 || up.y < 0) s += $" facing={(Math.Atan2(up.x, up.y) * 180 / Math.PI + 360) % 360:0}";
			if (o.transform.localScale.x != 1) s += $" scale={o.transform.localScale.x:0.##}";
			if (text != null) s += " text=\"" + text.text.Replace("\n", "\\n") + "\"";
			Console.WriteLine(s);
		}
	}
}
