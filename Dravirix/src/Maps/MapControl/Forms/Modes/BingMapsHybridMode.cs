/*
 * Supplies tile addresses, attributions and a brand logo for an aerial-with-labels map mode backed
 * by the Bing Maps REST imagery metadata service. The first call to GetURI, GetAttribution or
 * GetMetadata downloads the metadata XML. The base class's _metadataLoaded flag is set even when
 * that download fails, so a failure leaves myMetadata null and is not retried. GetURI fills
 * placeholders in the service's ImageUrl template, GetAttribution filters providers by zoom and
 * coverage, and GetLogo fetches the logo named in the metadata.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Xml;
using System.Drawing;
using System.Globalization;

using Dravirix.Maps.MapControl.Forms.Core;


namespace Dravirix.Maps.MapControl.Forms.Modes
{
	/// <summary>
	/// Summary description for BingMapsHybridMode.
	/// </summary>
	public class BingMapsHybridMode : MapMode
	{
		string myBingMapsKey;
		IWebProxy myProxy;
		XmlDocument myMetadata;
		Bitmap myBitmap;


		public BingMapsHybridMode(string key): base("BingMapsHybrid", "Bing Hybrid Maps", false)
		{
			myBingMapsKey = key;
			myProxy = WebRequest.GetSystemWebProxy();
			myProxy.Credentials = CredentialCache.DefaultCredentials;
		}

		public override bool DisplayAttribution
		{
			get
			{
				return true;
			}
		}

		public override ModeBackground ModeBackground
		{
			get
			{
				return ModeBackground.Dark;
			}
		}

		public override List<string> GetURI(QuadKey quadKey, int server)
		{
			if (!this._metadataLoaded)
				this.GetHybridMetadata();

			List<string> tiles = new List<string>();
			// Without metadata the list stays empty; otherwise it holds exactly one address.
			if (myMetadata != null)
			{
				XmlNamespaceManager nsmgr = new XmlNamespaceManager(myMetadata.NameTable);
				nsmgr.AddNamespace("rest", "http://schemas.microsoft.com/search/local/ws/rest/v1");
				string baseUri = myMetadata.SelectSingleNode("//rest:ImageUrl", nsmgr).InnerText;
				// The subdomain becomes t plus the server number through the %SERVER% step below,
				// so server 2 gives t2, and the quadkey placeholder likewise passes through
				// %QUAD%. The %X%, %Y% and %ZOOM% replacements change nothing unless the template
				// contains those tokens.
				baseUri = baseUri.Replace("{subdomain}", "t%SERVER%");
				baseUri = baseUri.Replace("{quadkey}", "%QUAD%");
				baseUri = baseUri.Replace("{culture}", "en-US");
				baseUri = baseUri.Replace("%SERVER%", server.ToString());
				baseUri = baseUri.Replace("%X%", quadKey.TileX.ToString());
				baseUri = baseUri.Replace("%Y%", quadKey.TileY.ToString());
				baseUri = baseUri.Replace("%ZOOM%", quadKey.ZoomLevel.ToString());
				baseUri = baseUri.Replace("%QUAD%", quadKey.Key);
				tiles.Add(baseUri);
			}
			return tiles;
		}

		public override IEnumerable<Attribution> GetAttribution(int zoomLevel, MapCoordinate topLeft, MapCoordinate bottomRight)
		{
			if (!this._metadataLoaded)
				this.GetHybridMetadata();

			List<Attribution> attributions = new List<Attribution>();

			if (myMetadata != null)
			{
				XmlNamespaceManager nsmgr = new XmlNamespaceManager(myMetadata.NameTable);
				nsmgr.AddNamespace("rest", "http://schemas.microsoft.com/search/local/ws/rest/v1");
				foreach (XmlNode providerNode in myMetadata.SelectNodes("//rest:ImageryProvider", nsmgr))
				{
					string cpText = providerNode.SelectSingleNode(".//rest:Attribution", nsmgr).InnerText;
					foreach (XmlNode rangeNode in providerNode.SelectNodes(".//rest:CoverageArea", nsmgr))
					{
						// These values are read with the invariant culture, independent of the
						// machine's decimal separator.
						Double southLat = Double.Parse(rangeNode.SelectSingleNode(".//rest:SouthLatitude", nsmgr).InnerText, CultureInfo.InvariantCulture);
						Double northLat = Double.Parse(rangeNode.SelectSingleNode(".//rest:NorthLatitude", nsmgr).InnerText, CultureInfo.InvariantCulture);
						Double westLong = Double.Parse(rangeNode.SelectSingleNode(".//rest:WestLongitude", nsmgr).InnerText, CultureInfo.InvariantCulture);
						Double eastLong = Double.Parse(rangeNode.SelectSingleNode(".//rest:EastLongitude", nsmgr).InnerText, CultureInfo.InvariantCulture);
						Double zoomMin = Double.Parse(rangeNode.SelectSingleNode(".//rest:ZoomMin", nsmgr).InnerText, CultureInfo.InvariantCulture);
						Double zoomMax = Double.Parse(rangeNode.SelectSingleNode(".//rest:ZoomMax", nsmgr).InnerText, CultureInfo.InvariantCulture);
						// Keeps a provider's text when the zoom lies in the area's inclusive range
						// and the view overlaps the area's box. That means the view's top edge is
						// north of the south bound, its bottom edge is south of the north bound,
						// and its left and right edges fall inside the east and west bounds. Text
						// already in the list is not added again.
						if (((zoomLevel >= zoomMin) && (zoomLevel <= zoomMax))
						&& (topLeft.Latitude > southLat) && (bottomRight.Latitude < northLat)
						&& (topLeft.Longitude < eastLong) && (bottomRight.Longitude > westLong)
						&& (!attributions.Contains(cpText)))
						{
							attributions.Add(cpText);
						}
					}
				}
			}

			// The terms-of-use entry is appended last, even when no metadata loaded. The values 1
			// and 12 match the start and length of the words inside the parentheses.
			Attribution bingAttribution = new Attribution("(Terms of Use)");
			bingAttribution.Links.Add(new Attribution.Link(1, 12, @"http://www.microsoft.com/maps/product/terms.html"));
			attributions.Add(bingAttribution);
			return attributions;
		}

		public override XmlDocument GetMetadata()
		{
			if ((myMetadata == null) && (!this._metadataLoaded))
				this.GetHybridMetadata();
			return myMetadata;
		}

		private void GetHybridMetadata()
		{
			// incl=ImageryProviders asks for the provider and coverage data that GetAttribution
			// reads, and o=xml asks for XML so that XmlDocument can load it.
			string uri = @"http://dev.virtualearth.net/REST/v1/Imagery/Metadata/AerialWithLabels?incl=ImageryProviders&o=xml&key=" + myBingMapsKey;
			try
			{
				HttpWebResponse response = this.RunWebRequest(uri);
				myMetadata = new XmlDocument();
				myMetadata.Load(response.GetResponseStream());
			}
			catch (Exception) { myMetadata = null; }
			finally
			{
				this._metadataLoaded = true;
			}
		}

		public override bool DisplayLogo
		{
			get
			{
				return (myMetadata != null);
			}
		}

		public override bool BitmapLoaded
		{
			get
			{
				return (myBitmap != null);
			}
		}

		public override Bitmap GetLogo()
		{
			// A failed download leaves myBitmap null and returns null, so the next call tries
			// again. A successful download is kept and returned from then on.
			if ((!this.BitmapLoaded) && (myMetadata != null))
			{
				try
				{
					XmlNamespaceManager nsmgr = new XmlNamespaceManager(myMetadata.NameTable);
					nsmgr.AddNamespace("rest", "http://schemas.microsoft.com/search/local/ws/rest/v1");
					string uri = myMetadata.SelectSingleNode("//rest:BrandLogoUri", nsmgr).InnerText;

					HttpWebResponse response = this.RunWebRequest(uri);
					myBitmap = (Bitmap)Bitmap.FromStream(response.GetResponseStream());
				}
				catch (Exception) { return null; }
			}
			return myBitmap;
		}

	}
}
