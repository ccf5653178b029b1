using System;
 using System.Windows.Forms; 
 using System.IO.Ports;
 using System.Timers; 
 
 namespace PocketPlanner { 
	
	// Structure for port data
	 
	 // Port list file
	public struct wayStructure {
		public string Name;
		public double Latitude;
		public double Longitude;				
	}
	
	 // Program config file
	 
	public struct ProgramConfig {
	  public bool DayLightSavings;
	  public double VesselSpeed;
	  public int CalcInterval;
	  public double GPSUpdateTime;
	  public double MinSailingAngle;
	  public double Variation; 
	  public string GPSPort;
	  public string GPSType;
	  public string ChartName;
	  public string ChartPath;
	  public string WayPointFile;	
	  public bool vectorson;
	  public bool ZeroMetreOn;
	  public bool Displaytrack;
	  public int boatlength;
	  public int lineweight;
	  public int fontsize; 
	  public bool DisplayTidalStreams;
	}
	
	/// <summary>
	/// Members are numbered 0 to 68 in declaration order, so SIZE equals 69 and can size arrays
	/// indexed by a cname value; adding or reordering a member shifts every later index.
	/// </summary>
	public enum cname {
		Z00, Z0, Sa, Ssa, Mm, MSf, Mf, Q1, ro1, O1, 
		MP1, M1, zeta1, pi1, P1, S1, K1, psi1, phi1, theta1, J1, _2MK2, _2N2, u2, SNK2, 
		NA2, N2, nu2, OP2, MA2, M2, MB2, MKS2, lambda2, L2, _2Sk2, T2, S2, R2, K2, MQ3, MO3, _2MP3, 
		M3, MP3, MK3, _2MQ3, _3MK4, _3MS4, MN4, Mnu4, _2MSK4, M4, _2MKS4, SN4, _3MN4, MS4, MK4, 
		_4MK6, _4MS6, _2MSNK6, _2MN6, _2Mnu6, _3MSK6, M6, MSN6, _4MN6, _2MS6, _2MK6, SIZE
		}; // 69
		
	/// <summary>
	/// Each flag stands for one chart set and defaults to false, so a new instance has every chart
	/// locked.
	/// </summary>
	public struct UnlockedCharts {
		public bool Brittany;
		public bool DoverToThames;
		public bool EastCoast;
		public bool FranceAndNetherlands;
		public bool FranceToMed;
		public bool Ireland;
		public bool MullToPentlandFirth;
		public bool NorthDevonAndBristol;
		public bool NWEnglandAndIrishSea;
		public bool PentlandFirthToMontrose;
		public bool SmallChartsSolent;
		public bool SouthCoastEast;
		public bool SouthCoastWest;
		public bool WestScotlandAndNorthIreland;
		public bool Wales;
		public bool Demonstration;
	}
	
	// Tide constituent structure 
	public struct tide_constituent {
		public string species;
		public string Name;
		public string xdo;
		/// <summary>
		/// In degrees per solar hour, so one full cycle takes 360 divided by speed hours.
		/// </summary>
		public double speed; // degrees per solar hour
		public double u; 
		public double f;
		public double E;
		public double dg;
	}
	
	// Fast harmonic Constituent structure
	public struct FHMConst {
		public tide_constituent Constituent;
		}
	
	// A trackpoint for the sailing track
	public struct trackpoint {
		public string comment;
		public double lon;
		public double lat;
	}
	
	public struct dpoint {
		public double lon;
		public double lat;
		}
	
	public struct LegDetails {
		public DateTime depdatetime;
		public DateTime arrdatetime;
		public double deptime;
		public int depday;
		public int depmonth;
		public int depyear;
		public double speed;
		public int calcinterval;
		public double startlat;
		public double startlong;
		public double destlat;
		public double destlong;
		public double range;
		public double bearing;
		public double cts;
		public double distthrowater;
		public double distOG;
		/// <summary>
		/// The vpoint, vectors and CTS arrays are reference types, so copying a LegDetails shares
		/// them instead of duplicating them.
		/// </summary>
		public dpoint[] vpoint;    // waypoint ie manual vector
		public dpoint[] vectors; // automatic tide vectors
		public dpoint[] CTS; 
		/// <summary>
		/// Counts stepped calculations over the leg, each spaced calcinterval apart.
		/// </summary>
		public int noofcalcs;
		public double journeytime;
		public string startname;
		public string destname;
		}
		
	public struct astro_constit {
		public double H; // GLOBAL MEAN LUNAR EQUILIBRIUM AMPLITUDE IN METERS, DB/DF, from Table 17b 
		public double g; // GLOBAL MEAN LUNAR EQUILIBRATION ARGUMENT, #2, DOODSON
		}
	
	// Storage for the harmonic data of all constituents
	public struct FullHarmonics {
		public string portname;
		public string portref; // Df or Ln reference port 
		public double lat;
		public double lon;
		public int timezone;
		/// <summary>
		/// An hh.mm value, so 1.30 reads as one hour thirty minutes rather than 1.3 hours.
		/// </summary>
		public double offset; // time zone offset in hh.mm covers DLT GMT BDST in n minutes
		// arrays
		public astro_constit[] constituent; // array size 69
		}
	
	
	/// <summary> 
	/// Station structures
	/// </summary>
	public struct chtStructure {
		public double lowerlat;
        public double lowerlong;
        public double upperlat;
        public double upperlong;
        public double[] Unused;
        public double portspringrange;
        public double portneaprange;
        public int refportno; // port number for ref port
        public string refportfile; // ref file name for Lnt
        public string portno;
        public string port;
        public double northing;
        public double easting; 
        public string comment;
        public double z0;
        public double m2g;
        public double m2hm;
        public double s2g;
        public double s2hm;
        public double k1g;
        public double k1hm;
        public double o1g;
        public double o1hm;
        public double sf4;
        public double lf4;
        public double sf6;
        public double lf6;
        public double[] monthz;
        public double[] monthm;
        };
	
	public struct tide {
		public double dir; // tidal direction	
		public double rate; // tidal rate in knots
		}	
	
	/// <summary>
	/// The dir, spring and neap arrays are read by the same index, so they should be kept the same
	/// length.
	/// </summary>
	public struct l20Structure { // tidal diamond/station
		public double northing;
		public double easting;
		public string id;
		public double[] dir;
		public double[] spring;
		public double[] neap;
	}
	
	public struct l30Structure { // Zero metre contour
		public double Latitude;
		public double Longitude;
	}
	
	public struct l40Structure { // Chart Frame
		public double Latitude;
		public double Longitude;
	}
	
	public struct l50Structure { // Port location
		public double Latitude;
		public double Longitude;
		public double Height;
		public double Spare1;
		public double Spare2; 
		public string Name;
		public string Details;
	}
	
	/// <summary>
	/// Angles of the lunar and solar orbits used to build the tide constituent arguments.
	/// </summary>
	public struct orbitalelements { //Table 35.1 of Astronomical Almanac
		public double s; // Moon's mean longitude
		public double h;
		public double p; // Moon's mean longitude of perigee
		public double N; // Mean longitude of lunar ascending node
		public double pdash; // Sun's mean longitude of perigee
	};
	
	
	public struct rteStructure {
		public string Name;
		public double Latitude;
		public double Longitude;
		public double Legspeed;
		};
	
	/// <summary>
	/// The valid flag should be checked before lat, lon, speed and bearing are used, because a
	/// default instance holds zeros.
	/// </summary>
	public struct gpsdataStructure {
		public double lat;
		public double lon;
		public bool valid;
		public double speed;
		public double bearing;
	}
	
    } // namespace
