/*
 * Identifies a 256-pixel map tile by tile column, row and zoom, and by its quadkey string, which
 * interleaves the bits of the column and row. Either constructor derives the other form and the
 * tile's top-left global pixel.
 */
namespace Dravirix.Maps
{
	public struct QuadKey
	{
		private string myQuadKey;
		private int myTileX;
		private int myTileY;
		private int myTilePixelX;
		private int myTilePixelY;
		private int myZoom;

		public QuadKey(string quadKey)
		{
			this.myQuadKey = quadKey;
			QuadKeyToTileXY(myQuadKey, out myTileX, out myTileY, out this.myZoom);
			TileXYToPixelXY(myTileX, myTileY, out myTilePixelX, out myTilePixelY);
		}
		public QuadKey(int x, int y, int zoomLevel)
		{
			this.myTileX = x;
			this.myTileY = y;
			this.myZoom = zoomLevel;

			this.myQuadKey = TileXYToQuadKey(myTileX, myTileY, myZoom);
			TileXYToPixelXY(myTileX, myTileY, out myTilePixelX, out myTilePixelY);
		}

		public string Key
		{
			get { return this.myQuadKey; }
		}

		public int PixelX
		{
			get { return myTilePixelX; }
		}

		public int PixelY
		{
			get { return myTilePixelY; }
		}

		public int TileX
		{
			get { return myTileX; }
		}

		public int TileY
		{
			get { return myTileY; }
		}

		public int ZoomLevel
		{
			get { return myZoom; }
		}

		public static void PixelXYToTileXY(int pixelX, int pixelY, out int tileX, out int tileY)
		{
			// Integer division, so callers wrap pixels into the world first.
			tileX = pixelX / 256;
			tileY = pixelY / 256;
		}

		/// <summary>
		/// Each character sets one bit, from the most significant down: '1' sets the column bit,
		/// '2' the row bit and '3' both. The string length is the zoom, so an empty key means zoom
		/// 0 and tile (0,0), and any other character throws.
		/// </summary>
		public static void QuadKeyToTileXY(string quadKey, out int tileX, out int tileY, out int levelOfDetail)
		{
			tileX = tileY = 0;
			levelOfDetail = quadKey.Length;
			for (int i = levelOfDetail; i > 0; i--)
			{
				int mask = 1 << (i - 1);
				switch (quadKey[levelOfDetail - i])
				{
					case '0':
						break;

					case '1':
						tileX |= mask;
						break;

					case '2':
						tileY |= mask;
						break;

					case '3':
						tileX |= mask;
						tileY |= mask;
						break;

					default:
						throw new System.ArgumentException("Invalid QuadKey digit sequence.");
				}
			}
		}

		public static void TileXYToPixelXY(int tileX, int tileY, out int pixelX, out int pixelY)
		{
			pixelX = tileX * 256;
			pixelY = tileY * 256;
		}

		/// <summary>
		/// Each digit is the column bit plus twice the row bit, most significant first. Tile (3,5)
		/// at zoom 3 gives '2', '1', '3', so "213".
		/// </summary>
		public static string TileXYToQuadKey(int tileX, int tileY, int levelOfDetail)
		{
			System.Text.StringBuilder quadKey = new System.Text.StringBuilder();
			for (int i = levelOfDetail; i > 0; i--)
			{
				char digit = '0';
				int mask = 1 << (i - 1);
				if ((tileX & mask) != 0)
				{
					digit++;
				}
				if ((tileY & mask) != 0)
				{
					digit++;
					digit++;
				}
				quadKey.Append(digit);
			}
			return quadKey.ToString();
		}
	}
}
