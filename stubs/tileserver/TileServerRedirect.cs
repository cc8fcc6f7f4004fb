// Part of the stand-in for the outside map tile servers: sends the requests the map modes make to
// those servers' addresses to the local TileServer instead. The addresses in the modes stay as
// they are; a host switches the redirect on with the tile server setting.
using System;
using System.Net;

namespace Stubs.TileServer
{
	/// <summary>
	/// Registers web request prefixes for every tile server host the map modes name, so each
	/// request is made to the stand-in as http://127.0.0.1:port/host/path?query.
	/// </summary>
	public static class TileServerRedirect
	{
		private static readonly string[] myPrefixes =
		{
			"http://tile.openstreetmap.org/",
			"http://mts0.google.com/", "http://mts1.google.com/", "http://mts2.google.com/", "http://mts3.google.com/",
			"http://khm0.google.com.au/", "http://khm1.google.com.au/", "http://khm2.google.com.au/", "http://khm3.google.com.au/",
			"http://dev.virtualearth.net/",
			"http://ecn.t0.tiles.virtualearth.net/", "http://ecn.t1.tiles.virtualearth.net/", "http://ecn.t2.tiles.virtualearth.net/", "http://ecn.t3.tiles.virtualearth.net/",
			"http://au.nearmap.com/", "https://au.nearmap.com/"
		};

		/// <summary>
		/// Sends the tile servers' requests to the stand-in at the address. The first
		/// registration in a process stays in force.
		/// </summary>
		public static void Register(Uri server)
		{
			foreach (var prefix in myPrefixes)
			{
				WebRequest.RegisterPrefix(prefix, new Creator(server));
			}
		}

		private class Creator : IWebRequestCreate
		{
			private string myServer;

			public Creator(Uri server)
			{
				myServer = server.AbsoluteUri.TrimEnd('/');
			}

			public WebRequest Create(Uri uri)
			{
				return WebRequest.CreateHttp(myServer + "/" + uri.Host + uri.PathAndQuery);
			}
		}
	}
}
