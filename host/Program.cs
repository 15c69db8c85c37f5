using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: loads Home as Unity would, runs frames in real time and carries out the commands
/// typed on standard input, one a line; after each command one frame runs. The end of input quits.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		Console.InputEncoding = System.Text.Encoding.UTF8;
		Player.Boot();
		Console.WriteLine(Player.Help);
		BlockingCollection<string> lines = new BlockingCollection<string>();
		new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null) lines.Add(line);
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();

		Player player = new Player();
		while (!lines.IsCompleted)
		{
			string line;
			if (lines.TryTake(out line, 15))
			{
				if (!player.Execute(line)) break;
			}
			Engine.Frame();
		}
	}
}
