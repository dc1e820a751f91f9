/*
 * Checks the sphere geometry against exactly one degree of arc, about 111194.9 m, and round-trips
 * OziExplorer text files through temporary files in code page 65001. Each test deletes its files
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Gehtsoft.Gis.Base;
using Gehtsoft.Gis.IO.Text;
using Gehtsoft.Gis.IO.Text.Ozi;
using Xunit;

namespace OziApiSample.Tests {
	/// <summary>
	/// Geometry and OziExplorer files of Gehtsoft.Gis
	/// </summary>
	public class GisTests {
		// one degree of arc on the earth sphere, metres
		private const double Deg = 6371000 * Math.PI / 180;

		/// <summary>
		/// Each case is one degree apart along the equator or a meridian, heading east, north,
		/// south and west in turn.
		/// </summary>
		[Theory]
		[InlineData(0, 0, 0, 1, 90)]
		[InlineData(50, 0, 51, 0, 0)]
		[InlineData(51, 0, 50, 0, 180)]
		[InlineData(0, 1, 0, 0, 270)]
		public void GreatCircleGivesDistanceAndCourse(double lat1, double lon1, double lat2, double lon2, double course) {
			double d, c;
			GeoGreatCircle.DistanceCourse(new GeoPoint(lat1, lon1), new GeoPoint(lat2, lon2), out d, out c);
			// Distance must match to one decimal place of a metre.
			Assert.Equal(Deg, d, 1);
			Assert.Equal(course, c, 6);
		}

		/// <summary>
		/// At 60°N, 0.5 degree of arc east gives one degree of longitude, because cos 60° is 0.5.
		/// The third case reaches 180.5, and the wrap gives ((180.5 + 180) % 360 + 360) % 360 - 180
		/// = -179.5.
		/// </summary>
		[Theory]
		[InlineData(50, 0, 1, 0, 51, 0)]
		[InlineData(60, 0, 0.5, 90, 60, 1)]
		[InlineData(0, 179.5, 1, 90, 0, -179.5)]
		public void RhumbDestinationWritesIntoTheSamePoint(double lat, double lon, double degrees, double course, double lat2, double lon2) {
			GeoPoint p = new GeoPoint(lat, lon);
			// The same point is passed as both from and result, so Destination must read all of
			// its input before writing.
			GeoRhumb.Destination(p, degrees * Deg, course, p);
			Assert.Equal(lat2, p.Lat, 6);
			Assert.Equal(lon2, p.Lon, 6);
		}

		private static List<OziWaypoint> ReadWpt(string text) {
			string file = Path.GetTempFileName();
			File.WriteAllText(file, text);
			GeoTextFileIn gtin = new GeoTextFileIn(file, 65001);
			try {
				OziWaypointCollection wpts = new OziWaypointCollection();
				wpts.Read(gtin);
				// The waypoints are copied into a list before the finally block closes and deletes
				// the file.
				return new List<OziWaypoint>(wpts);
			} finally {
				gtin.Close();
				File.Delete(file);
			}
		}

		[Fact]
		public void WaypointFileIsReadAndOthersRefused() {
			const string head = "OziExplorer Waypoint File Version 1.1\r\nWGS 84\r\nReserved 2\r\ngarmin\r\n";
			// The second record has only the four needed fields and a padded name, which is
			// trimmed. The blank last line is skipped.
			List<OziWaypoint> w = ReadWpt(head + "1,start, 51.500000, -0.120000,46000.50000, 0, 1, 3, 0, 65535,, 0, 0, 0, -777, 6, 0,17\r\n2, finish ,48.85,2.35\r\n\r\n");
			Assert.Equal(2, w.Count);
			Assert.Equal("start", w[0].Name);
			Assert.Equal(-0.12, w[0].Lon, 6);
			Assert.Equal("finish", w[1].Name);
			Assert.Equal(48.85, w[1].Lat, 6);
			Assert.Throws<FormatException>(() => ReadWpt("OziExplorer Track Point File Version 2.1\r\nWGS 84\r\n"));
			// "north" fails double.Parse, which throws FormatException.
			Assert.Throws<FormatException>(() => ReadWpt(head + "1,start,north,0\r\n"));
		}

		[Fact]
		public void TrackFileIsWritten() {
			OziTrack track = new OziTrack();
			track.Width = 3;
			track.Color = 255;
			for (int i = 0; i < 2; i++)
				track.Add(new OziTrackpoint { Lat = 51.5, Lon = -0.12 - i, Timestamp = 46000.5 + i, Date = "", Time = "" });
			string file = Path.GetTempFileName();
			GeoTextFileOut gtout = new GeoTextFileOut(file, 65001);
			track.Write(gtout);
			gtout.Close();
			byte[] bytes = File.ReadAllBytes(file);
			File.Delete(file);
			// A leading 'O' rather than a byte-order mark shows that 65001 writes UTF-8 without
			// one.
			Assert.Equal((byte)'O', bytes[0]);
			// Altitude is -777 because IsAltitudeDefined is false, only the first point has flag
			// 1, and the trailing empty string comes from the final CRLF.
			Assert.Equal(new string[] { "OziExplorer Track Point File Version 2.1", "WGS 84", "Altitude is in Feet", "Reserved 3",
				"0,3,255,,1,0,0,0", "2", "  51.500000,  -0.120000,1, -777,46000.5000000,,", "  51.500000,  -1.120000,0, -777,46001.5000000,,", "" },
				System.Text.Encoding.ASCII.GetString(bytes).Split(new string[] { "\r\n" }, StringSplitOptions.None));
		}
	}
}
