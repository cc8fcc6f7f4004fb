/*
 * Models a straight segment between two 3D points. It caches the segment's length and carries an
 * identity, a segment number and complex voltage and leakage-current values. A segment reaches its
 * SegmentGroup and EarthGrid only through the parent collection linked by the internal Collection
 * property. Moving an end or renumbering raises the matching EarthGrid notification only while
 * that link leads to a grid. Intersects tests a proposed segment against this one in stages: a
 * per-axis extent rejection, then endpoint proximity, then the minimum distance between the two
 * lines. It then hands off to a precision, parallel-offset or skew-offset solver, and returns an
 * Intersection tagged EndPoint, Valid or Invalid, or null.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Dravirix.Engineering.Earthing
{
    /// <summary>
    /// AutoDual exposes the class's public members through a COM dual interface, so adding,
    /// removing or reordering public members changes that interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Segment
    {
        #region Fields (8)

        /// <summary>
        /// Identity separate from position; every constructor assigns a fresh Guid, and only code
        /// inside the assembly can replace it.
        /// </summary>
        private Guid myID;
        /// <summary>
        /// Back link that only the Collection setter assigns; it stays null until the segment is in
        /// a collection. SegmentGroup, EarthGrid and IncludeInCalcs are all read through it.
        /// </summary>
        private SegmentGroupSegmentCollection myParentCollection;
        private Point3 myStart;
        private Point3 myEnd;
        /// <summary>
        /// Every constructor sets this to -1, and it stays there until the internal SegmentNumber
        /// setter assigns another value.
        /// </summary>
        private int mySegmentNumber;
        private Dravirix.Math.Complex mySegmentVoltage;
        private Dravirix.Math.Complex myLeakageCurrent;
        /// <summary>
        /// Cached distance between myStart and myEnd. Every path that replaces an end point
        /// recomputes it, so any new mutator must do the same or Length and NearSegment go stale.
        /// </summary>
        private double myLength;

        #endregion Fields

        #region Constructors (3)

        /// <summary>
        /// Leaves both ends at Point3's default construction and sets the length to 0 directly
        /// instead of measuring it; voltage and leakage current stay default Complex values.
        /// </summary>
        public Segment()
        {
            myID = Guid.NewGuid();
            myParentCollection = null;
            myStart = new Point3();
            myEnd = new Point3();
            mySegmentNumber = -1;
            myLength = 0.0;
        }

        /// <summary>
        /// Length is measured once here; the segment starts detached, with no number and no grid to
        /// notify.
        /// </summary>
        public Segment(double startX, double startY, double startZ, double endX, double endY, double endZ)
        {
            myID = Guid.NewGuid();
            myParentCollection = null;
            myStart = new Point3(startX, startY, startZ);
            myEnd = new Point3(endX, endY, endZ);
            mySegmentNumber = -1;
            myLength = myStart.Distance(myEnd);
        }

        /// <summary>
        /// Same starting state as the coordinate constructor, but it stores the supplied points
        /// instead of building new ones.
        /// </summary>
        public Segment(Point3 start, Point3 end)
        {
            myID = Guid.NewGuid();
            myParentCollection = null;
            myStart = start;
            myEnd = end;
            mySegmentNumber = -1;
            myLength = myStart.Distance(myEnd);
        }

        #endregion Constructors

        #region Public Properties (11)

        public Point3 Centre
        {
            get
            {
                // Midpoint recomputed on every read, e.g. start (0,0,0) and end (4,2,0) give
                // (2,1,0).
                return (myStart + myEnd) * 0.5;
            }
        }

        /// <summary>
        /// Browsable(false) hides this from property grids. It returns null while the segment has
        /// no collection, and also when the collection itself has no grid.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public EarthGrid EarthGrid
        {
            get { if (myParentCollection == null) return null; return myParentCollection.EarthGrid; }
        }

        public Point3 End
        {
            get { return myEnd; }
            // Only a value that compares unequal does anything. The length is recomputed before
            // OnSegmentEndLocationChanged is raised, so handlers already see the new Length. A
            // detached segment changes silently.
            set { if (myEnd != value) { myEnd = value; myLength = myStart.Distance(myEnd); if (EarthGrid != null) EarthGrid.OnSegmentEndLocationChanged(new SegmentEventArgs(EarthGrid, SegmentGroup, this)); } }
        }

        [System.ComponentModel.Browsable(false)]
        public Guid ID
        {
            get { return myID; }
            internal set { myID = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public bool IncludeInCalcs
        {
            // False when there is no collection or the collection has no group; otherwise the
            // group's flag decides, so all segments of one group give the same answer.
            get { if (myParentCollection == null) return false; if (myParentCollection.SegmentGroup == null) return false; return myParentCollection.SegmentGroup.IncludeInCalcs; }
        }

        public Dravirix.Math.Complex LeakageCurrent
        {
            get { return myLeakageCurrent; }
            // Only code in this assembly can write it; nothing in this class computes it.
            internal set { myLeakageCurrent = value; }
        }

        /// <summary>
        /// Read-only cache; it changes only through the constructors, Start, End, SetStart and
        /// SetEnd.
        /// </summary>
        public double Length { get { return myLength; } }

        [System.ComponentModel.Browsable(false)]
        public SegmentGroup SegmentGroup
        {
            get { if (myParentCollection == null) return null; return myParentCollection.SegmentGroup; }
        }

        public int SegmentNumber
        {
            get { return mySegmentNumber; }
            // Assigning the current number does nothing. A new number is stored first and then
            // OnSegmentNumberChanged is raised, but only when the segment is attached to a grid.
            internal set
            {
                if (mySegmentNumber != value)
                {
                    mySegmentNumber = value; if (EarthGrid != null)
                        EarthGrid.OnSegmentNumberChanged(new SegmentEventArgs(EarthGrid, SegmentGroup, this));

                }
            }
        }

        public Dravirix.Math.Complex SegmentVoltage
        {
            get { return mySegmentVoltage; }
            // Written only from inside the assembly; the segment stores whatever it is given.
            internal set { mySegmentVoltage = value; }
        }

        public Point3 Start
        {
            get { return myStart; }
            // Mirrors the End setter: equality guard, then the length update, then the
            // start-location notification if a grid is reachable.
            set { if (myStart != value) { myStart = value; myLength = myStart.Distance(myEnd); if (EarthGrid != null) EarthGrid.OnSegmentStartLocationChanged(new SegmentEventArgs(EarthGrid, SegmentGroup, this)); } }
        }

        #endregion Public Properties

        #region Internal Properties (1)

        /// <summary>
        /// Enforces a fixed handshake with the owning collection. The collection must already
        /// contain the segment before this is set, and must no longer contain it before this is
        /// cleared. A segment already attached cannot be pointed at another collection. Each
        /// violation throws. Moving a segment therefore takes: remove from the old collection, set
        /// null, add to the new one, then set it here.
        /// </summary>
        internal SegmentGroupSegmentCollection Collection
        {
            get { return myParentCollection; }
            set
            {
                // While detached, value.Contains is called, so the first assignment must be a real
                // collection rather than null.
                if (myParentCollection == null)
                {
                    if (value.Contains(this))
                    {
                        myParentCollection = value;
                    }
                    else
                        throw new Exception("The item must belong to the collection before its parent is set");
                }
                else if (value == null)
                {
                    if (!myParentCollection.Contains(this))
                    {
                        myParentCollection = null;
                    }
                    else
                        throw new Exception("The item must have been removed from the collection before its parent is set to null");
                }
                else
                    throw new Exception("Can not change the collection that an item belongs to once it has been set. Remove the item from the collection and then add it to the destination collection");
            }
        }

        #endregion Internal Properties

        #region Public Methods (6)

        /// <summary>
        /// Returns true only when C equals Start or End under Point3.Equals; no radius or distance
        /// threshold is applied here.
        /// </summary>
        public bool NearEndPoint(Point3 C)
        {
            // check if C is an end point to the segment
            if (myStart.Equals(C))
                return true;
            if (myEnd.Equals(C))
                return true;

            return false;
        }

        /// <summary>
        /// Ties go to End, so a point equidistant from both ends, such as Centre, returns End.
        /// </summary>
        public Point3 NearestEndPoint(Point3 C)
        {
            //function to find nearest end point of this segment to given point
            if (Start.Distance(C) < End.Distance(C))
                return Start;
            return End;
        }

        /// <summary>
        /// x1 + x2 - s is zero for points on the segment and grows as p moves away, so the test
        /// accepts points inside an ellipsoid whose foci are the segment ends. For example, with
        /// segment (0,0,0)-(4,0,0) and p (2,1.5,0): x1 = x2 = 2.5, so 5 - 4 = 1, and p is near when
        /// OuterRadius is at least 1. SegmentGroup is read without a null check, so the segment
        /// must belong to a group.
        /// </summary>
        public bool NearSegment(Point3 p)
        {
            ///<summary>
            ///books notation	ie		Durslag notation
            ///S				segment	CD							
            ///x				point	P							
            ///r				radius	SegmentGroup.OuterRadius
            ///er				error	none						
            /// 
            ///if ((S = x + er?) or (S = x +er?)) THEN SEGMENT IS IN x-form. </summary>

            // x1 = distance between start of segment & p
            // x2 = distance between end of segment & p
            // s = length of segment

            // set x1 value
            double dx = p.X - Start.X;
            double dy = p.Y - Start.Y;
            double dz = p.Z - Start.Z;
            double x1 = System.Math.Sqrt(dx * dx + dy * dy + dz * dz);

            // set x2 value
            dx = p.X - End.X;
            dy = p.Y - End.Y;
            dz = p.Z - End.Z;
            double x2 = System.Math.Sqrt(dx * dx + dy * dy + dz * dz);

            // set s value
            double s = Length;

            // Now test the criteria for near.
            if (x1 + x2 - s <= SegmentGroup.OuterRadius)
                return true; // zero error criteria is point nearby
            return false;
        }

        public void SetStart(double x, double y, double z)
        {
            // Unlike the Start setter there is no equality check, so the start-location
            // notification fires even when the coordinates are unchanged; the length is updated
            // before it fires.
            myStart = new Point3(x, y, z); myLength = myStart.Distance(myEnd);

            if (EarthGrid != null)
                EarthGrid.OnSegmentStartLocationChanged(new SegmentEventArgs(EarthGrid, SegmentGroup, this));
        }

        public void SetEnd(double x, double y, double z)
        {
            // Same as SetStart for the far end: the length is recomputed and the end-location
            // notification is raised unconditionally when a grid is reachable.
            myEnd = new Point3(x, y, z); myLength = myStart.Distance(myEnd);
            if (EarthGrid != null)
                EarthGrid.OnSegmentEndLocationChanged(new SegmentEventArgs(EarthGrid, SegmentGroup, this));

        }

        /// <summary>
        /// Each stage returns as soon as it decides, so the cheap extent test and the endpoint test
        /// take precedence over the line solvers. The result is null when the segments are apart.
        /// Otherwise it is an EndPoint or Valid intersection carrying the meeting points, or
        /// Invalid for the collinear or parallel arrangements the later checks reject.
        /// </summary>
        public Intersection Intersects(Segment proposedSegment, double separation)
        {
            Intersection pintercept = null;
            if (!WithinCube(proposedSegment))
                return null;
            else
            {
                // Because only half of separation is passed, two ends count as meeting only when
                // closer than separation / 2. For example, with separation 0.2, ends 0.09 apart
                // match but ends 0.11 apart do not.
                pintercept = EndPointIntersection(proposedSegment, separation / 2); //divide separation by 2 due to current convention

                if (pintercept != null)
                    return pintercept; //End-point intersection is found, so stop
                else
                {
                    bool InvalidIntersection = false, NoIntersection = false;
                    // MinimumSeparation resets both flags itself and returns 0 when it sets either
                    // one. That is why the flags are checked before the distance comparisons:
                    // otherwise a collinear pair would fall into the min < 6e-07 branch.
                    double min = MinimumSeparation(proposedSegment, ref InvalidIntersection, ref NoIntersection); //try skew or parallel Intersetion
                    if (InvalidIntersection) //adjust proposed segment
                        return new Intersection(proposedSegment, this, IntersectionType.Invalid);
                    else if (NoIntersection)
                        return null;
                    else if (min > separation)
                        return null; // can not be closer then separation d no point in doing offset. segment not within cude either
                    else if (min < 6e-07)
                        return FindIntersectionAssumingPrecison(proposedSegment, separation);
                    else
                    {
                        // Reached only when min is at least 6e-07 and no more than separation. The
                        // cross product of the two direction vectors tells the cases apart: a
                        // length within Tolerance means parallel lines, which go to the
                        // parallel-offset solver; anything else goes to the skew solver.
                        Point3 axb = (End - Start).CrossProduct(proposedSegment.End - proposedSegment.Start);
                        if (axb.Distance(Point3.Zero) < Globals.Tolerance)
                            return FindIntersectionParallelOffsetSegments(proposedSegment, separation);
                        else
                            return FindIntersectionSkewOffsetSegments(proposedSegment, separation);
                    }
                }
            }
        }

        #endregion Public Methods

        #region Private Methods (9)

        /// <summary>
        /// determine if segment cube and proposed segment cube overlap (are close to eachother)
        /// </summary>
        /// <param name="proposedSegment"></param>
        /// <returns></returns>
        private bool WithinCube(Segment proposedSegment)
        {
            // Each axis is tested in turn. On an axis, the proposed segment is rejected when both
            // of its ends lie beyond the same end of this segment's extent; apart from the
            // touching cases below, an end inside or ends straddling the extent never reject. a +
            // Tolerance < b - Tolerance holds only when b exceeds a by more than twice Tolerance.
            // For example, this segment spanning X 0 to 10 and a proposed one spanning 12 to 15 is
            // rejected on X.
            if (Start.X + Globals.Tolerance < End.X - Globals.Tolerance)
            {    //'segment lies in one q.1 to q.4
                // This segment increases in X. Both proposed ends left of Start.X, or both right
                // of End.X, reject. A proposed segment that starts right of End.X and ends at
                // End.X in X is also rejected if its end differs from End in Y or Z.
                if (proposedSegment.Start.X + Globals.Tolerance < Start.X - Globals.Tolerance)
                    if (proposedSegment.End.X + Globals.Tolerance < Start.X - Globals.Tolerance)
                        return false;
                    else { }
                else if (End.X + Globals.Tolerance < proposedSegment.Start.X - Globals.Tolerance)
                    if (End.X + Globals.Tolerance < proposedSegment.End.X - Globals.Tolerance)
                        return false;
                    else if (System.Math.Abs(End.X - proposedSegment.End.X) < Globals.Tolerance)
                        if ((System.Math.Abs(proposedSegment.End.Y - End.Y) > Globals.Tolerance) || (System.Math.Abs(proposedSegment.End.Z - End.Z) > Globals.Tolerance))
                            return false;
            }
            else if (proposedSegment.Start.X + Globals.Tolerance < End.X - Globals.Tolerance)
            {       //'segment lies in one q.2 to q.3
                // Here this segment decreases in X or is flat within tolerance, so End.X is the
                // lower bound and Start.X the upper. The same two-sided rule applies, and the
                // touching rule is now applied at Start.
                if (proposedSegment.End.X + Globals.Tolerance < End.X - Globals.Tolerance)
                    return false;
            }
            else if (Start.X + Globals.Tolerance < proposedSegment.Start.X - Globals.Tolerance)
                if (Start.X + Globals.Tolerance < proposedSegment.End.X - Globals.Tolerance)
                    return false;
                else if (System.Math.Abs(Start.X - proposedSegment.End.X) < Globals.Tolerance)
                    if ((System.Math.Abs(proposedSegment.End.Y - Start.Y) > Globals.Tolerance) || (System.Math.Abs(proposedSegment.End.Z - Start.Z) > Globals.Tolerance))
                        return false;

            // The Y test uses exact comparisons with no Tolerance, unlike X and Z. A proposed
            // segment starting exactly at Start.Y and running below it is rejected unless its
            // start also matches Start in X and Z.
            if (Start.Y < End.Y)
            {
                //'segment lies in one q.3 to q.4
                if (proposedSegment.Start.Y < Start.Y)
                {
                    if (proposedSegment.End.Y < Start.Y) return false;
                }
                else if (proposedSegment.Start.Y == Start.Y)
                {
                    if (proposedSegment.End.Y < Start.Y) if (proposedSegment.Start.X != Start.X || proposedSegment.Start.Z != Start.Z) return false;
                }
                else if (End.Y < proposedSegment.Start.Y)
                {
                    if (End.Y < proposedSegment.End.Y) return false;
                }
            }
            else if (proposedSegment.Start.Y < End.Y) //segment lies in one q.1 to q.2
            {
                // Decreasing or flat in Y: End.Y is the lower bound and Start.Y the upper one.
                if (proposedSegment.End.Y < End.Y) return false;
            }
            else if (Start.Y < proposedSegment.Start.Y) //segment lies in one q.1 to q.2
            {
                if (Start.Y < proposedSegment.End.Y) return false;
            }

            // Z repeats the X pattern with Tolerance but has no touching-point rule.
            if (Start.Z + Globals.Tolerance < End.Z - Globals.Tolerance)
            {
                        //'segment lies in one q.5 to q.8
                if (proposedSegment.Start.Z + Globals.Tolerance < Start.Z - Globals.Tolerance)
                {
                    if (proposedSegment.End.Z + Globals.Tolerance < Start.Z - Globals.Tolerance) return false;
                }
                else if (End.Z + Globals.Tolerance < proposedSegment.Start.Z - Globals.Tolerance)
                {
                    if (End.Z + Globals.Tolerance < proposedSegment.End.Z - Globals.Tolerance) return false;
                }
            }
            else if (proposedSegment.Start.Z + Globals.Tolerance < End.Z - Globals.Tolerance) //'segment lies in one q.6 to q.7
            {
                if (proposedSegment.End.Z + Globals.Tolerance < End.Z - Globals.Tolerance) return false;
            }
            else if (Start.Z + Globals.Tolerance < proposedSegment.Start.Z - Globals.Tolerance) //'segment lies in one q.6 to q.7
            {
                if (Start.Z + Globals.Tolerance < proposedSegment.End.Z - Globals.Tolerance) return false;
            }

            // No axis separated the two extents, so the finer tests in Intersects must decide.
            return true;
        }

        /// <summary>
        /// returns the intersection point of two end points
        /// </summary>
        /// <param name="proposedSegment"></param>
        /// <param name="separation"></param>
        /// <returns></returns>
        private Intersection EndPointIntersection(Segment proposedSegment, double separation)
        {
            //returns the intersection point of two end points
            if (Start.Distance(proposedSegment.Start) < separation)
            {
                // The four end pairings are tried in a fixed order, and this block pairs Start
                // with proposedSegment.Start. A pairing counts only if the proposed end is also
                // closer to this end than to the opposite end of this segment. Otherwise it falls
                // through, so a short segment with both ends in range is matched at its nearer
                // end.
                if (Start.Distance(proposedSegment.Start) < End.Distance(proposedSegment.Start))
                {
                    Point3 axb = Start - End;
                    // The cross product of the directions exceeds Tolerance only when the segments
                    // are not parallel, which gives a plain EndPoint meeting. Each returned point
                    // is its segment's end nearest the shared end.
                    if (axb.CrossProduct(proposedSegment.Start - proposedSegment.End).Distance(Point3.Zero) > Globals.Tolerance)
                        return new Intersection(proposedSegment, this, IntersectionType.EndPoint, proposedSegment.NearestEndPoint(Start), NearestEndPoint(Start));
                    else
                    {
                        // Parallel case: if this segment's far end and the proposed far end
                        // compare on the same side of Start under Point3's ordering operators, the
                        // result is Invalid. Otherwise they continue each other and it is an
                        // EndPoint meeting. An End that does not compare greater than Start takes
                        // the second branch.
                        if (End > Start)
                            if (proposedSegment.End > Start)
                                return new Intersection(proposedSegment, this, IntersectionType.Invalid);
                            else
                                return new Intersection(proposedSegment, this, IntersectionType.EndPoint, proposedSegment.NearestEndPoint(Start), NearestEndPoint(Start));
                        else if (proposedSegment.End < Start)
                            return new Intersection(proposedSegment, this, IntersectionType.Invalid);
                        else
                            return new Intersection(proposedSegment, this, IntersectionType.EndPoint, proposedSegment.NearestEndPoint(Start), NearestEndPoint(Start));
                    }

                }
            }
            // Second pairing, Start with proposedSegment.End; here the proposed segment's far end
            // for the ordering test is its Start.
            if (Start.Distance(proposedSegment.End) < separation)
            {
                if (Start.Distance(proposedSegment.End) < End.Distance(proposedSegment.End))
                {
                    Point3 axb = Start - End;
                    if (axb.CrossProduct(proposedSegment.Start - proposedSegment.End).Distance(Point3.Zero) > Globals.Tolerance)
                        return new Intersection(proposedSegment, this, IntersectionType.EndPoint, proposedSegment.NearestEndPoint(Start), NearestEndPoint(Start));
                    else
                    {
                        if (End > Start)
                            if (proposedSegment.Start > Start)
                                return new Intersection(proposedSegment, this, IntersectionType.Invalid);
                            else
                                return new Intersection(proposedSegment, this, IntersectionType.EndPoint, proposedSegment.NearestEndPoint(Start), NearestEndPoint(Start));
                        else if (proposedSegment.Start < Start)
                            return new Intersection(proposedSegment, this, IntersectionType.Invalid);
                        else
                            return new Intersection(proposedSegment, this, IntersectionType.EndPoint, proposedSegment.NearestEndPoint(Start), NearestEndPoint(Start));
                    }
                }
            }

            // Third pairing, End with proposedSegment.Start; the ordering test is now taken about
            // End, with Start as this segment's far end.
            if (End.Distance(proposedSegment.Start) < separation)
            {
                if (End.Distance(proposedSegment.Start) < Start.Distance(proposedSegment.Start))
                {
                    Point3 axb = Start - End;
                    if (axb.CrossProduct(proposedSegment.Start - proposedSegment.End).Distance(Point3.Zero) > Globals.Tolerance)
                        return new Intersection(proposedSegment, this, IntersectionType.EndPoint, proposedSegment.NearestEndPoint(End), NearestEndPoint(End));
                    else
                    {
                        if (Start > End)
                            if (proposedSegment.End > End)
                                return new Intersection(proposedSegment, this, IntersectionType.Invalid);
                            else
                                return new Intersection(proposedSegment, this, IntersectionType.EndPoint, proposedSegment.NearestEndPoint(End), NearestEndPoint(End));
                        else if (proposedSegment.End < End)
                            return new Intersection(proposedSegment, this, IntersectionType.Invalid);
                        else
                            return new Intersection(proposedSegment, this, IntersectionType.EndPoint, proposedSegment.NearestEndPoint(End), NearestEndPoint(End));
                    }

                }
            }

            // Fourth pairing, End with proposedSegment.End, with proposedSegment.Start as the
            // proposed far end.
            if (End.Distance(proposedSegment.End) < separation)
            {
                if (End.Distance(proposedSegment.End) < Start.Distance(proposedSegment.End))
                {
                    Point3 axb = Start - End;
                    if (axb.CrossProduct(proposedSegment.Start - proposedSegment.End).Distance(Point3.Zero) > Globals.Tolerance)
                        return new Intersection(proposedSegment, this, IntersectionType.EndPoint, proposedSegment.NearestEndPoint(End), NearestEndPoint(End));
                    else
                    {
                        if (Start > End)
                            if (proposedSegment.Start > End)
                                return new Intersection(proposedSegment, this, IntersectionType.Invalid);
                            else
                                return new Intersection(proposedSegment, this, IntersectionType.EndPoint, proposedSegment.NearestEndPoint(End), NearestEndPoint(End));
                        else if (proposedSegment.Start < End)
                            return new Intersection(proposedSegment, this, IntersectionType.Invalid);
                        else
                            return new Intersection(proposedSegment, this, IntersectionType.EndPoint, proposedSegment.NearestEndPoint(End), NearestEndPoint(End));
                    }
                }
            }

            // No pairing qualified, so Intersects goes on to the line-separation tests.
            return null;
        }

        /// <summary>
        /// returns minimum separation between lines (skew lines only)
        /// </summary>
        /// <param name="proposedSegment"></param>
        /// <param name="invalidIntersection"></param>
        /// <param name="noIntersection"></param>
        /// <returns></returns>
        private double MinimumSeparation(Segment proposedSegment, ref bool invalidIntersection, ref bool noIntersection)
        {
            // returns minimum separation between lines (skew lines only)
            Point3 axb = End - Start;
            Point3 dxc = proposedSegment.End - proposedSegment.Start;
            // This is the cross product of the two direction vectors: near zero for parallel
            // lines, and otherwise the common normal used in the non-parallel branch.
            Point3 axbxdxc = axb.CrossProduct(dxc);
            double tsep = 0;
            invalidIntersection = false;
            noIntersection = false;

            // Parallel branch. (dca × a) × a is perpendicular to a, and its length equals |dca ×
            // a|·|a|. It is therefore zero exactly when proposedSegment.Start lies on this
            // segment's line.
            if (axbxdxc.Distance(Point3.Zero) < Globals.Tolerance)
            {       //    either parallel or skew     |axb   dxa|=0
                Point3 dca = proposedSegment.Start - Start;
                Point3 dcaxa = dca.CrossProduct(axb);
                Point3 dcaxaxa = dcaxa.CrossProduct(axb);  // is perpendicular to both lines
                tsep = dcaxaxa.Distance(Point3.Zero);

                // Exact zero means collinear. Under Point3's ordering, if both ends of this
                // segment lie above both proposed ends, or both lie below them, the segments are
                // disjoint along the line and noIntersection is set. Any other arrangement
                // overlaps or touches and sets invalidIntersection. 0 is returned either way.
                if (tsep == 0)
                {
                    if (Start > proposedSegment.Start && Start > proposedSegment.End &&
                        End > proposedSegment.Start && End > proposedSegment.End)
                    { noIntersection = true; return tsep; }
                    if (Start < proposedSegment.Start && Start < proposedSegment.End &&
                        End < proposedSegment.Start && End < proposedSegment.End)
                    { noIntersection = true; return tsep; }
                    invalidIntersection = true; return tsep;
                }             // collinear lines so no offset

                // can find perpendicular separation for skew lines
                dcaxaxa = dcaxaxa / tsep;

                // After normalising, the dot product with dca is the signed perpendicular offset
                // between the parallel lines, and the length of the scaled vector is its absolute
                // value. For example, with this segment (0,0,0)-(2,0,0) and the proposed start at
                // (0,3,0), the perpendicular vector has length 12, the unit vector lies along ±Y,
                // the dot product is ±3 and the result is 3.
                tsep = dcaxaxa.DotProduct(dca);
                dcaxaxa = dcaxaxa * tsep;

                tsep = dcaxaxa.Distance(new Point3(0, 0, 0));
            }
            else
            {
                // not parallel lines so not offset
                tsep = (Start - proposedSegment.Start).DotProduct(axbxdxc);
                // Non-parallel: the component of Start - proposedSegment.Start along the common
                // normal, divided by the normal's length, gives the distance between the infinite
                // lines, not the segments. For example, this segment along X from the origin and a
                // proposed one from (0,2,1) along Y give a dot product of magnitude 1, a normal
                // length of 1 and a result of 1. A dot product within Tolerance is returned
                // unscaled and keeps its sign.
                if (System.Math.Abs(tsep) > Globals.Tolerance)
                {
                    tsep = tsep / axbxdxc.Distance(new Point3(0, 0, 0));
                    tsep = System.Math.Abs(tsep);
                }

            }

            return tsep;
        }

        private Intersection FindIntersectionParallelOffsetSegments(Segment proposedSegment, double separation)
        {
            double f;
            Point3 c = proposedSegment.Start, d = proposedSegment.End, e = default(Point3), g = default(Point3);
            Point3 pxq = End - Start, axd, axdxpxq, axdxpxq1;
            // Only called for parallel lines. axd runs from this segment's Start to the proposed
            // start c, and axdxpxq1 = (axd × pxq) × pxq is perpendicular to this segment's
            // direction.
            axd = c - Start;
            axdxpxq = axd.CrossProduct(pxq);
            axdxpxq1 = axdxpxq.CrossProduct(pxq);
            f = 0;
            // f comes from the first component pair whose denominator component is non-zero and
            // whose result is non-zero, tried as X with Y, then Y with Z, then Z with X. If every
            // attempt leaves 0, f stays 0 and e equals c.
            if (axdxpxq1.X != 0)
            {
                f = axdxpxq1.Y * axd.X / axdxpxq1.X - axd.Y;
                if (f != 0)
                {
                    f = (double)1 / f;
                    double tempdbl = axdxpxq1.Y * (Start.X - c.X) / axdxpxq1.X;
                    tempdbl = tempdbl - Start.Y - c.Y;
                    f = f * tempdbl;
                }
            }
            if (axdxpxq1.Y != 0 && f == 0)
            {
                f = axdxpxq1.Z * axd.Y / axdxpxq1.Y - axd.Z;
                if (f != 0)
                {
                    f = (double)1 / f;
                    double tempdbl = axdxpxq1.Z * (Start.Y - c.Y) / axdxpxq1.Y;
                    tempdbl = tempdbl - Start.Z - c.Z;
                    f = f * tempdbl;
                }
            }
            if (axdxpxq1.Z != 0 && f == 0)
            {
                f = axdxpxq1.X * axd.Z / axdxpxq1.Z - axd.X;
                if (f != 0)
                {
                    f = (double)1 / f;
                    double tempdbl = axdxpxq1.X * (Start.Z - c.Z) / axdxpxq1.Z;
                    tempdbl = tempdbl - Start.X - c.X;
                    f = f * tempdbl;
                }
            }
            // e lies on the line through c in direction axd, scaled by the factor found for this
            // segment's Start.
            e = c + (axd * f); //intsect start coord for P1
            // f is reset so the same three-step selection can be repeated using this segment's
            // End, which produces g.
            f = 0;
            if (axdxpxq1.X != 0)
            {
                f = axdxpxq1.Y * axd.X / axdxpxq1.X - axd.Y;
                if (f != 0)
                {
                    f = (double)1 / f;
                    double tempdbl = axdxpxq1.Y * (End.X - c.X) / axdxpxq1.X;
                    tempdbl = tempdbl - End.Y - c.Y;
                    f = f * tempdbl;
                }
            }
            if (axdxpxq1.Y != 0 && f == 0)
            {
                f = axdxpxq1.Z * axd.Y / axdxpxq1.Y - axd.Z;
                if (f != 0)
                {
                    f = (double)1 / f;
                    double tempdbl = axdxpxq1.Z * (End.Y - c.Y) / axdxpxq1.Y;
                    tempdbl = tempdbl - End.Z - c.Z;
                    f = f * tempdbl;
                }
            }
            if (axdxpxq1.Z != 0 && f == 0)
            {
                f = axdxpxq1.X * axd.Z / axdxpxq1.Z - axd.X;
                if (f != 0)
                {
                    f = (double)1 / f;
                    double tempdbl = axdxpxq1.X * (End.Z - c.Z) / axdxpxq1.Z;
                    tempdbl = tempdbl - End.X - c.X;
                    f = f * tempdbl;
                }
            }
            g = c + (axd * f); //intsect start coord for P1

            // From here on only X coordinates are compared. If e and g both lie beyond the same
            // side of the proposed segment's X span, there is no overlap and null is returned.
            if (e.X < c.X && e.X < d.X && g.X < c.X && g.X < d.X) //do not overlap
                return null;
            else if (e.X > c.X && e.X > d.X && g.X > c.X && g.X > d.X) //do not overlap
                return null;

            // The four checks use exact double equality, so only a point landing exactly on c.X or
            // d.X yields Valid. Each check pairs one proposed end with one of this segment's ends.
            if (e.X == c.X) //only includes p1 within, due to open discretisation convention: if section 1 starts on P3's left, unless P1 is the actual start, then we cannot use the intersection!
                if (g.X < e.X && e.X < d.X || g.X > e.X && e.X > d.X) return new Intersection(proposedSegment, this, IntersectionType.Valid, c, Start);
            if (e.X == d.X) //only includes p2's intersection within, due to open discretisation convention: if section 1's end lies outside p3's extremity, P2 must be the  actual start of section 1, and therefore intersection invalid for boundary element analysis
                if (g.X < e.X && e.X < c.X || g.X > e.X && e.X > c.X) return new Intersection(proposedSegment, this, IntersectionType.Valid, d, Start);
            if (g.X == c.X)
                if (e.X < g.X && g.X < d.X || e.X > g.X && g.X > d.X) return new Intersection(proposedSegment, this, IntersectionType.Valid, c, End);
            if (g.X == d.X)
                if (e.X < g.X && g.X < c.X || e.X > g.X && g.X > c.X) return new Intersection(proposedSegment, this, IntersectionType.Valid, d, End);

            // Every arrangement not matched above is reported as Invalid rather than null.
            return new Intersection(proposedSegment, this, IntersectionType.Invalid);
        }

        private Intersection FindIntersectionSkewOffsetSegments(Segment proposedSegment, double separation)
        {
            //function to find intersections of conventional offset segments
            Point3 c, m;
            Point3 C = proposedSegment.Start;
            Point3 D = proposedSegment.End;
            double f;
            Point3 pxq, axd, axdxpxq, pxqxaxd; //local variables

            // pxq is this segment's direction. axdxpxq = pxq × (D - C) is the common normal of the
            // two lines, and pxqxaxd = normal × pxq is the normal of the plane containing this
            // segment's line and that common normal.
            pxq = End - Start;
            axd = C - Start;
            axdxpxq = pxq.CrossProduct(D - C);
            pxqxaxd = axdxpxq.CrossProduct(pxq);
            // A zero denominator throws instead of returning null, so Intersects can raise an
            // exception for skew input.
            if (pxqxaxd.DotProduct(axd) == 0)
            {
                throw new Exception("Segment: Geometry Error.");
            }
            // f solves pxqxaxd · (C + f·axd - Start) = 0, which places c on that plane along the
            // line from C in direction axd.
            f = (pxqxaxd.DotProduct(Start) - pxqxaxd.DotProduct(C)) / pxqxaxd.DotProduct(axd);
            c = C + axd * f; //intsect start coord for P1

            // Second solve, with pxqxaxd now normal × axd: m is the point on this segment's line
            // where pxqxaxd · (m - C) = 0.
            pxqxaxd = axdxpxq.CrossProduct(axd); // zeroed out for y and maybe z
            f = (pxqxaxd.DotProduct(C) - pxqxaxd.DotProduct(Start)) / pxqxaxd.DotProduct(pxq);
            m = Start + pxq * f; //intsect start coord for P1


            //Error 357 Exit Do Neither Offset Line can be intersected if neither Intersection
            //Points are within a Separation distance from any Line end-points
            if (Start.X - m.X > 0 && End.X - m.X > 0 || Start.X - m.X < 0 && End.X - m.X < 0)
            {
                // m lies strictly beyond one end of this segment in X, so the pair is dropped
                // unless c is within separation of Start or End.
                double d1 = Start.Distance(c);
                double d2 = End.Distance(c);
                if (d1 > separation && d2 > separation)
                    return null;
            }
            if (C.X - c.X > 0 && D.X - c.X > 0 || C.X - c.X < 0 && D.X - c.X < 0)
            {
                // The same test with roles swapped: c lies beyond the proposed segment's X span,
                // and the pair is dropped unless m is within separation of C or D.
                double d1 = C.Distance(m);
                double d2 = D.Distance(m);
                if (d1 > separation && d2 > separation)
                    return null;
            }

            // The point derived from the proposed start comes first and the point on this
            // segment's line second, matching the argument order of the other Valid results.
            return new Intersection(proposedSegment, this, IntersectionType.Valid, c, m);
        }


        private Intersection FindIntersectionAssumingPrecison(Segment proposedSegment, double separation)
        {
            // assumes we can use Floating Point Precison to get an accurate answer for interecting offset segments as per Rolston
            Point3 C = proposedSegment.Start;
            Point3 D = proposedSegment.End;
            // Any exactly coincident end pair under Point3 == is reported as an EndPoint meeting
            // before any line solving; each returned point is its segment's end nearest the shared
            // point.
            if (Start == C)
            {
                // assume they are discrete points about the same intersection - not parallel
                return new Intersection(proposedSegment, this, IntersectionType.EndPoint, proposedSegment.NearestEndPoint(C), NearestEndPoint(C));
            }
            if (Start == D)
            {
                // assume they are discrete points about the same intersection - not parallel
                return new Intersection(proposedSegment, this, IntersectionType.EndPoint, proposedSegment.NearestEndPoint(D), NearestEndPoint(D));
            }
            if (End == C)
            {
                // assume they are discrete points about the same intersection - not parallel
                return new Intersection(proposedSegment, this, IntersectionType.EndPoint, proposedSegment.NearestEndPoint(C), NearestEndPoint(C));
            }
            if (End == D)
            {
                // assume they are discrete points about the same intersection - not parallel
                return new Intersection(proposedSegment, this, IntersectionType.EndPoint, proposedSegment.NearestEndPoint(D), NearestEndPoint(D));
            }
            // Otherwise a single crossing point is solved for, and the same point is passed for
            // both segments because they are taken to meet exactly.
            Point3 intpnt = default(Point3);
            if (SegsInt(proposedSegment, separation, ref intpnt))
            {
                return new Intersection(proposedSegment, this, IntersectionType.Valid, intpnt, intpnt);
            }

            // No crossing within both segments: null, even though the line separation was below
            // 6e-07.
            return null;
        }

        private bool SegsInt(Segment S, double rad, ref Point3 intpnt)
        {
            // L1(x) = P1 + a(P2 - P1) etc
            Point3 axb = Start - End;
            Point3 cxd = S.Start - S.End;
            // T1 and T3 are triple scalars built on the two directions, taken at S.Start and at
            // Start. When |T1| exceeds |T3| by more than SegmentTolerance, the pair is rejected at
            // once.
            double T1 = cxd.TripleScalar(S.Start, axb);
            double T3 = cxd.TripleScalar(Start, axb);

            if (System.Math.Abs(T1) - System.Math.Abs(T3) > Globals.SegmentTolerance)
                return false;

            // A significant T3 gives the parameter a as a ratio of triple scalars, placing the
            // point on this segment's line. Otherwise, directions with equal absolute components
            // on every axis are rejected, and the point is solved in a coordinate plane instead.
            if (System.Math.Abs(T3) > Globals.SegmentTolerance)
            {
                T1 = Start.TripleScalar(S.Start, cxd);
                double a = T1 / T3;
                intpnt = Start + (axb * a);
            }
            else
            {
                // skew lines
                // If axb and cxd are parallel, then they do not intersect or are collinear)
                if (System.Math.Abs(cxd.X) == System.Math.Abs(axb.X) &&
                    System.Math.Abs(cxd.Y) == System.Math.Abs(axb.Y) &&
                    System.Math.Abs(cxd.Z) == System.Math.Abs(axb.Z)) return false;
                else
                {
                    double b;
                    // T1 is reused to hold the 2D cross product of the directions in the first of
                    // the XY, YZ and ZX planes where it exceeds SegmentTolerance. b is the
                    // parameter along S from solving both line equations in that plane. For
                    // example, with this segment (0,0,0)-(2,0,0) and S (1,-1,0)-(1,1,0): axb =
                    // (-2,0,0), cxd = (0,-2,0), T1 = 4, b = (0·1 - (-2)(-1))/4 = -0.5, giving the
                    // point (1,0,0).
                    if (System.Math.Abs(T1 = axb.X * cxd.Y - axb.Y * cxd.X) > Globals.SegmentTolerance)        // check x-y plane
                    {
                        b = axb.Y * (S.Start.X - Start.X);
                        b = b - axb.X * (S.Start.Y - Start.Y);
                        b = b / T1;
                    }
                    else if (System.Math.Abs(T1 = axb.Y * cxd.Z - axb.Z * cxd.Y) > Globals.SegmentTolerance)        // check y-z plane
                    {
                        b = axb.Z * (S.Start.Y - Start.Y);
                        b = b - axb.Y * (S.Start.Z - Start.Z);
                        b = b / T1;
                    }
                    else if (System.Math.Abs(T1 = axb.Z * cxd.X - axb.X * cxd.Z) > Globals.SegmentTolerance)        // check x-z plane
                    {
                        b = axb.X * (S.Start.Z - Start.Z);
                        b = b - axb.Z * (S.Start.X - Start.X);
                        b = b / T1;
                    }
                    else return false;

                    // Every plane with too small a determinant has already returned false, so b
                    // here always comes from a usable plane and is applied along S from its start.
                    intpnt = S.Start + (cxd * b);
                }
            }
            // The candidate must pass the extent check of both segments and then Start.OnLine with
            // this segment's direction; failing any of these returns false.
            if (CheckBoundaryCondition(intpnt, rad) && S.CheckBoundaryCondition(intpnt, rad))
            {
                if (Start.OnLine(intpnt, axb))
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Per-axis extent check in which all three axes must pass. It is public so that SegsInt
        /// can also apply it to the other segment.
        /// </summary>
        public bool CheckBoundaryCondition(Point3 intpnt, double rad)
        {
            // function to check intersection points are within boundaires that is end points of lines
            if (CheckBoundaryCondition(Start.X, End.X, intpnt.X, rad))
            {
                if (CheckBoundaryCondition(Start.Y, End.Y, intpnt.Y, rad))
                {
                    if (CheckBoundaryCondition(Start.Z, End.Z, intpnt.Z, rad)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// On an axis where the segment is flat (ends within Tolerance), the point must lie
        /// strictly within rad of it. Otherwise it must lie between the ends, widened by twice
        /// Tolerance on each side, and rad plays no part. For example, a segment flat at X = 5 with
        /// rad 0.5 accepts 5.3 but not 5.6; one spanning 0 to 10 accepts 10 but not 10 plus three
        /// Tolerances.
        /// </summary>
        private bool CheckBoundaryCondition(double start, double end, double intpnt, double rad)
        {
            // add +/- small number tolerance to net check on boundaries see case 0380 in spec where overflow occur for large segment
            if (System.Math.Abs(start - end) < Globals.Tolerance)
            {
                if (System.Math.Abs(start - intpnt) < rad) return true;
                return false;    // case 0372
            }
            // Both directions are handled, so the result does not depend on which end has the
            // larger coordinate.
            if (start - Globals.Tolerance > end + Globals.Tolerance)
            {
                if (start + Globals.Tolerance < intpnt - Globals.Tolerance) return false;
                if (end - Globals.Tolerance > intpnt + Globals.Tolerance) return false;
            }
            else
            {
                if (end + Globals.Tolerance < intpnt - Globals.Tolerance) return false;
                if (start - Globals.Tolerance > intpnt + Globals.Tolerance) return false;
            }

            return true;
        }
        #endregion Private Methods
    }
}
