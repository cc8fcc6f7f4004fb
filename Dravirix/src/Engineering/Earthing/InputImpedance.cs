/*
 * Models one input impedance on an earth grid: a 3D location, a complex impedance and a calculated
 * current that can be stored on it. Like FaultLocation, it finds its grid only through its owning
 * collection, and raises the grid's impedance-changed or location-changed notification only when a
 * setter receives a different value while attached to a grid that is not deserializing. The
 * internal Collection setter requires the item to be in the collection's list before it is
 * attached and out of it before it is detached, so the owning collection must order its list
 * changes around that. InputImpedanceEventArgs pairs the grid with the changed impedance.
 */
using System;

namespace Dravirix.Engineering.Earthing
{
    /// <summary>
    /// Provides a class that contains the resistance input information for the program
    /// </summary>
    public class InputImpedance
    {
        #region Private Variables
        /// <summary>
        /// Null until an owning collection attaches the item; EarthGrid and every notification
        /// depend on it.
        /// </summary>
        private EarthGridInputImpedanceCollection myParentCollection = null;
        private Point3 myLocation = default(Point3);
        private Dravirix.Math.Complex myImpedance = default(Dravirix.Math.Complex);
        private Dravirix.Math.Complex myCalculatedCurrent = default(Dravirix.Math.Complex);
        #endregion

        #region Constructor Overloads
        public InputImpedance()
        {
        }

        public InputImpedance(Point3 location, Dravirix.Math.Complex impedance)
        {
            myLocation = location;
            myImpedance = impedance;
        }
        #endregion

        #region Public Properties
        public Dravirix.Math.Complex CalculatedCurrent
        {
            get
            {
                return myCalculatedCurrent;
            }
            set
            {
                // The calculated current is stored without raising any grid notification.
                if (myCalculatedCurrent != value)
                {
                    myCalculatedCurrent = value;
                }
            }
        }

        public Dravirix.Math.Complex Impedance
        {
            get
            {
                return myImpedance;
            }
            set
            {

                // An unchanged value is ignored, avoiding a redundant change notification.
                if (myImpedance != value)
                {
                    myImpedance = value;
                    if (EarthGrid != null && EarthGrid.Deserializing == false)
                    {
                        EarthGrid.OnInputImpedanceImpedanceChanged(new InputImpedanceEventArgs(this.EarthGrid, this));
                    }
                }
            }
        }
        public Point3 Location
        {
            get
            {
                return myLocation;
            }
            set
            {

                if (myLocation != value)
                {
                    myLocation = value;
                    if (EarthGrid != null && EarthGrid.Deserializing == false)
                    {
                        EarthGrid.OnInputImpedanceLocationChanged(new InputImpedanceEventArgs(this.EarthGrid, this));
                    }
                }
            }
        }

        public EarthGrid EarthGrid
        {
            get
            {
                // A detached item reports no grid, so its setters only store values.
                if (myParentCollection == null) return null;
                return myParentCollection.EarthGrid;
            }
        }
        #endregion

        #region Internally Accessible Properties
        internal EarthGridInputImpedanceCollection Collection
        {
            get
            {
                return myParentCollection;
            }
            set
            {
                // First attachment: value must already list this item, so the collection has to
                // add it to its list before setting this property.
                if (myParentCollection == null)
                {
                    if (value.Contains(this))
                    {
                        myParentCollection = value;
                    }
                    else
                    {
                        throw new Exception("The item must belong to the collection before its parent is set");
                    }
                }
                else
                {
                    // Detaching is the only change allowed after attachment, and only once the
                    // list no longer holds the item; reassigning to a different collection throws.
                    if (value == null)
                    {
                        if (myParentCollection.Contains(this) == false)
                        {
                            myParentCollection = null;
                        }
                        else
                        {
                            throw new Exception("The item must have been removed from the collection before its parent is set to null");
                        }
                    }
                    else
                    {
                        throw new Exception("Can not change the collection that an item belongs to once it has been set. Remove the item from the collection and then add it to the destination collection");
                    }
                }
            }
        }
        #endregion
    }

    public class InputImpedanceEventArgs : EventArgs
    {
        private EarthGrid myGrid = null;
        private InputImpedance myImpedance = null;

        /// <summary>
        /// Both references are stored as given; the setters in this file always pass the item's own
        /// grid and the item itself.
        /// </summary>
        public InputImpedanceEventArgs(EarthGrid grid, InputImpedance impedance)
        {
            myGrid = grid;
            myImpedance = impedance;
        }

        public InputImpedance Impedance { get { return myImpedance; } }

        public EarthGrid Grid { get { return myGrid; } }
    }
}
