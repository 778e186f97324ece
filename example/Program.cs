// The example host: plays the engine's part for one scene of the game, from the command line.
using System;

if (args.Length == 0 || args [0] != "menu" && args [0] != "car") {
	Console.WriteLine ("usage: menu|car [key=value ...] [event ...]");
	return 1;
}
Scene scene = new Scene (args [0], args [1..]);
scene.Play (args [1..]);
Console.WriteLine (scene.Report ());
return 0;
