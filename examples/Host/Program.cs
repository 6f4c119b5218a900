// The start: plays Unity's part for the game's scripts, driven by commands on standard input.
using System;
using UnityEngine;

public static class Program
{
	// An argument names the platform to play, e.g. Android (default WindowsEditor).
	public static void Main(string[] args)
	{
		if (args.Length > 0)
		{
			Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[0], true);
		}
		Scenes.Register();
		EngineHost.LoadScene(Scenes.Start);
		Console.WriteLine(Commands.Help);
		Commands.Show(null, Console.Out, false);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			if (!Commands.Run(line, Console.Out))
			{
				break;
			}
		}
	}
}
