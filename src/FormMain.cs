using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace PocketPlanner
{
	/// <summary>
	/// Main window: draws the chart named in the config with its tidal streams, route and GPS
	/// track, and opens every dialog from its menu. The work behind each menu item sits in its own
	/// internal method that returns or stores its result.
	/// </summary>
	public class FormMain : System.Windows.Forms.Form
	{
		//Capacities of the chart arrays the readers fill
		private const int MAXL20 = 50;
		private const int MAXL30 = 2000;
		private const int MAXL40 = 200;
		private const int MAXL50 = 100;
		private const int MAXTRACK = 2000;
		// Pixels between the chart frame and the window's edge
		private const int MARGIN = 4;
		// Pixels drawn for each knot of tidal stream
		private const double STREAMSCALE = 10.0;

		//Global Variables...
		public ProgramConfig config = new ProgramConfig();
		public UnlockedCharts ulcharts;
		public chtStructure cht0;
		public chtStructure cht1;
		public l20Structure[] l20;
		public int l20Count = 0;
		public l30Structure[] l30;
		public int l30Count = 0;
		public l40Structure[] l40;
		public int l40Count = 0;
		public l50Structure[] l50;
		public int l50Count = 0;
		public FullHarmonics refport;
		public bool refportloaded = false;
		public wayStructure[] way = new wayStructure[200];
		public int wayCount = 0;
		public LegDetails[] leg = new LegDetails[0];
		public int NoOfLegs = 0;
		public gpsdataStructure GPS;
		public trackpoint[] track = new trackpoint[MAXTRACK];
		public int trackCount = 0;
		public double clickedlat;
		public double clickedlon;

		private tide_constituent[] constituents = new tide_constituent[(int)cname.SIZE];
		private orbitalelements orbelements;
		private DateTime fhmday = DateTime.MinValue;
		private string gpsdata = "";

		private clsConfiguration cConfig = new clsConfiguration();
		private clsData data = new clsData();
		private clsNeptune neptune = new clsNeptune();
		private clsOrbitalConstants orbital = new clsOrbitalConstants();
		private NmeaDecode decoder = new NmeaDecode();
		private CopyControl cc = new CopyControl();

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem mnuChart;
		private System.Windows.Forms.MenuItem mnuSelectChart;
		private System.Windows.Forms.MenuItem mnuUnlockChartArea;
		private System.Windows.Forms.MenuItem mnuTidePredictions;
		private System.Windows.Forms.MenuItem mnuRoute;
		private System.Windows.Forms.MenuItem mnuWaypoints;
		private System.Windows.Forms.MenuItem mnuCreateRoute;
		private System.Windows.Forms.MenuItem mnuGPSMonitor;
		private System.Windows.Forms.MenuItem mnuExit;
		private System.IO.Ports.SerialPort gpsPort;
		private System.Windows.Forms.Timer timerGPS;

		public FormMain()
		{
			InitializeComponent();
			// Speeds and Doodson numbers are set once; FHM_OrbConstants sets u, f and E each day.
			orbital.initialiseconstituents(ref constituents);
			refport.constituent = new astro_constit[(int)cname.SIZE];
		}

		/// <summary>
		/// Reads the config, asks for the disclaimer to be accepted (the program closes unless it
		/// is), then loads the chart, the waypoint file and the GPS port the config names.
		/// </summary>
		private void FormMain_Load(object sender, System.EventArgs e)
		{
			cConfig.ReadConfigFile(ref config);

			FormDisclaimer fd = new FormDisclaimer();
			DialogResult accepted = fd.ShowDialog();
			fd.Dispose();
			if(accepted != DialogResult.OK)
			{
				// Closing inside Load fails under Mono, so the close waits until Load is done.
				this.BeginInvoke(new MethodInvoker(this.Close));
				return;
			}

			// The demonstration area is always open; the other areas come from the unlock file.
			ulcharts.Demonstration = true;
			cc.ReadUnlockedChartsFile(ref ulcharts);

			LoadChart();
			LoadWayPoints();
			OpenGPSPort();
		}

		/// <summary>
		/// Reads the chart files named by ChartPath + ChartName, then the reference port that the
		/// first tide record names, relative to ChartPath.
		/// </summary>
		internal void LoadChart()
		{
			string strChart = config.ChartPath + config.ChartName;

			cht0.Unused = new double[4];
			cht0.monthz = new double[12];
			cht0.monthm = new double[12];
			cht1.Unused = new double[4];
			cht1.monthz = new double[12];
			cht1.monthm = new double[12];
			l20 = new l20Structure[MAXL20];
			for(int idx = 0; idx < MAXL20; idx++)
			{
				l20[idx].dir = new double[13];
				l20[idx].spring = new double[13];
				l20[idx].neap = new double[13];
			}
			l30 = new l30Structure[MAXL30];
			l40 = new l40Structure[MAXL40];
			l50 = new l50Structure[MAXL50];
			l20Count = 0;
			l30Count = 0;
			l40Count = 0;
			l50Count = 0;

			data.ReadDataFile_cht(ref cht0, ref cht1, strChart);
			data.ReadDataFile_l20(ref l20, ref l20Count, strChart);
			data.ReadDataFile_l30(ref l30, ref l30Count, strChart);
			data.ReadDataFile_l40(ref l40, ref l40Count, strChart);
			data.ReadDataFile_l50(ref l50, ref l50Count, strChart);

			// Reference port for the streams
			refportloaded = false;
			if(cht0.refportfile != null && cht0.refportfile != "" && File.Exists(config.ChartPath + cht0.refportfile))
			{
				data.ReadDataFile_lnt(ref refport, config.ChartPath + cht0.refportfile);
				refportloaded = true;
			}
			this.Invalidate();
		}

		/// <summary>
		/// Loads way[] from the waypoint file the config names; no file leaves it empty.
		/// </summary>
		internal void LoadWayPoints()
		{
			wayCount = 0;
			if(config.WayPointFile != null && config.WayPointFile != "" && File.Exists(config.ChartPath + config.WayPointFile))
			{
				data.ReadDataFile_way(ref way, ref wayCount, config.ChartPath + config.WayPointFile);
			}
		}

		#region Tides and streams

		/// <summary>
		/// Fills results[1, i] with the port's height by the simplified harmonic method at i - 480
		/// minutes from 00:00 UT of the day, the layout sortresults reads.
		/// </summary>
		internal void TideHeights(chtStructure port, DateTime day, double[,] results)
		{
			double m2a = 0, m2f = 0, s2a = 0, s2f = 0, k1a = 0, k1f = 0, o1a = 0, o1f = 0;
			orbital.SHM_OrbConstants(day.Year, neptune.daynumber(day.Month, day.Day, day.Year),
				ref m2a, ref m2f, ref s2a, ref s2f, ref k1a, ref k1f, ref o1a, ref o1f);

			for(int idx = 0; idx < results.GetLength(1); idx++)
			{
				double t = (idx - 480) / 60.0;
				// The returned a is minus the phase of each constituent group.
				results[1, idx] = port.z0 + port.monthz[day.Month - 1]
					+ m2f * port.m2hm * Math.Cos(neptune.degtorads(constituents[(int)cname.M2].speed * t - m2a - port.m2g))
					+ s2f * port.s2hm * Math.Cos(neptune.degtorads(constituents[(int)cname.S2].speed * t - s2a - port.s2g))
					+ k1f * port.k1hm * Math.Cos(neptune.degtorads(constituents[(int)cname.K1].speed * t - k1a - port.k1g))
					+ o1f * port.o1hm * Math.Cos(neptune.degtorads(constituents[(int)cname.O1].speed * t - o1a - port.o1g));
			}
		}

		/// <summary>
		/// Height of the reference port by the full harmonic method at a time in UT.
		/// </summary>
		internal double FHMHeight(DateTime utc)
		{
			DateTime day = utc.Date;
			if(day != fhmday)
			{
				orbital.FHM_OrbConstants(day.Day, day.Month, day.Year, ref constituents, ref orbelements);
				fhmday = day;
			}
			double t = (utc - day).TotalHours;
			double h = 0;
			for(int n = 0; n < (int)cname.SIZE; n++)
			{
				if(refport.constituent[n].H == 0)
				{
					continue;
				}
				h += constituents[n].f * refport.constituent[n].H *
					Math.Cos(neptune.degtorads(constituents[n].speed * t + constituents[n].E - refport.constituent[n].g));
			}
			return h;
		}

		/// <summary>
		/// The port's name, then sortresults' lines for the day: the date, each high and low water
		/// as "hh:mm   h.hh", and the range.
		/// </summary>
		internal string TidePredictionText(chtStructure port, DateTime day)
		{
			double[,] results = new double[2, 1922];
			string[] strpredictions = new string[50];
			double tiderange = 0;
			double tidemax = 0;

			TideHeights(port, day, results);
			int noofpredictions = neptune.sortresults(day.Day, day.Month, day.Year, 1, config.DayLightSavings,
				ref tiderange, ref tidemax, ref results, strpredictions);

			string msg = port.port + "\n";
			// The range line sits one past the returned count.
			for(int idx = 0; idx <= noofpredictions; idx++)
			{
				msg = msg + strpredictions[idx] + "\n";
			}
			return msg;
		}

		/// <summary>
		/// The tidal stream at a place and time (UT): the nearest diamond's hourly entry for the
		/// time from the nearest high water at the reference port, its rate set between neap and
		/// spring by the reference port's range. No reference port or no diamonds give rate 0.
		/// </summary>
		internal tide TidalStream(double lat, double lon, DateTime utc)
		{
			tide stream;
			stream.dir = 0;
			stream.rate = 0;
			if(!refportloaded || l20Count == 0)
			{
				return stream;
			}

			// Nearest diamond
			int nearest = 0;
			double best = 0;
			double distance = 0;
			double bearing = 0;
			for(int idx = 0; idx < l20Count; idx++)
			{
				neptune.pointtopoint(lat, lon, l20[idx].northing, l20[idx].easting, ref distance, ref bearing);
				if(idx == 0 || distance < best)
				{
					best = distance;
					nearest = idx;
				}
			}

			// Heights over +-420 minutes give the range and the high water nearest the time
			double[] h = new double[841];
			double max = -99;
			double min = 99;
			int maxidx = 0;
			for(int m = 0; m < 841; m++)
			{
				h[m] = FHMHeight(utc.AddMinutes(m - 420));
				if(h[m] > max)
				{
					max = h[m];
					maxidx = m;
				}
				if(h[m] < min)
				{
					min = h[m];
				}
			}
			int hw = maxidx;
			for(int m = 1; m < 840; m++)
			{
				if(h[m] > h[m - 1] && h[m] >= h[m + 1] && Math.Abs(m - 420) < Math.Abs(hw - 420))
				{
					hw = m;
				}
			}
			int minsfromHW = 420 - hw;

			int entry = 0;
			int minsleft = 0;
			neptune.calcslot(minsfromHW, ref entry, ref minsleft);

			double range = max - min;
			stream.dir = l20[nearest].dir[entry];
			stream.rate = l20[nearest].neap[entry] + (l20[nearest].spring[entry] - l20[nearest].neap[entry]) *
				(range - cht0.portneaprange) / (cht0.portspringrange - cht0.portneaprange);
			return stream;
		}

		#endregion

		#region Passage plan

		/// <summary>
		/// Works out each leg of leg[0..NoOfLegs-1] through the tidal streams, the first leaving
		/// at dep (UT) and each next one at the last arrival, and returns the plan's text. A speed
		/// of zero or less returns a message and plans nothing.
		/// </summary>
		internal string PlanRoute(double speed, DateTime dep)
		{
			if(speed <= 0)
			{
				return "No speed set - a route needs a speed above 0 knots.";
			}

			string msg = "";
			for(int n = 0; n < NoOfLegs; n++)
			{
				double range = 0;
				double bearing = 0;
				double dlat = 0;
				double dlong = 0;
				double plat = 0;
				double plon = 0;
				double driftnorth = 0;
				double drifteast = 0;
				int interval = config.CalcInterval;

				neptune.pointtopoint(leg[n].startlat, leg[n].startlong, leg[n].destlat, leg[n].destlong, ref range, ref bearing);
				leg[n].speed = speed;
				leg[n].calcinterval = interval;
				leg[n].range = range;
				leg[n].bearing = bearing;
				leg[n].journeytime = range / speed;
				leg[n].noofcalcs = Math.Min(1023, (int)Math.Ceiling(leg[n].journeytime * 60.0 / interval));

				// The stream at each point reached along the ground track drifts the boat
				leg[n].vectors[0].lat = leg[n].startlat;
				leg[n].vectors[0].lon = leg[n].startlong;
				for(int i = 0; i < leg[n].noofcalcs; i++)
				{
					neptune.dlatdlong(bearing, speed * i * interval / 60.0, ref dlat, ref dlong);
					neptune.newposfromdlatdlong(leg[n].startlat, leg[n].startlong, dlong, dlat, ref plat, ref plon);
					tide stream = TidalStream(plat, plon, dep.AddMinutes(i * interval));
					neptune.dlatdlong(stream.dir, stream.rate * interval / 60.0, ref dlat, ref dlong);
					driftnorth += dlat;
					drifteast += dlong;
					neptune.newposfromdlatdlong(leg[n].vectors[i].lat, leg[n].vectors[i].lon, dlong, dlat,
						ref leg[n].vectors[i + 1].lat, ref leg[n].vectors[i + 1].lon);
				}

				// The ground vector less the drift is the course through the water
				neptune.dlatdlong(bearing, range, ref dlat, ref dlong);
				neptune.whichquadrant(dlong - drifteast, dlat - driftnorth, ref leg[n].distthrowater, ref leg[n].cts);
				leg[n].journeytime = leg[n].distthrowater / speed;
				leg[n].distOG = range;
				leg[n].depdatetime = dep;
				leg[n].arrdatetime = dep.AddHours(leg[n].journeytime);
				leg[n].depday = dep.Day;
				leg[n].depmonth = dep.Month;
				leg[n].depyear = dep.Year;
				leg[n].deptime = dep.Hour + dep.Minute / 60.0;
				leg[n].CTS[0] = leg[n].vectors[leg[n].noofcalcs];
				leg[n].CTS[1].lat = leg[n].destlat;
				leg[n].CTS[1].lon = leg[n].destlong;
				dep = leg[n].arrdatetime;

				string time = "";
				neptune.dectimetohrsmins(leg[n].journeytime, ref time);
				double clock = config.DayLightSavings ? 1 : 0;
				msg = msg + String.Format("Leg {0}: {1:0.0}nm  Brg {2:000}T\nCTS {3:000}T {4:000}M  Time {5}\nDep {6:dd/MM HH:mm}  Arr {7:dd/MM HH:mm}\n",
					n + 1, range, bearing, leg[n].cts, neptune.within360(leg[n].cts - config.Variation), time,
					leg[n].depdatetime.AddHours(clock), leg[n].arrdatetime.AddHours(clock));
			}
			return msg;
		}

		#endregion

		#region GPS

		/// <summary>
		/// Opens config.GPSPort at 4800 baud and starts polling it; an empty port name leaves the
		/// GPS off.
		/// </summary>
		internal void OpenGPSPort()
		{
			CloseGPSPort();
			if(config.GPSPort == null || config.GPSPort == "")
			{
				return;
			}
			try
			{
				gpsPort.PortName = config.GPSPort;
				gpsPort.Open();
			}
			catch
			{
				MessageBox.Show("Unable to open port");
				return;
			}
			gpsdata = "";
			timerGPS.Interval = Math.Max(100, (int)(config.GPSUpdateTime * 1000));
			timerGPS.Enabled = true;
		}

		private void CloseGPSPort()
		{
			timerGPS.Enabled = false;
			try
			{
				if(gpsPort.IsOpen)
				{
					gpsPort.Close();
				}
			}
			catch
			{}
		}

		/// <summary>
		/// Mono never raises DataReceived, so the port is polled here.
		/// </summary>
		private void timerGPS_Tick(object sender, System.EventArgs e)
		{
			string received = "";
			try
			{
				received = gpsPort.ReadExisting();
			}
			catch
			{}
			ProcessGPSData(received);
			this.Invalidate();
		}

		/// <summary>
		/// Adds received text to the buffer and decodes each complete RMC sentence whose checksum
		/// matches into GPS; a fix adds a trackpoint and, with Displaytrack, a track file record.
		/// </summary>
		internal void ProcessGPSData(string received)
		{
			gpsdata = gpsdata + received;
			int end = gpsdata.IndexOf('\n');
			while(end > -1)
			{
				string st = gpsdata.Substring(0, end).Trim();
				gpsdata = gpsdata.Substring(end + 1);
				end = gpsdata.IndexOf('\n');

				int start = st.IndexOf('$');
				int star = st.IndexOf('*');
				if(start < 0 || star < start || st.IndexOf("RMC") < 0)
				{
					continue;
				}
				st = st.Substring(start);
				star = star - start;
				if(st.Substring(star + 1) != neptune.GetChecksum(st))
				{
					continue;
				}

				GPS.valid = false;
				try
				{
					decoder.rmcdecode(st.Substring(0, star), ref GPS.lat, ref GPS.lon, ref GPS.valid, ref GPS.speed, ref GPS.bearing);
				}
				catch
				{
					GPS.valid = false;
				}
				if(GPS.valid)
				{
					if(trackCount == MAXTRACK)
					{
						Array.Copy(track, 1, track, 0, MAXTRACK - 1);
						trackCount--;
					}
					track[trackCount].lat = GPS.lat;
					track[trackCount].lon = GPS.lon;
					track[trackCount].comment = "";
					trackCount++;
					if(config.Displaytrack)
					{
						DateTime now = DateTime.UtcNow;
						data.UpdateTrack(config.ChartPath + "track", now.Hour + now.Minute / 60.0 + now.Second / 3600.0,
							now.Day, now.Month, now.Year, GPS.lat, GPS.lon, GPS.speed, GPS.bearing, "");
					}
				}
			}
		}

		#endregion

		#region Chart display

		/// <summary>
		/// Scales a position linearly from the chart's bounds to the client area, less a margin.
		/// </summary>
		internal Point ChartToScreen(double lat, double lon)
		{
			double x = MARGIN + (lon - cht0.lowerlong) / (cht0.upperlong - cht0.lowerlong) * (this.ClientSize.Width - 2 * MARGIN);
			double y = MARGIN + (cht0.upperlat - lat) / (cht0.upperlat - cht0.lowerlat) * (this.ClientSize.Height - 2 * MARGIN);
			return new Point((int)Math.Round(x), (int)Math.Round(y));
		}

		internal void ScreenToChart(int x, int y, ref double lat, ref double lon)
		{
			lon = cht0.lowerlong + (double)(x - MARGIN) / (this.ClientSize.Width - 2 * MARGIN) * (cht0.upperlong - cht0.lowerlong);
			lat = cht0.upperlat - (double)(y - MARGIN) / (this.ClientSize.Height - 2 * MARGIN) * (cht0.upperlat - cht0.lowerlat);
		}

		private Point AlongBearing(Point from, double bearing, double length)
		{
			double angle = neptune.degtorads(bearing);
			return new Point(from.X + (int)Math.Round(Math.Sin(angle) * length), from.Y - (int)Math.Round(Math.Cos(angle) * length));
		}

		private void FormMain_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			// Nothing to scale to until a chart is loaded
			if(l40 == null || cht0.upperlat == cht0.lowerlat || cht0.upperlong == cht0.lowerlong)
			{
				return;
			}
			Pen pen = new Pen(Color.Black, config.lineweight);
			Font font = new Font("Tahoma", config.fontsize, FontStyle.Regular);
			Font bold = new Font("Tahoma", config.fontsize, FontStyle.Bold);

			// Chart frame
			if(l40Count > 1)
			{
				Point[] frame = new Point[l40Count];
				for(int idx = 0; idx < l40Count; idx++)
				{
					frame[idx] = ChartToScreen(l40[idx].Latitude, l40[idx].Longitude);
				}
				g.DrawLines(pen, frame);
			}

			// Zero metre contour as dots
			if(config.ZeroMetreOn)
			{
				Brush coast = new SolidBrush(Color.SaddleBrown);
				for(int idx = 0; idx < l30Count; idx++)
				{
					Point p = ChartToScreen(l30[idx].Latitude, l30[idx].Longitude);
					g.FillRectangle(coast, p.X - 1, p.Y - 1, 2, 2);
				}
			}

			// Ports
			Brush portbrush = new SolidBrush(Color.DarkRed);
			for(int idx = 0; idx < l50Count; idx++)
			{
				Point p = ChartToScreen(l50[idx].Latitude, l50[idx].Longitude);
				g.FillRectangle(portbrush, p.X - 2, p.Y - 2, 5, 5);
				g.DrawString(l50[idx].Name, font, portbrush, p.X + 3, p.Y + 2);
			}

			// Tidal diamonds and their streams now
			Brush diamondbrush = new SolidBrush(Color.Purple);
			Pen streampen = new Pen(Color.Purple, config.lineweight);
			for(int idx = 0; idx < l20Count; idx++)
			{
				Point p = ChartToScreen(l20[idx].northing, l20[idx].easting);
				g.DrawString(l20[idx].id, bold, diamondbrush, p.X - 4, p.Y - 6);
				if(config.DisplayTidalStreams)
				{
					tide stream = TidalStream(l20[idx].northing, l20[idx].easting, DateTime.UtcNow);
					g.DrawLine(streampen, p, AlongBearing(p, stream.dir, stream.rate * STREAMSCALE));
				}
			}

			// Route legs: ground track, and the drift and course to steer when vectors are on
			Pen legpen = new Pen(Color.Blue, config.lineweight);
			Pen tidepen = new Pen(Color.Green, config.lineweight);
			Pen ctspen = new Pen(Color.Red, config.lineweight);
			for(int n = 0; n < NoOfLegs; n++)
			{
				g.DrawLine(legpen, ChartToScreen(leg[n].startlat, leg[n].startlong), ChartToScreen(leg[n].destlat, leg[n].destlong));
				if(config.vectorson && leg[n].noofcalcs > 0)
				{
					Point[] drift = new Point[leg[n].noofcalcs + 1];
					for(int i = 0; i <= leg[n].noofcalcs; i++)
					{
						drift[i] = ChartToScreen(leg[n].vectors[i].lat, leg[n].vectors[i].lon);
					}
					g.DrawLines(tidepen, drift);
					g.DrawLine(ctspen, ChartToScreen(leg[n].CTS[0].lat, leg[n].CTS[0].lon), ChartToScreen(leg[n].CTS[1].lat, leg[n].CTS[1].lon));
				}
			}

			// Track and boat
			if(GPS.valid && config.Displaytrack)
			{
				Brush trackbrush = new SolidBrush(Color.Blue);
				for(int idx = 0; idx < trackCount; idx++)
				{
					Point p = ChartToScreen(track[idx].lat, track[idx].lon);
					g.FillRectangle(trackbrush, p.X - 1, p.Y - 1, 2, 2);
				}
				Point boat = ChartToScreen(GPS.lat, GPS.lon);
				Pen boatpen = new Pen(Color.Black, config.lineweight + 2);
				g.DrawLine(boatpen, AlongBearing(boat, GPS.bearing + 180, config.boatlength * 2), AlongBearing(boat, GPS.bearing, config.boatlength * 4));
				g.DrawEllipse(pen, boat.X - 3, boat.Y - 3, 6, 6);
			}
		}

		/// <summary>
		/// A tap on the chart sets clickedlat/clickedlon and shows them in the title.
		/// </summary>
		private void FormMain_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			string latdeg = "";
			string longdeg = "";
			ScreenToChart(e.X, e.Y, ref clickedlat, ref clickedlon);
			neptune.convert_lat_dec2deg(clickedlat, ref latdeg);
			neptune.convert_long_dec2deg(clickedlon, ref longdeg);
			this.Text = latdeg + " " + longdeg;
		}

		#endregion

		#region Menu

		private void mnuSelectChart_Click(object sender, System.EventArgs e)
		{
			FormSelectChart fsc = new FormSelectChart();
			fsc.ulcharts = ulcharts;
			if(fsc.ShowDialog() == DialogResult.OK)
			{
				config.ChartName = fsc.ChartName;
				cConfig.UpdateConfigFile(config);
				NoOfLegs = 0;
				LoadChart();
			}
			fsc.Dispose();
		}

		private void mnuUnlockChartArea_Click(object sender, System.EventArgs e)
		{
			FormUnlockChartArea fu = new FormUnlockChartArea();
			fu.ulcharts = ulcharts;
			fu.ShowDialog();
			ulcharts = fu.ulcharts;
			fu.Dispose();
		}

		private void mnuTidePredictions_Click(object sender, System.EventArgs e)
		{
			DateTime today = DateTime.UtcNow.Date;
			MessageBox.Show(TidePredictionText(cht0, today) + "\n" + TidePredictionText(cht1, today), "Tide Predictions");
		}

		private void mnuWaypoints_Click(object sender, System.EventArgs e)
		{
			FormCurrentPosition fcp = new FormCurrentPosition();
			fcp.waypointFile = config.WayPointFile;
			fcp.clickedlat = clickedlat;
			fcp.clickedlon = clickedlon;
			fcp.gpslat = GPS.lat;
			fcp.gpslon = GPS.lon;
			fcp.ShowDialog();
			config.WayPointFile = fcp.waypointFile;
			fcp.Dispose();
			cConfig.UpdateConfigFile(config);
			LoadWayPoints();
		}

		private void mnuCreateRoute_Click(object sender, System.EventArgs e)
		{
			FormWayCreateRoute fr = new FormWayCreateRoute();
			fr.way = way;
			fr.wayCount = wayCount;
			fr.GPS = GPS;
			fr.waypointFile = config.WayPointFile;
			if(fr.ShowDialog() == DialogResult.OK && fr.NoOfLegs > 0)
			{
				leg = fr.leg;
				NoOfLegs = fr.NoOfLegs;
				// The first leg leaves now
				string plan = PlanRoute(fr.chkUseGPSSpeed.Checked ? GPS.speed : config.VesselSpeed, DateTime.UtcNow);
				this.Invalidate();
				MessageBox.Show(plan, "Passage Plan");
			}
			fr.Dispose();
		}

		private void mnuGPSMonitor_Click(object sender, System.EventArgs e)
		{
			// The monitor opens the port itself, so it is closed here until the monitor is done.
			CloseGPSPort();
			formGPSMonitor fg = new formGPSMonitor();
			fg.config = config;
			if(fg.ShowDialog() == DialogResult.Yes)
			{
				ProgramConfig monitorconfig = fg.config;
				config.GPSPort = monitorconfig.GPSPort;
				cConfig.UpdateConfigFile(config);
			}
			fg.Dispose();
			OpenGPSPort();
		}

		private void mnuExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.mnuChart = new System.Windows.Forms.MenuItem();
			this.mnuSelectChart = new System.Windows.Forms.MenuItem();
			this.mnuUnlockChartArea = new System.Windows.Forms.MenuItem();
			this.mnuTidePredictions = new System.Windows.Forms.MenuItem();
			this.mnuRoute = new System.Windows.Forms.MenuItem();
			this.mnuWaypoints = new System.Windows.Forms.MenuItem();
			this.mnuCreateRoute = new System.Windows.Forms.MenuItem();
			this.mnuGPSMonitor = new System.Windows.Forms.MenuItem();
			this.mnuExit = new System.Windows.Forms.MenuItem();
			this.gpsPort = new System.IO.Ports.SerialPort(this.components);
			this.timerGPS = new System.Windows.Forms.Timer();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.mnuChart);
			this.mainMenu1.MenuItems.Add(this.mnuRoute);
			this.mainMenu1.MenuItems.Add(this.mnuGPSMonitor);
			this.mainMenu1.MenuItems.Add(this.mnuExit);
			// 
			// mnuChart
			// 
			this.mnuChart.MenuItems.Add(this.mnuSelectChart);
			this.mnuChart.MenuItems.Add(this.mnuUnlockChartArea);
			this.mnuChart.MenuItems.Add(this.mnuTidePredictions);
			this.mnuChart.Text = "Chart |";
			// 
			// mnuSelectChart
			// 
			this.mnuSelectChart.Text = "Select Chart";
			this.mnuSelectChart.Click += new System.EventHandler(this.mnuSelectChart_Click);
			// 
			// mnuUnlockChartArea
			// 
			this.mnuUnlockChartArea.Text = "Unlock Chart Area";
			this.mnuUnlockChartArea.Click += new System.EventHandler(this.mnuUnlockChartArea_Click);
			// 
			// mnuTidePredictions
			// 
			this.mnuTidePredictions.Text = "Tide Predictions";
			this.mnuTidePredictions.Click += new System.EventHandler(this.mnuTidePredictions_Click);
			// 
			// mnuRoute
			// 
			this.mnuRoute.MenuItems.Add(this.mnuWaypoints);
			this.mnuRoute.MenuItems.Add(this.mnuCreateRoute);
			this.mnuRoute.Text = "Route |";
			// 
			// mnuWaypoints
			// 
			this.mnuWaypoints.Text = "Waypoints";
			this.mnuWaypoints.Click += new System.EventHandler(this.mnuWaypoints_Click);
			// 
			// mnuCreateRoute
			// 
			this.mnuCreateRoute.Text = "Create Route";
			this.mnuCreateRoute.Click += new System.EventHandler(this.mnuCreateRoute_Click);
			// 
			// mnuGPSMonitor
			// 
			this.mnuGPSMonitor.Text = "GPS Monitor |";
			this.mnuGPSMonitor.Click += new System.EventHandler(this.mnuGPSMonitor_Click);
			// 
			// mnuExit
			// 
			this.mnuExit.Text = "Exit";
			this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
			// 
			// gpsPort
			// 
			this.gpsPort.BaudRate = 4800;
			// 
			// timerGPS
			// 
			this.timerGPS.Interval = 1500;
			this.timerGPS.Tick += new System.EventHandler(this.timerGPS_Tick);
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Menu = this.mainMenu1;
			this.Name = "FormMain";
			this.Text = "Pocket Planner";
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormMain_Paint);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseDown);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
