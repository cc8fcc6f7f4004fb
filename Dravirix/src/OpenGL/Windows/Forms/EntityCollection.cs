using Dravirix.OpenGL.Windows.Forms.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dravirix.OpenGL.Windows.Forms
{
    /// <summary>
    /// Provides a simple array wrapper object that contains the entities that will be rendered by a GL control.
    /// </summary>
    public class EntityCollection : IEntityCollection, IEnumerable<Entity>, System.Collections.IEnumerable
    {
        #region Internal Constructors

        /// <summary>
        /// Initializes a new instance of the EntityCollection object.
        /// </summary>
        /// <param name="panel">The panel that will draw these items.</param>
        internal EntityCollection(GLControlEx panel)
        {
            // The panel may be null in principle; Add and Remove check it before updating the name
            // lookup.
            myPanel = panel;
            myEntities = new List<Entity>();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets a reference to the GLControlEx that will draw on.
        /// </summary>
        public GLControlEx Panel
        {
            get
            {
                return myPanel;
            }
        }

        /// <summary>
        /// Returns the number of items within this collection.
        /// </summary>
        public int Count
        {
            get
            {
                return myEntities.Count;
            }
        }

        #endregion

        #region Public Indexers

        /// <summary>
        /// Gets an item by its index position within the collection.
        /// </summary>
        public Entity this[int index]
        {
            get
            {
                return myEntities[index];
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether the specified entity is contained within this collection
        /// </summary>
        /// <param name="item">The item to examine.</param>
        /// <returns>true if the item exists within this collection.</returns>
        public bool Contains(Entity item)
        {
            return myEntities.Contains(item);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1" /> that can be used to iterate through the collection.
        /// </returns>
        public System.Collections.Generic.IEnumerator<Entity> GetEnumerator()
        {
            foreach (Entity e in myEntities)
            {
                yield return e;
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator" /> object that can be used to iterate through the collection.
        /// </returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            foreach (Entity e in myEntities)
            {
                yield return e;
            }
        }

        /// <summary>
        /// Gets the index position of the specified element.
        /// </summary>
        /// <param name="item">The item to examine.</param>
        /// <returns>The index position of the specified entity</returns>
        public int IndexOf(Entity item)
        {
            return myEntities.IndexOf(item);
        }

        /// <summary>
        /// Converts this collection into an array.
        /// </summary>
        /// <returns>An array of Entity objects.</returns>
        public Entity[] ToArray()
        {
            return myEntities.ToArray();
        }

        /// <summary>
        /// Adds the specified entity to the collection.
        /// </summary>
        /// <param name="item">the entity to add.</param>
        public void Add(Entity item)
        {
            // Each entity may belong to only one collection at a time; it must be removed from the
            // other first.
            if (item == null) { throw new ArgumentNullException("item", "Can not add a null value to the collection"); }
            if (item.Collection != null) { throw new Exception("Can not add item to the collection as it already belongs to a collection"); }
            myEntities.Add(item);

            // Update the Collection
            item.Collection = this;

            // Get the master panel and append the item name to the dictionary for quick access with a named indexer (based upon item name).
            if (Panel != null)
            {
                Panel.EntityAdded(item);
            }
        }

        /// <summary>
        /// Clear ALL entities from this collection.
        /// </summary>
        public void Clear()
        {
            // Removes one at a time through Remove so that each entity's Collection link and the
            // panel's name lookup are cleared too.
            while (myEntities.Count > 0)
            {
                Remove(myEntities[0]);
            }
        }

        /// <summary>
        /// Moves the specified entity to the front.
        /// </summary>
        /// <param name="item">The entity to position at the front.</param>
        public void MoveToFront(Entity item)
        {
            if (item == null) { throw new ArgumentNullException("item", "Can not remove a null value from the collection"); }
            // Move methods throw for entities of another collection, whereas Remove just returns
            // false.
            if (item.Collection != this) { throw new Exception("Can not move item as it does not bleong to this collection"); }
            myEntities.Remove(item);
            myEntities.Insert(0, item);
        }

        /// <summary>
        /// Moves the specified entity forward.
        /// </summary>
        /// <param name="item">The entity to move forward one position.</param>
        public void MoveForward(Entity item)
        {
            if (item == null) { throw new ArgumentNullException("item", "Can not remove a null value from the collection"); }
            if (item.Collection != this) { throw new Exception("Can not move item as it does not bleong to this collection"); }
            int pos = this.IndexOf(item);
            // Already at the front (index 0) means no change.
            if (pos > 0)
            {
                myEntities.Remove(item);
                myEntities.Insert(pos - 1, item);
            }
        }

        /// <summary>
        /// Moves the specified entity back.
        /// </summary>
        /// <param name="item">The entity to move back one position.</param>
        public void MoveBack(Entity item)
        {
            if (item == null) { throw new ArgumentNullException("item", "Can not remove a null value from the collection"); }
            if (item.Collection != this) { throw new Exception("Can not move item as it does not bleong to this collection"); }
            int pos = this.IndexOf(item);
            // Already at the last index means no change.
            if (pos < myEntities.Count - 1)
            {
                myEntities.Remove(item);
                myEntities.Insert(pos + 1, item);
            }
        }

        /// <summary>
        /// Moves the specified entity to the back.
        /// </summary>
        /// <param name="item">The entity to move to the back.</param>
        public void MoveToBack(Entity item)
        {
            if (item == null) { throw new ArgumentNullException("item", "Can not remove a null value from the collection"); }
            if (item.Collection != this) { throw new Exception("Can not move item as it does not bleong to this collection"); }
            myEntities.Remove(item);
            // Count is read after the removal, so this appends at the end.
            myEntities.Insert(myEntities.Count, item);
        }

        /// <summary>
        /// Removes the specified entity from the entity list.
        /// </summary>
        /// <param name="item">The entity to remove from the collection.</param>
        /// <returns>True if the entity was successfully removed from the collection.</returns>
        public bool Remove(Entity item)
        {
            if (item == null) { throw new ArgumentNullException("item", "Can not remove a null value from the collection"); }
            // Returns false instead of throwing for an entity owned by a different collection or
            // by none.
            if (item.Collection != this) { return false; }
            bool bRemove = myEntities.Remove(item);
            if (bRemove)
            {
                // The Collection link is cleared before the panel updates its lookup, so the
                // entity can be added elsewhere afterwards.
                item.Collection = null;
                if (Panel != null)
                {
                    Panel.EntityRemoved(item);
                }
            }
            return bRemove;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Reference to the internal storage collection.
        /// </summary>
        private List<Entity> myEntities;

        /// <summary>
        /// A reference to the panel this entity collection belongs to.
        /// </summary>
        private GLControlEx myPanel;

        #endregion
    }
}
