namespace Dravirix.Diagnostics
{
    using System.Diagnostics;
    /// <summary>Provides filtering of logged messages by the event type of the message.</summary>
    public class EventTypeFilter : LogFilter
    {
        private SourceLevels myEventType;

        /// <summary>Initializes a new instance of the EventTypeFilter class by using the specified level.</summary>
        /// <param name="level">The level used to filter messages.</param>
        public EventTypeFilter(SourceLevels level)
        {
            myEventType = level;
        }

        /// <summary>Gets or sets the event type to filter.</summary>
        /// <returns>A bitwise combination of the message types.</returns>
        public SourceLevels EventType
        {
            get
            {
                return myEventType;
            }
            set
            {
                myEventType = value;
            }
        }

        /// <summary>Determines whether to log the specified event type.</summary>
        /// <param name="source">The data to log.</param>
        /// <param name="eventType">The event type to log.</param>
        /// <param name="id">The event identifier.</param>
        /// <param name="o">The data to log.</param>
        /// <returns>true to log the message; otherwise, false.</returns>
        public override bool ShouldLog(string source, LogEventType eventType, int id, object o)
        {
            // Object and category overloads all reduce to the string form, so the decision rests
            // only on the level and eventType.
            return ShouldLog(source, eventType, id, o == null ? string.Empty : o.ToString());
        }
        
        /// <summary>Determines whether to log the specified event type.</summary>
        /// <param name="source">The message data to log.</param>
        /// <param name="eventType">The event type to log.</param>
        /// <param name="id">The event identifier.</param>
        /// <param name="message">The message to log.</param>
        /// <returns>true to log the message; otherwise, false.</returns>
        public override bool ShouldLog(string source, LogEventType eventType, int id, string message)
        {
            // Off is tested first, so any level carrying the Off bits blocks everything.
            if ((myEventType & SourceLevels.Off) > 0)
            {
                return false;
            }

            // All logs every event.
            if (myEventType == SourceLevels.All)
            {
                return true;
            }
            // A level lets through its own event type and the more severe ones.
            if ((myEventType & SourceLevels.Critical) == SourceLevels.Critical && eventType == LogEventType.Critical)
            {
                return true;
            }
            if ((myEventType & SourceLevels.Error) == SourceLevels.Error && eventType == LogEventType.Error)
            {
                return true;
            }
            if ((myEventType & SourceLevels.Warning) == SourceLevels.Warning && eventType == LogEventType.Warning)
            {
                return true;
            }
            if ((myEventType & SourceLevels.Information) == SourceLevels.Information && eventType == LogEventType.Information)
            {
                return true;
            }
            if((myEventType & SourceLevels.Verbose) == SourceLevels.Verbose && eventType == LogEventType.Verbose)
            {
                return true;
            }

            return false;
        }

        /// <summary>Determines whether to log the specified event type.</summary>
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

        /// <summary>Determines whether to log the specified event type.</summary>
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
