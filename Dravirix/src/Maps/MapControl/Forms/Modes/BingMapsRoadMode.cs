/*
 * Builds road-map tile addresses and attribution from an imagery metadata document that is fetched
 * once over HTTP using the supplied key. GetURI, GetAttribution and GetMetadata each start the
 * fetch lazily through GetRoadMetadata while the inherited _metadataLoaded flag is false. When
 * myMetadata stayed null, they fall back to an empty URL list, only the terms entry, or null. The
 * logo address also comes from that document, so GetLogo and DisplayLogo work only after a
 * successful fetch. Setting MetadataLoaded back to false makes the next GetURI or GetAttribution
 * call fetch again.
 */
namespace Dravirix.Maps.MapControl.Forms.Modes
{
    #region Using Directives

    using Dravirix.Maps.MapControl.Forms.Core;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.Net;
    using System.Xml;

    #endregion Using Directives

    public class BingMapsRoadMode : MapMode
    {
        #region Private Fields

        /// <summary>
        /// Appended as-is to the query string of the metadata request built in GetRoadMetadata.
        /// </summary>
        private string myBingMapsKey;

        private Bitmap myLogoBitmap;

        /// <summary>
        /// Parsed metadata response; stays null until a fetch succeeds, and every member that reads
        /// it checks for null first.
        /// </summary>
        private XmlDocument myMetadata;

        private IWebProxy myProxy;

        #endregion Private Fields

        #region Public Constructors

        public BingMapsRoadMode(string key) : base("BingMapsRoad", "Bing Road Maps", false)
        {
            myBingMapsKey = key;

            myProxy = WebRequest.GetSystemWebProxy();
            myProxy.Credentials = CredentialCache.DefaultCredentials;
        }

        #endregion Public Constructors

        #region Public Properties

        public override bool DisplayAttribution
        {
            get { return true; }
        }

        public override ModeBackground ModeBackground
        {
            get { return ModeBackground.Light; }
        }

        #endregion Public Properties

        #region Public Methods

        public override List<string> GetURI(QuadKey quadKey, int server)
        {
            // The fetch happens on first use, so the first call waits on a network round trip.
            if (_metadataLoaded == false)
            {
                GetRoadMetadata();
            }

            var result = new List<string>();

            if (myMetadata != null)
            {
                // The metadata elements live in the REST namespace, so the XPath queries need this
                // prefix mapping; an unmapped "rest" prefix makes the query throw.
                XmlNamespaceManager manager = new XmlNamespaceManager(myMetadata.NameTable);
                manager.AddNamespace("rest", "http://schemas.microsoft.com/search/local/ws/rest/v1");

                // Only the first ImageUrl element is used.
                var uri = myMetadata.SelectSingleNode("//rest:ImageUrl", manager).InnerText;

                // Placeholders are rewritten in two stages: the service's braced tokens become
                // this control's percent tokens, which are then filled in. With server 2 and quad
                // key "0231", "{subdomain}" becomes "t%SERVER%" and then "t2", and "{quadkey}"
                // ends up as "0231"; the culture is fixed to en-US.
                uri = uri.Replace("{subdomain}", "t%SERVER%");

                uri = uri.Replace("{quadkey}", "%QUAD%");

                uri = uri.Replace("{culture}", "en-US");

                uri = uri.Replace("%SERVER%", server.ToString());

                uri = uri.Replace("%X%", quadKey.TileX.ToString());

                uri = uri.Replace("%Y%", quadKey.TileY.ToString());

                uri = uri.Replace("%ZOOM%", quadKey.ZoomLevel.ToString());

                uri = uri.Replace("%QUAD%", quadKey.Key);

                result.Add(uri);
            }

            return result;
        }

        public override IEnumerable<Attribution> GetAttribution(int zoomLevel, MapCoordinate topLeft, MapCoordinate bottomRight)
        {
            if (_metadataLoaded == false)
            {
                GetRoadMetadata();
            }

            var result = new List<Attribution>();

            if (myMetadata != null)
            {
                XmlNamespaceManager manager = new XmlNamespaceManager(myMetadata.NameTable);
                manager.AddNamespace("rest", "http://schemas.microsoft.com/search/local/ws/rest/v1");

                // Each imagery provider contributes its attribution text when one of its coverage
                // areas matches the current zoom and overlaps the viewport.
                var imageryProviders = myMetadata.SelectNodes("//rest:ImageryProvider", manager);

                foreach (XmlNode imageryProvider in imageryProviders)
                {
                    var attribution = imageryProvider.SelectSingleNode(".//rest:Attribution", manager).InnerText;

                    var coverageAreas = imageryProvider.SelectNodes(".//rest:CoverageArea", manager);

                    foreach (XmlNode coverageArea in coverageAreas)
                    {
                        // Parsed with the invariant culture, so "12.5" reads the same under a
                        // locale that uses a comma as the decimal separator.
                        var south = double.Parse(coverageArea.SelectSingleNode(".//rest:SouthLatitude", manager).InnerText, CultureInfo.InvariantCulture);
                        var north = double.Parse(coverageArea.SelectSingleNode(".//rest:NorthLatitude", manager).InnerText, CultureInfo.InvariantCulture);
                        var west = double.Parse(coverageArea.SelectSingleNode(".//rest:WestLongitude", manager).InnerText, CultureInfo.InvariantCulture);
                        var east = double.Parse(coverageArea.SelectSingleNode(".//rest:EastLongitude", manager).InnerText, CultureInfo.InvariantCulture);
                        var zoomMin = double.Parse(coverageArea.SelectSingleNode(".//rest:ZoomMin", manager).InnerText, CultureInfo.InvariantCulture);
                        var zoomMax = double.Parse(coverageArea.SelectSingleNode(".//rest:ZoomMax", manager).InnerText, CultureInfo.InvariantCulture);

                        // Zoom must fall inside [zoomMin, zoomMax] inclusive, and the viewport
                        // must strictly overlap the area's box. For an area with south -10, north
                        // 10, west -20 and east 20, a viewport with top-left (5, 15) and
                        // bottom-right (-5, 25) passes, because 5 > -10, -5 < 10, 15 < 20 and 25 >
                        // -20. Boxes that only touch at an edge fail.
                        if (zoomLevel >= zoomMin && zoomLevel <= zoomMax && topLeft.Latitude > south && bottomRight.Latitude < north && topLeft.Longitude < east && bottomRight.Longitude > west)
                            if (!result.Contains((Attribution)attribution))
                                result.Add((Attribution)attribution);
                    }
                }
            }

            // The terms entry comes after any provider entries and is added even when the fetch
            // failed, so the list is never empty.
            var element = new Attribution("(Terms of Use)");
            element.Links.Add(new Attribution.Link((byte)1, (byte)12, "http://www.microsoft.com/maps/product/terms.html"));
            result.Add(element);

            return result;
        }

        /// <summary>
        /// Unlike GetURI, this check also requires myMetadata to be null, so clearing
        /// MetadataLoaded after a successful load does not make this method fetch again.
        /// </summary>
        public override XmlDocument GetMetadata()
        {
            if (myMetadata == null && _metadataLoaded == false)
            {
                GetRoadMetadata();
            }

            return myMetadata;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Errors are swallowed, but the loaded flag is still set in finally, so a failed fetch is
        /// never retried. If the document failed partway through loading, myMetadata stays
        /// null.
        /// </summary>
        private void GetRoadMetadata()
        {
            // The query asks for XML output and for imagery provider details; every reader here
            // parses with XmlDocument, and GetAttribution walks the ImageryProvider elements.
            var uri = "http://dev.virtualearth.net/REST/v1/Imagery/Metadata/Road?incl=ImageryProviders&o=xml&key=" + myBingMapsKey;

            try
            {
                HttpWebResponse response = RunWebRequest(uri);

                var document = new XmlDocument();
                document.Load(response.GetResponseStream());
                myMetadata = document;
            }
            catch (Exception)
            {
                /* Do nothing */
            }
            finally
            {
                _metadataLoaded = true;
            }
        }

        #endregion Private Methods

        public override bool DisplayLogo
        {
            get
            {
                // The logo address is read from the metadata, so this is true only after a
                // successful fetch; GetLogo can still return null if the logo download fails.
                return myMetadata != null;
            }
        }

        public override bool BitmapLoaded
        {
            get
            {
                return myLogoBitmap != null;
            }
        }

        public override Bitmap GetLogo()
        {
            // Skips the download when a logo is already cached, and returns null when no metadata
            // exists.
            if (!BitmapLoaded && myMetadata != null)
            {
                try
                {
                    XmlNamespaceManager manager = new XmlNamespaceManager(myMetadata.NameTable);
                    manager.AddNamespace("rest", "http://schemas.microsoft.com/search/local/ws/rest/v1");

                    var logoURI = myMetadata.SelectSingleNode("//rest:BrandLogoUri", manager).InnerText;
                    HttpWebResponse response = RunWebRequest(logoURI);
                    myLogoBitmap = (Bitmap)Image.FromStream(response.GetResponseStream());
                }
                catch (Exception)
                {
                    // A failed lookup or download leaves myLogoBitmap null, so the next call tries
                    // again.
                    return null;
                }
            }

            return myLogoBitmap;
        }
    }
}
