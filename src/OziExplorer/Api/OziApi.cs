using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace OziExplorer.Api {
	/// <summary>
	/// A click or a double click on OziExplorer's map
	/// </summary>
	public delegate void MouseClickHandler(string type, int x, int y, double lat, double lon, string zone, double easting, double northing);

	/// <summary>
	/// A click on an object of OziExplorer's map
	/// </summary>
	public delegate void ObjectClickHandler(string type, double lat, double lon, string zone, double easting, double northing, string name);

	/// <summary>
	/// A position of OziExplorer's moving map
	/// </summary>
	public delegate void MMpositionHandler(double lat, double lon, double speed, double heading, double magvar, double altitude);

	/// <summary>
	/// A distance of an OziExplorer's odometer
	/// </summary>
	public delegate void OdometerHandler(double distance);

	/// <summary>
	/// The API of OziExplorer: each member reaches OziExplorer through a function of OziAPI.dll.
	/// The events are raised on the thread that called Init.
	/// </summary>
	public static class OziApi {
		private const string Dll = "OziAPI.dll";
		private delegate int StringFunction(out IntPtr str, out int length);

		[DllImport(Dll)] private static extern int ozi_set_timeout(int milliseconds);
		[DllImport(Dll)] private static extern int ozi_uninit();
		[DllImport(Dll)] private static extern int ozi_find();
		[DllImport(Dll)] private static extern int ozi_get_version(out IntPtr str, out int length);
		[DllImport(Dll)] private static extern int ozi_get_api_version(out IntPtr str, out int length);
		[DllImport(Dll)] private static extern int ozi_get_exe_path(out IntPtr str, out int length);
		[DllImport(Dll)] private static extern int ozi_get_map_folder(out IntPtr str, out int length);
		[DllImport(Dll)] private static extern int ozi_get_map_datum(out IntPtr str, out int length);
		[DllImport(Dll)] private static extern int ozi_load_map(string mapFile);
		[DllImport(Dll)] private static extern int ozi_on_click(MouseClickHandler callback);
		[DllImport(Dll)] private static extern int ozi_on_dblclick(MouseClickHandler callback);
		[DllImport(Dll)] private static extern int ozi_on_objclick(ObjectClickHandler callback);
		[DllImport(Dll)] private static extern int ozi_on_mmposition(MMpositionHandler callback);
		[DllImport(Dll)] private static extern int ozi_on_odometer1(OdometerHandler callback);
		[DllImport(Dll)] private static extern int ozi_mm_start();
		[DllImport(Dll)] private static extern int ozi_mm_send(string nmea);
		[DllImport(Dll)] private static extern int ozi_mm_stop();
		[DllImport(Dll)] private static extern int ozi_odometer1_reset();
		[DllImport(Dll)] private static extern int ozi_save_wpt(string file);
		[DllImport(Dll)] private static extern int ozi_set_track_save(int track, int flag);
		[DllImport(Dll)] private static extern int ozi_load_track(int track, string file);
		[DllImport(Dll)] private static extern int ozi_show_track(int track);
		[DllImport(Dll)] private static extern int ozi_refresh_map();

		private static SynchronizationContext context;
		private static int timeout = 250;

		/// <summary>
		/// Occurs on a click on the map
		/// </summary>
		public static event MouseClickHandler OnClick;
		/// <summary>
		/// Occurs on a double click on the map
		/// </summary>
		public static event MouseClickHandler OnDblClick;
		/// <summary>
		/// Occurs on a click on a map object
		/// </summary>
		public static event ObjectClickHandler OnObjectClick;
		/// <summary>
		/// Occurs when the moving map's position changes
		/// </summary>
		public static event MMpositionHandler OnMMposition;
		/// <summary>
		/// Occurs when the first odometer changes
		/// </summary>
		public static event OdometerHandler OnFirstOdometer;

		// The callbacks handed to OziAPI.dll stay in these fields, so that the collector leaves them.
		private static readonly MouseClickHandler clickCallback = delegate(string type, int x, int y, double lat, double lon, string zone, double easting, double northing) {
			Raise(delegate { if (OnClick != null) OnClick(type, x, y, lat, lon, zone, easting, northing); });
		};
		private static readonly MouseClickHandler dblClickCallback = delegate(string type, int x, int y, double lat, double lon, string zone, double easting, double northing) {
			Raise(delegate { if (OnDblClick != null) OnDblClick(type, x, y, lat, lon, zone, easting, northing); });
		};
		private static readonly ObjectClickHandler objectClickCallback = delegate(string type, double lat, double lon, string zone, double easting, double northing, string name) {
			Raise(delegate { if (OnObjectClick != null) OnObjectClick(type, lat, lon, zone, easting, northing, name); });
		};
		private static readonly MMpositionHandler positionCallback = delegate(double lat, double lon, double speed, double heading, double magvar, double altitude) {
			Raise(delegate { if (OnMMposition != null) OnMMposition(lat, lon, speed, heading, magvar, altitude); });
		};
		private static readonly OdometerHandler odometerCallback = delegate(double distance) {
			Raise(delegate { if (OnFirstOdometer != null) OnFirstOdometer(distance); });
		};

		/// <summary>
		/// Raises a report on the thread that called Init
		/// </summary>
		private static void Raise(SendOrPostCallback report) {
			if (context != null)
				context.Post(report, null);
			else
				report(null);
		}

		private static string GetString(StringFunction function) {
			IntPtr str;
			int length;
			return function(out str, out length) == 0 ? Marshal.PtrToStringAnsi(str, length) : "";
		}

		/// <summary>
		/// Connects to OziAPI.dll; throws when it can't be loaded.
		/// </summary>
		public static void Init() {
			ozi_set_timeout(timeout);
			context = SynchronizationContext.Current;
		}

		/// <summary>
		/// Turns every report off
		/// </summary>
		public static void UnInit() {
			ozi_uninit();
		}

		/// <summary>
		/// Milliseconds that the API waits for OziExplorer
		/// </summary>
		public static int Timeout {
			get { return timeout; }
			set {
				timeout = value;
				ozi_set_timeout(value);
			}
		}

		/// <summary>
		/// Whether OziExplorer runs; false too when OziAPI.dll can't be loaded, so that the form
		/// that opened after a failed Init tells so.
		/// </summary>
		public static bool IsRunning {
			get {
				try {
					return ozi_find() == 0;
				} catch (DllNotFoundException) {
					return false;
				}
			}
		}

		public static string OziVersion {
			get { return GetString(ozi_get_version); }
		}

		public static string ApiVersion {
			get { return GetString(ozi_get_api_version); }
		}

		public static string OziExePath {
			get { return GetString(ozi_get_exe_path); }
		}

		/// <summary>
		/// The folder of OziExplorer's maps
		/// </summary>
		public static string MapFilePath {
			get { return GetString(ozi_get_map_folder); }
		}

		/// <summary>
		/// The datum of the loaded map
		/// </summary>
		public static string MapDatum {
			get { return GetString(ozi_get_map_datum); }
		}

		public static void LoadMap(string mapFile) {
			ozi_load_map(mapFile);
		}

		public static void EnableClick(bool enable) {
			ozi_on_click(enable ? clickCallback : null);
		}

		public static void EnableDblClick(bool enable) {
			ozi_on_dblclick(enable ? dblClickCallback : null);
		}

		public static void EnableObjectClick(bool enable) {
			ozi_on_objclick(enable ? objectClickCallback : null);
		}

		public static void EnableMMposition(bool enable) {
			ozi_on_mmposition(enable ? positionCallback : null);
		}

		public static void EnableFirstOdometer(bool enable) {
			ozi_on_odometer1(enable ? odometerCallback : null);
		}

		/// <summary>
		/// Starts the moving map fed by the program
		/// </summary>
		public static void StartMMApi() {
			ozi_mm_start();
		}

		/// <summary>
		/// Sends one NMEA sentence to the moving map
		/// </summary>
		public static void SendMMString(string nmea) {
			ozi_mm_send(nmea);
		}

		public static void StopMM() {
			ozi_mm_stop();
		}

		public static void ResetFirstOdometer() {
			ozi_odometer1_reset();
		}

		/// <summary>
		/// OziExplorer writes its waypoints to a .wpt file
		/// </summary>
		public static void SaveWPfile(string file) {
			ozi_save_wpt(file);
		}

		public static void SetSaveTrackFlag(int track, bool flag) {
			ozi_set_track_save(track, flag ? 1 : 0);
		}

		public static void LoadTrackFile(int track, string file) {
			ozi_load_track(track, file);
		}

		public static void ShowTrack(int track) {
			ozi_show_track(track);
		}

		public static void RefreshMap() {
			ozi_refresh_map();
		}
	}
}
