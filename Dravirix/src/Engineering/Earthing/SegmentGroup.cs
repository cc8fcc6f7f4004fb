namespace Dravirix.Engineering.Earthing
{
    using Dravirix.Math;
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;

    /// <summary>Represents a group of segments with a common material and type.</summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SegmentGroup
    {
        #region Fields

        #region readonly Fields

        #endregion readonly Fields

        #region bool type fields

        private bool myCoveredFlag;
        private bool myIncludeInCalcsFlag;
        private bool myVisibleFlag;

        #endregion bool type fields

        #region Color type fields

        private Color myColour;

        #endregion Color type fields

        #region double type fields

        private double myInnerRadius;
        private double myOuterRadius;
        private Complex myLeakageCurrent;

        #endregion double type fields

        #region Enum type fields

        private SegmentGroupType myGroupType;

        #endregion Enum type fields

        #region Guid type fields

        private Guid myID;

        #endregion Guid type fields

        #region Int32 type fields

        #endregion Int32 type fields

        #region Object type fields

        #endregion Object type fields

        // Object type fields
        private Material myMaterial;

        #region Specialcollection type fields

        private EarthGridSegmentGroupCollection myParentCollection;

        // Specialcollection type fields
        private SegmentGroupSegmentCollection mySegments;

        #endregion Specialcollection type fields

        #region String type fields

        private string myName;

        #endregion String type fields

        #endregion Fields

        #region Constructors

        /// <summary>Initializes a new instance of the SegmentGroup class</summary>
        public SegmentGroup()
        {
            myParentCollection = null;

            // A fresh Guid per instance; the setter is internal so a loaded grid can restore a
            // saved identity.
            myID = Guid.NewGuid();

            // Names are described as unique, but this default is the same for every new group, so
            // a caller adding several groups has to rename them.
            myName = "New Segment Group";

            myGroupType = SegmentGroupType.None;

            myOuterRadius = 0d;
            myInnerRadius = 0d;
            // Radii start at zero, so EquivRadius is zero until OuterRadius is set above
            // InnerRadius.
            myMaterial = Material.Copper;

            myCoveredFlag = false;
            myIncludeInCalcsFlag = true;
            myVisibleFlag = true;

            // The segment collection keeps a back reference to this group, which is how segments
            // reach the EarthGrid for add and remove notifications.
            mySegments = new SegmentGroupSegmentCollection(this);
        }

        #endregion
        #region Properties

        #region Public properties

        /// <summary>Gets the Guid that uniquely identifies this segment group instance.</summary>
        public Guid ID
        {
            get
            {
                return myID;
            }
            internal set
            {
                myID = value;
            }
        }

        /// <summary>Gets the total conductor segment length of this group object.</summary>
        public double TotalConductorLength
        {
            get
            {
                // Sums over the current segments, so the total shifts as RemoveRedundantSegments
                // or FineSegmentation rebuild the list; an empty group gives zero.
                double length = 0;
                foreach (Segment segment in mySegments)
                {
                    length += segment.Length;
                }
                return length;
            }
        }

        /// <summary>Gets a reference to the SegmentGroupSegmentCollection of Segment objects that make up this group.</summary>
        public SegmentGroupSegmentCollection Segments
        {
            get
            {
                return mySegments;
            }
        }

        /// <summary>Gets the 1 based group number index for this group item in the parent EarthGrid.SegmentGroups list.</summary>
        /// <remarks>The group number is a 1 based index of the group. Its value corrosponds with the group selection number in the GUI and is used by the calculation engine.</remarks>
        public int GroupNumber
        {
            get
            {
                // A group outside any collection reports 0, which is never a valid 1 based group
                // number.
                if (myParentCollection == null)
                {
                    return 0;
                }
                else
                {
                    // The number follows the list position, so removing or reordering an earlier
                    // group renumbers every group after it.
                    return myParentCollection.IndexOf(this) + 1;
                }
            }
        }

        /// <summary>Gets or sets the name of the segment group. Group names must be unique.</summary>
        public string Name
        {
            get
            {
                return myName;
            }
            set
            {
                // Notification fires only on a real change; setting the same value raises no
                // event.
                if (myName != value)
                {
                    myName = value;
                    // With no parent grid the value still changes but nobody is told.
                    EarthGrid?.OnSegmentGroupNameChanged(new SegmentGroupEventArgs(EarthGrid, this));
                }
            }
        }

        /// <summary>Gets or sets a boolean flag which specifies whether or not the segment group is to be included in the earthgrid calculations.</summary>
        public bool IncludeInCalcs
        {
            get
            {
                return myIncludeInCalcsFlag;
            }
            set
            {
                if (myIncludeInCalcsFlag != value)
                {
                    myIncludeInCalcsFlag = value;
                    EarthGrid?.OnSegmentGroupIncludeInCalculationsChanged(new SegmentGroupEventArgs(EarthGrid, this));
                }
            }
        }

        /// <summary>Gets or sets the colour used to draw the segment group diagram.</summary>
        public Color Colour
        {
            get
            {
                return myColour;
            }
            set
            {
                if (myColour != value)
                {
                    myColour = value;
                    EarthGrid?.OnSegmentGroupColourChanged(new SegmentGroupEventArgs(EarthGrid, this));
                }
            }
        }

        /// <summary>Gets or sets the material type of the group.</summary>
        public Material Material
        {
            get
            {
                return myMaterial;
            }
            set
            {
                if (myMaterial != value)
                {
                    myMaterial = value;
                    EarthGrid?.OnSegmentGroupMaterialChanged(new SegmentGroupEventArgs(EarthGrid, this));
                }
            }
        }

        /// <summary>Gets or sets the a value indicating whether or not this segment group is covered by one or more layer of asphalt.</summary>
        public bool Covered
        {
            get
            {
                return myCoveredFlag;
            }
            set
            {
                if (myCoveredFlag != value)
                {
                    myCoveredFlag = value;
                    EarthGrid?.OnSegmentGroupCoveredChanged(new SegmentGroupEventArgs(EarthGrid, this));
                }
            }
        }

        /// <summary>Gets the equivilent radius based on the Outer and Inner radii of the segment group.</summary>
        public double EquivRadius
        {
            get
            {
                // Taken as the root of the difference of squares, e.g. outer 5 and inner 3 give 4;
                // equal radii, or inner above outer, give 0 rather than NaN.
                if (myOuterRadius > myInnerRadius)
                {
                    return Math.Sqrt((Math.Pow(myOuterRadius, 2)) - (Math.Pow(myInnerRadius, 2)));
                }
                else
                {
                    return 0d;
                }
            }
        }

        /// <summary>Gets or sets the SegmentGroupType of the segment group.</summary>
        public SegmentGroupType GroupType
        {
            get
            {
                return myGroupType;
            }
            set
            {
                if (myGroupType != value)
                {
                    myGroupType = value;
                    EarthGrid?.OnSegmentGroupGroupTypeChanged(new SegmentGroupEventArgs(EarthGrid, this));
                }
            }
        }

        /// <summary>Gets or sets the equivalent inner radius of the segment group. This defaults to zero for all group types except for Permanent parallel pairs.</summary>
        public double InnerRadius
        {
            get
            {
                return myInnerRadius;
            }
            set
            {
                if (myInnerRadius != value)
                {
                    myInnerRadius = value;
                    EarthGrid?.OnSegmentGroupInnerRadiusChanged(new SegmentGroupEventArgs(EarthGrid, this));
                }
            }
        }
        
        /// <summary>Gets or sets the leakage current as a complex number. </summary>
        public Complex LeakageCurrent
        {
            get
            {
                return myLeakageCurrent;
            }
            set
            {
                if (myLeakageCurrent != value)
                {
                    myLeakageCurrent= value;
                    EarthGrid?.OnSegmentGroupLeakageCurrentChanged(new SegmentGroupEventArgs(EarthGrid, this));
                }
            }
        }

        /// <summary>Gets or sets the outer radius of the segment group. The outer radius defines the external equivalent radius of the segment group.</summary>
        public double OuterRadius
        {
            get
            {
                return myOuterRadius;
            }
            set
            {
                if (myOuterRadius != value)
                {
                    myOuterRadius = value;
                    EarthGrid?.OnSegmentGroupOuterRadiusChanged(new SegmentGroupEventArgs(EarthGrid, this));
                }
            }
        }

        /// <summary>Gets or sets the visibility of the segment group.</summary>
        public bool Visible
        {
            get
            {
                return myVisibleFlag;
            }
            set
            {
                if (myVisibleFlag != value)
                {
                    myVisibleFlag = value;
                    EarthGrid?.OnSegmentGroupVisibleChanged(new SegmentGroupEventArgs(EarthGrid, this));
                }
            }
        }

        /// <summary>Gets a reference to the EarthGrid object that this segment group object belongs to.</summary>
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
        #endregion

        #region Public methods

        /// <summary>Removes any identical segments or segments of zero length.</summary>
        public bool RemoveRedundantSegments()
        {
            // Needs a parent grid; on a detached group EarthGrid is null and this throws before
            // any change. Bulk update brackets the many add and remove events.
            EarthGrid.BeginBulkUpdate();
            bool ChangesMade = false;
            // Index walks the reference segment; index2 looks for a partner later in the list.
            int Index =0 ,index2 = 0;
            
            while (Index < mySegments.Count)
            {
                bool LoopBreak = false;
                index2 = Index;
                Segment RefSeg;
                RefSeg = mySegments[Index];
                // Zero length segments are dropped first; they would also make the ratio below
                // divide by zero.
                if(System.Math.Abs(RefSeg.Length) < Globals.Tolerance)
                {
                    mySegments.Remove(RefSeg);
                    ChangesMade = true;
                    LoopBreak = true;
                }
                
                if (LoopBreak == false)
                {
                    index2++;
                    for(; index2 < mySegments.Count; index2++)
                    {
                        Point3 unit1 = new Point3(), unit2 = new Point3();
                        double Factor = 0;
                        Point3 point = new Point3();
                        Segment Seg2 = mySegments[index2];
                        // Two segments sharing a point merge only when nothing else in this group
                        // or any other group ends there, so junctions with other conductors
                        // survive.
                        if(RefSeg.Start.Equals(Seg2.Start) && !NearEndPoint(RefSeg.Start,RefSeg,Seg2) && !NearEndPoint(RefSeg.Start,this))
                        {
                            unit1 = RefSeg.End - RefSeg.Start;
                            unit2 = Seg2.End - Seg2.Start;
                            // TranslationFactor scales unit2 onto unit1; the distance left over,
                            // relative to RefSeg's length, tests whether the two are collinear.
                            Factor = unit1.TranslationFactor(unit2);
                            if((unit1.Distance(unit2*Factor)/RefSeg.Length) < Globals.SegmentTolerance)
                            {
                                point = RefSeg.End;
                                // For opposite directions the merged segment spans the two far
                                // ends, leaving out the shared point; for the same direction it
                                // runs from the shared point to the farther end.
                                Segment s = Factor > 0 ? new Segment(RefSeg.Start, Factor >= 1 ? RefSeg.End : Seg2.End) : new Segment(point,Seg2.End);
                                mySegments.Remove(RefSeg);
                                mySegments.Remove(Seg2);
                                mySegments.AddFinal(s);
                                ChangesMade = true;
                                LoopBreak = true;
                                
                            }
                        }
                        if (LoopBreak == false)
                        {
                            if (RefSeg.Start.Equals(Seg2.End) && !NearEndPoint(RefSeg.Start, RefSeg, Seg2) && !NearEndPoint(RefSeg.Start,this))
                            {
                                unit1 = RefSeg.End - RefSeg.Start;
                                unit2 = Seg2.End - Seg2.Start;
                                Factor = unit1.TranslationFactor(unit2);
                                if ((unit1.Distance(unit2 * Factor) / RefSeg.Length) < Globals.SegmentTolerance)
                                {
                                    point = RefSeg.End;
                                    Segment s = new Segment(point, Seg2.Start);
                                    mySegments.Remove(RefSeg);
                                    mySegments.Remove(Seg2);
                                    mySegments.AddFinal(s);
                                    ChangesMade = true;
                                    LoopBreak = true;
                                }
                            }
                        }
                        if (LoopBreak == false)
                        {
                            if (RefSeg.End.Equals(Seg2.Start) && !NearEndPoint(RefSeg.End, RefSeg, Seg2)&&!NearEndPoint(RefSeg.End, this))
                            {
                                unit1 = RefSeg.End - RefSeg.Start;
                                unit2 = Seg2.End - Seg2.Start;
                                Factor = unit1.TranslationFactor(unit2);
                                if ((unit1.Distance(unit2 * Factor) / RefSeg.Length) < Globals.SegmentTolerance)
                                {
                                    point = RefSeg.Start;
                                    Segment s = new Segment(point, Seg2.End);
                                    mySegments.Remove(RefSeg);
                                    mySegments.Remove(Seg2);
                                    mySegments.AddFinal(s);
                                    ChangesMade = true;
                                    LoopBreak = true;
                                }
                            }
                        }
                        if (LoopBreak == false)
                        {
                            if (RefSeg.End.Equals(Seg2.End) && !NearEndPoint(RefSeg.End, RefSeg, Seg2)&&!NearEndPoint(RefSeg.End, this))
                            {
                                unit1 = RefSeg.End - RefSeg.Start;
                                unit2 = Seg2.End - Seg2.Start;
                                Factor = unit1.TranslationFactor(unit2);
                                if ((unit1.Distance(unit2 * Factor) / RefSeg.Length) < Globals.SegmentTolerance)
                                {
                                    point = RefSeg.Start;
                                    Segment s = new Segment(point, Seg2.Start);
                                    mySegments.Remove(RefSeg);
                                    mySegments.Remove(Seg2);
                                    mySegments.AddFinal(s);
                                    ChangesMade = true;
                                    LoopBreak = true;
                                }
                            }
                        }
                        if (LoopBreak == true)
                        {
                            break;
                        }
                    }
                }
                if (LoopBreak == true)
                {
                    // Every change restarts the scan from the start, because removing and
                    // inserting at the front shifts every index. This is quadratic or worse on big
                    // groups, but it ends because each change removes at least one segment net.
                    Index = 0;
                }
                else
                {
                    Index++;
                }
            }
            EarthGrid.EndBulkUpdate();
            return ChangesMade;
        }
        /// <summary>Checks whether there exist any conductor segments with an end point at the specified point</summary>
        private bool NearEndPoint(Point3 point, SegmentGroup excludedGroup)
        {
            foreach (SegmentGroup group in EarthGrid.SegmentGroups)
            {
                if (group != excludedGroup)
                {
                    foreach (Segment segment in group.Segments)
                    {
                        if (segment.NearEndPoint(point))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Checks only this group's segments other than the pair being merged, so those two do not
        /// count as a third conductor at point A.
        /// </summary>
        private bool NearEndPoint(Point3 A, Segment S1, Segment S2)
        {
            foreach (Segment Seg in mySegments)
            {
                if (Seg != S1 && Seg != S2)
                {
                    if (Seg.NearEndPoint(A))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>performs a finer segmentation of the segment group in order to try to ensure a more balanced/uniform network of line segments</summary>
        /// <param name="segmentsRequired">Specifies the number of extra line segments that are to be added.</param>
        public void FineSegmentation(int segmentsRequired)
        {
            EarthGrid.BeginBulkUpdate();

            int index = 0;
            // Zero segmentsRequired gives an infinite AvgL, so no segment is split; a negative
            // value makes every ratio negative, with the same result.
            double AvgL = TotalConductorLength / segmentsRequired;
            while (index < this.mySegments.Count)
            {
                Segment segment = this.mySegments[index];
                double Frac = segment.Length / AvgL;
                // Only segments over 1.5 times the average are split, into round(Frac) pieces;
                // e.g. length 10 with average 3 gives Frac 3.33 and 3 pieces of 3.33.
                if (Frac > 1.5)
                {
                    int AddSegments = (int)(Frac + 0.5);
                    Frac = 1d / AddSegments;
                    Point3 u;
                    u = segment.End - segment.Start;
                    u *= Frac;
                    // New pieces go through AddFinal, which skips the intersection checks; they
                    // lie on the original line, so no new crossings appear.
                    for (int i = 1; i <= AddSegments; i++)
                    {
                        Segment newSegment = new Segment(new Point3(segment.Start + (u * (i - 1))),
                        new Point3(segment.Start + (u * (i))));
                        Segments.AddFinal(newSegment);
                    }
                    Segments.Remove(segment);
                    // The old segment is removed after its pieces are added, and the scan restarts
                    // because the list shifted. The new pieces are at most about 1.43 times AvgL,
                    // so they are not split again.
                    index = 0;
                }
                else
                {
                    index++;
                }
            }
            EarthGrid.EndBulkUpdate();
        }

        #endregion

        #region Collection methods

        /// <summary>Gets or sets the parent collection for the segment group.</summary>
        internal EarthGridSegmentGroupCollection Collection
        {
            get
            {
                return myParentCollection;
            }
            set
            {
                // Parent can be set only once, and only after the collection already holds this
                // item; it is cleared only after the item has been removed. Moving between grids
                // therefore needs remove and then add.
                if (myParentCollection == null)
                {
                    // A null value while there is no parent throws a NullReferenceException here
                    // instead of the message below.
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
                    if ((myParentCollection.Contains(this) == false))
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
    /// <summary>
    /// Carries the grid and the group; Grid is whatever the group's parent grid was when the event
    /// fired.
    /// </summary>
    public class SegmentGroupEventArgs : EventArgs
    {
        private EarthGrid myGrid;
        private SegmentGroup myGroup;

        public SegmentGroupEventArgs(EarthGrid grid, SegmentGroup group)
        {
            myGrid = grid;
            myGroup = group;
        }
        public SegmentGroup Group
        {
            get
            {
                return myGroup;
            }
        }
        public EarthGrid Grid
        {
            get
            {
                return myGrid;
            }
        }
    }
}
