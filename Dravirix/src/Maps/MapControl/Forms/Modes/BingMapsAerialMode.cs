/*
 * Serves Bing aerial imagery to the map control by building tile addresses, provider credits and a
 * brand logo from one metadata document fetched with the key. GetURI, GetAttribution and
 * GetMetadata each start that fetch on first use through GetAerialMetadata. GetAerialMetadata sets
 * _metadataLoaded whether it succeeds or fails, so only one fetch is ever attempted. GetLogo and
 * DisplayLogo do not fetch the document themselves, so they only have something to work with after
 * one of those three calls has loaded it. Once a logo bitmap loads, it is kept and reused.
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

    /// <summary>
    /// Bing aerial tiles. This works the same way as the road mode but uses the Aerial metadata.
    /// </summary>
    public sealed class BingMapsAerialMode : MapMode
    {
        #region Private Fields

        /// <summary>
        /// Appended unencoded to the metadata query string.
        /// </summary>
        private string myBingMapsKey;

        /// <summary>
        /// Stays null until a logo download succeeds, which is what BitmapLoaded reports.
        /// </summary>
        private Bitmap myBitmap;

        /// <summary>
        /// Null before the first fetch and after a failed one, and every reader checks it before
        /// use.
        /// </summary>
        private XmlDocument myMetadata;

        private IWebProxy myProxy;

        #endregion Private Fields

        #region Public Constructors

        public BingMapsAerialMode(string key) : base("BingMapsAerial", "Bing Aerial Maps", false)
        {
            myBingMapsKey = key;

            // Takes the system proxy settings and gives it the default credentials of the current
            // process.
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
            // Reports a dark background, where the road mode reports light.
            get { return ModeBackground.Dark; }
        }

        /// <summary>
        /// Only a getter is overridden here, so setting the property still calls the base setter,
        /// which writes the same flag.
        /// </summary>
        public override bool MetadataLoaded
        {
            get { return _metadataLoaded; }
        }

        #endregion Public Properties

        #region Public Methods

        public override XmlDocument GetMetadata()
        {
            // Because the fetch sets the flag in finally, a failed first attempt leaves this
            // method returning null from then on without asking again.
            if (myMetadata == null && _metadataLoaded == false)
            {
                GetAerialMetadata();
            }

            return myMetadata;
        }

        #endregion Public Methods

        #region Private Methods

        private void GetAerialMetadata()
        {
            // The Aerial imagery set is requested as XML, with imagery providers included so
            // GetAttribution has coverage areas to test.
            var uri = "http://dev.virtualearth.net/REST/v1/Imagery/Metadata/Aerial?incl=ImageryProviders&o=xml&key=" + myBingMapsKey;

            try
            {
                HttpWebResponse response = RunWebRequest(uri);

                // The field is assigned before Load, so a load that throws partway would leave a
                // half-filled document here without the reset in the catch.
                myMetadata = new XmlDocument();
                myMetadata.Load(response.GetResponseStream());
            }
            catch (Exception)
            {
                // Any network or parse error ends here, so callers see only a null document and
                // never an exception.
                myMetadata = null;
            }
            finally
            {
                // Set on both success and failure, so no later call retries the fetch.
                _metadataLoaded = true;
            }
        }

        #endregion Private Methods

        /// <summary>
        /// Same overlap and zoom rule as the road mode. The terms link is always appended, even
        /// when the metadata is missing.
        /// </summary>
        public override IEnumerable<Attribution> GetAttribution(int zoomLevel, MapCoordinate topLeft, MapCoordinate bottomRight)
        {
            if (_metadataLoaded == false)
            {
                GetAerialMetadata();
            }

            var result = new List<Attribution>();

            if (myMetadata != null)
            {
                XmlNamespaceManager manager = new XmlNamespaceManager(myMetadata.NameTable);
                // The response elements live in this namespace, so unprefixed XPath would match
                // nothing.
                manager.AddNamespace("rest", "http://schemas.microsoft.com/search/local/ws/rest/v1");

                var imageryProviders = myMetadata.SelectNodes("//rest:ImageryProvider", manager);

                foreach (XmlNode imageryProvider in imageryProviders)
                {
                    var attribution = imageryProvider.SelectSingleNode(".//rest:Attribution", manager).InnerText;

                    var coverageAreas = imageryProvider.SelectNodes(".//rest:CoverageArea", manager);

                    foreach (XmlNode coverageArea in coverageAreas)
                    {
                        var south = double.Parse(coverageArea.SelectSingleNode(".//rest:SouthLatitude", manager).InnerText, CultureInfo.InvariantCulture);
                        var north = double.Parse(coverageArea.SelectSingleNode(".//rest:NorthLatitude", manager).InnerText, CultureInfo.InvariantCulture);
                        var west = double.Parse(coverageArea.SelectSingleNode(".//rest:WestLongitude", manager).InnerText, CultureInfo.InvariantCulture);
                        var east = double.Parse(coverageArea.SelectSingleNode(".//rest:EastLongitude", manager).InnerText, CultureInfo.InvariantCulture);
                        var zoomMin = double.Parse(coverageArea.SelectSingleNode(".//rest:ZoomMin", manager).InnerText, CultureInfo.InvariantCulture);
                        var zoomMax = double.Parse(coverageArea.SelectSingleNode(".//rest:ZoomMax", manager).InnerText, CultureInfo.InvariantCulture);

                        // Tests zoom range and rectangle overlap with strict bounds, so an area
                        // that only touches the view's edge is not credited. For example, a view
                        // from longitude 10 to 12 at zoom 5 overlaps an area from west 11 to east
                        // 20 with zoom 1 to 19. An area ending at east 10 does not.
                        if (zoomLevel >= zoomMin && zoomLevel <= zoomMax && topLeft.Latitude > south && bottomRight.Latitude < north && topLeft.Longitude < east && bottomRight.Longitude > west)
                            if (!result.Contains((Attribution)attribution))
                                result.Add((Attribution)attribution);
                    }
                }
            }

            // Offsets 1 and 12 bound the words Terms of Use inside the parentheses.
            var element = new Attribution("(Terms of Use)");
            element.Links.Add(new Attribution.Link((byte)1, (byte)12, "http://www.microsoft.com/maps/product/terms.html"));
            // Added after all provider credits, so it is always the last entry, even when the list
            // is otherwise empty.
            result.Add(element);

            return result;
        }

        public override bool DisplayLogo
        {
            get
            {
                // True only once a metadata document has loaded, whether or not the logo itself
                // has been downloaded.
                return myMetadata != null;
            }
        }

        public override bool BitmapLoaded
        {
            get
            {
                return myBitmap != null;
            }
        }

        /// <summary>
        /// Each failed logo fetch returns null and is tried again on the next call.
        /// </summary>
        public override Bitmap GetLogo()
        {
            // A cached bitmap is returned without a new request, and with no metadata the result
            // is null.
            if (!BitmapLoaded && myMetadata != null)
            {
                try
                {
                    XmlNamespaceManager manager = new XmlNamespaceManager(myMetadata.NameTable);
                    manager.AddNamespace("rest", "http://schemas.microsoft.com/search/local/ws/rest/v1");

                    // The logo address is read from the metadata, so it can change with the
                    // document.
                    var logoURI = myMetadata.SelectSingleNode("//rest:BrandLogoUri", manager).InnerText;
                    HttpWebResponse response = RunWebRequest(logoURI);
                    myBitmap = (Bitmap)Image.FromStream(response.GetResponseStream());
                }
                catch (Exception)
                {
                    return null;
                }
            }

            return myBitmap;
        }

        /// <summary>
        /// Returns an empty list when the metadata could not be loaded. Callers have to handle zero
        /// addresses.
        /// </summary>
        public override List<string> GetURI(QuadKey quadKey, int server)
        {
            if (_metadataLoaded == false)
            {
                GetAerialMetadata();
            }

            var result = new List<string>();

            if (myMetadata != null)
            {
                XmlNamespaceManager manager = new XmlNamespaceManager(myMetadata.NameTable);
                manager.AddNamespace("rest", "http://schemas.microsoft.com/search/local/ws/rest/v1");

                // Only the first ImageUrl is used, so the list holds at most one address.
                var urlTemplate = myMetadata.SelectSingleNode("//rest:ImageUrl", manager).InnerText;
                // Tokens become percent placeholders first, then the placeholders are filled. For
                // example, with server 3 and key 0231, {subdomain} and {quadkey} end up as t3 and
                // 0231.
                urlTemplate = urlTemplate.Replace("{subdomain}", "t%SERVER%");
                urlTemplate = urlTemplate.Replace("{quadkey}", "%QUAD%");
                // The culture is fixed and never follows the machine's settings.
                urlTemplate = urlTemplate.Replace("{culture}", "en-US");
                urlTemplate = urlTemplate.Replace("%SERVER%", server.ToString());
                // These three only change templates that contain the matching placeholders.
                urlTemplate = urlTemplate.Replace("%X%", quadKey.TileX.ToString());
                urlTemplate = urlTemplate.Replace("%Y%", quadKey.TileY.ToString());
                urlTemplate = urlTemplate.Replace("%ZOOM%", quadKey.ZoomLevel.ToString());
                urlTemplate = urlTemplate.Replace("%QUAD%", quadKey.Key);

                result.Add(urlTemplate);
            }

            return result;
        }
    }
}
