using System;
using System.Collections.Generic;

namespace DravirixExample
{
	/// <summary>
	/// Runs one part of the Dravirix example, chosen by the first command-line word; without a
	/// word the earthing, touch voltage and logging example runs.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// The command words and what each runs; a window example joins with one line here.
		/// </summary>
		private static readonly Dictionary<string, Func<string[], int>> myCommands = new Dictionary<string, Func<string[], int>>
		{
			{ "earthing", EarthingExample.Run },
			{ "gridview", GridViewExample.Run },
			{ "map", MapExample.Run },
		};

		[STAThread]
		public static int Main(string[] args)
		{
			string command = args.Length > 0 ? args[0] : "earthing";
			Func<string[], int> run;
			if (!myCommands.TryGetValue(command, out run))
			{
				Console.Error.WriteLine("Unknown command '" + command + "'; known: " + string.Join(", ", myCommands.Keys));
				return 2;
			}
			return run(args);
		}
	}
}
