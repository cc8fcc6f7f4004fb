using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Dravirix.Maps;
using Dravirix.Maps.MapControl.Forms;
using Dravirix.Maps.MapControl.Forms.Modes;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Stubs.TileServer;

namespace Dravirix.Tests
{
	/// <summary>
	/// Earth coordinates, the map's pixel and tile maths, quadkeys, and the map view fetching
	/// tiles from the tile server stand-in on a loopback port.
	/// </summary>
	[TestClass]
	public class MapsTests
	{
		/// <summary>
		/// The example grid's site: UTM 56H, 380000 E, 6358000 N.
		/// </summary>
		private static readonly MapCoordinate mySite = new MapCoordinate(-32.909639, 151.716772);

		private static TileServer myServer;

		[ClassInitialize]
		public static void StartTileServer(TestContext context)
		{
			myServer = new TileServer(0);
			myServer.Start();
			TileServerRedirect.Register(myServer.Address);
		}

		[ClassCleanup]
		public static void StopTileServer()
		{
			myServer.Stop();
		}

		/// <summary>
		/// Reference values from Snyder's transverse Mercator series on WGS84.
		/// </summary>
		[TestMethod]
		public void MapCoordinateConvertsToUtmAndBackWithinAMetre()
		{
			var point = new MapCoordinate(-33.87, 151.2);

			Assert.AreEqual("56H", point.Zone);
			Assert.AreEqual(333510.65, point.Eastings, 0.5);
			Assert.AreEqual(6250800.24, point.Northings, 0.5);

			var back = new MapCoordinate(point.Zone, point.Eastings, point.Northings);

			Assert.AreEqual(0, back.Distance(point) * 1000, 1.0);

			// Near the zone's edge the fourth-order latitude term is metres.
			var edge = new MapCoordinate(-33.87, 155.9);
			Assert.AreEqual(0, new MapCoordinate(edge.Zone, edge.Eastings, edge.Northings).Distance(edge) * 1000, 1.0);

			// West of zone 31 the central meridian is already negative.
			var west = new MapCoordinate(40.7128, -74.006);
			var westBack = new MapCoordinate(west.Zone, west.Eastings, west.Northings);

			Assert.AreEqual(0, westBack.Distance(west) * 1000, 1.0);
		}

		/// <summary>
		/// Distance is in kilometres on a 6371 km sphere; DerivePosition takes metres on the
		/// equatorial radius, so 1000 m out comes back as 1000 * 6371 / 6378.137 m.
		/// </summary>
		[TestMethod]
		public void MapCoordinateDistanceAndDerivedPosition()
		{
			Assert.AreEqual(111.195, new MapCoordinate(0, 0).Distance(new MapCoordinate(1, 0)), 0.001);

			var east = mySite.DerivePosition(1000, 90);
			var south = mySite.DerivePosition(1000, 180);

			Assert.AreEqual(mySite.Latitude, east.Latitude, 1e-4);
			Assert.IsTrue(east.Longitude > mySite.Longitude);
			Assert.IsTrue(south.Latitude < mySite.Latitude);
			Assert.AreEqual(1000 * 6371 / 6378.137, mySite.Distance(east) * 1000, 0.01);
		}

		/// <summary>
		/// At zoom 18 the site lies in tile 241548, 156474 (standard web tile formula); the view
		/// centre is the middle pixel, shifting a tile width moves one tile east, and the zoom is
		/// held to 1..22.
		/// </summary>
		[TestMethod]
		public void MapConvertsPixelsAndLaysOutTiles()
		{
			var map = new Map(new Size(800, 556), mySite, 18);
			var middle = map.GetPixelFromLatLong(mySite);
			var tiles = map.Tiles;
			var tile = tiles[(middle.Y + tiles[0, 0].OffsetY) / 256, (middle.X + tiles[0, 0].OffsetX) / 256];

			Assert.AreEqual(new Point(400, 278), middle);
			Assert.AreEqual(0, map.GetLatLongFromPixel(middle).Distance(mySite) * 1000, 0.6);
			Assert.AreEqual(241548, tile.Key.TileX);
			Assert.AreEqual(156474, tile.Key.TileY);
			Assert.AreEqual(tiles.Rows * tiles.Columns, tiles.Count);
			Assert.IsTrue(tiles.Columns * 256 >= 800 + tiles[0, 0].OffsetX && tiles.Rows * 256 >= 556 + tiles[0, 0].OffsetY);

			map.Shift(new Point(256, 0));
			tiles = map.Tiles;
			Assert.AreEqual(241549, tiles[(278 + tiles[0, 0].OffsetY) / 256, (400 + tiles[0, 0].OffsetX) / 256].Key.TileX);

			map.ZoomLevel = 30;
			Assert.AreEqual(22, map.ZoomLevel);
			map.ZoomLevel = 0;
			Assert.AreEqual(1, map.ZoomLevel);
		}

		/// <summary>
		/// Tile 3, 5 at zoom 3 is quadkey "213"; a digit outside 0-3 is refused.
		/// </summary>
		[TestMethod]
		public void QuadKeyConvertsBothWays()
		{
			var key = new QuadKey("213");

			Assert.AreEqual("213", new QuadKey(3, 5, 3).Key);
			Assert.AreEqual(3, key.TileX);
			Assert.AreEqual(5, key.TileY);
			Assert.AreEqual(3, key.ZoomLevel);
			Assert.ThrowsException<ArgumentException>(() => new QuadKey("14"));
		}

		/// <summary>
		/// The stand-in's provider has two coverage areas: it is credited once, within their
		/// zooms only, and the terms link always ends the list spanning "Terms of Use".
		/// </summary>
		[TestMethod]
		public void BingAttributionListsEachProviderOnceWithinItsZooms()
		{
			var mode = new BingMapsRoadMode("key");
			var topLeft = mySite.DerivePosition(1000, 315);
			var bottomRight = mySite.DerivePosition(1000, 135);

			var inside = mode.GetAttribution(12, topLeft, bottomRight).ToList();
			var beyond = mode.GetAttribution(22, topLeft, bottomRight).ToList();
			var terms = inside.Last();

			CollectionAssert.AreEqual(new[] { "© Tile stand-in Road", "(Terms of Use)" }, inside.Select(a => a.Text).ToArray());
			CollectionAssert.AreEqual(new[] { "(Terms of Use)" }, beyond.Select(a => a.Text).ToArray());
			Assert.AreEqual("Terms of Use", terms.Text.Substring(terms.Links[0].Start, terms.Links[0].Length));
		}

		/// <summary>
		/// The view draws the stand-in's tiles where the map places them: the top of a tile in the
		/// view, where the stand-in writes the tile's zoom, x and y, matches the same tile fetched
		/// straight from the stand-in pixel for pixel.
		/// </summary>
		[TestMethod]
		public void MapViewShowsTilesFromTheStandIn()
		{
			using (var form = new Form())
			{
				var view = new MapView();
				view.Dock = DockStyle.Fill;
				form.ClientSize = new Size(512, 512);
				form.Controls.Add(view);
				view.MapModes.Add(new OpenStreetMapRoadMode());
				view.SetView(mySite, 18);
				form.Show();

				var tile = view.Map.Tiles[1, 1];
				var corner = new Point(256 - tile.OffsetX, 256 - tile.OffsetY);
				var differing = -1;

				using (var response = view.Mode.RunWebRequest(view.Mode.GetURI(tile.Key, 0)[0]))
				using (var image = new Bitmap(response.GetResponseStream()))
				using (var bitmap = new Bitmap(view.Width, view.Height))
				{
					for (int i = 0; i < 300 && differing != 0; i++)
					{
						Application.DoEvents();
						Thread.Sleep(100);
						view.DrawToBitmap(bitmap, new Rectangle(Point.Empty, view.Size));
						differing = 0;

						for (int y = 0; y < 100; y++)
						{
							for (int x = 0; x < 256; x++)
							{
								differing += bitmap.GetPixel(corner.X + x, corner.Y + y).ToArgb() == image.GetPixel(x, y).ToArgb() ? 0 : 1;
							}
						}
					}
				}

				Assert.AreEqual(0, differing);
			}
		}

		/// <summary>
		/// Cancelled events keep the view and mode; otherwise a pan moves the map by its pixels, a
		/// zoom at the cursor keeps the point under it, and removing the current mode falls back to
		/// the first one left.
		/// </summary>
		[TestMethod]
		public void MapViewPansZoomsAndChangesModeUnlessCancelled()
		{
			using (var view = new MapView())
			{
				var road = new OpenStreetMapRoadMode();
				var aerial = new GoogleMapsAerialMode();
				var cancel = true;

				view.Size = new Size(512, 512);
				view.MapModes.Add(road);
				view.MapModes.Add(aerial);
				view.SetView(mySite, 16);
				view.ViewChanging += delegate(object sender, MapViewCancelEventArgs e) { e.Cancel = cancel; };
				view.ModeChanging += delegate(object sender, MapViewCancelEventArgs e) { e.Cancel = cancel; };

				view.Pan(new Point(100, 0));
				view.Zoom(1, ZoomStyleType.Centered, Point.Empty);
				view.Mode = aerial;
				Assert.AreEqual(mySite, view.Map.CentreLocation);
				Assert.AreEqual(16, view.Map.ZoomLevel);
				Assert.AreSame(road, view.Mode);

				cancel = false;
				var before = view.Map.GetPixelFromLatLong(mySite);
				view.Pan(new Point(100, 0));
				Assert.AreEqual(before.X - 100, view.Map.GetPixelFromLatLong(mySite).X, 1);

				var cursor = new Point(100, 120);
				var underCursor = view.Map.GetLatLongFromPixel(cursor);
				view.Zoom(2, ZoomStyleType.AtCursorLocation, cursor);
				var after = view.Map.GetPixelFromLatLong(underCursor);
				Assert.AreEqual(18, view.Map.ZoomLevel);
				Assert.AreEqual(cursor.X, after.X, 2);
				Assert.AreEqual(cursor.Y, after.Y, 2);

				view.Mode = aerial;
				Assert.AreSame(aerial, view.Mode);
				view.MapModes.Remove(aerial);
				Assert.AreSame(road, view.Mode);
			}
		}
	}
}
