namespace Dravirix.Diagnostics
{
    /// <summary>Provides filtering of LogEvents by the source of the event</summary>
    public class SourceFilter : LogFilter
    {
        private string mySource;
        /// <summary>Initializes a new instance of the SourceFilter class using the specified source.</summary>
        /// <param name="source">The source used to filter messages.</param>
        public SourceFilter(string source)
        {
            mySource = source;
        }
        /// <summary>Gets or sets the source used to filter events.</summary>
        /// <returns>The source used to filter the log messages.</returns>
        public string Source
        {
            get
            {
                return mySource;
            }
            set
            {
                mySource = value;
            }
        }
        /// <summary>Determines whether to log the specified event type.</summary>
        /// <param name="source">The data to log.</param>
        /// <param name="eventType">The event type to log.</param>
        /// <param name="id">The event identifier.</param>
        /// <param name="o">The data to log.</param>
        /// <returns>true to log the event; otherwise, false.</returns>
        public override bool ShouldLog(string source, LogEventType eventType, int id, object o)
        {
            // Object and category overloads reduce to the source comparison; the message content
            // plays no part.
            return ShouldLog(source, eventType, id, o == null ? string.Empty : o.ToString());
        }

        /// <summary>Determines whether to log the specified log event type.</summary>
        /// <param name="source">The data to log.</param>
        /// <param name="eventType">The event type to log.</param>
        /// <param name="id">The event identifier.</param>
        /// <param name="message">The message to log.</param>
        /// <returns>true to log the message; otherwise, false.</returns>
        public override bool ShouldLog(string source, LogEventType eventType, int id, string message)
        {
            // An ordinal, case sensitive match; a null source filter passes only events whose
            // source is also null.
            return mySource == source;
        }

        /// <summary>Determines whether to log the specified event type, and makes the category of the message available.</summary>
        /// <param name="source">The data to log.</param>
        /// <param name="eventType">The event type to log.</param>
        /// <param name="id">The event identifier.</param>
        /// <param name="o">The data to log.</param>
        /// <param name="category">The category for the specified message.</param>
        /// <returns>true to log the message; otherwise, false.</returns>
        public override bool ShouldLog(string source, LogEventType eventType, int id, object o, string category)
        {
            return ShouldLog(source, eventType, id, o == null ? string.Empty : o.ToString());
        }

        /// <summary>Determines whether to log the specified event type, and makes the category of the message available.</summary>
        /// <param name="source">The data to log.</param>
        /// <param name="eventType">The event type to log.</param>
        /// <param name="id">The event identifier.</param>
        /// <param name="message">The message to log.</param>
        /// <param name="category">The category for the specified message.</param>
        /// <returns>true to log the message; otherwise, false.</returns>
        public override bool ShouldLog(string source, LogEventType eventType, int id, string message, string category)
        {
            return ShouldLog(source, eventType, id, message);
        }
    }


}
