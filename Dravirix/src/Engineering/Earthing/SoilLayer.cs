namespace Dravirix.Engineering.Earthing
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>Represents a layer of the soil beneath a powerline or earthgrid.</summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SoilLayer
    {
        #region Fields

        #region readonly Fields

        #endregion readonly Fields

        #region bool type fields

        #endregion bool type fields

        #region Color type fields

        #endregion Color type fields

        #region double type fields

        private double myResistivity;
        private double myDepth;

        #endregion double type fields

        #region Enum type fields

        #endregion Enum type fields

        #region Guid type fields


        #endregion Guid type fields

        #region Int32 type fields

        #endregion Int32 type fields

        #region Object type fields

        #endregion Object type fields

        #region Specialcollection type fields

        private EarthGridSoilLayerCollection myParentCollection;
        #endregion Specialcollection type fields

        #region String type fields

        
        #endregion String type fields

        #endregion Fields

        #region Constructors

        /// <summary>Initializes a new instance of the SoilLayer class.</summary>
        public SoilLayer()
        {
            // The default layer has zero resistivity and zero depth until set.
            myResistivity = 0;
            myDepth = 0;
            myParentCollection = null;
        }

        /// <summary>Initializes a new instance of the SoilLayer class using the specified resistivity and depth.</summary>
        /// <param name="resistivity">Specifies the resistivity of the new SoilLayer instance.</param>
        /// <param name="depth">Specifies the thickness of the new SoilLayer instance.</param>
        public SoilLayer(double resistivity, double depth)
        {
            this.myResistivity = resistivity;
            this.myDepth = depth;
            this.myParentCollection = null;
        }

        #endregion

        #region Properties

        #region Public properties

        /// <summary>Gets the 1 based index of this item in the parent EarthGrid.SoilLayers collection.</summary>
        /// <remarks>The layer index is a 1 based index of the layer. It corrosponds with the layer number used in the GUI and the Dravirix calculation engine.</remarks>
        public int Layer
        {
            get
            {
                if (myParentCollection == null)
                {
                    // A detached layer reports -1, where a detached SegmentGroup reports 0.
                    return -1;
                }
                else
                {
                    // Layer numbers follow list position, so removing an upper layer renumbers the
                    // layers below it.
                    return myParentCollection.IndexOf(this) + 1;
                }
            }
        }

        /// <summary>Gets a reference to the EarthGrid object that this soil layer belongs to.</summary>
        public EarthGrid EarthGrid
        {
            get
            {
                if (myParentCollection == null)
                {
                    return null;
                }
                else
                {
                    return myParentCollection.EarthGrid;
                }
            }
        }

        /// <summary>Gets or sets the resistivity of this SoilLayer object.</summary>
        public double Resistivity
        {
            get
            {
                return myResistivity;
            }
            set
            {
                // Events fire only on an actual change and only while the layer belongs to a grid.
                if (myResistivity != value)
                {
                    myResistivity = value;
                    // Resistivity is stored unchecked; zero or negative values are kept.
                    EarthGrid?.OnSoilLayerResistivityChanged(new SoilLayerEventArgs(EarthGrid, this));
                }
            }
        }

        /// <summary>Gets or sets the thickness of this SoilLayer object.</summary>
        public double Depth
        {
            get
            {
                return myDepth;
            }
            set
            {
                if (myDepth != value)
                {
                    myDepth = value;
                    EarthGrid?.OnSoilLayerDepthChanged(new SoilLayerEventArgs(EarthGrid, this));
                }
            }
        }
        #endregion

        #region Public methods

        #endregion
        #region Collection methods

        /// <summary>Gets or sets the parent collection for the SoilLayer object.</summary>
        internal EarthGridSoilLayerCollection Collection
        {
            get
            {
                return myParentCollection;
            }
            set
            {
                // Same attach rule as SegmentGroup.Collection: set once after the collection holds
                // the item, cleared only after removal.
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
                else if (value == null)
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
        #endregion
        #endregion
    }
    public class SoilLayerEventArgs : EventArgs
    {
        private EarthGrid myGrid;
        private SoilLayer myLayer;

        /// <summary>
        /// The constructor is internal, so only this assembly raises layer events.
        /// </summary>
        internal SoilLayerEventArgs(EarthGrid grid, SoilLayer layer)
        {
            myGrid = grid;
            myLayer = layer;
        }

        #region properties

        public SoilLayer Layer
        {
            get
            {
                return myLayer;
            }
        }

        #endregion

        public EarthGrid Grid
        {
            get
            {
                return myGrid;
            }
        }
    }

}
