/*
 * Keeps the segments of one segment group, with each segment's back-reference to this collection,
 * and raises the grid's added and removed events. The public Add asks the owning grid for the
 * intersections of a proposed segment, splits every existing segment it crosses, and then stores
 * the proposed segment as pieces cut at those points. AddFinal is the only path that stores a
 * segment, and Remove is the only path that takes one out; both keep the back-reference in step
 * with the list.
 */
namespace Dravirix.Engineering.Earthing
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    public class SegmentGroupSegmentCollection : IEnumerable<Segment>
    {
        private SegmentGroup myGroup;

        private List<Segment> mySegments;

        public SegmentGroupSegmentCollection(SegmentGroup parent)
        {
            myGroup = parent;
            mySegments = new List<Segment>();
        }

        public EarthGrid EarthGrid
        {
            get
            {
                // With no owning group there is no grid, and every event is then skipped through
                // the null-conditional calls.
                if (myGroup == null)
                {
                    return null;
                }
                else
                {
                    return myGroup.EarthGrid;
                }
            }
        }

        public bool Remove(Segment item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item", "Can not remove a null value from the SegmentGroupSegmentCollection");
            }

            // A segment held by another collection, or by none, returns false and its
            // back-reference is left as it is.
            if (item.Collection != this)
            {
                return false;
            }

            bool ReturnValue = mySegments.Remove(item);
            // The back-reference is cleared and the event raised only when the list really held
            // the item.
            if (ReturnValue == true)
            {
                item.Collection = null;
                EarthGrid?.OnSegmentRemoved(new SegmentEventArgs(EarthGrid, SegmentGroup, item));
            }
            return ReturnValue;
        }

        public Segment this[int index]
        {
            get
            {
                return mySegments[index];
            }
        }

        public int Count
        {
            get
            {
                return mySegments.Count;
            }
        }

        public SegmentGroup SegmentGroup
        {
            get
            {
                return myGroup;
            }
        }

        public bool Contains(Segment item)
        {
            return mySegments.Contains(item);
        }

        /// <summary>
        /// Both enumerators read the live list, so adding or removing during a foreach throws
        /// InvalidOperationException; change the collection with index loops instead.
        /// </summary>
        public IEnumerator<Segment> GetEnumerator()
        {
            foreach (Segment item in mySegments)
            {
                yield return item;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            foreach (Segment item in mySegments)
            {
                yield return item;
            }
        }

        public void Add(Segment segment)
        {
            // EarthGrid is used without a null check, so this overload needs the group to belong
            // to a grid.
            IntersectionCollection IC = EarthGrid.GetIntersections(segment, SegmentGroup);
            if ((IC.Valid == false))
            {
                throw new Exception("Unable to add segment as it will create invalid intersections with existing segments.");
            }

            Add(segment, IC);
        }

        public void Add(Segment segment, IntersectionCollection intersections)
        {
            if (segment == null)
            {
                throw new Exception("Can not add a null segment");
            }
            if (intersections == null)
            {
                throw new Exception("Must supply a valid IntersectionCollection object");
            }
            // The intersections must have been computed for this exact segment and group, or the
            // splits below would be wrong.
            if (intersections.ProposedSegment != segment)
            {
                throw new Exception("Must supply a valid IntersectionCollection object");
            }
            if (intersections.ProposedSegmentGroup != this.SegmentGroup)
            {
                throw new Exception("Must supply a valid IntersectionCollection object");
            }

            if ((intersections.Valid == false))
            {
                throw new Exception("Can not add invalid intersections");
            }

            foreach (Intersection i in intersections)
            {
                // A crossing at a point other than an end point splits the hit segment, which may
                // be in another group, in two: (0,0)-(10,0) hit at (4,0) becomes (0,0)-(4,0) and
                // (4,0)-(10,0).
                if ((i.IntersectionType != IntersectionType.EndPoint))
                {
                    SegmentGroup group = i.IntersectedSegment.SegmentGroup;
                    Segment s1 = null;
                    Segment s2 = null;
                    s1 = new Segment(i.IntersectedSegment.Start, i.IntersectedSegmentIntersectionPoint);
                    s2 = new Segment(i.IntersectedSegmentIntersectionPoint, i.IntersectedSegment.End);
                    group.Segments.Remove(i.IntersectedSegment);
                    group.Segments.AddFinal(s1);
                    group.Segments.AddFinal(s2);
                }
            }

            {
                Point3 s = segment.Start;
                {
                    Point3 e = segment.End;

                    // Pieces run from the current point to each intersection point in enumeration
                    // order; a point equal to the current one is skipped, so no zero-length piece
                    // is made. Hits at (3,0) and (7,0) on (0,0)-(10,0) give three pieces. The
                    // segment passed in is never stored itself.
                    foreach (Intersection i in intersections)
                    {
                        if (s != i.ProposedSegmentIntersectionPoint)
                        {
                            Segment ns = new Segment(s, i.ProposedSegmentIntersectionPoint);
                            this.AddFinal(ns);
                            s = i.ProposedSegmentIntersectionPoint;
                        }
                    }

                    if (s != e)
                    {
                        Segment ns = new Segment(s, e);
                        this.AddFinal(ns);
                    }
                }
            }
        }

        internal void AddFinal(Segment item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item), "Can not add a null value to a SegmentGroupCollection");
            }

            if (item.Collection != null)
            {
                throw new Exception("Can not add item to the collection as it already belongs to a collection");
            }

            // New items go to index 0, so every add shifts the existing indices by one.
            mySegments.Insert(0, item);
            item.Collection = this;

            EarthGrid?.OnSegmentAdded(new SegmentEventArgs(EarthGrid, SegmentGroup, item));
        }
     }

}
