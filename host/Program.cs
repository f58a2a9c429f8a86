/*
 * Reads the player's commands from standard input and hands each line to one GameHost, until input
 * ends or the engine has been asked to quit.
 */
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		GameHost host = new GameHost();
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
			host.Run(line);
	}
}
