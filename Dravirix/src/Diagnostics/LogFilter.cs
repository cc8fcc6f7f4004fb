namespace Dravirix.Diagnostics
{
    /// <summary>Provides the abstract base class for the listener filters</summary>
    public abstract class LogFilter
    {
        /// <summary>When overridden in a derived class, determines whether to log the specified event type.</summary>
        /// <param name="source">The data to log.</param>
        /// <param name="eventType">The event type to log.</param>
        /// <param name="id">The event identifier.</param>
        /// <param name="o">The data to be logged.</param>
        /// <returns>true to log the message; otherwise, false.</returns>
        public abstract bool ShouldLog(string source, LogEventType eventType, int id, object o);
        /// <summary>When overridden in a derived class, determines whether to log the specified event type.</summary>
        /// <param name="source">The message data to log.</param>
        /// <param name="eventType">The event type to log.</param>
        /// <param name="id">The event identifier.</param>
        /// <param name="message">The message data to log.</param>
        /// <returns>true to log the message; otherwise, false.</returns>
        public abstract bool ShouldLog(string source, LogEventType eventType, int id, string message);
        /// <summary>When overridden in a derived class, Determines whether to log the specified event type.</summary>
        /// <param name="source">The data to log.</param>
        /// <param name="eventType">The event type to log.</param>
        /// <param name="id">The event identifier.</param>
        /// <param name="o">The data to be logged.</param>
        /// <param name="category">The category for the specified message.</param>
        /// <returns>true to log the message; otherwise, false.</returns>
        public abstract bool ShouldLog(string source, LogEventType eventType, int id, object o, string category);
        /// <summary>When overridden in a derived class, determines whether to log the specified event type.</summary>
        /// <param name="source">The data to log.</param>
        /// <param name="eventType">The event type to log.</param>
        /// <param name="id">The event identifier.</param>
        /// <param name="message">The message to log.</param>
        /// <param name="category">The category for the specified message.</param>
        /// <returns>true to log the message; otherwise, false.</returns>
        public abstract bool ShouldLog(string source, LogEventType eventType, int id, string message, string category);
    }
}
