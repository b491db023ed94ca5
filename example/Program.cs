// The start: a console host that does the engine's part and no more. It builds the scene, then
// reads typed lines (see README) until the end of input or the game's Quit.
using System;
using UnityEngine;

public static class Program
{
	// The argument offline makes the Photon service unreachable.
	public static void Main(string[] args)
	{
		Scene.Build();
		LoopbackService.reachable = Array.IndexOf(args, "offline") < 0;
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			string output = Scene.Do(line);
			if (output != "") Console.WriteLine(output);
		}
	}
}
