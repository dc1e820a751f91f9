using System;
using System.Text;
using System.Windows.Forms;
using OziExplorer.Api;
using OziApiSample.Properties;
using System.Reflection;
using System.IO;
using System.Threading;

namespace OziApiSample {
	/// <summary>
	/// This is the main form of the application
	/// </summary>
	public partial class AppForm : Form
	{
		/// <summary>
		/// The constructor of the form class.
		/// </summary>
		public AppForm() {
            InitializeComponent();
			try {
				// If Init fails, the form still opens; later calls then depend on whether Ozi is
				// running.
				OziApi.Init();
			} catch (Exception) {
				MessageBox.Show("OziExplorer initialization failed");
			}
		}

		/// <summary>
		/// Uninitialize Ozi exchange gracefully
		/// </summary>
		private void AppForm_FormClosing(object sender, FormClosingEventArgs e) {
			try {
				OziApi.UnInit();
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Check Ozi status
		/// </summary>
		private void buttonCheckOzi_Click(object sender, EventArgs args) {
			if (OziApi.IsRunning) {
				labelRunning.Text = "Running...";
				labelVersion.Text = OziApi.OziVersion + "/" + OziApi.ApiVersion;
				labelExePath.Text = OziApi.OziExePath;
				labelMapPath.Text = OziApi.MapFilePath;
			} else {
				labelRunning.Text = "Is not running...";
				labelVersion.Text = "...";
				labelExePath.Text = "...";
				labelMapPath.Text = "...";
			}
		}

		/// <summary>
		/// Load the selected map in Ozi Explorer.
		/// </summary>
		private void buttonLoadMap_Click(object sender, EventArgs e) {
			if (OziApi.IsRunning) {
				OpenFileDialog dialog = new OpenFileDialog();
				dialog.InitialDirectory = OziApi.MapFilePath;
				dialog.Title = "Choose map";
				dialog.Filter = "Map files|*.map|All files|*.*";
				dialog.RestoreDirectory = true;
				dialog.CheckFileExists = true;
				if (dialog.ShowDialog(this) == DialogResult.OK) {
					OziApi.LoadMap(dialog.FileName);
					// Gives Ozi time to finish loading before the datum is read; reading at once
					// can return the previous map's datum.
					System.Threading.Thread.Sleep(500);
					labelDatum.Text = OziApi.MapDatum;
				}
			} else
				MessageBox.Show("Ozi is not running");
		}

		/// <summary>
		/// Output click information
		/// </summary>
		private void OnMouseClickPage2(string type, int x, int y, double lat, double lon, string zone, double easting, double northing) {
			listBoxMouseLog.Items.Add(string.Format("click: {0} at {1} {2} ({3} {4} {5} {6} {7})", type, x, y, lat, lon, zone, easting, northing));
			listBoxMouseLog.SelectedIndex = listBoxMouseLog.Items.Count - 1;
		}

		/// <summary>
		/// Output double click information
		/// </summary>
		private void OnMouseDblClickPage2(string type, int x, int y, double lat, double lon, string zone, double easting, double northing) {
			listBoxMouseLog.Items.Add(string.Format("dblclk: {0} at {1} {2} ({3} {4} {5} {6} {7})", type, x, y, lat, lon, zone, easting, northing));
			listBoxMouseLog.SelectedIndex = listBoxMouseLog.Items.Count - 1;
		}

		/// <summary>
		/// Output click information
		/// </summary>
		private void OnObjectClickPage2(string type, double lat, double lon, string zone, double easting, double northing, string name) {
			listBoxMouseLog.Items.Add(string.Format("objclk: {0} on {6} at ({1} {2} {3} {4} {5})", type, lat, lon, zone, easting, northing, name));
			listBoxMouseLog.SelectedIndex = listBoxMouseLog.Items.Count - 1;
		}

		/// <summary>
		/// Enable/Disable event notifications
		/// </summary>
		private void tabControl1_Selected(object sender, TabControlEventArgs args) {
			// Handlers are attached only while their tab is shown, and detached in
			// tabControl1_Deselecting, so each subscription is paired with a removal.
			if (args.TabPageIndex == 1) {
				OziApi.OnClick += new MouseClickHandler(OnMouseClickPage2);
				OziApi.OnDblClick += new MouseClickHandler(OnMouseDblClickPage2);
				OziApi.OnObjectClick += new ObjectClickHandler(OnObjectClickPage2);
				OziApi.EnableClick(true);
				OziApi.EnableDblClick(true);
				OziApi.EnableObjectClick(true);
			} else if (args.TabPageIndex == 2) {
				OziApi.OnMMposition += new MMpositionHandler(PositionChangedHandler);
				OziApi.OnFirstOdometer += new OdometerHandler(FirstOdometerHandler);
				OziApi.EnableMMposition(true);
				OziApi.EnableFirstOdometer(true);
			}
		}

		/// <summary>
		/// Enable/Disable event notifications
		/// </summary>
		private void tabControl1_Deselecting(object sender, TabControlCancelEventArgs args) {
			if (args.TabPageIndex == 1) {
				// Removal works with a new delegate instance because delegates for the same method
				// on the same target compare equal.
				OziApi.OnClick -= new MouseClickHandler(OnMouseClickPage2);
				OziApi.OnDblClick -= new MouseClickHandler(OnMouseDblClickPage2);
				OziApi.OnObjectClick -= new ObjectClickHandler(OnObjectClickPage2);
				OziApi.EnableClick(false);
				OziApi.EnableDblClick(false);
				OziApi.EnableObjectClick(false);
			} else if (args.TabPageIndex == 2) {
				OziApi.OnMMposition -= new MMpositionHandler(PositionChangedHandler);
				OziApi.OnFirstOdometer -= new OdometerHandler(FirstOdometerHandler);
				OziApi.EnableMMposition(false);
				OziApi.EnableFirstOdometer(false);
			}
		}

        private delegate void SetLabelTextDelegate(Label label, string text);
        private void SetLabelText(Label label, string text) {
            label.Text = text;
        }


        /// <summary>
        /// Thread procedure for sending a NMEA stream to Ozi
        /// </summary>
        private void NmeaThreadProc() {
			try {
				Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("OziApiSample.Properties.Resources.resources");
				System.Resources.ResourceReader reader = new System.Resources.ResourceReader(s);
				byte[] data = null;
				string type = "";
				reader.GetResourceData("nmea", out type, out data);
				// The first 4 bytes of the "nmea" resource are skipped; ResourceReader returns
				// byte-array data with a length prefix ahead of the text.
				MemoryStream ms = new MemoryStream(data, 4, data.Length - 4);
				StreamReader nmeaReader = new StreamReader(ms, Encoding.ASCII);
				string nmeaString;
				// Moving map mode is started before any string is sent and always stopped in the
				// finally block, even when reading the resource throws.
				OziApi.StartMMApi();
				while((nmeaString = nmeaReader.ReadLine()) != null) {
                    // This runs on a worker thread, so the label is updated through Invoke;
                    // setting Text directly here would be a cross-thread call.
                    if (labelNmeaString.InvokeRequired) {
                        labelNmeaString.Invoke(
                            new SetLabelTextDelegate(SetLabelText), new object[] { labelNmeaString, nmeaString });
                    } else {
                        labelNmeaString.Text = nmeaString;
                    }
                    OziApi.SendMMString(nmeaString);
					// waitEvent is never signalled, so this is a 10 ms pause
					// between NMEA sentences that paces the replay.
					waitEvent.WaitOne(10, false);
				}
				nmeaReader.Close();
				ms.Close();
				reader.Close();
				s.Close();
			} finally {
				OziApi.StopMM();
			}
		}

		private Thread nmeaThread;
		/// <summary>
		/// Called when a user clicks Send NMEA button.
		/// </summary>
		private void buttonSendNMEA_Click(object sender, EventArgs e) {
			// The replay runs on its own thread so the UI stays responsive; a click while it
			// still runs starts no second replay.
			if (nmeaThread != null && nmeaThread.IsAlive)
				return;
			nmeaThread = new Thread(new ThreadStart(NmeaThreadProc));
			nmeaThread.Start();
		}

		/// <summary>
		/// Accept a position notification
		/// </summary>
		private void PositionChangedHandler(double lat, double lon, double speed, double heading, double magvar, double altitude) {
			Gehtsoft.Gis.Base.GeoPoint point = new Gehtsoft.Gis.Base.GeoPoint(lat, lon);
			labelPosition.Text = string.Format("{0} speed: {1} heading: {2} alt: {3}", point.ToString(Gehtsoft.Gis.Base.GeoPointFormat.DecDigit), speed, heading, altitude);
		}

		/// <summary>
		/// Accept an odometer notification
		/// </summary>
		public void FirstOdometerHandler(double distance) {
			labelOdometer.Text = distance.ToString();
		}

		/// <summary>
		/// Reset a first odometer
		/// </summary>
		private void buttonResetOdometer_Click(object sender, EventArgs e) {
			OziApi.ResetFirstOdometer();
		}

		private void BuildRoute() {
			buttonBuildPath.Enabled = false;
			double rDistance, rCourse;
			try {
				using (Gehtsoft.Gis.IO.Text.Ozi.OziWaypointCollection wpts = new Gehtsoft.Gis.IO.Text.Ozi.OziWaypointCollection())
				{
					// Call save waypoint file
					string fileName = Path.GetTempFileName();
					// we need the file that does not exist
					File.Delete(fileName);
					OziApi.SaveWPfile(fileName);
					// Data is written to the file, load the file from Gehtsoft.Gis
					// open the input stream
					Gehtsoft.Gis.IO.Text.GeoTextFileIn gtin;
					try {
						gtin = new Gehtsoft.Gis.IO.Text.GeoTextFileIn(fileName, Encoding.Default.CodePage);
					}
					catch (Exception) {
						MessageBox.Show("Can\' open WPT file");
						return;
					}
					try {
						// Load waypoints
						wpts.Read(gtin);
					}
					catch (Exception) {
						MessageBox.Show("Waytpoint reader failed");
						return;
					}
					finally {
						gtin.Close();
						File.Delete(fileName);
					}
					// find the start and finish points
					Gehtsoft.Gis.IO.Text.Ozi.OziWaypoint start = null;
					Gehtsoft.Gis.IO.Text.Ozi.OziWaypoint finish = null;
					foreach (Gehtsoft.Gis.IO.Text.Ozi.OziWaypoint wpt in wpts)
					{
						// Names are compared case-insensitively; if several waypoints match, the
						// last one in the file wins.
						if (string.Compare(wpt.Name, "start", true) == 0)
							start = wpt;
						else if (string.Compare(wpt.Name, "finish", true) == 0)
							finish = wpt;
					}
					if (start == null) {
						MessageBox.Show("start point is not specified");
						return;
					}
					if (finish == null) {
						MessageBox.Show("finish point is not specified");
						return;
					}

					// generate the track
					Gehtsoft.Gis.IO.Text.Ozi.OziTrack track = new Gehtsoft.Gis.IO.Text.Ozi.OziTrack();
					track.Color = 255;
					track.Width = 3;
					// the step and current position
					double step = (double)numericLoxoLength.Value * 1000;
					// tpoint is a copy of the start point; GeoRhumb.Destination below writes its
					// result back into it, so it walks along the route.
					Gehtsoft.Gis.Base.GeoPoint tpoint = new Gehtsoft.Gis.Base.GeoPoint(start);
					// track timestamp and the timestamp increment
					// for our purpose we assume that the track point increases by the hour
					double timestamp = Gehtsoft.Gis.IO.Text.Ozi.OziDateTools.FromDateTime(DateTime.Now);
					// Ozi timestamps are in days, so 1/24 adds one hour per track point.
					double increment = 1.0/24.0;
					// true when we are done
					bool finished = false;
					// Add the start point to the track
					Gehtsoft.Gis.IO.Text.Ozi.OziTrackpoint sp = new Gehtsoft.Gis.IO.Text.Ozi.OziTrackpoint();
					sp.Lat = start.Lat;
					sp.Lon = start.Lon;
					sp.Timestamp = timestamp;
					sp.Date = "";
					sp.Time = "";
					sp.IsAltitudeDefined = false;
					track.Add(sp);
					// We'll be using the Great Circle to find then distance/direction
					// and rhumb line to use to get the next point
					while (!finished) {
						Gehtsoft.Gis.IO.Text.Ozi.OziTrackpoint tp = new Gehtsoft.Gis.IO.Text.Ozi.OziTrackpoint();
						// calculate great cicle distance/course. This is a distance
						// left to cover and direction
						Gehtsoft.Gis.Base.GeoGreatCircle.DistanceCourse(tpoint, finish, out rDistance, out rCourse);
						// show the progress
						labelRouteProgress.Text = string.Format("route: {0} points, {1} km to finish", track.Count, Math.Round(rDistance / 1000));
						// The route is built on the UI thread; DoEvents repaints the progress
						// label, and the build button is disabled meanwhile so it cannot be
						// clicked again.
						Application.DoEvents();
						// If the distance that we need to cover is less than the step distance - we are done
						if (rDistance < step) {
							// the next point is the last point
							tp.Lat = finish.Lat;
							tp.Lon = finish.Lon;
							// and we are done
							finished = true;
						}
						else {
							// get the next point
							Gehtsoft.Gis.Base.GeoRhumb.Destination(tpoint, step, rCourse, tpoint);
							tp.Lat = tpoint.Lat;
							tp.Lon = tpoint.Lon;
						}
						// update the timestamp and add the new trackpoint
						timestamp += increment;
						tp.Timestamp = timestamp;
						tp.Date = "";
						tp.Time = "";
						tp.IsAltitudeDefined = false;
						track.Add(tp);
					}
					// store the track in the file
					string tempFile = Path.GetTempFileName();
					try {
						Gehtsoft.Gis.IO.Text.GeoTextFileOut gtout;
						try {
							gtout = new Gehtsoft.Gis.IO.Text.GeoTextFileOut(tempFile, Encoding.Default.CodePage);
						}
						catch (Exception) {
							MessageBox.Show("Can\' create route file file");
							return;
						}
						try {
							track.Write(gtout);
						}
						catch (Exception) {
							MessageBox.Show("Track writer failed");
							return;
						}
						finally {
							gtout.Close();
						}
						// load the track
						OziApi.SetSaveTrackFlag(50, true);
						OziApi.Timeout = 5000;
						OziApi.LoadTrackFile(50, tempFile);
						OziApi.Timeout = 250;
						OziApi.SetSaveTrackFlag(50, true);
						OziApi.ShowTrack(50);
						OziApi.RefreshMap();
					}
					finally {
						// The temporary track file is deleted even when writing fails. The
						// waypoint temp file is deleted once it is read.
						File.Delete(tempFile);
					}
				}
			}
			finally {
				// Re-enables the button on every exit path, including the early returns after a
				// message box.
				buttonBuildPath.Enabled = true;
			}
		}

		private void buttonBuildPath_Click(object sender, EventArgs e) {
			BuildRoute();
		}
	}
}
