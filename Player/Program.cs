using System;
using System.Linq;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// Starts the game: Player SCENE [PREFS-FILE], then commands, one a line, from standard input.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			Scenes.Register();
			if (args.Length == 0 || !Engine.scenes.Any(s => s.Key == args[0]))
			{
				Console.WriteLine("usage: Player SCENE [PREFS-FILE] < commands; scenes: " + string.Join(", ", Engine.scenes.Select(s => s.Key)));
				return 2;
			}
			Engine.Output = Commands.Print;
			Commands.Start(args[0], args.Length > 1 ? args[1] : null);
			Commands.Flush();
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				Commands.Run(line);
				Commands.Flush();
			}
			return 0;
		}
	}
}
