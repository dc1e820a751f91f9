/*
 * Drives AppForm through OziApi, and feeds OziAPI.dll user lines such as clicks, waypoints, "quit"
 * and "start" through ozi_user, then checks the form's labels, list box and event counts. WithForm
 * creates and shows a form, runs one job, then puts the first tab back and closes the form. Get
 * reads the form's private controls by reflection, and Pump runs the message loop so that posted
 * reports are delivered. The tests share OziApi's static events and the library's state, so
 * parallel runs are turned off and each added handler is removed in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using OziExplorer.Api;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OziApiSample.Tests {
	/// <summary>
	/// The program's jobs, through AppForm as Program makes it, against the stand-in for OziExplorer.
	/// </summary>
	public class AppFormTests {
		// One line of OziExplorer's user (stubs/OziAPI)
		[DllImport("OziAPI.dll")]
		private static extern int ozi_user(string line);

		private static void WithForm(Action<AppForm> job) {
			// The form's thread gets the synchronization context of Windows Forms, as in the program.
			SynchronizationContext.SetSynchronizationContext(null);
			using (AppForm form = new AppForm()) {
				form.Show();
				try {
					job(form);
				} finally {
					// This runs even when the job throws, so a test that switched tabs still
					// leaves the tab control on tab 0 before the form closes.
					Get<TabControl>(form, "tabControl1").SelectedIndex = 0;
					form.Close();
				}
			}
		}

		private static T Get<T>(AppForm form, string name) {
			// An unknown field name makes GetField return null, so GetValue throws
			// NullReferenceException; a wrong T throws InvalidCastException.
			return (T)typeof(AppForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		private static string Text(AppForm form, string label) {
			return Get<Label>(form, label).Text;
		}

		private static void Pump(Func<bool> done) {
			// The do loop makes at least one DoEvents pass, so Pump(delegate { return true; })
			// delivers reports that are already posted. After 10 seconds it gives up without
			// failing, and the caller's assertions decide.
			DateTime deadline = DateTime.Now.AddSeconds(10);
			do {
				Application.DoEvents();
				Thread.Sleep(5);
			} while (!done() && DateTime.Now < deadline);
		}

		[Fact]
		public void Start_ReportsComeOnTheFormsThread_ClosingTurnsThemOff() {
			// The context is cleared for the same reason as in WithForm: the form then installs
			// its own context before the reports start.
			SynchronizationContext.SetSynchronizationContext(null);
			List<int> threads = new List<int>();
			MouseClickHandler handler = delegate { threads.Add(Thread.CurrentThread.ManagedThreadId); };
			OziApi.OnClick += handler;
			try {
				AppForm form = new AppForm();
				form.Show();
				OziApi.EnableClick(true);
				// The click arrives on another thread, so the handler records the test thread's id
				// only if the report was posted to the form's thread.
				Thread user = new Thread(delegate() { ozi_user("click left 1 2 50 0 31U 500000 5538630"); });
				user.Start();
				user.Join();
				Pump(delegate { return threads.Count > 0; });
				form.Close();
				// This click comes after Close and must add nothing, so the list holds exactly one
				// id.
				ozi_user("click left 1 2 50 0 31U 500000 5538630");
				Pump(delegate { return true; });
				Assert.Equal(new int[] { Thread.CurrentThread.ManagedThreadId }, threads);
			} finally {
				OziApi.OnClick -= handler;
			}
		}

		[Fact]
		public void CheckOzi_ShowsOziWhileItRuns() {
			WithForm(delegate(AppForm form) {
				Get<Button>(form, "buttonCheckOzi").PerformClick();
				Assert.Equal("Running...", Text(form, "labelRunning"));
				Assert.Equal(OziApi.OziVersion + "/" + OziApi.ApiVersion, Text(form, "labelVersion"));
				Assert.EndsWith("libOziAPI.so", Text(form, "labelExePath"));
				Assert.True(Directory.Exists(Text(form, "labelMapPath")));
				// "quit" makes OziExplorer look stopped. The finally block sends "start" even if
				// the click throws, so later tests find OziExplorer running again.
				ozi_user("quit");
				try {
					Get<Button>(form, "buttonCheckOzi").PerformClick();
				} finally {
					ozi_user("start");
				}
				Assert.Equal("Is not running...", Text(form, "labelRunning"));
				Assert.Equal("...", Text(form, "labelVersion"));
				Assert.Equal("...", Text(form, "labelMapPath"));
			});
		}

		[Fact]
		public void LoadMap_GivesTheMapsDatum() {
			string map = Path.Combine(Path.GetTempPath(), "OziApiSample.Tests.map");
			// Line five of the map names the datum. The test expects MapDatum to return its first
			// field and MapFilePath the folder of the loaded file.
			File.WriteAllText(map, "OziExplorer Map Data File Version 2.2\r\nTest\r\ntest.png\r\n1 ,Map Code,\r\n" +
				"Ord Srvy Grt Britn,WGS 84,   0.0000,   0.0000,WGS 84\r\n");
			OziApi.LoadMap(map);
			Assert.Equal("Ord Srvy Grt Britn", OziApi.MapDatum);
			Assert.Equal(Path.GetDirectoryName(map), OziApi.MapFilePath);
			File.Delete(map);
		}

		[Fact]
		public void MouseEvents_AreLoggedWhileTheirTabIsShown() {
			WithForm(delegate(AppForm form) {
				ListBox log = Get<ListBox>(form, "listBoxMouseLog");
				// Tab 1 logs mouse reports. The three user lines give three entries, in order, as
				// click, dblclk and objclk.
				Get<TabControl>(form, "tabControl1").SelectedIndex = 1;
				ozi_user("click left 10 20 50.5 0.25 31U 517700 5593900");
				ozi_user("dblclick left 11 21 50.5 0.25 31U 517700 5593900");
				ozi_user("objclick wpt 50.5 0.25 31U 517700 5593900 home");
				Pump(delegate { return log.Items.Count == 3; });
				Assert.StartsWith("click: left at 10 20", (string)log.Items[0]);
				Assert.StartsWith("dblclk: left at 11 21", (string)log.Items[1]);
				Assert.StartsWith("objclk: wpt on home", (string)log.Items[2]);
				// Back on tab 0, a further click must leave the log at three entries.
				Get<TabControl>(form, "tabControl1").SelectedIndex = 0;
				ozi_user("click left 10 20 50.5 0.25 31U 517700 5593900");
				Pump(delegate { return true; });
				Assert.Equal(3, log.Items.Count);
			});
		}

		[Fact]
		public void SendNmeaLog_FeedsTheMovingMap() {
			int reports = 0;
			MMpositionHandler count = delegate { reports++; };
			OziApi.OnMMposition += count;
			try {
				WithForm(delegate(AppForm form) {
					string last = "$GPRMC,120310,A,5129.8887,N,00001.7423,E,29.2,45.0,120626,1.5,W*6B";
					string position = string.Format("51.498145 0.029038 speed: {0} heading: {1} alt: {2}", 29.2, 45.0, 29.5);
					Get<TabControl>(form, "tabControl1").SelectedIndex = 2;
					Get<Button>(form, "buttonSendNMEA").PerformClick();
					// a click while the log is replayed starts no second replay
					Get<Button>(form, "buttonSendNMEA").PerformClick();
					Pump(delegate { return Text(form, "labelNmeaString") == last && Text(form, "labelPosition") == position; });
					// The wait and the extra pump let late reports arrive, so that a second replay
					// would show up as more than 20 reports.
					Thread.Sleep(200);
					Pump(delegate { return true; });
					Assert.Equal(last, Text(form, "labelNmeaString"));
					Assert.Equal(position, Text(form, "labelPosition"));
					Assert.True(double.Parse(Text(form, "labelOdometer")) > 0);
					// one report for each of the log's 20 $GPRMC sentences
					Assert.Equal(20, reports);
				});
			} finally {
				OziApi.OnMMposition -= count;
			}
		}

		[Fact]
		public void ResetOdo_SetsTheOdometerToZero() {
			WithForm(delegate(AppForm form) {
				Get<TabControl>(form, "tabControl1").SelectedIndex = 2;
				Get<Button>(form, "buttonResetOdometer").PerformClick();
				// The reset reaches the label through the odometer report, so the test pumps until
				// the label reads "0".
				Pump(delegate { return Text(form, "labelOdometer") == "0"; });
				Assert.Equal("0", Text(form, "labelOdometer"));
			});
		}

		[Fact]
		public void BuildGreatCirclePath_WalksFromStartToFinishInLegs() {
			// one degree of latitude is 111.2 km: legs of 50 km leave 11 km before the last one
			ozi_user("wp start 50 0");
			ozi_user("wp finish 51 0");
			WithForm(delegate(AppForm form) {
				Get<TabControl>(form, "tabControl1").SelectedIndex = 3;
				Get<Button>(form, "buttonBuildPath").PerformClick();
				// Start and finish lie on one meridian one degree apart, so the path runs due
				// north.
				Assert.Equal("route: 3 points, 11 km to finish", Text(form, "labelRouteProgress"));
			});
		}
	}
}
