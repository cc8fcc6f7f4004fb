namespace Dravirix.Diagnostics
{
	/// <summary>
	/// The type of a logged event, at the same values as System.Diagnostics.TraceEventType.
	/// </summary>
	public enum LogEventType
	{
		/// <summary>
		/// A fatal error or application crash.
		/// </summary>
		Critical = 1,
		/// <summary>
		/// A recoverable error.
		/// </summary>
		Error = 2,
		/// <summary>
		/// A noncritical problem.
		/// </summary>
		Warning = 4,
		/// <summary>
		/// An informational message.
		/// </summary>
		Information = 8,
		/// <summary>
		/// A debugging trace.
		/// </summary>
		Verbose = 16
	}
}
