/*
 * Pairs a QuadKey with an X/Y offset; all three values are fixed at construction.
 */
namespace Dravirix.Maps
{
    public class MapTile
    {
        private QuadKey myKey;
        private int myOffsetX;
        private int myOffsetY;

        /// <summary>
        /// Internal constructor, so only this assembly creates tiles; with no setters, the values
        /// never change afterwards.
        /// </summary>
        internal MapTile(QuadKey key, int offsetX, int offsetY)
        {
            this.myKey = key;
            this.myOffsetX = offsetX;
            this.myOffsetY = offsetY;
        }

        public QuadKey Key
        {
            get { return this.myKey; }
        }

        public int OffsetX
        {
            get { return this.myOffsetX; }
        }

        public int OffsetY
        {
            get { return this.myOffsetY; }
        }
    }

}
