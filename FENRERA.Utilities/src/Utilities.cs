using System;
using System.Linq;
using System.Drawing;
using System.IO;
using CoordinateSharp;

namespace FENRERA.Utilities
{
    public class Utilities
    {
        /// <summary>
        /// Always encodes as BMP regardless of the image's original format.
        /// </summary>
        public static byte[] ImageToByte(Image img)
        {

            using (var ms = new MemoryStream())
            {
                img.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
                return ms.ToArray();
            } 



         }

        /// <summary>
        /// Converts MGA/GDA UTM coordinates into WGS84 (Google maps) coordinates.
        /// </summary>
        /// <param name="eastings">easting in UTM</param>
        /// <param name="northings">northing in UTM</param>
        /// <param name="lat">latitude in WGS84</param>
        /// <param name="lng">longitude in WGS84</param>
        /// <returns></returns>
        /// <remarks>
        /// Only zone 56C is supported.
        /// </remarks>
        public static bool ConvertCoordinates_UTMtoLatLong(double eastings, double northings, out double lat, out double lng)
        {
            bool bRetVal = false;
            lat = 0;
            lng = 0;

            Coordinate coordinate;
            // The zone is fixed at 56C; ToString uses the current culture, so a comma decimal
            // separator may make the parse fail and return false with zero outputs.
            if (Coordinate.TryParse("56C " + eastings.ToString() + "mE " + northings.ToString() + "mN", out coordinate))
            {
                lat = coordinate.Latitude.ToDouble();
                lng = coordinate.Longitude.ToDouble();
                bRetVal = true;
            }

            return bRetVal;
        }

        /// <summary>
        /// Converts latitude and longitude WGS84 (Google maps) coordinates to UTM MGA/GGA coordinates.
        /// </summary>
        /// <param name="lat">latitude in WGS84</param>
        /// <param name="lng">longitude in WGS84</param>
        /// <param name="easting">easting in UTM</param>
        /// <param name="northing">northing in UTM</param>
        /// <returns></returns>
        public static bool ConvertCoordinates_LatLongToUTM(double lat, double lng, out double easting, out double northing)
        {
            bool bRetVal = false;
            easting = 0;
            northing = 0;

            try
            {
                // Throws for latitude or longitude out of range, which is caught below and
                // reported as false with zero outputs.
                Coordinate coordinate = new Coordinate(lat, lng);
                // The zone is forced to 56C so points outside that zone are projected into it
                // rather than their natural zone.
                coordinate.UTM.LatZone = "C";       //only one zone is supported - 56C
                coordinate.UTM.LongZone = 56;
                easting = coordinate.UTM.Easting;
                northing = coordinate.UTM.Northing;
                bRetVal = true;
            }
            catch (Exception)
            {
            }
            return bRetVal;
        }


    }
}
