using System;
using System.Globalization;

namespace Gehtsoft.Gis.Base {
	/// <summary>Text formats of a point</summary>
	public enum GeoPointFormat {
		/// <summary>Signed decimal degrees, 6 decimals: "lat lon"</summary>
		DecDigit
	}

	/// <summary>A point on the earth, in decimal degrees</summary>
	public class GeoPoint {
		/// <summary>Latitude, degrees</summary>
		public double Lat { get; set; }
		/// <summary>Longitude, degrees</summary>
		public double Lon { get; set; }

		/// <summary>Creates a point</summary>
		public GeoPoint(double lat, double lon) {
			Lat = lat;
			Lon = lon;
		}

		/// <summary>Copies a point</summary>
		public GeoPoint(GeoPoint other) : this(other.Lat, other.Lon) {
		}

		/// <summary>Formats the point</summary>
		public string ToString(GeoPointFormat format) {
			return string.Format(CultureInfo.InvariantCulture, "{0:0.000000} {1:0.000000}", Lat, Lon);
		}
	}

	/// <summary>Great-circle calculations on a sphere of radius R</summary>
	public static class GeoGreatCircle {
		internal const double R = 6371000, D = Math.PI / 180;

		/// <summary>Distance (metres) and initial course (degrees, [0,360)) from one point to another</summary>
		public static void DistanceCourse(GeoPoint from, GeoPoint to, out double distance, out double course) {
			double f1 = from.Lat * D, f2 = to.Lat * D, dl = (to.Lon - from.Lon) * D;
			double sf = Math.Sin((f2 - f1) / 2), sl = Math.Sin(dl / 2);
			double a = sf * sf + Math.Cos(f1) * Math.Cos(f2) * sl * sl;
			distance = 2 * R * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
			double c = Math.Atan2(Math.Sin(dl) * Math.Cos(f2), Math.Cos(f1) * Math.Sin(f2) - Math.Sin(f1) * Math.Cos(f2) * Math.Cos(dl));
			course = (c / D % 360 + 360) % 360;
		}
	}

	/// <summary>Rhumb line (loxodrome) calculations</summary>
	public static class GeoRhumb {
		/// <summary>Writes into result the point reached after distance metres on course (degrees); result may be from</summary>
		public static void Destination(GeoPoint from, double distance, double course, GeoPoint result) {
			const double D = GeoGreatCircle.D;
			double d = distance / GeoGreatCircle.R, t = course * D;
			double f1 = from.Lat * D, df = d * Math.Cos(t), f2 = f1 + df, lon = from.Lon;
			if (Math.Abs(f2) > Math.PI / 2) {
				// over a pole: back down the opposite meridian
				f2 = Math.Sign(f2) * Math.PI - f2;
				lon += 180;
			}
			double dp = Math.Log(Math.Tan(Math.PI / 4 + f2 / 2) / Math.Tan(Math.PI / 4 + f1 / 2));
			lon += d * Math.Sin(t) / (Math.Abs(dp) > 1e-12 ? df / dp : Math.Cos(f1)) / D;
			if (Math.Abs(lon) > 180)
				lon = ((lon + 180) % 360 + 360) % 360 - 180;
			result.Lat = f2 / D;
			result.Lon = lon;
		}
	}
}
