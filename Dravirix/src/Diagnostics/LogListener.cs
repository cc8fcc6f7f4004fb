namespace Dravirix.Diagnostics
{
    using System;
    using System.Globalization;
    /// <summary>Provides the abstract base class for the listeners who monitor log messages</summary>
    public abstract class LogListener
    {
        private string myName;
        private int myIndentSize;
        private int myIndentLevel;
        private LogFilter myFilter;
        private bool myNeedIndentFlag;

        /// <summary>Initializes a new instance of the LogListener class with no name.</summary>
        protected LogListener()
        {
            myName = string.Empty;
            myIndentSize = 4;
            myIndentLevel = 0;
            myFilter = null;
            myNeedIndentFlag = true;
        }

        /// <summary>Initializes a new instance of the LogListener class, using the specified name for the new instance.</summary>
        /// <param name="name">The name of the new instance.</param>
        protected LogListener(string name)
        {
            myName = name;
            myIndentSize = 4;
            myIndentLevel = 0;
            myFilter = null;
            myNeedIndentFlag = true;
        }

        /// <summary>Gets or sets the filter for output.</summary>
        /// <returns>A LogFilter derived object that determines whether to trace an event.</returns>
        public LogFilter Filter
        {
            get
            {
                return myFilter;
            }
            set
            {
                myFilter = value;
            }
        }
        /// <summary>Gets or sets the indent level.</summary>
        /// <returns>The indent level.</returns>
        public int IndentLevel
        {
            get
            {
                return myIndentLevel;
            }
            set
            {
                myIndentLevel = (value < 0 ? 0 : value);
            }
        }

        /// <summary>Gets or sets the number of spaces to indent.</summary>
        /// <returns>The number of spaces to indent.</returns>
        public int IndentSize
        {
            get
            {
                return myIndentSize;
            }
            set
            {
                if (value < 0)
                {
                    throw new System.ArgumentOutOfRangeException("IndentSize", value, "Indent size less than zero");
                }
                myIndentSize = value;
            }
        }
        /// <summary>Gets or sets a name for this LogListener.</summary>
        /// <returns>The name for this LogListener.</returns>
        public virtual string Name
        {
            get
            {
                return myName;
            }
            set
            {
                myName = value;
            }
        }
        /// <summary>Gets or sets a value indicating whether the listener needs to have its indent level written.</summary>
        /// <returns>true if the listener needs to have the indent level written; otherwise, false.</returns>
        protected bool NeedIndent
        {
            get
            {
                return myNeedIndentFlag;
            }
            set
            {
                myNeedIndentFlag = value;
            }
        }
        /// <summary>When overridden in a derived class, closes the output stream so it no longer receives tracing or debugging output.</summary>
        public virtual void Close() { }

        /// <summary>When overridden in a derived class, flushes the output buffer.</summary>
        public virtual void Flush() { }

        /// <summary>Writes trace information, a data object and event information to the listener specific output.</summary>
        /// <param name="source">A source name used for event tracing.</param>
        /// <param name="eventType">One of the LogEventType values specifying the event type of the trace data.</param>
        /// <param name="id">A trace identifier number.</param>
        /// <param name="data">The trace data to emit.</param>
        public virtual void LogData(string source, LogEventType eventType, int id, object data)
        {
            // The filter runs before anything is written, so a rejected event leaves no header.
            if ((Filter != null && !Filter.ShouldLog(source, eventType, id, data)))
            {
                return;
            }
            // The header goes through Write, so the data follows on the same line.
            WriteHeader(source, eventType, id);
            string d = string.Empty;
            if (data != null)
            {
                d = data.ToString();
            }
            WriteLine(d);
        }
        /// <summary>Writes trace information, a message, and event information to the listener specific output.</summary>
        /// <param name="source">A name used to identify the output, typically the name of the application that generated the trace event.</param>
        /// <param name="eventType">One of the LogEventType values specifying the event type of the trace data.</param>
        /// <param name="id">A numeric identifier for the event.</param>
        public virtual void LogEvent(string source, LogEventType eventType, int id)
        {
            LogEvent(source, eventType, id, string.Empty);
        }
        /// <summary>Writes trace information, a message, and event information to the listener specific output.</summary>
        /// <param name="source">A name used to identify the output, typically the name of the application that generated the trace event.</param>
        /// <param name="eventType">One of the LogEventType values specifying the event type of the trace data.</param>
        /// <param name="id">A numeric identifier for the event.</param>
        /// <param name="message">A message to write.</param>
        public virtual void LogEvent(string source, LogEventType eventType, int id, string message)
        {
            if ((Filter != null && !Filter.ShouldLog(source, eventType, id, message)))
            {
                return;
            }
            WriteHeader(source, eventType, id);
            WriteLine(message);
        }
        /// <summary>When overridden in a derived class, writes the value of the object's ToString method to the listener you create when you implement the LogListener.</summary>
        /// <param name="o">An Object whose fully qualified class name you want to write.</param>
        public virtual void Write(object o)
        {
            // Plain writes are filtered as Verbose with an empty source, so a SourceFilter only
            // passes them when its source is the empty string.
            if ((Filter != null && !Filter.ShouldLog("", LogEventType.Verbose, 0, o)))
            {
                return;
            }

            // A null object writes nothing, while WriteLine of null still ends the line.
            if (o == null)
            {
                return;
            }
            Write(o.ToString());
        }
        /// <summary>Writes the value of the object's ToString method to the listener you create when you implement the LogListener class, followed by a category name.</summary>
        /// <param name="o">An Object whose fully qualified class name you want to write.</param>
        /// <param name="category">A category name used to organize the output.</param>
        public virtual void Write(object o, string category)
        {
            if ((Filter != null && !Filter.ShouldLog("", LogEventType.Verbose, 0, o, category)))
            {
                return;
            }

            // With no category this falls back to the plain overload, which runs the filter again
            // without the category.
            if (category == null)
            {
                Write(o);
                return;
            }
            Write((o == null ? "" : o.ToString()), category);
        }
        /// <summary>When overridden in a derived class, writes a category name and a message to the listener you create when you implement the LogListener class.</summary>
        /// <param name="message">A message to write.</param>
        /// <param name="category">A category name used to organize the output.</param>
        public virtual void Write(string message, string category)
        {
            if ((Filter != null && !Filter.ShouldLog("", LogEventType.Verbose, 0, message, category)))
            {
                return;
            }
            if (category == null)
            {
                Write(message);
                return;
            }
            // Category output looks like "category: message"; a null message becomes empty.
            Write(category + ": " + (message == null ? string.Empty : message));
        }
        /// <summary>When overridden in a derived class, writes the value of the object's ToString method to the listener you create when you implement the LogListener class, followed by a line terminator.</summary>
        /// <param name="o">An Object whose fully qualified class name you want to write.</param>
        public virtual void WriteLine(object o)
        {
            if ((Filter != null && !Filter.ShouldLog("", LogEventType.Verbose, 0, o)))
            {
                return;
            }
            WriteLine(o == null ? "" : o.ToString());
        }
        /// <summary>Writes the value of the object's ToString method to the listener you create when you implement the LogListener, followed by a category name and a line terminator.</summary>
        /// <param name="o">An Object whose fully qualified class name you want to write.</param>
        /// <param name="category">A category name used to organize the output.</param>
        public virtual void WriteLine(object o, string category)
        {
            if ((Filter != null && !Filter.ShouldLog("", LogEventType.Verbose, 0, o, category)))
            {
                return;
            }
            WriteLine(o == null ? "" : o.ToString(), category);
        }
        /// <summary>When overridden in a derived class, writes a category name and a message to the listener you create when you implement the LogListener class, followed by a line terminator.</summary>
        /// <param name="message">A message to write.</param>
        /// <param name="category">A category name used to organize the output.</param>
        public virtual void WriteLine(string message, string category)
        {
            if ((Filter != null && !Filter.ShouldLog("", LogEventType.Verbose, 0, message, category)))
            {
                return;
            }
            if (category == null)
            {
                WriteLine(message);
                return;
            }
            WriteLine(category + ": " + (message == null ? string.Empty : message));
        }
        /// <summary>When overridden in a derived class, writes output to the listener specific output.</summary>
        /// <param name="message">The message to write.</param>
        public abstract void Write(string message);
        /// <summary>When overridden in a derived class, writes output, followed by a line terminator, to the listener specific output.</summary>
        /// <param name="message">The message to write.</param>
        public abstract void WriteLine(string message);
        /// <summary>When overridden in a derived class, writes the indent to the listener specific output.</summary>
        protected virtual void WriteIndent()
        {
            // The flag is cleared first so derived classes that call WriteIndent from Write do not
            // indent again.
            NeedIndent = false;

            for (int i = 0; i < myIndentLevel; i++)
            {
                // Size 4 is written as one call, the common case; other sizes are written one
                // space per call.
                if (myIndentSize == 4)
                {
                    this.Write("    ");
                }
                else
                {
                    for (int j = 0; j < myIndentSize; j++)
                    {
                        this.Write(" ");
                    }
                }
            }
        }

        private void WriteHeader(string source, LogEventType eventType, int id)
        {
            // Invariant culture keeps the id digits the same on every machine, e.g. "Grid Error:
            // 12 : ".
            Write(string.Format(CultureInfo.InvariantCulture, "{0} {1}: {2} : ", source, eventType.ToString(), id.ToString(CultureInfo.InvariantCulture)));
        }
    }
}
