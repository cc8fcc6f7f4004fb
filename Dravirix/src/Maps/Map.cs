/*
 * Models a rectangular viewport over the Web Mercator world, whose pixel width is 256 doubled at
 * each zoom level. Each change to centre, zoom or size, through the constructors, the setters or
 * Shift, calls GenerateMapTiles. GenerateMapTiles recomputes the top-left pixel, the scale and the
 * grid of 256-pixel tiles. The static helpers convert between latitude/longitude and global pixels
 * and wrap pixels around the world. The two Get methods use the stored top-left pixel to move
 * between viewport and world positions.
 */
using System;
using System.Drawing;

namespace Dravirix.Maps
{
	using Math = System.Math;

	/// <summary>
	/// Keeps only the top-left, width and height. Bottom and Right are recomputed on each read by
	/// DerivePosition from the top-left at 180 and 90, so width and height are in that method's
	/// distance unit.
	/// </summary>
	public struct MapRectangle
	{
		private MapCoordinate myTopLeft;
		private double myWidth;
		private double myHeight;

		public MapRectangle(MapCoordinate location, double width, double height)
		{
			myTopLeft = location;
			myWidth = width;
			myHeight = height;
		}

		public MapCoordinate Location
		{
			get { return myTopLeft; }
			set { myTopLeft = value; }
		}

		public double Bottom
		{
			get { return myTopLeft.DerivePosition(myHeight, 180d).Latitude; }
		}

		public double Left
		{
			get { return myTopLeft.Longitude; }
		}

		public double Right
		{
			get { return myTopLeft.DerivePosition(myWidth, 90d).Longitude; }
		}

		public double Top
		{
			get { return myTopLeft.Latitude; }
		}
	}

	public class Map
	{
		const double EarthRadius = 6378137d;
		const double MinLatitude = -85.05112878;
		const double MaxLatitude = 85.05112878;
		const double MinLongitude = -180d;
		const double MaxLongitude = 180d;

		private MapCoordinate myCentreLocation;
		private int myZoomLevel;
		private Size myMapSize;
		private double myMapScale;
		private MapTileCollection myTiles;
		/// <summary>
		/// Global pixel of the viewport's top-left at the current zoom, kept unwrapped, so it can
		/// be negative or beyond the world width.
		/// </summary>
		private Point myTopLeftPixel;

		#region -= constructors =-
		public Map(Size size)
		{
			this.myMapSize = size;
			this.myZoomLevel = 10;
			this.myMapScale = -1;

			this.myCentreLocation = new MapCoordinate (-32.905461, 151.684284);
			this.myTopLeftPixel = Point.Empty;
			GenerateMapTiles();
		}

		public Map(Size size, MapCoordinate centre)
		{
			this.myMapSize = size;
			this.myZoomLevel = 10;
			this.myMapScale = -1;

			myCentreLocation = centre;
			myTopLeftPixel = Point.Empty;
			GenerateMapTiles();
		}

		public Map(Size size, MapCoordinate centre, int zoom)
		{
			this.myMapSize = size;
			this.myZoomLevel = zoom;

			myCentreLocation = centre;
			myMapScale = -1;
			myTopLeftPixel = Point.Empty;
			GenerateMapTiles();
		}

		#endregion
		#region -= properties =-

		public MapTileCollection Tiles
		{
			get { return myTiles; }
		}

		public double Scale
		{
			get { return myMapScale; }
		}

		public System.Drawing.Size Size
		{
			get { return myMapSize; }
			internal set
			{
				myMapSize = value;
				GenerateMapTiles();
			}
		}

		public int ZoomLevel
		{
			get { return myZoomLevel; }
			set
			{
				if (myZoomLevel != value)
				{
					int oldZoom = myZoomLevel;
					int newZoom = value;

					// Clamped to 1..22. If clamping lands on the current zoom, such as setting 30
					// while at 22, no tiles are regenerated.
					if (newZoom < 1)
						newZoom = 1;
					if (newZoom > 22)
						newZoom = 22;

					if (newZoom != oldZoom)
					{
						myZoomLevel = newZoom;
						GenerateMapTiles();
					}

				}
			}
		}

		public MapCoordinate CentreLocation
		{
			get { return myCentreLocation; }
			set
			{
				if (myCentreLocation != value)
				{
					myCentreLocation = value;
					GenerateMapTiles();
				}
			}
		}
		#endregion
		#region -= interface methods =-

		/// <summary>
		/// Adds the viewport point to the top-left pixel and wraps before unprojecting. A top-left
		/// of (-100, 50) plus point (40, 0) at zoom 10 gives x -60, which wraps to 262084.
		/// </summary>
		public MapCoordinate GetLatLongFromPixel(Point mouse)
		{
			double latitude, longitude;
			int x, y;

			x = mouse.X + myTopLeftPixel.X;
			y = mouse.Y + myTopLeftPixel.Y;
			CorrectPixel(ref x, ref y, myZoomLevel);

			PixelXYToLatLong(x, y, myZoomLevel, out latitude, out longitude);
			return (new MapCoordinate(latitude, longitude));
		}

		public Point GetPixelFromLatLong(MapCoordinate latlong)
		{
			int x;
			int y;

			LatLongToPixelXY(latlong.Latitude, latlong.Longitude,
							  myZoomLevel, out x, out y);

			// Not wrapped, so the result can be negative or lie outside the viewport.
			return (new Point(x - myTopLeftPixel.X, y - myTopLeftPixel.Y));
		}

		/// <summary>
		/// The new map's size is the pixel span between the wrapped corners, and its centre is the
		/// unprojected pixel midpoint. Corners at x 1000 and 1600 give width 600 and centre x 1300.
		/// </summary>
		public static Map GetRegion(MapCoordinate topLeft, MapCoordinate bottomRight, int zoom)
		{
			int x1, y1;
			int x2, y2;

			LatLongToPixelXY(topLeft.Latitude, topLeft.Longitude, zoom, out x1, out y1);
			CorrectPixel(ref x1, ref y1, zoom);

			LatLongToPixelXY(bottomRight.Latitude, bottomRight.Longitude, zoom, out x2, out y2);
			CorrectPixel(ref x2, ref y2, zoom);

			int cx = x1 + ((x2 - x1) / 2);
			int cy = y1 + ((y2 - y1) / 2);

			double cLat;
			double cLon;

			PixelXYToLatLong(cx, cy, zoom, out cLat, out cLon);

			return (new Map(new Size(x2 - x1, y2 - y1), new MapCoordinate(cLat, cLon), zoom));
		}
		#endregion

		#region -= private methods =-
		#region private void GenerateMapTiles()
		private void GenerateMapTiles()
		{
			int x;
			int y;

			LatLongToPixelXY(myCentreLocation.Latitude, myCentreLocation.Longitude,
							  myZoomLevel, out x, out y);

			// An 800x600 view centred on pixel (5000, 3000) starts at (4600, 2700).
			int regionX = (int)(x - (myMapSize.Width / 2.0));
			int regionY = (int)(y - (myMapSize.Height / 2.0));

			myTopLeftPixel = new Point(regionX, regionY);

			double lat;
			double lng;
			PixelXYToLatLong(regionX, regionY, myZoomLevel, out lat, out lng);

			var mLoc = new MapCoordinate(lat, lng);

			double distance = mLoc.Distance(myCentreLocation);
			// Scale is the distance from the top-left corner to the centre divided by the
			// half-diagonal in pixels, which is 500 for an 800x600 view.
			double dist2 = Math.Pow(myMapSize.Width / 2.0, 2) + Math.Pow(myMapSize.Height / 2.0, 2);
			double mapSize = Math.Sqrt(dist2);
			this.myMapScale = distance / mapSize;

			// Wrapped only after myTopLeftPixel and the scale are taken, so only the tile lookup
			// uses the wrapped position.
			CorrectPixel(ref regionX, ref regionY, myZoomLevel);

			int tileX, tileY;
			int tpX, tpY;
			int offsetX, offsetY;
			int cols, rows;

			QuadKey.PixelXYToTileXY(regionX, regionY, out tileX, out tileY);
			QuadKey.TileXYToPixelXY(tileX, tileY, out tpX, out tpY);

			offsetX = regionX - tpX;
			offsetY = regionY - tpY;

			// The offset inside the first tile is added so partly visible tiles count. Width 800
			// with offsetX 100 needs ceil(900/256) = 4 columns.
			cols = (int)Math.Ceiling((myMapSize.Width + offsetX) / 256.0);
			rows = (int)Math.Ceiling((myMapSize.Height + offsetY) / 256.0);

			myTiles = new MapTileCollection(this, rows, cols);

			for (int r = 0; r < rows; r++)
			{
				for (int c = 0; c < cols; c++)
				{
					// Tiles go in row by row to match the collection's row-major indexer. Wrapping
					// each corner lets columns past the world edge take tiles from the other side,
					// and all tiles share the same offset.
					int px = regionX + (c * 256);
					int py = regionY + (r * 256);
					CorrectPixel(ref px, ref py, myZoomLevel);

					int tx, ty;
					QuadKey.PixelXYToTileXY(px, py, out tx, out ty);

					var tile = new MapTile(new QuadKey(tx, ty, myZoomLevel), offsetX, offsetY);
					myTiles.Add(tile);
				}
			}
		}
		#endregion
		#region public void Shift(Point offset)
		/// <summary>
		/// Moves the centre by a pixel offset at the current zoom, wrapping across the world edge.
		/// The CentreLocation setter then regenerates the tiles.
		/// </summary>
		public void Shift(Point offset)
		{
			int px, py;
			double latt, lngg;
			LatLongToPixelXY(myCentreLocation.Latitude, myCentreLocation.Longitude,
							  myZoomLevel, out px, out py);

			px += offset.X;
			py += offset.Y;
			CorrectPixel(ref px, ref py, myZoomLevel);

			PixelXYToLatLong(px, py, myZoomLevel, out latt, out lngg);
			CentreLocation = new MapCoordinate(latt, lngg);
		}
		#endregion
		#endregion

		#region -= private static =-

		#region private static void CorrectPixel(ref int x, ref int y, int zoomLevel)
		/// <summary>
		/// Wraps pixels into the world by whole world widths; a value exactly equal to the map size
		/// wraps to zero.
		/// </summary>
		private static void CorrectPixel(ref int x, ref int y, int zoomLevel)
		{
			int mapSize = (int)MapSize(zoomLevel);
			// Loops so that offsets of several world widths also wrap.
			while (x < 0)
				x = mapSize + x;
			while (x >= mapSize)
				x = x - mapSize;

			while (y < 0)
				y = mapSize + y;
			while (y >= mapSize)
				y = y - mapSize;
		}
		#endregion
		#region private static double Clip(double n, double minValue, double maxValue)
		private static double Clip(double n, double minValue, double maxValue)
		{
			return Math.Min(Math.Max(n, minValue), maxValue);
		}
		#endregion
		#region private static uint MapSize(int levelOfDetail)
		private static uint MapSize(int levelOfDetail)
		{
			// 256 at level 0, 262144 at level 10.
			return (uint)256 << levelOfDetail;
		}
		#endregion
		#region private static void LatLongToPixelXY(double latitude, double longitude, int levelOfDetail, out int pixelX, out int pixelY)
		private static void LatLongToPixelXY(double latitude, double longitude, int levelOfDetail, out int pixelX, out int pixelY)
		{
			latitude = Clip(latitude, MinLatitude, MaxLatitude);
			longitude = Clip(longitude, MinLongitude, MaxLongitude);

			double x = (longitude + 180.0) / 360.0;
			double sinLatitude = Math.Sin(latitude * Math.PI / 180.0);
			double y = 0.5 - Math.Log((1.0 + sinLatitude) / (1.0 - sinLatitude)) / (4.0 * Math.PI);

			uint mapSize = MapSize(levelOfDetail);
			// Adding 0.5 rounds to the nearest pixel, and the clip keeps longitude 180 inside the
			// world. Longitude 0 at level 1 gives 0.5 * 512 + 0.5 = 256.5, so pixel 256.
			pixelX = (int)Clip(x * mapSize + 0.5, 0, mapSize - 1);
			pixelY = (int)Clip(y * mapSize + 0.5, 0, mapSize - 1);
		}
		#endregion
		#region public static int GetRequiredZoomLevel(double latitude1, double longitude1, double latitude2, double longitude2, int screenWidth, int screenHeight)
		/// <summary>
		/// Each d is the world size in pixels at which the normalized span fills that screen
		/// dimension. The smaller d wins, and the loop counts halvings until it is at most 512, so
		/// d = 2000 goes to 1000, then 500, giving zoom 2. With positive screen sizes, identical
		/// points make d infinite; it is capped at uint.MaxValue, which gives 23.
		/// </summary>
		public static int GetRequiredZoomLevel(double latitude1, double longitude1, double latitude2, double longitude2, int screenWidth, int screenHeight)
		{
			latitude1 = Clip(latitude1, MinLatitude, MaxLatitude);
			longitude1 = Clip(longitude1, MinLongitude, MaxLongitude);

			// convert lat/long 1 to x/y values
			double x1 = (longitude1 + 180.0) / 360.0;
			double sinLatitude = Math.Sin(latitude1 * Math.PI / 180.0);
			double y1 = 0.5 - Math.Log((1.0 + sinLatitude) / (1.0 - sinLatitude)) / (4.0 * Math.PI);

			// convert lat/long 2 to x/y values
			latitude2 = Clip(latitude2, MinLatitude, MaxLatitude);
			longitude2 = Clip(longitude2, MinLongitude, MaxLongitude);
			double x2 = (longitude2 + 180.0) / 360.0;
			sinLatitude = Math.Sin(latitude2 * Math.PI / 180.0);
			double y2 = 0.5 - Math.Log((1.0 + sinLatitude) / (1.0 - sinLatitude)) / (4.0 * Math.PI);

			// the ratio of screenWidth to x-width and screenHeight to y-height should be matched
			double d1 = screenWidth / Math.Abs(x2 - x1);
			double d2 = screenHeight / Math.Abs(y2 - y1);

			// ratio = ((256 * 2^zoomLevel) / 256) = 2^zoomLevel
			uint ratio = (uint)Math.Min(Math.Ceiling(Math.Min(d1, d2)), uint.MaxValue);

			// because ratio = 2^zoomLevel, we need to find in what power we need to raise two to get ratio (i.e. log2(ratio))
			int zoomLevel = 0;
			while (ratio > 512)		// 512 = (256 * 2^1)
			{
				++zoomLevel;
				ratio >>= 1;		// effectively a divide by 2
			}

			return zoomLevel;
		}
		#endregion
		#region private static void PixelXYToLatLong(int pixelX, int pixelY, int levelOfDetail, out double latitude, out double longitude)
		/// <summary>
		/// Inverse of LatLongToPixelXY: pixels are clipped into the world, centred on zero and
		/// unprojected. Pixel y 0 gives about 85.05, the MaxLatitude limit.
		/// </summary>
		private static void PixelXYToLatLong(int pixelX, int pixelY, int levelOfDetail, out double latitude, out double longitude)
		{
			double mapSize = (double)MapSize(levelOfDetail);
			double x = (Clip(pixelX, 0, mapSize - 1) / mapSize) - 0.5;
			double y = 0.5 - (Clip(pixelY, 0, mapSize - 1) / mapSize);

			latitude = 90 - 360 * Math.Atan(Math.Exp(-y * 2 * Math.PI)) / Math.PI;
			longitude = 360 * x;
		}
		#endregion
		#endregion

	}
}
