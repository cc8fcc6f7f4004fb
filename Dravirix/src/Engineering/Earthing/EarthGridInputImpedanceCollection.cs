using System;
using System.Collections.Generic;
using System.Linq;

namespace Dravirix.Engineering.Earthing
{
    /// <summary>
    /// AutoDual exposes this class to COM with a dual interface generated from its public members,
    /// so changing public members changes that COM interface.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class EarthGridInputImpedanceCollection : System.Collections.Generic.IEnumerable<InputImpedance>
    {
        /// <summary>
        /// A null parent is allowed; in that case Add and Remove raise no grid events.
        /// </summary>
        private EarthGrid myParentGrid;
        private System.Collections.Generic.List<InputImpedance> myImpedances;

        public EarthGridInputImpedanceCollection(EarthGrid parent)
        {
            myParentGrid = parent;
            myImpedances = new System.Collections.Generic.List<InputImpedance>();
        }

        /// <summary>
        ///  Gets the number  of items in the collection.
        /// </summary>
        public int Count { get { return myImpedances.Count; } }

        /// <summary>
        /// Gets the parent <see href="T:Dravirix.Engineering.Earthing.EarthGrid"/> reference.
        /// </summary>
        public EarthGrid EarthGrid { get { return myParentGrid; } }

        

        /// <summary>
        ///  Gets the index of the specified item in the collection.
        /// </summary>
        public int IndexOf(InputImpedance group)
        {
            return myImpedances.IndexOf(group);
        }

        /// <summary>
        /// Gets the <see href="T:Dravirix.Engineering.Earthing.InputImpedance"/> at the specified index in the collection.
        /// </summary>
        public InputImpedance this[int index]
        {
            get
            {
                return myImpedances[index];
            }
        }

        public bool Contains(InputImpedance item)
        {
            return myImpedances.Contains(item);
        }



        



        /// <summary>
        /// Yields items from the live list, so adding or removing while enumerating throws
        /// InvalidOperationException at the next step.
        /// </summary>
        public System.Collections.Generic.IEnumerator<InputImpedance> GetEnumerator()
        {
            foreach (InputImpedance group in myImpedances)
            {
                yield return group;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            foreach (InputImpedance group in myImpedances)
            {
                yield return group;
            }
        }




        /// <summary>
        /// Returns an array of <see cref="T:Dravirix.Engineering.Earthing.InputImpedance"/> objects contained in the collection.
        /// </summary>
        public InputImpedance[] ToArray()
        {
            // Returns a copy, so callers can change the collection while looping over the array.
            return myImpedances.ToArray();
        }


        /// <summary>
        /// Adds the specified <see cref="T:Dravirix.Engineering.Earthing.InputImpedance"/> to the end of the collection.
        /// </summary>
        public void Add(InputImpedance item)
        {
            if (item == null) { throw new ArgumentNullException("item", "Can not add a null value to a collection"); }
            // An impedance belongs to at most one collection at a time, and its Collection
            // back-reference holds that rule; remove it from its current collection first.
            if (item.Collection != null) { throw new Exception("Can not add item to the collection as it already belongs to a collection"); }

            myImpedances.Add(item);
            // The back-reference is set after the list insert, and both happen before the event so
            // that handlers see a consistent state.
            item.Collection = this;
            if (this.EarthGrid != null && this.EarthGrid.Deserializing == false)
            {
                this.EarthGrid.OnInputImpedanceAdded(new InputImpedanceEventArgs(this.EarthGrid, item));
            }
        }


        /// <summary>
        /// Removes all items from the collection.
        /// </summary>
        public void Clear()
        {
            // Goes through Remove for each item so that every back-reference is cleared and a
            // removed event is raised per item. Removing from the front of the list costs O(n²)
            // for large lists.
            while (myImpedances.Count > 0)
            {
                Remove(myImpedances[0]);
            }
        }


        /// <summary>
        /// Removes the specified <see cref="T:Dravirix.Engineering.Earthing.InputImpedance"/> from the collection.
        /// </summary>
        public bool Remove(InputImpedance item)
        {
            if (item == null) { throw new ArgumentNullException("item", "Can not remove a null value from the collection"); }

            // An item owned by another collection, or by none, is rejected without searching the
            // list.
            if (item.Collection != this)
            {
                return false;
            }
            bool flag = myImpedances.Remove(item);

            if (flag)
            {
                item.Collection = null;

                // Unlike Add, this does not check Deserializing, so removals always raise the
                // event when there is a parent grid.
                if (this.EarthGrid != null)
                {
                    this.EarthGrid.OnInputImpedanceRemoved(new InputImpedanceEventArgs(this.EarthGrid, item));
                }
            }

            return flag;
        }
    }
}
