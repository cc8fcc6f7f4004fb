/*
 * Produces one road-map tile URL per request by filling the server number and tile coordinates
 * into a fixed template; no metadata is needed, and logo and attribution display stay off. A
 * shared Instance is created on first use of the type.
 */
namespace Dravirix.Maps.MapControl.Forms.Modes
{
    #region Using Directives

    using Dravirix.Maps.MapControl.Forms.Core;
    using System;
    using System.Collections.Generic;
    using System.Net;

    #endregion Using Directives

    public class GoogleMapsRoadMode : MapMode
    {
        #region Private Fields

        /// <summary>
        /// Static initializers run in textual order, so myRoadURLTemplate is still null while this
        /// instance is constructed. The constructor does not read it; moving a template read into
        /// the constructor would see null.
        /// </summary>
        private static readonly GoogleMapsRoadMode myInstance = new GoogleMapsRoadMode();

        /// <summary>
        /// With server 3 and tile x 1, y 2 at zoom 2, the host becomes mts3 and the query carries
        /// x=1, y=2 and z=2.
        /// </summary>
        private static string myRoadURLTemplate = "http://mts%SERVER%.google.com/vt/lyrs=m@209000000&hl=en&x=%X%&y=%Y%&z=%ZOOM%&s=Galileo";

        private IWebProxy myProxy;

        #endregion Private Fields

        #region Public Constructors

        public GoogleMapsRoadMode() : base("GoogleMapsRoad", "Google Road Maps", false)
        {
            myProxy = WebRequest.GetSystemWebProxy();
            myProxy.Credentials = CredentialCache.DefaultCredentials;
        }

        #endregion Public Constructors

        #region Public Properties

        public static GoogleMapsRoadMode Instance
        {
            get { return myInstance; }
        }

        public override ModeBackground ModeBackground
        {
            get { return ModeBackground.Light; }
        }

        public override bool DisplayLogo
        {
            get { return false; }
        }

        #endregion Public Properties

        #region Public Methods

        public override List<string> GetURI(QuadKey quadKey, int server)
        {
            var result = new List<string>();

            var uri = myRoadURLTemplate;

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
