namespace Dravirix.Diagnostics
{
    /// <summary>Logs messages using the listeners that are in the Listeners collection.</summary>
    public sealed class Log
    {
        /// <summary>
        /// The static defaults match the defaults set in the LogListener constructors.
        /// </summary>
        private static int myIndentSize = 4;
        private static int myIndentLevel = 0;

        private static LogListenerCollection myListeners = new LogListenerCollection();
        /// <summary>Gets or sets the indent level.</summary>
        /// <returns>The indent level. The default is 0.</returns>
        public static int IndentLevel
        {
            get
            {
                return myIndentLevel;
            }
            set
            {
                // A negative level is clamped to zero, so extra Unindent calls cannot go below
                // zero.
                if (value < 0)
                {
                    value = 0;
                }

                myIndentLevel = value;
                // The new level is pushed to every listener present now; listeners added later
                // take it in InitializeListener.
                foreach (LogListener listener in myListeners)
                {
                    listener.IndentLevel = myIndentLevel;
                }
            }
        }
        /// <summary>Gets or sets the number of spaces in an indent.</summary>
        /// <returns>The number of spaces in an indent. The default is 4.</returns>
        public static int IndentSize
        {
            get
            {
                return myIndentSize;
            }
            set
            {
                if (value < 0)
                {
                    // A negative size is clamped to zero here, since the listener setter throws on
                    // negatives.
                    value = 0;
                }

                myIndentSize = value;
                foreach (LogListener listener in myListeners)
                {
                    listener.IndentSize = myIndentSize;
                }
            }
        }
        /// <summary>Gets the collection of listeners that is monitoring the trace output.</summary>
        /// <returns>A TraceListenerCollection containing the active listeners.</returns>
        public static LogListenerCollection Listeners
        {
            get
            {
                return myListeners;
            }
        }
        /// <summary>Flushes the output buffer, and then closes the Listeners.</summary>
        public static void Close()
        {
            // Listeners stay in the collection after Close; logging to them afterwards depends on
            // each listener.
            foreach (LogListener listener in myListeners)
            {
                listener.Close();
            }
        }
        /// <summary>Flushes the output buffer for all Listeners.</summary>
        public static void Flush()
        {
            foreach (LogListener listener in myListeners)
            {
                listener.Flush();
            }
        }
        /// <summary>Increases the current IndentLevel by one.</summary>
        public static void Indent()
        {
            IndentLevel++;
        }

        /// <summary>Writes a message to the Listeners.</summary>
        /// <param name="source">The source name.</param>
        /// <param name="id">The log event identifier.</param>
        /// <param name="message">The message to write.</param>
        public static void LogCritical(string source, int id, string message)
        {
            // There is no locking around enumeration; changing Listeners on another thread during
            // a write can throw.
            foreach (LogListener listener in myListeners)
            {
                listener.LogEvent(source, LogEventType.Critical, id, message);
            }
        }
        /// <summary>Writes a message to the Listeners.</summary>
        /// <param name="source">The source name.</param>
        /// <param name="id">The log event identifier.</param>
        /// <param name="message">The message to write.</param>
        public static void LogError(string source, int id, string message)
        {
            foreach (LogListener listener in myListeners)
            {
                listener.LogEvent(source, LogEventType.Error, id, message);
            }
        }
        /// <summary>Writes a message to the Listeners.</summary>
        /// <param name="source">The source name.</param>
        /// <param name="id">The log event identifier.</param>
        /// <param name="message">The message to write.</param>
        public static void LogInformation(string source, int id, string message)
        {
            foreach (LogListener listener in myListeners)
            {
                listener.LogEvent(source, LogEventType.Information, id, message);
            }
        }
        /// <summary>Writes a message to the Listeners.</summary>
        /// <param name="source">The source name.</param>
        /// <param name="id">The log event identifier.</param>
        /// <param name="message">The message to write.</param>
        public static void LogWarning(string source, int id, string message)
        {
            foreach (LogListener listener in myListeners)
            {
                listener.LogEvent(source, LogEventType.Warning, id, message);
            }
        }
        /// <summary>Decreases the current IndentLevel by one.</summary>
        public static void Unindent()
        {
            IndentLevel--;
        }
        /// <summary>Writes a value to the Listeners.</summary>
        /// <param name="value">A Object to write.</param>
        public static void Write(object value)
        {
            foreach (LogListener listener in myListeners)
            {
                listener.Write(value);
            }
        }
        /// <summary>Writes a message to the Listeners.</summary>
        /// <param name="message">A message to write.</param>
        public static void Write(string message)
        {
            foreach (LogListener listener in myListeners)
            {
                listener.Write(message);
            }
        }
        /// <summary>Writes a value and a category name to the Listeners.</summary>
        /// <param name="value">A Object to write.</param>
        /// <param name="category">A category name used to organize the output.</param>
        public static void Write(object value, string category)
        {
            foreach (LogListener listener in myListeners)
            {
                listener.Write(value, category);
            }
        }
        /// <summary>Writes a category name and a message to the Listeners.</summary>
        /// <param name="message">A message to write.</param>
        /// <param name="category">A category name used to organize the output.</param>
        public static void Write(string message, string category)
        {
            foreach (LogListener listener in myListeners)
            {
                listener.Write(message, category);
            }
        }
        /// <summary>Writes a value followed by a line terminator to the Listeners.</summary>
        /// <param name="value">A Object to write.</param>
        public static void WriteLine(object value)
        {
            foreach (LogListener listener in myListeners)
            {
                listener.WriteLine(value);
            }
        }
        /// <summary>Writes a message followed by a line terminator to the Listeners.</summary>
        /// <param name="message">A message to write.</param>
        public static void WriteLine(string message)
        {
            foreach (LogListener listener in myListeners)
            {
                listener.WriteLine(message);
            }
        }
        /// <summary>Writes a value followed by a line terminator to the Listeners.</summary>
        /// <param name="value">A Object to write.</param>
        /// <param name="category">A category name used to organize the output.</param>
        public static void WriteLine(object value, string category)
        {
            foreach (LogListener listener in myListeners)
            {
                listener.WriteLine(value, category);
            }
        }
        /// <summary>Writes a category name and a message followed by a line terminator to the Listeners.</summary>
        /// <param name="message">A message to write.</param>
        /// <param name="category">A category name used to organize the output.</param>
        public static void WriteLine(string message, string category)
        {
            foreach (LogListener listener in myListeners)
            {
                listener.WriteLine(message, category);
            }
        }
    }
}
