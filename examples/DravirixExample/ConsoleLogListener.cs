using System;
using Dravirix.Diagnostics;

namespace DravirixExample
{
	/// <summary>
	/// A log listener that writes to the console, each line prefixed with the listener's name.
	/// </summary>
	public class ConsoleLogListener : LogListener
	{
		/// <summary>
		/// Creates a listener with the given name.
		/// </summary>
		public ConsoleLogListener(string name)
			: base(name)
		{
		}

		/// <summary>
		/// Writes a message without ending the line.
		/// </summary>
		public override void Write(string message)
		{
			if (NeedIndent)
			{
				Console.Write("  [" + Name + "] ");
				WriteIndent();
			}
			Console.Write(message);
		}

		/// <summary>
		/// Writes a message and ends the line.
		/// </summary>
		public override void WriteLine(string message)
		{
			Write(message);
			Console.WriteLine();
			NeedIndent = true;
		}
	}
}
