using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dravirix.Framework;

namespace Dravirix.Engineering.Earthing
{
    /// <summary>
    /// Holds the input impedance points of one grid. Only the grid's own code can add or remove
    /// items, so each item's Collection link and the grid's events stay in step with the list.
    /// </summary>
    internal class EarthGridInputImpedanceCollection : IEnumerable<InputImpedance>, IEnumerable
    {
        private EarthGrid myParentGrid = null;
        private List<InputImpedance> myImpedances = new List<InputImpedance>();

        internal EarthGridInputImpedanceCollection(EarthGrid parent)
        {
            myParentGrid = parent;
        }

        public int Count { get { return myImpedances.Count; } }

        public EarthGrid EarthGrid { get { return myParentGrid; } }

        public int IndexOf(Dravirix.Engineering.Earthing.InputImpedance group)
        {
            return myImpedances.IndexOf(group);
        }

        public InputImpedance this[int index]
        {
            get { return myImpedances[index]; }
        }

        public bool Contains(InputImpedance item)
        {
            return myImpedances.Contains(item);
        }

        #region IEnumerable<InputImpedance> Members

        public IEnumerator<InputImpedance> GetEnumerator()
        {
            foreach (InputImpedance val in myImpedances)
            {
                yield return val;
            }
            yield break;
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            foreach (InputImpedance val in myImpedances)
            {
                yield return val;
            }
        }

        #endregion
        #region Data Methods
        public InputImpedance[] ToArray()
        {
            return myImpedances.ToArray();
        }
        #endregion
        #region Internal Methods

        /// <summary>
        /// Order matters: the item must be in the list before its Collection is set, because that
        /// setter checks Contains and throws otherwise. The added event is not raised while the
        /// grid is deserializing.
        /// </summary>
        internal void Add(InputImpedance item)
        {
            if (item == null) throw new ArgumentNullException("item", "Can not add a null value to a collection");
            if (item.Collection != null) throw new Exception("Can not add item to the collection as it already belongs to a collection");
            myImpedances.Add(item);
            item.Collection = this;
            if (EarthGrid != null && EarthGrid.Deserializing == false)
            {
                EarthGrid.OnInputImpedanceAdded(new InputImpedanceEventArgs(EarthGrid, item));
            }
        }

        /// <summary>
        /// Returns false, with no event, for an item that belongs to another collection or to none.
        /// Unlike Add, the removed event is raised even while deserializing.
        /// </summary>
        internal bool Remove(InputImpedance item)
        {
            if (item == null) throw new ArgumentNullException("item", "Can not remove a null value from the collection");
            if (item.Collection != this) return false;


            bool retval = myImpedances.Remove(item);

            if (retval)
            {
                // The parent link is cleared only after the list removal, because the setter
                // refuses null while the item is still contained.
                item.Collection = null;
                if (EarthGrid != null)
                {
                    EarthGrid.OnInputImpedanceRemoved(new InputImpedanceEventArgs(this.EarthGrid, item));
                }
            }
            return retval;
        }
        #endregion
    }
}
