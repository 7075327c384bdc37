// The start: builds the scene and feeds the host's events from standard input, one a line (see README.md).
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scene.Build("PlayerPrefs.txt");
		Engine.Frame();
		Console.Write(Host.Do("screen"));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0) continue;
			Console.WriteLine("> " + line);
			Console.Write(Host.Do(line));
		}
	}
}
