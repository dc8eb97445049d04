// Stand-in for the Unity player: starts at the Preloader scene and runs frames from the commands
// typed on standard input, one a line, until the input ends.
// Options: --toGame, --isStar, --location N (the Preloader's fields) and --prefs FILE (the saves).
using System;

bool toGame = false, isStar = false;
int location = 4;
string prefs = "prefs.txt";
for (int k = 0; k < args.Length; k++)
{
	switch (args[k])
	{
		case "--toGame": toGame = true; break;
		case "--isStar": isStar = true; break;
		case "--location": location = int.Parse(args[++k]); break;
		case "--prefs": prefs = args[++k]; break;
		default: Console.Error.WriteLine("unknown option " + args[k]); return 2;
	}
}
ConsolePlayer.launch(toGame, isStar, location, prefs);
string line;
while ((line = Console.ReadLine()) != null) ConsolePlayer.command(line);
return 0;
