/*
 * Provides aerial tiles from a service that needs Basic authentication: the constructor passes the
 * credentials and turns the header on, so requests built by CreateWebRequest for this mode carry
 * it. The mode uses no metadata, and MetadataLoaded and BitmapLoaded always report true. The logo
 * is downloaded on the first GetLogo call and then cached, and attribution is a fixed terms-of-use
 * entry.
 */
namespace Dravirix.Maps.MapControl.Forms.Modes
{
    #region Using Directives

    using Dravirix.Maps.MapControl.Forms.Core;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Net;

    #endregion Using Directives

    public class NearMapsAerialMode : MapMode
    {
        #region Private Fields

        /// <summary>
        /// Only zoom and tile coordinates are substituted, and the server argument of GetURI is
        /// ignored. Zoom 5 with tile x 7, y 9 gives z=5, x=7 and y=9.
        /// </summary>
        private static string myAerialURLTemplate = "https://au.nearmap.com/maps/z=%ZOOM%&x=%X%&y=%Y%&version=2&nml=Vert&tms=webmercator";

        private Bitmap myBitmap;

        private IWebProxy myProxy;

        #endregion Private Fields

        #region Public Constructors

        public NearMapsAerialMode(string credentials) : base("NearMapsAerial", "NearMap Aerial Maps", false, true, credentials)
        {
            myProxy = WebRequest.GetSystemWebProxy();
            myProxy.Credentials = CredentialCache.DefaultCredentials;
        }

        #endregion Public Constructors

        #region Public Properties

        public override ModeBackground ModeBackground
        {
            get { return ModeBackground.Dark; }
        }

        public override bool DisplayLogo
        {
            get { return true; }
        }

        public override bool DisplayAttribution
        {
            get { return true; }
        }

        #endregion Public Properties

        #region Public Methods

        public override IEnumerable<Attribution> GetAttribution(int zoomLevel, MapCoordinate topLeft, MapCoordinate bottomRight)
        {
            var result = new List<Attribution>();
            var element = new Attribution("(Terms of Use)");
            element.Links.Add(new Attribution.Link((byte)1, (byte)12, "http://au.nearmap.com/legal/terms-of-use"));

            result.Add(element);

            return result;
        }

        public override Bitmap GetLogo()
        {
            // The request is built directly with WebRequest.Create, so it gets this mode's proxy
            // but not the Authorization header or the timeout from CreateWebRequest; any network
            // or image error reaches the caller.
            if (myBitmap == null)
            {
                /* Get the logo image */
                var request4 = WebRequest.Create("http://au.nearmap.com/static/img/root/logos/nearmap-colour.png") as HttpWebRequest;
                request4.Proxy = myProxy;
                var response = request4.GetResponse() as HttpWebResponse;
                var result4 = response.GetResponseStream();

                myBitmap = (Bitmap)Bitmap.FromStream(result4);
            }

            return myBitmap;
        }

        public override List<string> GetURI(QuadKey quadKey, int server)
        {
            var result = new List<string>();
            var uri = myAerialURLTemplate;

            uri = uri.Replace("%X%", quadKey.TileX.ToString());

            uri = uri.Replace("%Y%", quadKey.TileY.ToString());

            uri = uri.Replace("%ZOOM%", quadKey.ZoomLevel.ToString());

            result.Add(uri);

            return result;
        }

        #endregion Public Methods

        /// <summary>
        /// Only the getter is overridden, so assigning still runs the base setter, but reads always
        /// return true.
        /// </summary>
        public override bool MetadataLoaded
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Reports true even before GetLogo has fetched the image.
        /// </summary>
        public override bool BitmapLoaded
        {
            get
            {
                return true;
            }
        }
    }
}
