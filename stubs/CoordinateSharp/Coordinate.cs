// Stand-in for the CoordinateSharp library (not served by NuGet here): only the members
// FENRERA.Utilities calls, with the UTM projection handed to ProjNET.
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;

namespace CoordinateSharp
{
	/// <summary>
	/// A WGS84 point given by latitude and longitude in degrees, with its UTM form.
	/// </summary>
	public class Coordinate
	{
		private static readonly Regex myUtmPattern = new Regex(@"^\s*(\d{1,2})\s*([C-HJ-NP-Xc-hj-np-x])\s+(\S+)\s*mE\s+(\S+)\s*mN\s*$");

		private readonly CoordinatePart myLatitude;
		private readonly CoordinatePart myLongitude;
		private readonly UniversalTransverseMercator myUtm;

		/// <summary>
		/// Throws ArgumentOutOfRangeException when latitude is outside ±90 or longitude outside ±180.
		/// </summary>
		public Coordinate(double lat, double lng)
		{
			if (double.IsNaN(lat) || lat < -90 || lat > 90)
				throw new ArgumentOutOfRangeException("lat", "Latitude must be between -90 and 90 degrees.");
			if (double.IsNaN(lng) || lng < -180 || lng > 180)
				throw new ArgumentOutOfRangeException("lng", "Longitude must be between -180 and 180 degrees.");

			myLatitude = new CoordinatePart(lat);
			myLongitude = new CoordinatePart(lng);
			myUtm = new UniversalTransverseMercator(lat, lng);
		}

		public CoordinatePart Latitude
		{
			get { return myLatitude; }
		}

		public CoordinatePart Longitude
		{
			get { return myLongitude; }
		}

		public UniversalTransverseMercator UTM
		{
			get { return myUtm; }
		}

		/// <summary>
		/// Reads a UTM string such as "56C 385000mE 6380000mN" (zone, latitude band, easting,
		/// northing in the current culture). Bands C to M are south of the equator.
		/// </summary>
		public static bool TryParse(string value, out Coordinate coordinate)
		{
			coordinate = null;
			if (value == null)
				return false;

			Match match = myUtmPattern.Match(value);
			if (!match.Success)
				return false;

			int zone = int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
			double easting;
			double northing;
			if (zone < 1 || zone > 60
				|| !double.TryParse(match.Groups[3].Value, NumberStyles.Float, CultureInfo.CurrentCulture, out easting)
				|| !double.TryParse(match.Groups[4].Value, NumberStyles.Float, CultureInfo.CurrentCulture, out northing))
				return false;

			double[] lngLat = UniversalTransverseMercator.ToGeographic(zone, UniversalTransverseMercator.IsNorthBand(match.Groups[2].Value), easting, northing);
			try
			{
				coordinate = new Coordinate(lngLat[1], lngLat[0]);
			}
			catch (ArgumentOutOfRangeException)
			{
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// One angle of a coordinate, in decimal degrees.
	/// </summary>
	public class CoordinatePart
	{
		private readonly double myDegrees;

		public CoordinatePart(double degrees)
		{
			myDegrees = degrees;
		}

		public double ToDouble()
		{
			return myDegrees;
		}
	}

	/// <summary>
	/// UTM form of a WGS84 point. It starts in the point's own zone; setting LatZone or LongZone
	/// puts the point into that zone, and Easting and Northing follow it.
	/// </summary>
	public class UniversalTransverseMercator
	{
		private const string BANDS = "CDEFGHJKLMNPQRSTUVWX";

		private readonly double myLat;
		private readonly double myLng;

		public UniversalTransverseMercator(double lat, double lng)
		{
			myLat = lat;
			myLng = lng;
			LongZone = Math.Min(60, (int)Math.Floor((lng + 180.0) / 6.0) + 1);
			LatZone = BANDS[Math.Max(0, Math.Min(BANDS.Length - 1, (int)Math.Floor((lat + 80.0) / 8.0)))].ToString();
		}

		/// <summary>
		/// Latitude band letter; C to M are south of the equator.
		/// </summary>
		public string LatZone { get; set; }

		public int LongZone { get; set; }

		public double Easting
		{
			get { return Project()[0]; }
		}

		public double Northing
		{
			get { return Project()[1]; }
		}

		private double[] Project()
		{
			ICoordinateTransformation transformation = new CoordinateTransformationFactory().CreateFromCoordinateSystems(
				GeographicCoordinateSystem.WGS84, ProjectedCoordinateSystem.WGS84_UTM(LongZone, IsNorthBand(LatZone)));
			return transformation.MathTransform.Transform(new double[] { myLng, myLat });
		}

		internal static bool IsNorthBand(string band)
		{
			return string.Compare(band, "N", StringComparison.OrdinalIgnoreCase) >= 0;
		}

		/// <summary>
		/// Longitude and latitude in degrees of a point given in a UTM zone.
		/// </summary>
		internal static double[] ToGeographic(int zone, bool north, double easting, double northing)
		{
			ICoordinateTransformation transformation = new CoordinateTransformationFactory().CreateFromCoordinateSystems(
				ProjectedCoordinateSystem.WGS84_UTM(zone, north), GeographicCoordinateSystem.WGS84);
			return transformation.MathTransform.Transform(new double[] { easting, northing });
		}
	}
}
