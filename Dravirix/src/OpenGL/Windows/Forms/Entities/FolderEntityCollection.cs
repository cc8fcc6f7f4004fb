using System;
using System.Collections;
using System.Collections.Generic;

namespace Dravirix.OpenGL.Windows.Forms.Entities
{
    /// <summary>
    /// Represents a collection of entities
    /// </summary>
    public class FolderEntityCollection : IEntityCollection, IEnumerable<Entity>
    {
        private List<Entity> myEntities;
        private Folder myFolder;

        internal FolderEntityCollection(Folder panel)
        {
            this.myFolder = panel;
            myEntities = new List<Entity>();
        }

        /// <summary>
        /// Move an item to the bottom of the collection
        /// </summary>
        /// <param name="item"></param>
        public void MoveToFront(Entity item)
        {
            // The collection's order is the order in which items are enumerated and indexed.
            // Label.DoDraw uses an item's index here as its selection name, so moving an item
            // changes that name.
            if (item == null)
                throw new ArgumentNullException("item", "Can not remove a null value from the collection");

            // Membership is tested through the item's Collection back-reference, not by searching
            // the list. An item that belongs to another collection is rejected here.
            if (item.Collection != this)
                throw new Exception("Can not move item as it does not bleong to this collection");

            // Remove then Insert at 0 leaves the item at index 0 and shifts every item that was
            // before it up by one.
            myEntities.Remove(item);
            myEntities.Insert(0, item);
        }

        /// <summary>
        /// Move an item to the top of the collection
        /// </summary>
        /// <param name="item"></param>
        public void MoveToBack(Entity item)
        {
            if (item == null)
                throw new ArgumentNullException("item", "Can not remove a null value from the collection");

            if (item.Collection != this)
                throw new Exception("Can not move item as it does not bleong to this collection");

            // After this the item is at index Count - 1. The other items keep their relative
            // order.
            myEntities.Remove(item);
            myEntities.Add(item);
        }

        /// <summary>
        /// The Panel that contains this collection 
        /// </summary>
        public GLControlEx Panel
        {
            // This is null whenever the folder is not attached to a panel. Add and Remove check
            // for that before notifying.
            get { return this.myFolder.Panel; }
        }

        /// <summary>
        /// The Folder that contains this collection 
        /// </summary>
        public Folder Folder
        {
            get { return this.myFolder; }
        }

        #region IEntityCollection Members

        /// <summary>
        /// The number of entities contained in the collection
        /// </summary>
        public int Count
        {
            get { return this.myEntities.Count; }
        }

        /// <summary>
        /// Gets an item with the specified index
        /// </summary>
        /// <param name="index">The zero-based index of the element to get or set.</param>
        /// <returns></returns>
        public Entity this[int index]
        {
            get { return this.myEntities[index]; }
        }

        /// <summary>
        /// Determines whether an Entity is in the collection.
        /// </summary>
        /// <param name="item">The Entity to locate in the collection.</param>
        /// <returns>true if item is found in the EntityCollection; otherwise, false.</returns>
        public bool Contains(Entity item)
        {
            return this.myEntities.Contains(item);
        }

        /// <summary>
        /// Returns an enumerator for the collection
        /// </summary>
        /// <returns></returns>
        public IEnumerator<Entity> GetEnumerator()
        {
            // Because this iterates the live list, adding, removing or moving items during
            // enumeration makes the List enumerator throw.
            foreach (Entity item in myEntities)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Returns an enumerator for the collection
        /// </summary>
        /// <returns></returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            foreach (Entity item in myEntities)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Determines the index of a specific Entity in the collection.
        /// </summary>
        /// <param name="item">The Entity to locate in the collection.</param>
        /// <returns>The index of Entity if found in the list; otherwise, -1.</returns>
        public int IndexOf(Entity item)
        {
            return this.myEntities.IndexOf(item);
        }

        /// <summary>
        /// Copies the collection to an array
        /// </summary>
        /// <returns>Returns an array of entities</returns>
        public Entity[] ToArray()
        {
            return myEntities.ToArray();
        }

        /// <summary>
        /// Adds an item to the collection.
        /// </summary>
        /// <param name="item">The item to add to the current collection</param>
        public void Add(Entity item)
        {
            if (item == null)
                throw new ArgumentNullException("item", "Can not add a null value to the collection");

            // An item belongs to at most one collection at a time. It has to be removed from its
            // current one before it can be added here.
            if (item.Collection != null)
                throw new Exception("Can not add item to the collection as it already belongs to a collection");

            // The item is stored and given its back-reference before the panel is told, so the
            // panel sees a fully attached item.
            this.myEntities.Add(item);
            item.Collection = this;

            if (Panel != null)
            {
                Panel.EntityAdded(item);
            }
        }

        /// <summary>
        /// Removes all items from the collection
        /// </summary>
        public void Clear()
        {
            // Each item goes through Remove so its Collection is cleared and the panel is notified
            // one item at a time. Every listed item has Collection == this, so each pass shrinks
            // the list and the loop ends.
            while (myEntities.Count > 0)
            {
                Remove(myEntities[0]);
            }
        }

        /// <summary>
        /// Removes the first occurrence of a specific item from the collection.
        /// </summary>
        /// <param name="item">The object to remove from the current collection</param>
        /// <returns></returns>
        public bool Remove(Entity item)
        {
            if (item == null)
                throw new ArgumentNullException("item", "Can not remove a null value from the collection");

            // An item from another collection, or from none, returns false instead of throwing.
            if (item.Collection != this)
                return false;

            bool result = this.myEntities.Remove(item);
            if (result)
            {
                // The back-reference is cleared so the item can be added to a collection again.
                item.Collection = null;
                if (this.Panel != null) this.Panel.EntityRemoved(item);
            }
            return result;

        }

        #endregion
    }
}
