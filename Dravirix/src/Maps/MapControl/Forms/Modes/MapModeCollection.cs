/*
 * Ordered list of the map modes belonging to a MapView, used to enumerate, look up and change the
 * available modes. Add and a successful Remove call MapModesModified on the owner, while Clear
 * only invalidates it; with a null owner, changes happen without notification. Null items are
 * rejected and duplicates are accepted. Lookups use default equality, which for the shown modes is
 * reference equality.
 */
namespace Dravirix.Maps.MapControl.Forms.Modes
{
    #region Using Directives

    using System.Collections.Generic;

    #endregion Using Directives

    public class MapModeCollection : IEnumerable<MapMode>
    {
        #region Private Fields

        private MapView myGroup;

        private List<MapMode> myItems;

        #endregion Private Fields

        #region Internal Constructors

        /// <summary>
        /// Internal, so only code in the same assembly can create collections; a null group is
        /// tolerated.
        /// </summary>
        internal MapModeCollection(MapView group)
        {
            myGroup = group;

            myItems = new List<MapMode>();
        }

        #endregion Internal Constructors

        #region Public Properties

        public int Count
        {
            get { return myItems.Count; }
        }

        public MapView MapControl
        {
            get { return myGroup; }
        }

        #endregion Public Properties

        #region Public Indexers

        public MapMode this[int index]
        {
            get { return myItems[index]; }
        }

        #endregion Public Indexers

        #region Public Methods

        public bool Contains(MapMode item)
        {
            return myItems.Contains(item);
        }

        /// <summary>
        /// Iterates the live list, so adding or removing modes inside a foreach makes the list
        /// enumerator throw InvalidOperationException.
        /// </summary>
        public IEnumerator<MapMode> GetEnumerator()
        {
            foreach (MapMode element in myItems)
            {
                yield return element;
            }
        }

        public int IndexOf(MapMode item)
        {
            return myItems.IndexOf(item);
        }

        /// <summary>
        /// Returns a copy, which can be iterated while the collection changes.
        /// </summary>
        public MapMode[] ToArray()
        {
            return myItems.ToArray();
        }

        #endregion Public Methods

        #region Modification Methods

        public void Add(MapMode item)
        {
            if (item == null)
            {
                throw new System.ArgumentNullException("item", "Can not add a null value to the collection");
            }

            myItems.Add(item);

            if (MapControl != null)
            {
                MapControl.MapModesModified();
            }
        }

        public void Clear()
        {
            // Removes items from the front one at a time; unlike Add and Remove, it does not call
            // MapModesModified.
            while (myItems.Count > 0)
            {
                myItems.Remove(myItems[0]);
            }

            if (MapControl != null)
            {
                MapControl.Invalidate();
            }
        }

        public bool Remove(MapMode item)
        {
            if (item == null)
            {
                throw new System.ArgumentNullException("item", "Can not remove a null value from the collection");
            }

            var result = myItems.Remove(item);

            // Notifies only when the item was found; removing an absent mode just returns false.
            if (result && MapControl != null)
            {
                MapControl.MapModesModified();
            }

            return result;
        }

        #endregion Modification Methods

        #region Explicit Interface Implementations

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            foreach (MapMode element in myItems)
            {
                yield return element;
            }
        }

        #endregion Explicit Interface Implementations
    }
}
