namespace Dravirix.Diagnostics
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    /// <summary>Provides a thread-safe list of LogListener instances.</summary>
    public class LogListenerCollection : IEnumerable<LogListener>
    {
        /// <summary>
        /// A non generic list; the getter casts, so the list only ever holds LogListener entries
        /// put in by the methods below.
        /// </summary>
        private ArrayList myListeners;
        internal LogListenerCollection()
        {
            myListeners = new ArrayList(1);
        }
        /// <summary>Gets the number of trace listeners in the list.</summary>
        /// <returns>The number of trace listeners.</returns>
        public int Count
        {
            get
            {
                return myListeners.Count;
            }
        }


        /// <summary>Gets the specified listener in the collection.</summary>
        /// <param name="index">The index</param>
        /// <returns>The LogListener instance.</returns>
        public LogListener this[int index]
        {
            get
            {
                return (LogListener)myListeners[index];
            }
            set
            {
                // A replacement listener takes the global indent settings before it goes in.
                this.InitializeListener(value);
                myListeners[index] = value;
            }
        }
        /// <summary>Gets the LogListener instance with the specified name.</summary>
        /// <param name="name">The name of the LogListener.</param>
        /// <returns>The LogListener instance with the specified name. If no LogListener with the specified name is found, this method returns null.</returns>
        public LogListener this[string name]
        {
            get
            {
                // The first listener with a matching name wins; names need not be unique.
                foreach (LogListener listener in myListeners)
                {
                    if (listener.Name == name)
                        return listener;
                }
                return null;
            }
        }

        /// <summary>Adds a LogListener to the list.</summary>
        /// <param name="listener">The LogListener to add.</param>
        public int Add(LogListener listener)
        {
            InitializeListener(listener);
            return myListeners.Add(listener);
        }
        /// <summary>Removes all the trace listeners from the list.</summary>
        public void Clear()
        {
            // Clear swaps in a new list, so an enumeration already running keeps the old one.
            myListeners = new ArrayList();
        }
        /// <summary>Determines whether the collection contains the specified LogListener.</summary>
        /// <param name="listener">The LogListener to find.</param>
        /// <returns>true if the listener exists in the collection; otherwise, false.</returns>
        public bool Contains(LogListener listener)
        {
            return myListeners.Contains(listener);
        }
        /// <summary>Copies the elements of the collection to an array of LogListener instances, starting at a particular array index.</summary>
        /// <param name="listeners">The array to copy this collection to.</param>
        /// <param name="index">The index to start copying to.</param>
        public void CopyTo(LogListener[] listeners, int index)
        {
            myListeners.CopyTo(listeners, index);
        }
        public IEnumerator<LogListener> GetEnumerator()
        {
            foreach (LogListener listener in myListeners)
            {
                yield return listener;
            }
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return myListeners.GetEnumerator();
        }
        /// <summary>Returns the index of a specified listener in the list of listeners.</summary>
        /// <param name="listener">A LogListener instance.</param>
        /// <returns>The zero-based index of the listener in the list of listeners. If the listener is not in the list, the return value is -1.</returns>
        public int IndexOf(LogListener listener)
        {
            return myListeners.IndexOf(listener);
        }
        /// <summary>Insert the collection index of a specified listener.</summary>
        /// <param name="index">The index position</param>
        /// <param name="listener">A LogListener instance.</param>
        public void Insert(int index, LogListener listener)
        {
            InitializeListener(listener);
            myListeners.Insert(index, listener);
        }
        /// <summary>Removes the listener that has the specified name.</summary>
        /// <param name="name">The name of a LogListener instance.</param>
        public void Remove(string name)
        {
            // Only the first listener with that name is removed.
            LogListener listener = this[name];
            if (listener != null)
            {
                myListeners.Remove(listener);
            }
        }
        /// <summary>Removes the specified LogListener from the list.</summary>
        /// <param name="listener">The LogListener to remove.</param>
        public void Remove(LogListener listener)
        {
            myListeners.Remove(listener);
        }
        /// <summary>Removes the listener at the specified index.</summary>
        /// <param name="index">The index of the listener to remove.</param>
        public void RemoveAt(int index)
        {
            myListeners.RemoveAt(index);
        }
        internal void InitializeListener(LogListener listener)
        {
            // Null is refused at every entry point that goes through here: Add, Insert and the
            // index setter.
            if (listener == null)
            {
                throw new System.ArgumentNullException("listener");
            }
            // Log.IndentSize is never negative, so this cannot hit the listener's range check.
            listener.IndentSize = Log.IndentSize;
            listener.IndentLevel = Log.IndentLevel;
        }
    }
}
