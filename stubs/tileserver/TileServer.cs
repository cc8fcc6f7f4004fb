// Stand-in for the outside map tile servers the map modes ask (OpenStreetMap tiles, Google road,
// aerial and label tiles, the Bing Maps imagery metadata service with its tiles and logo, NearMap
// aerial tiles and logo). It listens on 127.0.0.1 only and draws every tile it is asked for,
// showing the provider, zoom, x and y. Requests reach it through TileServerRedirect.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Stubs.TileServer
{
	/// <summary>
	/// Local HTTP server answering the map modes' requests. A request's path starts with the
	/// host it was meant for, followed by the original path and query.
	/// </summary>
	public class TileServer
	{
		/// <summary>
		/// libgdiplus draws text through pango, which is not safe from several threads at once,
		/// so requests are answered one at a time.
		/// </summary>
		private static readonly object myDrawingLock = new object();

		private HttpListener myListener;

		private Uri myAddress;

		/// <summary>
		/// Listens on 127.0.0.1 at the port; 0 picks a free port.
		/// </summary>
		public TileServer(int port)
		{
			if (port == 0)
			{
				var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}

			myAddress = new Uri("http://127.0.0.1:" + port + "/");
			myListener = new HttpListener();
			myListener.Prefixes.Add(myAddress.AbsoluteUri);
		}

		/// <summary>
		/// The address to hand to TileServerRedirect.Register.
		/// </summary>
		public Uri Address
		{
			get { return myAddress; }
		}

		/// <summary>
		/// Starts answering requests on a background thread.
		/// </summary>
		public void Start()
		{
			myListener.Start();

			var thread = new Thread(Listen);
			thread.IsBackground = true;
			thread.Start();
		}

		public void Stop()
		{
			myListener.Close();
		}

		/// <summary>
		/// Runs the server until the process is ended: TileServer.exe [port], default 8765.
		/// </summary>
		public static void Main(string[] args)
		{
			var server = new TileServer(args.Length > 0 ? int.Parse(args[0]) : 8765);
			server.Start();

			Console.WriteLine("Tile server stand-in listening on " + server.Address);
			Thread.Sleep(Timeout.Infinite);
		}

		private void Listen()
		{
			while (myListener.IsListening)
			{
				HttpListenerContext context;

				try
				{
					context = myListener.GetContext();
				}
				catch (Exception)
				{
					return;
				}

				ThreadPool.QueueUserWorkItem(delegate
				{
					lock (myDrawingLock)
					{
						Answer(context);
					}
				});
			}
		}

		/// <summary>
		/// Routes a request by the host at the start of its path.
		/// </summary>
		private void Answer(HttpListenerContext context)
		{
			var response = context.Response;

			try
			{
				var raw = context.Request.RawUrl.TrimStart('/');
				var slash = raw.IndexOf('/');
				var host = slash < 0 ? raw : raw.Substring(0, slash);
				var path = slash < 0 ? "/" : raw.Substring(slash);
				Match match;

				if (host == "dev.virtualearth.net" && path.StartsWith("/REST/v1/Imagery/Metadata/"))
				{
					var set = path.Substring("/REST/v1/Imagery/Metadata/".Length).Split('?')[0];
					Send(response, "text/xml", Encoding.UTF8.GetBytes(BingMetadata(set)));
				}
				else if (host == "dev.virtualearth.net" && path.StartsWith("/Branding/"))
				{
					Send(response, "image/png", Logo("bing (stand-in)", Color.FromArgb(0, 120, 215)));
				}
				else if (host.EndsWith(".tiles.virtualearth.net") && (match = Regex.Match(path, "^/tiles/([rah])([0-3]*)\\.")).Success)
				{
					var kind = match.Groups[1].Value;
					int x, y, z;
					QuadKeyToTile(match.Groups[2].Value, out x, out y, out z);
					Send(response, "image/png", Tile(kind == "r" ? "Bing road" : kind == "a" ? "Bing aerial" : "Bing hybrid", kind == "r", kind == "h", z, x, y));
				}
				else if (host == "tile.openstreetmap.org" && (match = Regex.Match(path, "^/(\\d+)/(\\d+)/(\\d+)\\.png")).Success)
				{
					Send(response, "image/png", Tile("OpenStreetMap road", true, false, int.Parse(match.Groups[1].Value), int.Parse(match.Groups[2].Value), int.Parse(match.Groups[3].Value)));
				}
				else if (host.StartsWith("mts") && host.EndsWith(".google.com") && path.StartsWith("/vt/lyrs=h"))
				{
					Send(response, "image/png", Labels("Google labels", Number(path, "z"), Number(path, "x"), Number(path, "y")));
				}
				else if (host.StartsWith("mts") && host.EndsWith(".google.com") && path.StartsWith("/vt/lyrs=m"))
				{
					Send(response, "image/png", Tile("Google road", true, false, Number(path, "z"), Number(path, "x"), Number(path, "y")));
				}
				else if (host.StartsWith("khm") && host.EndsWith(".google.com.au") && path.StartsWith("/kh/"))
				{
					Send(response, "image/png", Tile("Google aerial", false, false, Number(path, "z"), Number(path, "x"), Number(path, "y")));
				}
				else if (host == "au.nearmap.com" && path.StartsWith("/static/"))
				{
					Send(response, "image/png", Logo("nearmap (stand-in)", Color.FromArgb(230, 90, 20)));
				}
				else if (host == "au.nearmap.com" && path.StartsWith("/maps/"))
				{
					var authorization = context.Request.Headers["Authorization"];

					if (authorization == null || !authorization.StartsWith("Basic"))
					{
						response.StatusCode = 401;
						response.Close();
					}
					else
					{
						Send(response, "image/png", Tile("NearMap aerial", false, false, Number(path, "z"), Number(path, "x"), Number(path, "y")));
					}
				}
				else
				{
					response.StatusCode = 404;
					response.Close();
				}
			}
			catch (Exception)
			{
				response.Abort();
			}
		}

		private static void Send(HttpListenerResponse response, string contentType, byte[] body)
		{
			response.ContentType = contentType;
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}

		/// <summary>
		/// Reads name=digits from a path written as a query, such as "x=3&amp;y=1&amp;z=2".
		/// </summary>
		private static int Number(string path, string name)
		{
			return int.Parse(Regex.Match(path, "[/?&]" + name + "=(\\d+)").Groups[1].Value);
		}

		/// <summary>
		/// Each quadkey digit adds one bit to x (1) and y (2), most significant first.
		/// </summary>
		private static void QuadKeyToTile(string quadKey, out int x, out int y, out int zoom)
		{
			x = 0;
			y = 0;
			zoom = quadKey.Length;

			foreach (var digit in quadKey)
			{
				x = (x << 1) | ((digit - '0') & 1);
				y = (y << 1) | (((digit - '0') >> 1) & 1);
			}
		}

		/// <summary>
		/// The imagery metadata document for one imagery set, in the Bing REST schema: tile address
		/// template, logo address and one provider with two coverage areas over the whole world,
		/// zooms 1 to 21 and 10 to 19, as real providers list several.
		/// </summary>
		private static string BingMetadata(string imagerySet)
		{
			var kind = imagerySet == "Road" ? "r" : imagerySet == "Aerial" ? "a" : "h";

			return "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
				+ "<Response xmlns=\"http://schemas.microsoft.com/search/local/ws/rest/v1\">"
				+ "<BrandLogoUri>http://dev.virtualearth.net/Branding/logo_powered_by.png</BrandLogoUri>"
				+ "<StatusCode>200</StatusCode><ResourceSets><ResourceSet><EstimatedTotal>1</EstimatedTotal><Resources><ImageryMetadata>"
				+ "<ImageUrl>http://ecn.{subdomain}.tiles.virtualearth.net/tiles/" + kind + "{quadkey}.png?g=1&amp;mkt={culture}</ImageUrl>"
				+ "<ImageUrlSubdomains><string>t0</string><string>t1</string><string>t2</string><string>t3</string></ImageUrlSubdomains>"
				+ "<ImageHeight>256</ImageHeight><ImageWidth>256</ImageWidth><ZoomMin>1</ZoomMin><ZoomMax>21</ZoomMax>"
				+ "<ImageryProvider><Attribution>© Tile stand-in " + imagerySet + "</Attribution>"
				+ "<CoverageArea><ZoomMin>1</ZoomMin><ZoomMax>21</ZoomMax><BoundingBox><SouthLatitude>-90</SouthLatitude>"
				+ "<WestLongitude>-180</WestLongitude><NorthLatitude>90</NorthLatitude><EastLongitude>180</EastLongitude></BoundingBox></CoverageArea>"
				+ "<CoverageArea><ZoomMin>10</ZoomMin><ZoomMax>19</ZoomMax><BoundingBox><SouthLatitude>-90</SouthLatitude>"
				+ "<WestLongitude>-180</WestLongitude><NorthLatitude>90</NorthLatitude><EastLongitude>180</EastLongitude></BoundingBox></CoverageArea>"
				+ "</ImageryProvider></ImageryMetadata></Resources></ResourceSet></ResourceSets></Response>";
		}

		/// <summary>
		/// A 256 pixel tile: light for road maps, dark for aerial imagery, framed, with the
		/// provider, zoom, x and y written on it; hybrid tiles also carry the label layer's text.
		/// </summary>
		private static byte[] Tile(string provider, bool light, bool labels, int zoom, int x, int y)
		{
			var hue = (provider.GetHashCode() & 0x7fffffff) % 60;

			using (var bitmap = new Bitmap(256, 256))
			{
				using (var graphics = Graphics.FromImage(bitmap))
				using (var font = new Font(FontFamily.GenericSansSerif, 11f))
				using (var brush = new SolidBrush(light ? Color.FromArgb(255 - hue, 240, 215 + hue / 2) : Color.FromArgb(30 + hue, 60, 40 + hue)))
				{
					graphics.FillRectangle(brush, 0, 0, 256, 256);
					graphics.DrawRectangle(light ? Pens.Gray : Pens.DarkGray, 0, 0, 255, 255);
					graphics.DrawString(provider + "\nzoom " + zoom + "\nx " + x + "\ny " + y, font, light ? Brushes.Black : Brushes.White, 8, 8);

					if (labels)
					{
						graphics.DrawString("labels " + zoom + "/" + x + "/" + y, font, Brushes.Yellow, 8, 200);
					}
				}

				return Png(bitmap);
			}
		}

		/// <summary>
		/// A transparent 256 pixel label layer naming the tile, drawn over the aerial layer.
		/// </summary>
		private static byte[] Labels(string provider, int zoom, int x, int y)
		{
			using (var bitmap = new Bitmap(256, 256))
			{
				using (var graphics = Graphics.FromImage(bitmap))
				using (var font = new Font(FontFamily.GenericSansSerif, 11f))
				{
					graphics.DrawString(provider + " " + zoom + "/" + x + "/" + y, font, Brushes.Yellow, 8, 200);
				}

				return Png(bitmap);
			}
		}

		private static byte[] Logo(string text, Color colour)
		{
			using (var bitmap = new Bitmap(170, 24))
			{
				using (var graphics = Graphics.FromImage(bitmap))
				using (var font = new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Bold))
				using (var brush = new SolidBrush(colour))
				{
					graphics.DrawString(text, font, brush, 2, 3);
				}

				return Png(bitmap);
			}
		}

		private static byte[] Png(Bitmap bitmap)
		{
			using (var stream = new MemoryStream())
			{
				bitmap.Save(stream, ImageFormat.Png);

				return stream.ToArray();
			}
		}
	}
}
