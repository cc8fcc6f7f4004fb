/*
 * Base for map modes: it holds naming, the file-cache flag, optional pre-encoded Basic credentials
 * and the _metadataLoaded flag that subclasses use to fetch metadata only once. Subclasses must
 * supply GetURI. The logo, metadata and attribution methods throw NotImplementedException unless
 * overridden; among the modes shown, each mode that leaves one unoverridden reports the matching
 * display property as false. Requests built through CreateWebRequest get the system proxy, a
 * five-second timeout, a fixed user agent and, when enabled, an Authorization header.
 */
namespace Dravirix.Maps.MapControl.Forms.Modes
{
    #region Using Directives

    using Dravirix.Maps.MapControl.Forms.Core;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Net;
    using System.Xml;

    #endregion Using Directives

    public abstract class MapMode
    {
        #region Private Fields

        private string myName;

        private string myDisplayName;

        private bool myEnableFileCache;

        private bool myRequiresBasicAuthentication;

        /// <summary>
        /// Inserted verbatim after "Basic " in the Authorization header, so it must already be in
        /// encoded form (Base64 of user:password under the Basic scheme); the first constructor
        /// leaves it empty.
        /// </summary>
        private string myEncodedCredentials;

        #endregion Private Fields

        #region Protected Fields

        /// <summary>
        /// Lets subclasses record that a metadata fetch was attempted; both constructors start it
        /// false, and MetadataLoaded exposes it for reading and resetting.
        /// </summary>
        protected bool _metadataLoaded;

        #endregion Protected Fields

        #region Public Constructors

        public MapMode(string name, string displayName, bool cache)
        {
            myName = name;

            myDisplayName = displayName;

            myEnableFileCache = cache;

            myRequiresBasicAuthentication = false;

            myEncodedCredentials = string.Empty;

            _metadataLoaded = false;
        }

        public MapMode(string name, string displayName, bool cache, bool basicAuthentication, string basicAuthenticationEncodedCredentials)
        {
            myName = name;

            myDisplayName = displayName;

            myEnableFileCache = cache;

            myRequiresBasicAuthentication = basicAuthentication;

            myEncodedCredentials = basicAuthenticationEncodedCredentials;

            _metadataLoaded = false;
        }

        #endregion Public Constructors

        #region Public Properties

        public bool RequiresBasicAuthentication
        {
            get { return myRequiresBasicAuthentication; }
        }

        public string BasicAuthenticationEncodedCredentials
        {
            get { return myEncodedCredentials; }
        }

        public bool UseFileCache
        {
            get { return myEnableFileCache; }
        }

        public string Name
        {
            get { return myName; }
        }

        public string DisplayName
        {
            get { return myDisplayName; }
        }

        public virtual bool DisplayLogo
        {
            get { return false; }
        }

        public virtual bool DisplayAttribution
        {
            get { return false; }
        }

        /// <summary>
        /// Virtual so that modes without metadata can report true permanently; setting it to false
        /// makes modes that check _metadataLoaded fetch again on their next use.
        /// </summary>
        public virtual bool MetadataLoaded
        {
            get { return _metadataLoaded; }

            set
            {
                _metadataLoaded = value;
            }
        }

        public virtual bool BitmapLoaded
        {
            get { return false; }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Throws unless overridden; among the shown modes, only those whose DisplayLogo can be
        /// true override it.
        /// </summary>
        public virtual Bitmap GetLogo()
        {
            throw new System.NotImplementedException("");
        }

        public virtual XmlDocument GetMetadata()
        {
            throw new System.NotImplementedException("");
        }

        /// <summary>
        /// Throws unless overridden; among the shown modes, only those whose DisplayAttribution is
        /// true override it.
        /// </summary>
        public virtual IEnumerable<Attribution> GetAttribution(int zoomLevel, MapCoordinate topLeft, MapCoordinate bottomRight)
        {
            throw new NotImplementedException("");
        }

        public virtual ModeBackground ModeBackground
        {
            get { return ModeBackground.Dark; }
        }

        public override string ToString()
        {
            return myDisplayName;
        }

        #endregion Public Methods

        #region Web Request Methods

        public HttpWebResponse RunWebRequest(string uri)
        {
            // GetResponse is synchronous and, for HttpWebRequest, throws WebException on a timeout
            // or an error status rather than returning null.
            return CreateWebRequest(uri).GetResponse() as HttpWebResponse;
        }

        public HttpWebRequest CreateWebRequest(string uri)
        {
            HttpWebRequest result = WebRequest.Create(uri) as HttpWebRequest;

            // A fresh system proxy with the current user's default credentials is attached to each
            // request, independent of any proxy field a subclass holds.
            var myProxy = WebRequest.GetSystemWebProxy();
            myProxy.Credentials = CredentialCache.DefaultCredentials;
            result.Proxy = myProxy;

            // The value is in milliseconds, so GetResponse throws after waiting five seconds.
            result.Timeout = 5000;
            result.UserAgent = "Mozilla/4.0+(compatible;+MSIE+6.0;+Windows+NT+5.1;+.NET+CLR+1.1.4322)";

            // Only modes built with the five-argument constructor and basicAuthentication set to
            // true get the header.
            if (RequiresBasicAuthentication)
            {
                result.Headers.Add("Authorization", "Basic " + BasicAuthenticationEncodedCredentials);
            }

            return result;
        }

        #endregion Web Request Methods

        #region Public Abstract Methods

        /// <summary>
        /// Returns a list so one tile position can map to several layered images; server picks
        /// among numbered hosts when the template uses %SERVER%.
        /// </summary>
        public abstract List<string> GetURI(QuadKey quadKey, int server);

        #endregion Public Abstract Methods
    }
}
