/*
 * Records how a proposed segment meets an existing segment and gathers those records for one
 * proposed segment in an IntersectionCollection. Each Intersection holds both segments, an
 * IntersectionType and, when the longer constructor is used, the meeting point on each segment.
 * The collection is filled and sorted only through internal methods, acting as its own comparer to
 * order entries by how far each intersected-segment point lies from the proposed segment's start,
 * and counts as valid unless an entry has type Invalid.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Dravirix.Engineering.Earthing
{
    public class Intersection
    {
        private Segment myProposedSegment = null;
        /// <summary>
        /// The point fields stay at default(Point3) when the three-argument constructor is used,
        /// yet Equals and the collection's sort still read them.
        /// </summary>
        private Point3 myProposedSegmentIntersectionPoint;
        private Segment myIntersectedSegment = null;
        private Point3 myIntersectedSegmentIntersectionPoint;
        private IntersectionType myIntersectionType = IntersectionType.Intersection;

        public Intersection(Segment proposedSegment, Segment intersectedSegment, IntersectionType type)
        {
            myProposedSegment = proposedSegment;
            myIntersectedSegment = intersectedSegment;
            myIntersectionType = type;
        }

        public Intersection(Segment proposedSegment, Segment intersectedSegment, IntersectionType type, Point3 proposedSegmentIntersection, Point3 intersectedSegmentIntersection)
        {
            myProposedSegment = proposedSegment;
            myProposedSegmentIntersectionPoint = proposedSegmentIntersection;
            myIntersectedSegment = intersectedSegment;
            myIntersectedSegmentIntersectionPoint = intersectedSegmentIntersection;
            myIntersectionType = type;
        }

        public Segment ProposedSegment { get { return myProposedSegment; } }
        public Segment IntersectedSegment { get { return myIntersectedSegment; } }

        public Point3 ProposedSegmentIntersectionPoint { get { return myProposedSegmentIntersectionPoint; } }
        public Point3 IntersectedSegmentIntersectionPoint { get { return myIntersectedSegmentIntersectionPoint; } }
        public IntersectionType IntersectionType { get { return myIntersectionType; } }

        public override bool Equals(object obj)
        {
            if (obj is Intersection) 
            {
                Intersection intersection = (Intersection)obj;
                // Two intersections are equal only when all five parts match, using == for the
                // segments and for both points.
                return (ProposedSegment == intersection.ProposedSegment && IntersectedSegment == intersection.IntersectedSegment && IntersectionType == intersection.IntersectionType && ProposedSegmentIntersectionPoint == intersection.ProposedSegmentIntersectionPoint && IntersectedSegmentIntersectionPoint == intersection.IntersectedSegmentIntersectionPoint);
            }
            else
            {
                return false;
            }
        }
    }

    public class IntersectionCollection : IEnumerable<Intersection>, System.Collections.IEnumerable, System.Collections.Generic.IComparer<Intersection>
    {
        private Segment myProposedSegment = null;
        private SegmentGroup myProposedSegmentGroup = null;
        private List<Intersection> myIntersections = new List<Intersection>();

        /// <summary>
        /// Internal construction ties the collection to one proposed segment, whose Start is the
        /// reference point for sorting.
        /// </summary>
        internal IntersectionCollection(Segment proposedSegment, SegmentGroup proposedSegmentGroup)
        {
            myProposedSegment = proposedSegment;
            myProposedSegmentGroup = proposedSegmentGroup;
        }

        /// <summary>
        /// An empty collection counts as valid; a single Invalid entry makes the whole set invalid.
        /// </summary>
        public bool Valid 
        { 
            get 
            { 
                foreach (Intersection intersection in myIntersections)
                {
                    if (intersection.IntersectionType == IntersectionType.Invalid)
                    {
                        return false;
                    }
                }
                return true;
            } 
        }

        public SegmentGroup ProposedSegmentGroup { get { return myProposedSegmentGroup; } }
        public Segment ProposedSegment { get { return myProposedSegment; } }


        public int Count { get { return myIntersections.Count; } }

        public Intersection this[int index] { get { return myIntersections[index]; } }

        #region IEnumerable<Intersection> Members

        public IEnumerator<Intersection> GetEnumerator()
        {
            foreach (Intersection val in myIntersections)
            {
                yield return val;
            }
            yield break;
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            foreach (Intersection val in myIntersections)
            {
                yield return val;
            }
        }

        #endregion
        #region Internal Methods

        internal void Add(Intersection item)
        {
            myIntersections.Add(item);
        }

        /// <summary>
        /// Reorders the list in place using Compare below; List.Sort is not stable, so entries at
        /// equal distance may end in any order.
        /// </summary>
        internal void Sort()
        {
            myIntersections.Sort(this);
        }

        #endregion

        #region IComparer<Intersection> Members

        public int Compare(Intersection x, Intersection y)
        {
            // Null entries cannot be ordered, so either argument being null throws.
            if (x == null)
            {
                throw new ArgumentNullException("Paramater 1 not an Intersection");
            }
            if (y == null)
            {
                throw new ArgumentNullException("Parameter 2 not an Intersection");
            }
            // Distance is taken from the intersected segment's meeting point, not the proposed
            // one, to the proposed segment's start; for example points 3 and 5 away give -1, so
            // the nearer one sorts first.
            double xDist = x.IntersectedSegmentIntersectionPoint.Distance(myProposedSegment.Start);
            double yDist = y.IntersectedSegmentIntersectionPoint.Distance(myProposedSegment.Start);
            // Exact floating-point equality, so distances that differ only by rounding still order
            // strictly.
            if (xDist == yDist)
            {
                return 0;
            }
            if (xDist < yDist)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        #endregion
    }
}
