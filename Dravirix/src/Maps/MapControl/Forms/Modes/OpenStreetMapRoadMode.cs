/*
 * Provides road tiles from a public tile server whose URLs follow a zoom/x/y path layout, with no
 * metadata, logo or authentication. MetadataLoaded and BitmapLoaded always report true.
 * Attribution is two fixed entries: a contributors credit followed by a terms link.
 */
namespace Dravirix.Maps.MapControl.Forms.Modes
{
    #region Using Directives

    using Dravirix.Maps.MapControl.Forms.Core;
    using System;
    using System.Collections.Generic;
    using System.Net;

    #endregion Using Directives

    public class OpenStreetMapRoadMode : MapMode
    {
        #region Private Fields

        /// <summary>
        /// Zoom 3 with tile x 4, y 2 becomes .../3/4/2.png.
        /// </summary>
        private static string myURLTemplate = "http://tile.openstreetmap.org/%ZOOM%/%X%/%Y%.png";

        private IWebProxy myProxy;

        #endregion Private Fields

        #region Public Constructors

        public OpenStreetMapRoadMode() : base("OpenStreetMapRoad", "OpenStreetMap Road Maps", false)
        {
            myProxy = WebRequest.GetSystemWebProxy();
            myProxy.Credentials = CredentialCache.DefaultCredentials;
        }

        #endregion Public Constructors

        #region Public Properties

        public override bool DisplayLogo
        {
            get { return false; }
        }

        public override bool DisplayAttribution
        {
            get { return true; }
        }

        /// <summary>
        /// Reads always return true; assigning still reaches the base setter but does not change
        /// what is read.
        /// </summary>
        public override bool MetadataLoaded
        {
            get
            {
                /* This mode does not make use of metadata */
                return true;
            }
        }

        public override bool BitmapLoaded
        {
            get
            {
                /* This mode does not make use of images */
                return true;
            }
        }

        #endregion Public Properties

        #region Public Methods

        public override IEnumerable<Attribution> GetAttribution(int zoomLevel, MapCoordinate topLeft, MapCoordinate bottomRight)
        {
            // The entries are the same for every zoom level and viewport.
            var result = new List<Attribution>();
            var element1 = new Attribution("© OpenStreetMap contributors");
            element1.Links.Add(new Attribution.Link((byte)0, (byte)15, "http://www.openstreetmap.org"));

            result.Add(element1);

            var element2 = new Attribution("Terms");

            element2.Links.Add(new Attribution.Link((byte)0, (byte)5, "http://www.openstreetmap.org/copyright"));

            result.Add(element2);

            return result;
        }

        public override List<string> GetURI(QuadKey quadKey, int server)
        {
            var result = new List<string>();

            var uri = myURLTemplate;

            // The server number is clamped to the range 1 to 4, so 0 becomes 1 and 7 becomes 4.
            if (server < 1)
            {
                server = 1;
            }

            if (server > 4)
            {
                server = 4;
            }

            uri = uri.Replace("%SERVER%", server.ToString());

            uri = uri.Replace("%X%", quadKey.TileX.ToString());

            uri = uri.Replace("%Y%", quadKey.TileY.ToString());

            uri = uri.Replace("%ZOOM%", quadKey.ZoomLevel.ToString());

            uri = uri.Replace("%QUAD%", quadKey.Key);

            result.Add(uri);

            return result;
        }

        #endregion Public Methods
    }
}
