/*
 * Carries the grid, segment group and segment involved in a segment-related grid notification,
 * storing each reference exactly as passed to the constructor.
 */
using System;

namespace Dravirix.Engineering.Earthing
{
    public class SegmentEventArgs : EventArgs
    {
        private EarthGrid myGrid = null;
        private Segment mySegment = null;
        private SegmentGroup myGroup = null;

        public SegmentEventArgs(EarthGrid grid, SegmentGroup group, Segment segment)
        {
            myGrid = grid;
            mySegment = segment;
            myGroup = group;
        }

        public SegmentGroup Group { get { return myGroup; } }

        public Segment Segment { get { return mySegment; } }

        public EarthGrid Grid { get { return myGrid; } }
    }
}
