// The start: a console host that does the engine's part and no more. It builds the scene, then
// reads typed lines (see README) until the end of input or the game's Quit.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scene.Build();
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			string output = Scene.Do(line);
			if (output != "") Console.WriteLine(output);
		}
	}
}
