/*
 * Holds the fault locations of one earth grid in insertion order and keeps each FaultLocation's
 * back-reference to this collection in step with list membership. Add and Remove change the list
 * first and only then set item.Collection, because the FaultLocation setter requires the item to
 * be already in, or already out of, the list. While the grid has UseDefaultFault set, Add throws
 * outside deserialization, Clear throws and Remove returns false. Additions and removals are
 * reported to the owning grid through its added and removed notification methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Dravirix.Framework;
using Dravirix.Math;

namespace Dravirix.Engineering.Earthing
{
    #region Class: EarthGridFaultLocation
    /// <summary>
    /// A class that represents a fault location in the earthing grid
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class EarthGridFaultLocationCollection : IEnumerable<FaultLocation>, IEnumerable
    {
        /// <summary>
        /// May be null; every grid check below then fails, so the collection works on its own and
        /// raises no notifications.
        /// </summary>
        private EarthGrid myParentGrid = null;
        private List<FaultLocation> myFaults = new List<FaultLocation>();

        public EarthGridFaultLocationCollection(EarthGrid parent)
        {
            myParentGrid = parent;
        }

        public int Count
        {
            get
            {
                return myFaults.Count;
            }
        }

        public EarthGrid EarthGrid
        {
            get
            {
                return myParentGrid;
            }
        }

        public int IndexOf(Dravirix.Engineering.Earthing.FaultLocation group)
        {
            return myFaults.IndexOf(group);
        }

        public FaultLocation this[int index]
        {
            get
            {
                return myFaults[index];
            }
        }

        public bool Contains(FaultLocation item)
        {
            return myFaults.Contains(item);
        }

        /// <summary>
        /// Walks the live list, so adding or removing faults inside a foreach over this collection
        /// makes the List enumerator throw.
        /// </summary>
        public IEnumerator<FaultLocation> GetEnumerator()
        {
            foreach (FaultLocation val in myFaults)
            {
                yield return val;
            }
            yield break;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            foreach (FaultLocation val in myFaults)
            {
                yield return val;
            }
        }

        #region Data Methods
        public FaultLocation[] ToArray()
        {
            return myFaults.ToArray();
        }
        #endregion

        #region Data Manipulation Methods

        #region Public Methods

        public void Add(FaultLocation item)
        {
            // The Deserializing exemption lets a grid restore its stored faults even while the
            // default fault is in use.
            if (EarthGrid != null && EarthGrid.Deserializing == false && EarthGrid.UseDefaultFault == true)
            {
                throw new Exception("Can not add custom fault");
            }

            if (item == null) throw new ArgumentNullException("item", "Can not add a null value to a collection");
            // An item may belong to only one collection at a time; this also rejects adding the
            // same item here twice.
            if (item.Collection != null) throw new Exception("Can not add item to the collection as it already belongs to a collection");

            myFaults.Add(item);
            item.Collection = this;
            // No added notification during deserialization, so loading a grid does not report each
            // stored fault.
            if (EarthGrid != null && EarthGrid.Deserializing == false)
            {
                EarthGrid.OnFaultLocationAdded(new FaultLocationEventArgs(this.EarthGrid, item));
            }
        }

        public void Clear()
        {
            if (EarthGrid != null && EarthGrid.UseDefaultFault == true)
            {
                throw new Exception("Can not clear faults");
            }
            // Each pass removes the first element; the loop ends only if every Remove succeeds,
            // which relies on the UseDefaultFault check above and on each listed item having its
            // Collection set to this by Add.
            while (myFaults.Count > 0)
            {
                Remove(myFaults[0]);
            }
        }

        public bool Remove(FaultLocation item)
        {
            if (EarthGrid != null && EarthGrid.UseDefaultFault == true)
            {
                return false;
            }
            if (item == null) throw new ArgumentNullException("item", "Can not remove a null value from the collection");
            // Items owned by another collection, or by none, give false without touching the list.
            if (item.Collection != this) return false;


            bool retval = myFaults.Remove(item);

            // Unlike Add, the removed notification is raised even while the grid is deserializing.
            if ((bool)retval == true)
            {
                item.Collection = null;
                if (EarthGrid != null)
                {
                    EarthGrid.OnFaultLocationRemoved(new FaultLocationEventArgs(this.EarthGrid, item));
                }
            }
            return retval;
        }
        #endregion

        #endregion
    }
    #endregion
}
