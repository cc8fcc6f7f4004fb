/*
 * Checks that Log hands each entry to every listener whose filter passes it. ListListener gathers
 * finished lines. The test clears the static Log.Listeners, adds four listeners with different
 * filters, logs an error and an indented warning, and then compares what each listener kept. The
 * finally clears the listeners so none stays registered after the test, even if logging throws.
 */
using System.Collections.Generic;
using SourceLevels = System.Diagnostics.SourceLevels;
using Dravirix.Diagnostics;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Dravirix.Tests
{
	/// <summary>
	/// Logging through listeners with filters.
	/// </summary>
	[TestClass]
	public class DiagnosticsTests
	{
		/// <summary>
		/// A listener that keeps each line it is given.
		/// </summary>
		private class ListListener : LogListener
		{
			public readonly List<string> Lines = new List<string>();
			private string myLine = "";

			/// <summary>
			/// The indent goes in only at the start of a line; after that, text is added to the
			/// unfinished line.
			/// </summary>
			public override void Write(string message)
			{
				if (NeedIndent)
				{
					WriteIndent();
				}
				myLine += message;
			}

			/// <summary>
			/// Setting NeedIndent makes the next Write start with the indent, which is how the
			/// warning gets its four leading spaces.
			/// </summary>
			public override void WriteLine(string message)
			{
				Write(message);
				Lines.Add(myLine);
				myLine = "";
				NeedIndent = true;
			}
		}

		[TestMethod]
		public void LogReachesListenersThroughTheirFilters()
		{
			ListListener all = new ListListener();
			ListListener grid = new ListListener();
			grid.Filter = new SourceFilter("Grid");
			ListListener off = new ListListener();
			off.Filter = new EventTypeFilter(SourceLevels.Off);
			ListListener errors = new ListListener();
			errors.Filter = new EventTypeFilter(SourceLevels.Error);
			Log.Listeners.Clear();
			Log.Listeners.Add(all);
			Log.Listeners.Add(grid);
			Log.Listeners.Add(off);
			Log.Listeners.Add(errors);
			try
			{
				Log.LogError("Grid", 7, "bad segment");
				Log.Indent();
				Log.LogWarning("Soil", 8, "deep layer");
				Log.Unindent();
			}
			finally
			{
				Log.Listeners.Clear();
			}

			// The unfiltered listener gets both lines. The "Grid" source filter drops the Soil
			// warning, the Off level passes nothing, and the Error level passes the error but not
			// the warning.
			CollectionAssert.AreEqual(new[] { "Grid Error: 7 : bad segment", "    Soil Warning: 8 : deep layer" }, all.Lines);
			CollectionAssert.AreEqual(new[] { "Grid Error: 7 : bad segment" }, grid.Lines);
			Assert.AreEqual(0, off.Lines.Count);
			CollectionAssert.AreEqual(new[] { "Grid Error: 7 : bad segment" }, errors.Lines);
		}
	}
}
