/*
 * Supporting types for an earth grid: an event argument that hands the grid to handlers, a sorted
 * list of unique 3D points numbered from one, and two collections of segment groups and soil
 * layers. Each collection ties an item to itself through the item's Collection property, which is
 * set on add and cleared on remove, so an item belongs to at most one collection. Each collection
 * also tells the owning grid about changes through its OnSegmentGroupAdded/Removed and
 * OnSoilLayerAdded/Removed methods. Add notifications are held back while the grid reports
 * Deserializing, so loading fills the collections without raising events.
 */
using System;
using System.Collections.Generic;

namespace Dravirix.Engineering.Earthing
{
    /// <summary>
    /// Carries the affected grid to event handlers; the grid is fixed at construction and exposed
    /// read-only.
    /// </summary>
    public class EarthGridEventArgs : EventArgs
    {
        private EarthGrid myGrid;

        public EarthGridEventArgs(EarthGrid grid)
        {
            myGrid = grid;
        }

        public EarthGrid EarthGrid
        {
            get { return myGrid; }
        }
    }


    /// <summary>
    /// Holds points in ascending CompareTo order with no duplicates; point numbers are one-based
    /// positions in that order, so this[n - 1] is point n.
    /// </summary>
    public class EarthGridPointList
    {
        private EarthGrid myGrid;
        private List<Point3> myCoords;
        public EarthGridPointList(EarthGrid parent)
        {
            myGrid = parent;
            myCoords = new List<Point3>();
        }

        /// <summary>
        /// Get the point number of the specified location. Returns zero if the point does not exist
        /// </summary>
        /// <param name="x">The X coordinate</param>
        /// <param name="y">The Y coordinate</param>
        /// <param name="z">The Z coordinate</param>
        public int GetPointNumber(double x, double y, double z)
        {
            Point3 pt = new Point3(x, y, z);
            return GetPointNumber(pt);
        }

        /// <summary>
        /// Get the point number of the specified location. Returns zero if the point does not exist
        /// </summary>
        public int GetPointNumber(Point3 point)
        {
            // Scans with Equals and returns the one-based position from IndexOf, so the first
            // stored point is 1 and zero means absent. Numbers are not stable: because Add inserts
            // in sorted order, a point numbered 2 becomes 3 once a smaller point is added ahead of
            // it.
            foreach (Point3 p in myCoords)
            {
                if (p.Equals(point))
                {
                    return myCoords.IndexOf(point) + 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Zero-based, unlike GetPointNumber; an index outside 0..Count-1 throws from the
        /// underlying list.
        /// </summary>
        public Point3 this[int index]
        {
            get { return myCoords[index]; }
        }

        public int Count
        {
            get { return myCoords.Count; }
        }

        /// <summary>
        /// Returns true if the point has been added and false if the point already exists
        /// </summary>
        public bool Add(Point3 point)
        {
            // Linear scan for the first stored point greater than the new one, inserting before it
            // to keep ascending order; a point comparing equal is rejected with false, and one
            // larger than all others is appended. Example: with A, C stored and A < B < C, adding
            // B stops at i = 1 and inserts there, giving A, B, C.
            for (int i = 0; i < myCoords.Count; i++)
            {
                if (myCoords[i].CompareTo(point) == 0)
                {
                    return false;
                }
                if (myCoords[i].CompareTo(point) > 0)
                {
                    myCoords.Insert(i, point);
                    return true;
                }
            }
            myCoords.Add(point);
            return true;
        }

        public void Clear()
        {
            myCoords.Clear();
        }
    }


    /// <summary>
    /// Segment groups owned by one grid, kept in the order they were added.
    /// </summary>
    public class EarthGridSegmentGroupCollection : IEnumerable<SegmentGroup>
    {
        private EarthGrid myParentProject;
        private List<SegmentGroup> myGroups;
        public EarthGridSegmentGroupCollection(EarthGrid parent)
        {
            myParentProject = parent;
            myGroups = new List<SegmentGroup>();
        }


        public int Count
        {
            get { return myGroups.Count; }
        }

        public EarthGrid EarthGrid
        {
            get { return myParentProject; }
        }

        public int IndexOf(SegmentGroup group)
        {
            return myGroups.IndexOf(group);
        }

        public SegmentGroup this[int index]
        {
            get { return myGroups[index]; }
        }

        /// <summary>
        /// Linear search by ID returning the first match, or null when no group has that ID.
        /// </summary>
        public SegmentGroup this[Guid id]
        {
            get
            {
                foreach (SegmentGroup group in myGroups)
                {
                    if (group.ID == id)
                    {
                        return group;
                    }
                }
                return null;
            }
        }

        public bool Contains(SegmentGroup item)
        {
            return myGroups.Contains(item);
        }

        /// <summary>
        /// Iterates the live list; adding or removing groups while enumerating makes the list's
        /// enumerator throw.
        /// </summary>
        public IEnumerator<SegmentGroup> GetEnumerator()
        {
            foreach (SegmentGroup group in myGroups)
            {
                yield return group;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            foreach (SegmentGroup item in myGroups)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Copies the references into a new array, so later adds and removes don't change it.
        /// </summary>
        public SegmentGroup[] ToArray()
        {
            return myGroups.ToArray();
        }

        public void Add(SegmentGroup item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item", "Can not add a null value to a SegmentGroupCollection");
            }
            // A group may belong to only one collection; adding one that is already owned, even by
            // this collection, throws rather than listing it twice.
            if (item.Collection != null)
            {
                throw new Exception("Can not add item to the collection as it already belongs to a collection");
            }
            // The group is listed and linked before the grid is notified, so handlers already see
            // it in the collection.
            myGroups.Add(item);
            item.Collection = this;
            if (this.EarthGrid != null && !EarthGrid.Deserializing)
            {
                this.EarthGrid.OnSegmentGroupAdded(new SegmentGroupEventArgs(this.EarthGrid, item));
            }
        }

        public bool Remove(SegmentGroup item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item", "Can not remove a null value from the SegmentGroupCollection");
            }
            // A group owned by another collection, or by none, is left alone and reports false
            // without an event.
            if (item.Collection != this)
            {
                return false;
            }
            bool result = myGroups.Remove(item);
            if (result)
            {
                // Unlinking lets the group be added to a collection again; the removal event is
                // raised even while deserializing.
                item.Collection = null;
                if (this.EarthGrid != null)
                {
                    this.EarthGrid.OnSegmentGroupRemoved(new SegmentGroupEventArgs(this.EarthGrid, item));
                }
            }
            return result;
        }


        /// <summary>
        /// Returns the total number of segments included in calculations within all segment groups
        /// </summary>
        public int TotalIncludedSegments()
        {
            // Counts segments only in groups flagged for calculations; for groups of 4 (included),
            // 3 (excluded) and 5 (included) segments the total is 9.
            int total = 0;
            foreach (SegmentGroup group in myGroups)
            {
                if (group.IncludeInCalcs)
                {
                    total += group.Segments.Count;
                }
            }
            return total;
        }
    }

    /// <summary>
    /// AutoDual exposes the class's public members to COM through a generated dual interface.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class EarthGridSoilLayerCollection : IEnumerable<SoilLayer>
    {
        private EarthGrid myParentProject;
        private List<SoilLayer> mySoilLayers;

        public EarthGridSoilLayerCollection(EarthGrid parent)
        {
            myParentProject = parent;
            mySoilLayers = new List<SoilLayer>();
        }

        public int Count
        {
            get { return mySoilLayers.Count; }
        }

        public EarthGrid EarthGrid
        {
            get { return myParentProject; }
        }

        public int IndexOf(SoilLayer layer)
        {
            return mySoilLayers.IndexOf(layer);
        }

        public SoilLayer this[int index]
        {
            get { return mySoilLayers[index]; }
        }

        public void Add(SoilLayer item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item", "Can not add a null value to a SegmentGroupCollection");
            }
            // Same ownership rule as segment groups: a layer already in any collection, this one
            // included, can't be added again.
            if (item.Collection != null)
            {
                throw new Exception("Can not add item to the collection as it already belongs to a collection");
            }
            mySoilLayers.Add(item);
            item.Collection = this;
            if (this.EarthGrid != null && !EarthGrid.Deserializing)
            {
                this.EarthGrid.OnSoilLayerAdded(new SoilLayerEventArgs(this.EarthGrid, item));
            }
        }

        public bool Contains(SoilLayer item)
        {
            return mySoilLayers.Contains(item);
        }

        public IEnumerator<SoilLayer> GetEnumerator()
        {
            foreach (SoilLayer layer in mySoilLayers)
            {
                yield return layer;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            foreach (SoilLayer item in mySoilLayers)
            {
                yield return item;
            }
        }

        public void Clear()
        {
            // Removes from the front through Remove so each layer is unlinked and gets its own
            // removal event; each pass shrinks the list because Add linked every listed layer to
            // this collection.
            while (mySoilLayers.Count > 0)
            {
                Remove(mySoilLayers[0]);
            }
        }

        public bool Remove(SoilLayer item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item", "Can not remove a null value from the SegmentGroupCollection");
            }
            if (item.Collection != this)
            {
                return false;
            }
            bool result = mySoilLayers.Remove(item);
            if (result)
            {
                item.Collection = null;
                if (this.EarthGrid != null)
                {
                    this.EarthGrid.OnSoilLayerRemoved(new SoilLayerEventArgs(this.EarthGrid, item));
                }
            }
            return result;
        }

        public SoilLayer[] ToArray()
        {
            return mySoilLayers.ToArray();
        }
    }
}
