/*
 * Stand-in for OziExplorer and its OziAPI.dll, which are Windows-only and can't be had here.
 * Built as libOziAPI.so beside the exe, it exports the functions that OziExplorer.Api.OziApi
 * calls and keeps OziExplorer's state in memory. Lines on standard input (or handed to
 * ozi_user) stand in for a person using OziExplorer's window:
 *   quit | start                                       OziExplorer stops / runs again
 *   wp NAME LAT LON                                    adds a waypoint
 *   click TYPE X Y LAT LON ZONE EASTING NORTHING       a click on the map (dblclick: a double click)
 *   objclick TYPE LAT LON ZONE EASTING NORTHING NAME   a click on a map object
 * ozi_refresh_map prints what the map shows to standard output.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <locale.h>
#include <math.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

typedef void (*click_cb)(const char *type, int x, int y, double lat, double lon,
	const char *zone, double easting, double northing);
typedef void (*objclick_cb)(const char *type, double lat, double lon, const char *zone,
	double easting, double northing, const char *name);
typedef void (*position_cb)(double lat, double lon, double speed, double heading,
	double magvar, double altitude);
typedef void (*odometer_cb)(double distance);

#define MAX_WAYPOINTS 1000
#define MAX_TRACKS 256

struct waypoint { char name[64]; double lat, lon; };
struct track { int points, width, color, save, shown; double lat0, lon0, lat1, lon1; };

static pthread_mutex_t lock = PTHREAD_RECURSIVE_MUTEX_INITIALIZER_NP;
static int running = 1, timeout_ms, moving_map, have_fix;
static char map_file[4096], map_folder[4096], map_datum[256], cwd[4096];
static struct waypoint waypoints[MAX_WAYPOINTS];
static int waypoint_count;
static struct track tracks[MAX_TRACKS];
static double fix_lat, fix_lon, altitude = -777, odometer1;
static click_cb on_click, on_dblclick;
static objclick_cb on_objclick;
static position_cb on_position;
static odometer_cb on_odometer1;

/* Every function that reaches OziExplorer fails while it is stopped. */
#define NEED_OZI() do { if (!running) { pthread_mutex_unlock(&lock); return -1; } } while (0)
#define LOCKED(body) do { pthread_mutex_lock(&lock); NEED_OZI(); body; pthread_mutex_unlock(&lock); return 0; } while (0)

int ozi_set_timeout(int milliseconds) { timeout_ms = milliseconds; return 0; }

int ozi_uninit(void) {
	pthread_mutex_lock(&lock);
	on_click = on_dblclick = NULL;
	on_objclick = NULL;
	on_position = NULL;
	on_odometer1 = NULL;
	pthread_mutex_unlock(&lock);
	return 0;
}

int ozi_find(void) { return running ? 0 : -1; }

static int get_string(const char *value, const char **str, int *length) {
	if (!running)
		return -1;
	*str = value;
	*length = (int)strlen(value);
	return 0;
}

int ozi_get_version(const char **str, int *length) { return get_string("1.0 stand-in", str, length); }
int ozi_get_api_version(const char **str, int *length) { return get_string("1.0 stand-in", str, length); }
int ozi_get_map_datum(const char **str, int *length) { return get_string(map_datum, str, length); }

int ozi_get_exe_path(const char **str, int *length) {
	Dl_info info;
	dladdr((void *)ozi_get_exe_path, &info);
	return get_string(info.dli_fname, str, length);
}

int ozi_get_map_folder(const char **str, int *length) {
	if (!map_folder[0] && !getcwd(cwd, sizeof cwd))
		cwd[0] = 0;
	return get_string(map_folder[0] ? map_folder : cwd, str, length);
}

/* Loads a .map file: line 1 is its header, the first field of line 5 its datum. */
int ozi_load_map(const char *file) {
	char line[1024], datum[256] = "";
	int n = 0, ok = 0;
	FILE *f;
	char *slash;
	pthread_mutex_lock(&lock);
	NEED_OZI();
	if ((f = fopen(file, "r")) != NULL) {
		while (n < 5 && fgets(line, sizeof line, f)) {
			if (++n == 1)
				ok = strncmp(line, "OziExplorer Map Data File", 25) == 0;
			else if (n == 5)
				sscanf(line, "%255[^,\r\n]", datum);
		}
		fclose(f);
	}
	ok = ok && n == 5;
	if (ok) {
		snprintf(map_file, sizeof map_file, "%s", file);
		snprintf(map_datum, sizeof map_datum, "%s", datum);
		snprintf(map_folder, sizeof map_folder, "%s", file);
		if ((slash = strrchr(map_folder, '/')) != NULL)
			*slash = 0;
		else
			map_folder[0] = 0;
	}
	pthread_mutex_unlock(&lock);
	return ok ? 0 : -1;
}

int ozi_on_click(click_cb callback) { LOCKED(on_click = callback); }
int ozi_on_dblclick(click_cb callback) { LOCKED(on_dblclick = callback); }
int ozi_on_objclick(objclick_cb callback) { LOCKED(on_objclick = callback); }
int ozi_on_mmposition(position_cb callback) { LOCKED(on_position = callback); }
int ozi_on_odometer1(odometer_cb callback) { LOCKED(on_odometer1 = callback); }
int ozi_mm_start(void) { LOCKED(moving_map = 1; have_fix = 0); }
int ozi_mm_stop(void) { LOCKED(moving_map = 0); }

int ozi_odometer1_reset(void) {
	LOCKED(odometer1 = 0; if (on_odometer1) on_odometer1(odometer1));
}

/* ddmm.mmmm and a hemisphere to signed degrees */
static double nmea_degrees(const char *value, const char *hemisphere) {
	double v = atof(value), degrees = floor(v / 100) + fmod(v, 100) / 60;
	return *hemisphere == 'S' || *hemisphere == 'W' ? -degrees : degrees;
}

static double distance_km(double lat1, double lon1, double lat2, double lon2) {
	double r = M_PI / 180, a = pow(sin((lat2 - lat1) * r / 2), 2)
		+ cos(lat1 * r) * cos(lat2 * r) * pow(sin((lon2 - lon1) * r / 2), 2);
	return 2 * 6371 * atan2(sqrt(a), sqrt(1 - a));
}

/* One NMEA sentence of the moving map; $GPRMC gives the position, $GPGGA the altitude. */
int ozi_mm_send(const char *nmea) {
	char s[256], *f[20], *star, *p;
	unsigned sum = 0;
	int n = 0;
	double lat, lon;
	snprintf(s, sizeof s, "%s", nmea);
	if (s[0] != '$' || (star = strchr(s, '*')) == NULL)
		return -1;
	for (p = s + 1; p < star; p++)
		sum ^= (unsigned char)*p;
	if (strtoul(star + 1, NULL, 16) != sum)
		return -1;
	for (*star = 0, p = s; p && n < 20; n++)
		f[n] = strsep(&p, ",");
	pthread_mutex_lock(&lock);
	NEED_OZI();
	if (moving_map && strcmp(f[0], "$GPGGA") == 0 && n > 9 && *f[9])
		altitude = atof(f[9]);
	if (moving_map && strcmp(f[0], "$GPRMC") == 0 && n > 11 && strcmp(f[2], "A") == 0) {
		lat = nmea_degrees(f[3], f[4]);
		lon = nmea_degrees(f[5], f[6]);
		if (have_fix)
			odometer1 += distance_km(fix_lat, fix_lon, lat, lon);
		fix_lat = lat;
		fix_lon = lon;
		have_fix = 1;
		if (on_position)
			on_position(lat, lon, atof(f[7]), atof(f[8]), *f[11] == 'W' ? -atof(f[10]) : atof(f[10]), altitude);
		if (on_odometer1)
			on_odometer1(odometer1);
	}
	pthread_mutex_unlock(&lock);
	return 0;
}

/* Writes every waypoint as a .wpt file. */
int ozi_save_wpt(const char *file) {
	FILE *f;
	int i;
	pthread_mutex_lock(&lock);
	NEED_OZI();
	if ((f = fopen(file, "w")) == NULL) {
		pthread_mutex_unlock(&lock);
		return -1;
	}
	fprintf(f, "OziExplorer Waypoint File Version 1.1\r\nWGS 84\r\nReserved 2\r\ngarmin\r\n");
	for (i = 0; i < waypoint_count; i++)
		fprintf(f, "%d,%s,%11.6f,%11.6f,%.5f, 0, 1, 3, 0, 65535,, 0, 0, 0, -777, 6, 0,17\r\n", i + 1,
			waypoints[i].name, waypoints[i].lat, waypoints[i].lon, time(NULL) / 86400.0 + 25569);
	fclose(f);
	pthread_mutex_unlock(&lock);
	return 0;
}

#define TRACK(t) do { if ((t) < 0 || (t) >= MAX_TRACKS) return -1; } while (0)

int ozi_set_track_save(int track, int flag) { TRACK(track); LOCKED(tracks[track].save = flag); }
int ozi_show_track(int track) { TRACK(track); LOCKED(tracks[track].shown = 1); }

/* Reads a .plt file into a track: width and colour from line 5, points from line 7 on. */
int ozi_load_track(int track, const char *file) {
	struct track t = { 0 };
	char line[1024];
	int n = 0, ok = 0;
	double lat, lon;
	FILE *f;
	TRACK(track);
	pthread_mutex_lock(&lock);
	NEED_OZI();
	if ((f = fopen(file, "r")) != NULL) {
		while (fgets(line, sizeof line, f)) {
			if (++n == 1)
				ok = strncmp(line, "OziExplorer Track Point File", 28) == 0;
			else if (n == 5)
				sscanf(line, "%*d,%d,%d", &t.width, &t.color);
			else if (n > 6 && sscanf(line, "%lf,%lf", &lat, &lon) == 2) {
				if (t.points++ == 0) {
					t.lat0 = lat;
					t.lon0 = lon;
				}
				t.lat1 = lat;
				t.lon1 = lon;
			}
		}
		fclose(f);
	}
	if (ok) {
		t.save = tracks[track].save;
		tracks[track] = t;
	}
	pthread_mutex_unlock(&lock);
	return ok ? 0 : -1;
}

/* Prints what the map shows. */
int ozi_refresh_map(void) {
	int i;
	pthread_mutex_lock(&lock);
	NEED_OZI();
	printf("map: %s (%s)\n", map_file[0] ? map_file : "none", map_datum);
	for (i = 0; i < waypoint_count; i++)
		printf("waypoint %s: %.6f %.6f\n", waypoints[i].name, waypoints[i].lat, waypoints[i].lon);
	for (i = 0; i < MAX_TRACKS; i++)
		if (tracks[i].shown)
			printf("track %d: %d points, width %d, colour %d, %.6f %.6f to %.6f %.6f\n", i,
				tracks[i].points, tracks[i].width, tracks[i].color,
				tracks[i].lat0, tracks[i].lon0, tracks[i].lat1, tracks[i].lon1);
	fflush(stdout);
	pthread_mutex_unlock(&lock);
	return 0;
}

/* One line of the user's input (see the top of this file). */
int ozi_user(const char *line) {
	char a[64], b[64], c[64];
	double lat, lon, easting, northing;
	int x, y, result = 0;
	pthread_mutex_lock(&lock);
	if (sscanf(line, "%63s", a) != 1)
		result = -1;
	else if (strcmp(a, "start") == 0 || strcmp(a, "quit") == 0)
		running = a[0] == 's';
	else if (!running)
		result = -1;
	else if (sscanf(line, "wp %63s %lf %lf", a, &lat, &lon) == 3 && waypoint_count < MAX_WAYPOINTS) {
		snprintf(waypoints[waypoint_count].name, sizeof waypoints[0].name, "%s", a);
		waypoints[waypoint_count].lat = lat;
		waypoints[waypoint_count++].lon = lon;
	} else if (sscanf(line, "click %63s %d %d %lf %lf %63s %lf %lf", a, &x, &y, &lat, &lon, b, &easting, &northing) == 8) {
		if (on_click)
			on_click(a, x, y, lat, lon, b, easting, northing);
	} else if (sscanf(line, "dblclick %63s %d %d %lf %lf %63s %lf %lf", a, &x, &y, &lat, &lon, b, &easting, &northing) == 8) {
		if (on_dblclick)
			on_dblclick(a, x, y, lat, lon, b, easting, northing);
	} else if (sscanf(line, "objclick %63s %lf %lf %63s %lf %lf %63s", a, &lat, &lon, b, &easting, &northing, c) == 7) {
		if (on_objclick)
			on_objclick(a, lat, lon, b, easting, northing, c);
	} else
		result = -1;
	pthread_mutex_unlock(&lock);
	return result;
}

static void *read_input(void *unused) {
	char line[1024];
	while (fgets(line, sizeof line, stdin))
		if (ozi_user(line) != 0)
			fprintf(stderr, "OziAPI stand-in: not done: %s", line);
	return unused;
}

/* The user's input is read on a thread of its own, started when the library loads. */
__attribute__((constructor)) static void start_input(void) {
	pthread_t thread;
	setlocale(LC_NUMERIC, "C");
	if (pthread_create(&thread, NULL, read_input, NULL) == 0)
		pthread_detach(thread);
}
