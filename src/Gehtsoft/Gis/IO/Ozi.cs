using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Gehtsoft.Gis.Base;

namespace Gehtsoft.Gis.IO.Text.Ozi {
	/// <summary>A waypoint of a .wpt file</summary>
	public class OziWaypoint : GeoPoint {
		/// <summary>The name, trimmed</summary>
		public string Name { get; private set; }

		internal OziWaypoint(string name, double lat, double lon) : base(lat, lon) {
			Name = name.Trim();
		}
	}

	/// <summary>The waypoints of a .wpt file</summary>
	public class OziWaypointCollection : IEnumerable<OziWaypoint>, IDisposable {
		private readonly List<OziWaypoint> items = new List<OziWaypoint>();

		/// <summary>Adds the file's waypoints; throws FormatException on a bad file</summary>
		public void Read(GeoTextFileIn file) {
			string line = file.ReadLine();
			if (line == null || !line.StartsWith("OziExplorer Waypoint File", StringComparison.Ordinal))
				throw new FormatException("Not a waypoint file");
			for (int i = 0; i < 3; i++)
				file.ReadLine();
			while ((line = file.ReadLine()) != null) {
				if (line.Trim().Length == 0)
					continue;
				string[] f = line.Split(',');
				if (f.Length < 4)
					throw new FormatException(line);
				double lat = double.Parse(f[2], CultureInfo.InvariantCulture);
				double lon = double.Parse(f[3], CultureInfo.InvariantCulture);
				items.Add(new OziWaypoint(f[1], lat, lon));
			}
		}

		/// <summary>Enumerates the waypoints</summary>
		public IEnumerator<OziWaypoint> GetEnumerator() {
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}

		/// <summary>Removes the waypoints</summary>
		public void Dispose() {
			items.Clear();
		}
	}

	/// <summary>A point of a track</summary>
	public class OziTrackpoint {
		/// <summary>Latitude, degrees</summary>
		public double Lat { get; set; }
		/// <summary>Longitude, degrees</summary>
		public double Lon { get; set; }
		/// <summary>Date, see OziDateTools</summary>
		public double Timestamp { get; set; }
		/// <summary>Date text</summary>
		public string Date { get; set; }
		/// <summary>Time text</summary>
		public string Time { get; set; }
		/// <summary>False writes -777 for the altitude</summary>
		public bool IsAltitudeDefined { get; set; }
		/// <summary>Altitude, feet</summary>
		public double Altitude { get; set; }
	}

	/// <summary>A track, written as a .plt file</summary>
	public class OziTrack {
		private readonly List<OziTrackpoint> points = new List<OziTrackpoint>();

		/// <summary>Colour, RGB integer</summary>
		public int Color { get; set; }
		/// <summary>Line width</summary>
		public int Width { get; set; }
		/// <summary>The number of points</summary>
		public int Count {
			get { return points.Count; }
		}

		/// <summary>Adds a point</summary>
		public void Add(OziTrackpoint point) {
			points.Add(point);
		}

		/// <summary>Writes the .plt file</summary>
		public void Write(GeoTextFileOut file) {
			IFormatProvider ci = CultureInfo.InvariantCulture;
			foreach (string s in new string[] { "OziExplorer Track Point File Version 2.1", "WGS 84", "Altitude is in Feet", "Reserved 3",
				string.Format(ci, "0,{0},{1},,1,0,0,0", Width, Color), points.Count.ToString(ci) })
				file.WriteLine(s);
			for (int i = 0; i < points.Count; i++) {
				OziTrackpoint p = points[i];
				file.WriteLine(string.Format(ci, "{0,11:0.000000},{1,11:0.000000},{2},{3,5:0.###},{4:0.0000000},{5},{6}",
					p.Lat, p.Lon, i == 0 ? 1 : 0, p.IsAltitudeDefined ? p.Altitude : -777, p.Timestamp, p.Date, p.Time));
			}
		}
	}

	/// <summary>OziExplorer dates</summary>
	public static class OziDateTools {
		/// <summary>Days since 30 December 1899, time of day as the fraction</summary>
		public static double FromDateTime(DateTime time) {
			return time.ToOADate();
		}
	}
}
