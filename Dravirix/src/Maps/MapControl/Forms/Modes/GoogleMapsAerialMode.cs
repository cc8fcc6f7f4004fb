/*
 * Produces one aerial tile URL per request by filling the server number and tile coordinates into
 * a fixed template; no metadata is needed, and logo and attribution display stay off. A shared
 * Instance is created on first use of the type, while the public constructor still allows further
 * instances.
 */
namespace Dravirix.Maps.MapControl.Forms.Modes
{
    #region Using Directives

    using Dravirix.Maps.MapControl.Forms.Core;
    using System;
    using System.Collections.Generic;
    using System.Net;

    #endregion Using Directives

    public class GoogleMapsAerialMode : MapMode
    {
        #region Private Fields

        /// <summary>
        /// GetURI replaces these placeholders as plain text. With server 1 and tile x 3, y 5 at
        /// zoom 4, the host becomes khm1 and the query carries x=3, y=5 and z=4.
        /// </summary>
        private static string myAerialURLTemplate = "http://khm%SERVER%.google.com.au/kh/v=125&src=app&x=%X%&y=%Y%&z=%ZOOM%&s=Galileo";

        private static readonly GoogleMapsAerialMode myInstance = new GoogleMapsAerialMode();

        private IWebProxy myProxy;

        #endregion Private Fields

        #region Public Constructors

        public GoogleMapsAerialMode() : base("GoogleMapsAerial", "Google Aerial Maps", false)
        {
            myProxy = WebRequest.GetSystemWebProxy();
            myProxy.Credentials = CredentialCache.DefaultCredentials;
        }

        #endregion Public Constructors

        #region Public Properties

        public static GoogleMapsAerialMode Instance
        {
            get { return myInstance; }
        }

        public override ModeBackground ModeBackground
        {
            get { return ModeBackground.Dark; }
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

            var uri = myAerialURLTemplate;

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
