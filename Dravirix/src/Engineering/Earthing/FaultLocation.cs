/*
 * Models one fault point on an earth grid: a 3D location, an injected complex fault current and a
 * calculated impedance, whose product gives the earth potential rise. The object reaches its grid
 * only through the collection that owns it, so current or location changes are reported only while
 * the item sits in a collection attached to a grid that is not deserializing. The internal
 * Collection setter enforces attach-after-insert and detach-after-removal, which is why the
 * collection's Add and Remove update their list before setting it. FaultLocationEventArgs carries
 * the grid and fault to those notifications.
 */
using System;
using System.Security.Permissions;
using Dravirix.Framework;
using Complex = Dravirix.Math.Complex;
using System.Runtime.InteropServices;

namespace Dravirix.Engineering.Earthing
{
    /// <summary>
    /// AutoDual exposes the class to COM with an automatically generated dual interface, so COM
    /// callers see its public members.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class FaultLocation
    {

        private EarthGridFaultLocationCollection myParentCollection = null;
        private Point3 myLocation = default(Point3);
        private Dravirix.Math.Complex myFaultCurrent = default(Dravirix.Math.Complex);
        private Dravirix.Math.Complex myCalculatedImpedance = default(Dravirix.Math.Complex);

        public FaultLocation()
        {
        }

        public FaultLocation(Point3 location, Dravirix.Math.Complex current)
        {
            myLocation = location;
            myFaultCurrent = current;
        }

        /// <summary>
        /// Recomputed on every read, so it follows later changes to either value; for example a
        /// purely real impedance of 2 and current of 1000 give a rise of 2000.
        /// </summary>
        public Dravirix.Math.Complex EarthPotentialRise
        {
            get
            {
                return myCalculatedImpedance * myFaultCurrent;
            }
        }

        public Dravirix.Math.Complex CalculatedImpedance
        {
            get
            {
                return myCalculatedImpedance;
            }
            set
            {
                // Storing the calculated impedance raises no grid notification, unlike
                // FaultCurrent and Location.
                if (myCalculatedImpedance != value)
                {
                    myCalculatedImpedance = value;
                }
            }
        }

        public void SetFaultCurrent(Double real, Double imag)
        {

            Dravirix.Math.Complex newVal = new Dravirix.Math.Complex(real, imag);
            FaultCurrent = newVal;

        }

        public Dravirix.Math.Complex FaultCurrent
        {
            get
            {
                return myFaultCurrent;
            }
            set
            {

                // Assigning an equal value does nothing, so no change notification fires for it.
                if (myFaultCurrent != value)
                {
                    myFaultCurrent = value;
                    if (EarthGrid != null && EarthGrid.Deserializing == false)
                    {
                        EarthGrid.OnFaultLocationCurrentChanged(new FaultLocationEventArgs(this.EarthGrid, this));
                    }
                }
            }
        }

        public void SetLocation(double x, double y, double z)
        {
            Point3 val = new Point3(x, y, z);
            Location = val;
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
                        EarthGrid.OnFaultLocationLocationChanged(new FaultLocationEventArgs(this.EarthGrid, this));
                    }
                }
            }
        }

        public EarthGrid EarthGrid
        {
            get
            {
                // A detached fault has no grid, which switches off every change notification in
                // this class.
                if (myParentCollection == null) return null;
                return myParentCollection.EarthGrid;
            }
        }

        internal EarthGridFaultLocationCollection Collection
        {
            get
            {
                return myParentCollection;
            }
            set
            {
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
                    // Once attached, the only allowed change is detaching to null, and only after
                    // the owning list has dropped the item; moving straight to another collection
                    // throws.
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
    }

    public class FaultLocationEventArgs : EventArgs
    {
        private EarthGrid myGrid = null;
        private FaultLocation myFault = null;

        public FaultLocationEventArgs(EarthGrid grid, FaultLocation fault)
        {
            myGrid = grid;
            myFault = fault;
        }

        public FaultLocation Fault { get { return myFault; } }

        public EarthGrid Grid { get { return myGrid; } }
    }
}
