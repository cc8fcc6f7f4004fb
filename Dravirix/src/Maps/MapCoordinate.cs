using System;
using System.Linq;
using System.Xml;
using System.IO;

namespace Dravirix.Maps
{
    using Math = System.Math;

    /// <summary>
    /// This structure was derived from a document which contains a Referencing Systems Map.  The text of the document is as follows:
    /// --
    /// The overall coordinate system for NSW is based on two coordinate systems:
    /// •The Geographical Long and Lat ( measured in degrees, minutes and seconds) during which the Long runs east to west and the Lat north to south based on the origin defined of Lat 0° and Long 0°. This is converted to a Universal Trans Mercator (UTM) coordinate system (metres) and is used for all output of spatial object locations. This projection is not edge matched or adjusted in any way
    /// •The Universal Trans Mercator (UTM) Coordinate System (measured in metres) gives the NSW coordinate system two base points, the first the Northing of the equator which is set to 0 metres and the Easting, which is measured from the central meridian of zones No. 54 and No. 56 which are set to 500 000m base.  
    /// --
    /// </summary>
    public struct MapCoordinate
    {
        // Conversion constants.
        public static readonly double EquitorialRadius = 6378137;
        public static readonly double PolarRadius = 6356752.314;


        // Define the latitude and longitude bounds of the map.
        private const double MinLatitude = -85.05112878;
        private const double MaxLatitude = 85.05112878;
        private const double MinLongitude = -180.0;
        private const double MaxLongitude = 180.0;

        // Tracks if an instance has a valid lat/long or utm.  UTM defines an X & Y grid as with latitude and longitude.
        // If the location is not known it will be synthesised on demand.
        private bool myLatLongValidFlag;
        private double myLatitude;
        private double myLongitude;
        private bool myUTMValidFlag;
        private string myZone;
        private double myEastings;
        private double myNorthings;

        /// <summary>
        /// Both flags are set, so reading Empty never triggers a conversion. Its latitude and
        /// longitude are 0, so Empty == new MapCoordinate(0, 0) is true.
        /// </summary>
        public static MapCoordinate Empty = new MapCoordinate(1);

        /// <summary>
        /// Private constructor for initialising empty instances.
        /// </summary>
        /// <param name="ex"></param>
        private MapCoordinate(int ex)
        {
            myLatitude = 0;
            myLongitude = 0;
            myZone = "";
            myEastings = 0;
            myNorthings = 0;
            myLatLongValidFlag = true;
            myUTMValidFlag = true;
        }
        /// <summary>
        /// Constructor when the location is defined by latitude and longitude.
        /// </summary>
        /// <param name="latitude"></param>
        /// <param name="longitude"></param>
        public MapCoordinate(double latitude, double longitude)
        {
            myLatitude = latitude;
            myLongitude = longitude;
            myZone = "";
            myEastings = 0;
            myNorthings = 0;
            myLatLongValidFlag = true;
            myUTMValidFlag = false;
        }
        /// <summary>
        /// Constructor when the location is defined by UTM zone, easting and northing.
        /// </summary>
        /// <param name="zone"></param>
        /// <param name="eastings"></param>
        /// <param name="northings"></param>
        public MapCoordinate(string zone, double eastings, double northings)
        {
            // Every field is assigned before IsValidZone runs, because a struct constructor cannot
            // call an instance method until all fields are set.
            myLatLongValidFlag = false;
            myUTMValidFlag = true;
            myZone = zone;
            myEastings = eastings;
            myNorthings = northings;
            myLatitude = 0;
            myLongitude = 0;

            // Check for a valid zone
            if (!IsValidZone(zone))
            {
                throw new ArgumentOutOfRangeException("zone", "Invalid Zone");
            }
            // Check for a valid easting
            if (eastings < 160000 || eastings > 834000)
            {
                throw new ArgumentOutOfRangeException("eastings", "Invalid Eastings");
            }
            // Check for a valid northing
            if (northings < 0)
            {
                throw new ArgumentOutOfRangeException("northings", "Invalid Northings");
            }
        }

        /// <summary>
        /// The latitude of the MapCoordinate.  If not initialised it initialises it.
        /// </summary>
        public double Latitude
        {
            get
            {
                // The conversion result is cached in this instance's fields. On a copy or a
                // readonly field the cache is lost, and the conversion reruns on the next read.
                if (myLatLongValidFlag == false)
                {
                    UpdateFromFromUtm();
                }
                return myLatitude;
            }
        }
        /// <summary>
        /// The longitude of the MapCoordinate.  If not initialised it initialises it
        /// </summary>
        public double Longitude
        {
            get
            {
                if (myLatLongValidFlag == false)
                {
                    UpdateFromFromUtm();
                }
                return myLongitude;
            }
        }
        /// <summary>
        /// The Easting of the MapCoordinate.  If not initialised it initialises it.
        /// </summary>
        public double Eastings
        {
            get
            {
                if (myUTMValidFlag == false)
                {
                    UpdateFromFromLatLong();
                }
                return myEastings;
            }
        }
        /// <summary>
        /// The Northing of the MapCoordinate - distance from the equator.  If not initialised it initialises itself.
        /// </summary>
        public double Northings
        {
            get
            {
                if (myUTMValidFlag == false)
                {
                    UpdateFromFromLatLong();
                }
                return myNorthings;
            }
        }
        /// <summary>
        /// The NSW UTM Zone that the MapCoordinate in which the one which would be used to define in UTM terms.  If not initialised it initialises itself.
        /// </summary>
        public string Zone
        {
            get
            {
                if (myUTMValidFlag == false)
                {
                    UpdateFromFromLatLong();
                }
                return myZone;
            }
        }

        /// <summary>
        /// Determines a new MapCoordinate location given a distance and direction from a MapCoordinate.
        /// </summary>
        /// <param name="range">Distance from the MapCoordinate</param>
        /// <param name="bearing">The direction from the specified MapCoordinate</param>
        /// <returns>The new MapCoordinate location</returns>
        public MapCoordinate DerivePosition(double range, double bearing)
        {
            double convert = (Math.PI / 180);
            double invconvert = 1 / convert;
            double lat1 = Latitude * convert;
            double long1 = Longitude * convert;
            // The range in metres divided by the equatorial radius in metres gives the angular
            // distance in radians.
            double distance = range / EquitorialRadius;
            // Bearing is in degrees clockwise from north: 0 moves north, 90 moves east.
            double brngRadians = bearing * convert;
            double lat2 = Math.Asin(Math.Sin(lat1) * Math.Cos(distance) + Math.Cos(lat1) * Math.Sin(distance) * Math.Cos(brngRadians));
            double long2 = Math.Atan2(Math.Sin(brngRadians) * Math.Sin(distance) * Math.Cos(lat1), Math.Cos(distance) - Math.Sin(lat1) * Math.Sin(lat2));
            // Shifts by π, wraps and shifts back, so that a longitude past 180° comes out
            // negative: 179° plus 2° gives -179°.
            double longResult = ((long1 + long2 + Math.PI) % (2 * Math.PI)) - Math.PI;
            return new MapCoordinate(lat2 * invconvert, longResult * invconvert);
        }
        /// <summary>
        /// Derives the distance between two MapCoordinates using the Haversine method (altitude is not taken into account)
        /// </summary>
        /// <param name="other">The other MapCoordinate - in kilometres</param>
        /// <returns></returns>
        public double Distance(MapCoordinate other)
        {
            if (!myLatLongValidFlag)
            {
                UpdateFromFromUtm();
            }
            if (!other.myLatLongValidFlag)
            {
                other.UpdateFromFromUtm();
            }
            // Mean earth radius in km, so the result is in kilometres while DerivePosition takes
            // its range in metres. One degree of latitude gives about 111.19 km.
            double R = 6371; // km radius
            double dLat = myLatitude * Math.PI / 180 - other.myLatitude * Math.PI / 180;
            double dLon = myLongitude * Math.PI / 180 - other.myLongitude * Math.PI / 180;
            double lat1 = other.Latitude * Math.PI / 180;
            double lat2 = myLatitude * Math.PI / 180;

            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                      Math.Cos(lat1) * Math.Cos(lat2) *
                      Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            double c = 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
            double retVal = R * c;
            return retVal;
        }
        /// <summary>
        /// Compares this MapCoordinate to OTHER - returning the associated result
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(MapCoordinate other)
        {
            // Only latitude and longitude are compared, exactly. A UTM instance is converted
            // first, so it equals a lat/long instance only when the conversion reproduces the same
            // double values. other is a copy, so its converted values are discarded afterwards.
            if (!myLatLongValidFlag)
            {
                UpdateFromFromUtm();
            }
            if (!other.myLatLongValidFlag)
            {
                other.UpdateFromFromUtm();
            }
            return (myLatitude == other.myLatitude) && (myLongitude == other.myLongitude);
        }
        /// <summary>
        /// Determines the midpoint between point1 and point2
        /// </summary>
        /// <param name="point1">First point</param>
        /// <param name="point2">Second point</param>
        /// <returns>The MapCoordinate halfway in between the two MapCoordinates</returns>
        public static MapCoordinate Midpoint(MapCoordinate point1, MapCoordinate point2)
        {
            double convert = (Math.PI / 180);
            double invconvert = 1 / convert;
            // Reads through the properties so that UTM-only points are converted first. The result
            // is the great-circle midpoint on a sphere.
            double lat1 = convert * point1.Latitude;
            double lon1 = convert * point1.Longitude;
            double lat2 = convert * point2.Latitude;
            double dLon = (convert * point2.Longitude) - lon1;
            double Bx = Math.Cos(lat2) * Math.Cos(dLon);
            double By = Math.Cos(lat2) * Math.Sin(dLon);
            double latMid = invconvert * Math.Atan2(Math.Sin(lat1) + Math.Sin(lat2), Math.Sqrt((Math.Cos(lat1) + Bx) * (Math.Cos(lat1) + Bx) + By * By));
            double lonMid = invconvert * (lon1 + Math.Atan2(By, Math.Cos(lat1) + Bx));
            return new MapCoordinate(latMid, lonMid);
        }
        /// <summary>
        /// Compares two instances of MapCoordinate returning if they are not Equal
        /// </summary>
        /// <param name="left">First instance</param>
        /// <param name="right">Second instance</param>
        /// <returns></returns>
        public static bool operator !=(MapCoordinate left, MapCoordinate right)
        {
            return !left.Equals(right);
        }
        /// <summary>
        /// Compares two instances of MapCoordinate returning if they are Equal
        /// </summary>
        /// <param name="left">First instance</param>
        /// <param name="right">Second instance</param>
        /// <returns></returns>
        public static bool operator ==(MapCoordinate left, MapCoordinate right)
        {
            return left.Equals(right);
        }
        /// <summary>
        /// Determines if a given zone is valid
        /// </summary>
        /// <param name="zone"></param>
        /// <returns></returns>
        private bool IsValidZone(string zone)
        {
            // A null zone throws rather than returning false, so the constructor fails with
            // ArgumentNullException instead of ArgumentOutOfRangeException.
            if (zone == null)
            {
                throw new ArgumentNullException("zone", "Zone can not be null");
            }
            // Accepts "1A" through "60Z": one or two digits followed by one letter.
            if (zone.Length < 2 || zone.Length > 3)
            {
                return false;
            }
            string zone2 = zone.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
            int charValue = Convert.ToInt32(zone2[zone2.Length - 1]);
            if (charValue < 65 || charValue > 90 || charValue == 73 || charValue == 79)
            {
                return false;
            }
            int longitude;
            bool parseSucceeded = Int32.TryParse(zone.Substring(0, zone.Length - 1), out longitude);
            if (!parseSucceeded)
            {
                return false;
            }
            if (longitude < 1 || longitude > 60)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Updates from eastings, northings and valid zone.
        /// </summary>
        private void UpdateFromFromUtm()
        {
            double x, y;
            double xUTM = myEastings;
            double yUTM = myNorthings;
            // Letters after 'M' (code 77) are northern bands, measured up from the equator with no
            // offset. 'M' and earlier are southern bands, whose northings count down from a
            // 10,000,000 m false northing, hence the sign of -1.
            if (Convert.ToInt32(Convert.ToChar(myZone.ToUpper(System.Globalization.CultureInfo.InvariantCulture)[myZone.Length - 1])) > 77)
            {
                x = 0;
                y = 1;
            }
            else
            {
                x = 10000000;
                y = -1;
            }
            // The zone is only checked by the UTM constructor. A zone read by Deserialize reaches
            // this parse unchecked, and an empty one fails at the index lookup above.
            double LongOrigin = Double.Parse(myZone.Substring(0, myZone.Length - 1), System.Globalization.CultureInfo.InvariantCulture);
            // Central meridian of the zone: zone 56 gives 6 × 56 - 183 = 153°, zone 54 gives 141°.
            double UTMCM = (6 * LongOrigin) - 183;

            // Derive the eccentricity of the reference system.
            double eccentricity = Math.Pow(1 - Math.Pow(PolarRadius / EquitorialRadius, 2.0), 0.5);
            // Derive e prime squared
            double E0Squared = Math.Pow(eccentricity, 2) / (1 - Math.Pow(eccentricity, 2));
            double k = 0.9996;
            // For a southern zone this turns the northing into distance from the equator:
            // 6,250,000 gives 10,000,000 - 6,250,000 = 3,750,000 m before scaling.
            double footprintLatitude = (x + (y * yUTM)) / k / (EquitorialRadius * (1 - (Math.Pow(eccentricity, 2) / 4) - (3 * Math.Pow(eccentricity, 4) / 64) - (5 * Math.Pow(eccentricity, 6) / 256)));

            double e1 = (1 - Math.Pow(1 - eccentricity * eccentricity, .5)) / (1 + Math.Pow(1 - eccentricity * eccentricity, .5));

            double CoefficientA = 3 * e1 / 2 - 27 * Math.Pow(e1, 3) / 32;
            double CooeficientB = 21 * Math.Pow(e1, 2) / 16 - 55 * Math.Pow(e1, 4) / 32;
            double CooeficientC = 151 * Math.Pow(e1, 3) / 96;
            double CoefficientD = 1097 * Math.Pow(e1, 4) / 512;
            double Cf = footprintLatitude + (CoefficientA * Math.Sin(2 * footprintLatitude)) + (CooeficientB * Math.Sin(4 * footprintLatitude)) + (CooeficientC * Math.Sin(6 * footprintLatitude)) + (CoefficientD * Math.Sin(8 * footprintLatitude));
            double Coeffccp = E0Squared * Math.Pow(Math.Cos(Cf), 2);
            double CTanSquared = Math.Pow(Math.Tan(Cf), 2);
            double CRadius = EquitorialRadius / Math.Pow(1 - Math.Pow(eccentricity * Math.Sin(Cf), 2), 0.5);
            double CoEffccpPrime = EquitorialRadius * (1 - eccentricity * eccentricity) / Math.Pow(1 - Math.Pow(eccentricity * Math.Sin(Cf), 2), 1.5);
            // 500,000 is the false easting on the central meridian. The sign is reversed, so a
            // point east of it (easting 600,000) gives a negative value, which is why the
            // longitude is found by subtracting from UTMCM.
            double yValue = (500000 - xUTM) / (CRadius * k);

            double CoEffccpRatio = CRadius * Math.Tan(Cf) / CoEffccpPrime;

            double CcaseA = yValue * yValue / 2;

            double CaseB = (5 + 3 * CTanSquared + 10 * Coeffccp - 4 * Coeffccp * Coeffccp - 9 * E0Squared) * Math.Pow(yValue, 4) / 24;
            double CCaseC = (61 + 90 * CTanSquared + 298 * Coeffccp + 45 * CTanSquared * CTanSquared - 252 * E0Squared - 3 * Coeffccp * Coeffccp) * Math.Pow(yValue, 6) / 720;
            double CCaseD = yValue;
            double CCaseE = (1 + 2 * CTanSquared + Coeffccp) * Math.Pow(yValue, 3) / 6;
            double CCaseF = (5 - 2 * Coeffccp + 28 * CTanSquared - 3 * Math.Pow(Coeffccp, 2) + 8 * E0Squared + 24 * Math.Pow(CTanSquared, 2)) * Math.Pow(yValue, 5) / 120;

            // MaxLongitude supplies the 180 of the radian-to-degree conversion, so changing that
            // bound would change every latitude computed here.
            double Clatitude = MaxLongitude * (Cf - CoEffccpRatio * (CcaseA - CaseB + CCaseC)) / Math.PI;
            double Clongitude = (CCaseD - CCaseE + CCaseF) / Math.Cos(Cf) * 180 / Math.PI;
            double centralLongitude = UTMCM - Clongitude;

            // Southern results are negated here, since the series works on distance from the
            // equator.
            Clatitude *= y;

            if (Clatitude < -90 || Clatitude > 90)
            {
                throw new Exception("Invalid coordinates");
            }
            if (centralLongitude < -180 || centralLongitude > 180)
            {
                throw new Exception("Invalid coordinates");
            }
            myLatitude = Clatitude;
            myLongitude = centralLongitude;
            myLatLongValidFlag = true;

        }

        /// <summary>
        /// Updates from latitude & longitude.
        /// </summary>
        private void UpdateFromFromLatLong()
        {
            double Deg2Rad = 4.84813681109536e-06;

            double E = Math.Pow(1 - Math.Pow(0.996647189296812, 2), 0.5);
            double E0Squared = Math.Pow(E, 2) / (1 - Math.Pow(E, 2));
            double K = 0.0016792204056685965;
            // Determine the UTM Zone the Longitude fits into
            int zoneLatitude;
            if (myLongitude > 0)
            {
                // Zone from longitude: 151.2 gives trunc(151.2 / 6) + 31 = 56. Longitude 0 takes
                // the other branch and yields (180 + 0) / 6 + 1 = 31.
                zoneLatitude = (int)((Math.Truncate(myLongitude / 6)) + 31);
            }
            else
            {
                zoneLatitude = (int)((Math.Truncate((180 + myLongitude) / 6)) + 1);
            }
            double UTMCM = (6 * zoneLatitude) - 183;

            // Determine the offset of the latitude from the Centre Meridien
            double CMOffset = myLongitude - UTMCM;
            // Determine the hemisphere of the Latitude
            char hemisphere;
            // NaN fails every comparison below and falls through to the exception, as does any
            // latitude under -90.
            if (myLatitude > 84)
            {
                hemisphere = 'Z';
            }
            else if (myLatitude >= 72)
            {
                hemisphere = 'X';
            }
            else if (myLatitude >= 64)
            {
                hemisphere = 'W';
            }
            else if (myLatitude >= 56)
            {
                hemisphere = 'V';
            }
            else if (myLatitude >= 48)
            {
                hemisphere = 'U';
            }
            else if (myLatitude >= 40)
            {
                hemisphere = 'T';
            }
            else if (myLatitude >= 32)
            {
                hemisphere = 'S';
            }
            else if (myLatitude >= 24)
            {
                hemisphere = 'R';
            }
            else if (myLatitude >= 16)
            {
                hemisphere = 'Q';
            }
            else if (myLatitude >= 8)
            {
                hemisphere = 'P';
            }
            else if (myLatitude >= 0)
            {
                hemisphere = 'N';
            }
            else if (myLatitude >= -8)
            {
                hemisphere = 'M';
            }
            else if (myLatitude >= -16)
            {
                hemisphere = 'L';
            }
            else if (myLatitude >= -24)
            {
                hemisphere = 'K';
            }
            else if (myLatitude >= -32)
            {
                hemisphere = 'J';
            }
            else if (myLatitude >= -40)
            {
                hemisphere = 'H';
            }
            else if (myLatitude >= -48)
            {
                hemisphere = 'G';
            }
            else if (myLatitude >= -56)
            {
                hemisphere = 'F';
            }
            else if (myLatitude >= -64)
            {
                hemisphere = 'E';
            }
            else if (myLatitude >= -72)
            {
                hemisphere = 'D';
            }
            else if (myLatitude >= -80)
            {
                hemisphere = 'C';
            }
            else if (myLatitude >= -90)
            {
                hemisphere = 'A';
            }
            else
            {
                throw new InvalidCastException("The latitude of the LatLong could not be converted to a valid UTM zone designation");
            }

            double latitudeRadius = myLatitude * Math.PI / 180; //Convert to radians

            double Radius = EquitorialRadius / Math.Pow(1 - Math.Pow(E * Math.Sin(latitudeRadius), 2), 0.5);
            double RadiusMultiplier = EquitorialRadius * (1 - K + (5 * K * K / 4) * (1 - K) + (81 * Math.Pow(K, 4) / 64) * (1 - K));
            double CoefficientA = (3 * 6378137.0 * K / 2) * (1 - K - (7 * K * K / 8) * (1 - K) + (55 * Math.Pow(K, 4) / 64));
            double CoefficientB = (15 * 6378137.0 * K * K / 16) * (1 - K + (3 * K * K / 4) * (1 - K));
            double CoefficientC = (35 * 6378137.0 * Math.Pow(K, 3) / 48) * (1 - K + (11 * K * K / 16));
            double CoefficientD = (315 * 6378137.0 * Math.Pow(K, 4) / 51) * (1 - K);
            double fprime = RadiusMultiplier * latitudeRadius - CoefficientA * Math.Sin(2 * latitudeRadius) + CoefficientB * Math.Sin(4 * latitudeRadius) - CoefficientC * Math.Sin(6 * latitudeRadius) + CoefficientD * Math.Sin(8 * latitudeRadius);

            // Offset in arcseconds scaled by 10^-4: -1.8° gives -6,480 / 10,000 = -0.648. The
            // factors 10^4, 10^8, 10^12 and 10^16 below undo that scaling for the first to fourth
            // powers, so they must change together with this divisor.
            double CMPrime = CMOffset * 3600 / 10000;
            double k = 0.9996 * fprime;

            double coefficient1 = Radius * Math.Sin(latitudeRadius) * Math.Cos(latitudeRadius) * Math.Pow(Deg2Rad, 2) * 0.9996 * 100000000.0 / 2;
            double coefficient2 = Math.Pow(Deg2Rad, 4) * Radius * Math.Sin(latitudeRadius) * Math.Pow(Math.Cos(latitudeRadius), 3) / 24 *
                (5 - Math.Pow(Math.Tan(latitudeRadius), 2) + 9 * E0Squared * Math.Pow(Math.Cos(latitudeRadius), 2) + 4 * Math.Pow(E0Squared, 2) * Math.Pow(Math.Cos(latitudeRadius), 4)) * 0.9996 * (1.0 * Math.Pow(10, 16));

            double utmeasting = Radius * Math.Cos(latitudeRadius) * Deg2Rad * 0.9996 * 10000;
            double utmeasting2 = Math.Pow(Deg2Rad * Math.Cos(latitudeRadius), 3) * (Radius / 6) * (1 - Math.Pow(Math.Tan(latitudeRadius), 2) + E0Squared * Math.Pow(Math.Cos(latitudeRadius), 2)) * 0.9996 * 1000000000000.0;

            double utmeasting3 = 500000 + (utmeasting * CMPrime + utmeasting2 * Math.Pow(CMPrime, 3));
            double utmnort = k + coefficient1 * CMPrime * CMPrime + coefficient2 * Math.Pow(CMPrime, 4);
            // Southern latitudes take the 10,000,000 m false northing so that northings stay
            // positive.
            if (latitudeRadius < 0)
            {
                utmnort = utmnort + 10000000;
            }

            // The zone is the number followed by the band letter; for example, latitude -33.87,
            // longitude 151.2 gives "56H".
            myZone = zoneLatitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + hemisphere;
            myEastings = utmeasting3;
            myNorthings = utmnort;
            myUTMValidFlag = true;
        }
        /// <summary>
        /// Serializes this MapCoordinate into valid XML (written by the XmlWriter specified by the call), this method requires a local name for the element.
        /// </summary>
        /// <param name="writer">Xml Writer to serialize to</param>
        /// <param name="localName">Name of the XML element in which to package the attributes of this MapCoordinate</param>
        public void Serialize(XmlWriter writer, string localName)
        {
            XmlWriter strWriter = writer;

            strWriter.WriteStartElement(localName);
            // Both validity flags and all cached values are written, so Deserialize restores the
            // instance without recomputing either form. Numbers are written with the current
            // culture and parsed back the same way, so writer and reader must share a number
            // format.
            strWriter.WriteAttributeString("latitudeLongitudeValid", myLatLongValidFlag.ToString());
            strWriter.WriteAttributeString("latitude", this.myLatitude.ToString());
            strWriter.WriteAttributeString("longitude", this.myLongitude.ToString());
            strWriter.WriteAttributeString("utmValid", this.myUTMValidFlag.ToString());
            // A default instance has a null zone; the attribute is then left out, and Deserialize
            // reads it back as "".
            if (this.myZone != null)
            {
                strWriter.WriteAttributeString("zone", this.myZone.ToString());
            }
            strWriter.WriteAttributeString("eastings", this.myEastings.ToString());
            strWriter.WriteAttributeString("northings", this.myNorthings.ToString());
            strWriter.WriteEndElement();
        }
        /// <summary>
        /// Serializes this MapCoordinate in binary form to the BinaryWriter specified by the call.
        /// </summary>
        /// <param name="writer">Binary Writer to serialize to</param>
        public void Serialize(BinaryWriter writer)
        {
            // This field order is the binary format; Deserialize(BinaryReader) reads the same
            // seven values in the same order.
            writer.Write(myLatLongValidFlag);
            writer.Write(myLatitude);
            writer.Write(myLongitude);
            writer.Write(myUTMValidFlag);
            writer.Write(myZone ?? "");
            writer.Write(myEastings);
            writer.Write(myNorthings);
        }
        /// <summary>
        /// Deserializes a MapCoordinate from binary data.
        /// </summary>
        /// <param name="reader">Binary Reader to fetch values from</param>
        /// <returns></returns>
        public static MapCoordinate Deserialize(BinaryReader reader)
        {
            // The object initializer bypasses the validating constructor, so zone, eastings and
            // northings are stored unchecked.
            MapCoordinate retVal = new MapCoordinate
            {
                myLatLongValidFlag = reader.ReadBoolean(),
                myLatitude = reader.ReadDouble(),
                myLongitude = reader.ReadDouble(),
                myUTMValidFlag = reader.ReadBoolean(),
                myZone = reader.ReadString(),
                myEastings = reader.ReadDouble(),
                myNorthings = reader.ReadDouble(),
            };
            return retVal;
        }
        /// <summary>
        /// Deserializes a MapCoordinate from XML.
        /// </summary>
        /// <param name="reader">Xml Reader to fetch attributes from</param>
        /// <returns></returns>
        public static MapCoordinate Deserialize(XmlReader reader)
        {
            // The parameterless struct constructor leaves both flags false, and attributes missing
            // from the element keep these defaults.
            MapCoordinate retVal = new MapCoordinate();
            retVal.myZone = "";

            if (reader.HasAttributes)
            {
                bool anyAttributes = false;
                while (reader.MoveToNextAttribute())
                {
                    if (reader.Name == "latitudeLongitudeValid")
                    {
                        anyAttributes = true;
                        retVal.myLatLongValidFlag = bool.Parse(reader.Value);
                    } else if (reader.Name == "latitude")
                    {
                        retVal.myLatitude = double.Parse(reader.Value);
                    }
                    else if (reader.Name == "longitude")
                    {
                        retVal.myLongitude = double.Parse(reader.Value);
                    }
                    else if (reader.Name == "utmValid")
                    {
                        anyAttributes = true;
                        retVal.myUTMValidFlag = bool.Parse(reader.Value);
                    }
                    else if (reader.Name == "zone")
                    {
                        retVal.myZone = reader.Value;
                    }
                    else if (reader.Name == "eastings")
                    {
                        retVal.myEastings = double.Parse(reader.Value);
                    }
                    else if (reader.Name == "northings")
                    {
                        retVal.myNorthings = double.Parse(reader.Value);
                    }
                }
                // Returns the reader to the element so the caller can continue reading from it.
                reader.MoveToElement();

                // An element carrying neither flag attribute is taken as holding latitude and
                // longitude, which are then used as stored (0 if missing).
                if (!anyAttributes)
                {
                    // This is to preserve old serialisation compatibility
                    retVal.myLatLongValidFlag = true;
                }
            }
            return retVal;
        }

        private static double Clip(double n, double minValue, double maxValue)
        {
            return Math.Min(Math.Max(n, minValue), maxValue);
        }
        /// <summary>
        /// Each level doubles the map side. Level 23 gives 256 &lt;&lt; 23 = 2,147,483,648 pixels.
        /// At level 24 the shift passes 32 bits and the size wraps to zero, so the level must stay
        /// at 23 or below.
        /// </summary>
        private static uint MapSize(int levelOfDetail)
        {
            return (uint)256 << levelOfDetail;
        }
        private static void LatLongToPixelXY(double latitude, double longitude, int levelOfDetail, out int pixelX, out int pixelY)
        {
            latitude = Clip(latitude, MinLatitude, MaxLatitude);
            longitude = Clip(longitude, MinLongitude, MaxLongitude);
            double x = (longitude + 180) / 360;
            double sinLatitude = Math.Sin(latitude * Math.PI / 180);
            // y runs from 0 at the northern clip to 1 at the southern clip, with the equator at
            // 0.5.
            double y = 0.5 - Math.Log((1 + sinLatitude) / (1 - sinLatitude)) / (4 * Math.PI);

            uint mapSize = MapSize(levelOfDetail);
            // Adding 0.5 before the int cast rounds to the nearest pixel. The clip to mapSize - 1
            // keeps the result within an int, because at level 23 that limit is 2,147,483,647,
            // exactly int.MaxValue.
            pixelX = (int)Clip((x * mapSize) + 0.5, 0, mapSize - 1);
            pixelY = (int)Clip((y * mapSize) + 0.5, 0, mapSize - 1);
        }
        private static void PixelXYToLatLong(int pixelX, int pixelY, int levelOfDetail, out double latitude, out double longitude)
        {
            double mapSize = MapSize(levelOfDetail);
            double x = (Clip(pixelX, 0, mapSize - 1) / mapSize) - 0.5;
            double y = 0.5 - (Clip(pixelY, 0, mapSize - 1) / mapSize);

            // Inverse of the projection in LatLongToPixelXY. Pixel (2^30, 2^30) at level 23 gives
            // x = 0 and y = 0, hence latitude 90 - 90 = 0 and longitude 0.
            latitude = 90 - 360 * Math.Atan(Math.Exp(-y * 2 * Math.PI)) / Math.PI;
            longitude = 360 * x;
        }

        public System.Drawing.Point ToPoint()
        {
            int x;
            int y;
            // Level 23 is the highest level whose pixel range fits an int. Latitude 0, longitude 0
            // maps to (1,073,741,824, 1,073,741,824).
            LatLongToPixelXY(Latitude, Longitude, 23, out x, out y);
            return new System.Drawing.Point(x, y);
        }

        public static MapCoordinate FromPoint(System.Drawing.Point point)
        {
            double latitude;
            double longitude;
            PixelXYToLatLong(point.X, point.Y, 23, out latitude, out longitude);
            return new MapCoordinate(latitude, longitude);
        }
    }
}
