using System.IO;
using System.Text;

namespace Gehtsoft.Gis.IO.Text {
	/// <summary>A text file read line by line</summary>
	public class GeoTextFileIn {
		private readonly StreamReader reader;

		/// <summary>Opens the file in the code page; throws when it can't</summary>
		public GeoTextFileIn(string fileName, int codePage) {
			reader = new StreamReader(fileName, Encoding.GetEncoding(codePage));
		}

		/// <summary>The next line; null at the end</summary>
		public string ReadLine() {
			return reader.ReadLine();
		}

		/// <summary>Closes the file</summary>
		public void Close() {
			reader.Close();
		}
	}

	/// <summary>A text file written line by line: CRLF ends, no byte-order mark</summary>
	public class GeoTextFileOut {
		private readonly StreamWriter writer;

		/// <summary>Creates (overwrites) the file in the code page</summary>
		public GeoTextFileOut(string fileName, int codePage) {
			writer = new StreamWriter(fileName, false, codePage == 65001 ? new UTF8Encoding(false) : Encoding.GetEncoding(codePage));
			writer.NewLine = "\r\n";
		}

		/// <summary>Writes a line</summary>
		public void WriteLine(string line) {
			writer.WriteLine(line);
		}

		/// <summary>Closes the file</summary>
		public void Close() {
			writer.Close();
		}
	}
}
