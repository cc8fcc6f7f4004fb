/*
 * Returns two tile URLs per request, aerial imagery first and the label layer second, both filled
 * from the same server number and tile coordinates. Only the position in the list tells the two
 * apart. A shared Instance exists alongside the public constructor.
 */
namespace Dravirix.Maps.MapControl.Forms.Modes
{
    #region Using Directives

    using Dravirix.Maps.MapControl.Forms.Core;
    using System;
    using System.Collections.Generic;
    using System.Net;

    #endregion Using Directives

    public class GoogleMapsHybridMode : MapMode
    {
        #region Private Fields

        /// <summary>
        /// The label host prefix differs from the aerial one but takes the same %SERVER% value, so
        /// both requests go to hosts with the same number.
        /// </summary>
        private static string myAerialLabelTemplate = "http://mts%SERVER%.google.com/vt/lyrs=h@209000000&hl=en&x=%X%&y=%Y%&z=%ZOOM%&s=Galileo";
        private static string myAerialURLTemplate = "http://khm%SERVER%.google.com.au/kh/v=125&src=app&x=%X%&y=%Y%&z=%ZOOM%&s=Galileo";

        private static readonly GoogleMapsHybridMode myInstance = new GoogleMapsHybridMode();

        private IWebProxy myProxy;

        #endregion Private Fields

        #region Public Constructors

        public GoogleMapsHybridMode() : base("GoogleMapsHybrid", "Google Hybrid Maps", false)
        {
            myProxy = WebRequest.GetSystemWebProxy();
            myProxy.Credentials = CredentialCache.DefaultCredentials;
        }

        #endregion Public Constructors

        #region Public Properties

        public static GoogleMapsHybridMode Instance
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

            var uri = myAerialURLTemplate;

            // With server 0 and tile x 10, y 20 at zoom 6, the first entry gets host khm0 and
            // x=10, y=20, z=6; the second entry gets host mts0 with the same coordinates.
            uri = uri.Replace("%SERVER%", server.ToString());

            uri = uri.Replace("%X%", quadKey.TileX.ToString());

            uri = uri.Replace("%Y%", quadKey.TileY.ToString());

            uri = uri.Replace("%ZOOM%", quadKey.ZoomLevel.ToString());

            uri = uri.Replace("%QUAD%", quadKey.Key);

            result.Add(uri);

            /* Labels */
            uri = myAerialLabelTemplate;

            // The label URL reuses the uri variable; the finished aerial string was already added
            // to result before it is overwritten.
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
