using System;
using System.Drawing;
using System.Windows.Forms;
using Dravirix.Maps;
using Dravirix.Maps.MapControl.Forms;
using Dravirix.Maps.MapControl.Forms.Modes;
using Stubs.TileServer;

namespace DravirixExample
{
	/// <summary>
	/// Opens a map window over the example grid's site with a switch between the eight map modes.
	/// The setting DRAVIRIX_TILE_SERVER (for example http://127.0.0.1:8765/) sends the modes'
	/// requests to the tile server stand-in; DRAVIRIX_BING_KEY and DRAVIRIX_NEARMAP_CREDENTIALS
	/// give the Bing key and the encoded NearMap credentials. An optional number after the command
	/// word picks the mode shown first.
	/// </summary>
	public static class MapExample
	{
		/// <summary>
		/// Where the example grid lies: UTM zone 56H, 380000 m east, 6358000 m north.
		/// </summary>
		private static readonly MapCoordinate mySite = new MapCoordinate("56H", 380000, 6358000);

		[STAThread]
		public static int Run(string[] args)
		{
			var tileServer = Environment.GetEnvironmentVariable("DRAVIRIX_TILE_SERVER");

			if (!string.IsNullOrEmpty(tileServer))
			{
				TileServerRedirect.Register(new Uri(tileServer));
			}

			var bingKey = Environment.GetEnvironmentVariable("DRAVIRIX_BING_KEY") ?? string.Empty;
			var nearMapCredentials = Environment.GetEnvironmentVariable("DRAVIRIX_NEARMAP_CREDENTIALS") ?? string.Empty;

			var site = new MapCoordinate(mySite.Latitude, mySite.Longitude);
			var back = new MapCoordinate(site.Zone, site.Eastings, site.Northings);
			Console.WriteLine("Grid site " + mySite.Zone + " E " + mySite.Eastings + " N " + mySite.Northings + " = " + site.Latitude.ToString("F6") + ", " + site.Longitude.ToString("F6")
				+ "; back to UTM " + site.Zone + " E " + site.Eastings.ToString("F2") + " N " + site.Northings.ToString("F2") + " (" + (back.Distance(site) * 1000).ToString("F3") + " m apart)");

			var view = new MapView();
			view.Dock = DockStyle.Fill;
			view.PanSettings.MouseAlternatePanEnabled = true;
			view.MapModes.Add(new OpenStreetMapRoadMode());
			view.MapModes.Add(GoogleMapsRoadMode.Instance);
			view.MapModes.Add(GoogleMapsAerialMode.Instance);
			view.MapModes.Add(GoogleMapsHybridMode.Instance);
			view.MapModes.Add(new BingMapsRoadMode(bingKey));
			view.MapModes.Add(new BingMapsAerialMode(bingKey));
			view.MapModes.Add(new BingMapsHybridMode(bingKey));
			view.MapModes.Add(new NearMapsAerialMode(nearMapCredentials));
			view.SetView(site, 18);

			var modes = new ComboBox();
			modes.Dock = DockStyle.Top;
			modes.DropDownStyle = ComboBoxStyle.DropDownList;
			modes.Items.AddRange(view.MapModes.ToArray());
			modes.SelectedIndexChanged += delegate { view.Mode = (MapMode)modes.SelectedItem; };
			modes.SelectedIndex = args.Length > 1 ? int.Parse(args[1]) : 0;

			var status = new Label();
			status.Dock = DockStyle.Bottom;

			var form = new Form();
			form.Text = "Dravirix map: example grid site";
			form.ClientSize = new Size(800, 600);
			form.Controls.Add(view);
			form.Controls.Add(modes);
			form.Controls.Add(status);

			// The grid's 10 m x 10 m outline runs east and south of the site, which is marked with
			// the substation image.
			view.Paint += delegate(object sender, PaintEventArgs e)
			{
				var corner = view.Map.GetPixelFromLatLong(site);
				var east = view.Map.GetPixelFromLatLong(site.DerivePosition(10, 90));
				var south = view.Map.GetPixelFromLatLong(site.DerivePosition(10, 180));

				using (var pen = new Pen(Color.Red, 2))
				{
					e.Graphics.DrawRectangle(pen, corner.X, corner.Y, System.Math.Max(1, east.X - corner.X), System.Math.Max(1, south.Y - corner.Y));
				}

				e.Graphics.DrawImage(MapImage.PowerSubstation, corner.X - (MapImage.PowerSubstation.Width / 2), corner.Y - MapImage.PowerSubstation.Height);
			};

			view.ViewChanged += delegate
			{
				var centre = view.Map.CentreLocation;
				status.Text = view.Mode + ": centre " + centre.Latitude.ToString("F6") + ", " + centre.Longitude.ToString("F6") + ", zoom " + view.Map.ZoomLevel;
			};

			Application.Run(form);

			return 0;
		}
	}
}
