/*
 * Loads and saves the program settings in a binary file at a fixed relative path. ReadConfigFile
 * reads each ProgramConfig field in a fixed sequence with BinaryReader. When the file is absent,
 * it fills in defaults and writes them out in that same sequence, so the next start finds a file.
 * UpdateConfigFile writes the same sequence, so both writers must stay in step with the read
 * order, and a field added anywhere but the end shifts every later value.
 */
using System.IO;
using System.Text;

namespace PocketPlanner
{
	internal class clsConfiguration
	{
	

		/// <summary>
		/// Fills config from the file, or from built-in defaults when there is no file.
		/// </summary>
		public void ReadConfigFile(ref ProgramConfig config)
		{
			string strFileName;	//Configuration filename
			strFileName = @"Program Files/PocketPlanner/PocketPlanner111.cfg";

			FileInfo fi = new FileInfo(strFileName);
			bool bExists = fi.Exists;
			FileStream fs;
			BinaryReader br;
			if(bExists)
			{
				//Read config file....
				fs = new FileStream(strFileName, FileMode.Open, FileAccess.Read, FileShare.Read, 2048);
				// Closing br at the end also closes fs.
				br = new BinaryReader(fs, Encoding.ASCII);
				config.ChartName = br.ReadString();
				config.ChartPath = br.ReadString();
				config.DayLightSavings = br.ReadBoolean();
				config.Displaytrack = br.ReadBoolean();
				config.GPSPort = br.ReadString();
				config.GPSType = br.ReadString();
				config.GPSUpdateTime = br.ReadDouble();
				config.Variation = br.ReadDouble();
				config.MinSailingAngle = br.ReadDouble();
				config.CalcInterval = br.ReadInt32();
				config.VesselSpeed = br.ReadDouble();
				config.WayPointFile = br.ReadString();
				config.vectorson = br.ReadBoolean();
				config.ZeroMetreOn = br.ReadBoolean();
				config.boatlength = br.ReadInt32();
				config.lineweight = br.ReadInt32();
				config.fontsize = br.ReadInt32();
				// The last field is optional: it is read only when bytes remain. A file that ends
				// after fontsize still loads, and DisplayTidalStreams keeps whatever value config
				// already had.
				if(fs.Position < fs.Length)
				{
					config.DisplayTidalStreams = br.ReadBoolean();
				}

				br.Close();
							
			}
			else
			{
				//Create new default config file
				config.ChartName = "Demonstration/English Channel Central Part 2656";
				config.ChartPath = @"Program Files/PocketPlanner/Charts/";
				config.DayLightSavings = false;
				config.Displaytrack = true;
				config.GPSPort = "";
				config.GPSType = "Generic NMEA";
				config.GPSUpdateTime = 1.5;
				config.Variation = 0.0;
				config.MinSailingAngle = 40.0;
				config.CalcInterval = 10;
				config.VesselSpeed = 5.0;
				config.WayPointFile = "";
				config.vectorson = false;
				config.ZeroMetreOn = true;
				config.boatlength = 3;
				config.lineweight = 1;
				config.fontsize = 7;
				config.DisplayTidalStreams = true;


				// Writes the defaults in the read order, so the first run creates the file that
				// later runs read.
				BinaryWriter bw = new BinaryWriter(fi.OpenWrite());
				bw.Write(config.ChartName);
				bw.Write(config.ChartPath);
				bw.Write(config.DayLightSavings);
				bw.Write(config.Displaytrack);
				bw.Write(config.GPSPort);
				bw.Write(config.GPSType);
				bw.Write(config.GPSUpdateTime);
				bw.Write(config.Variation);
				bw.Write(config.MinSailingAngle);		
				bw.Write(config.CalcInterval);
				bw.Write(config.VesselSpeed);
				bw.Write(config.WayPointFile);
				bw.Write(config.vectorson);
				bw.Write(config.ZeroMetreOn);

				bw.Write(config.boatlength);
				bw.Write(config.lineweight);
				bw.Write(config.fontsize);
				bw.Write(config.DisplayTidalStreams);

				bw.Close();

			}


		}
		/// <summary>
		/// Rewrites every field in read order, including DisplayTidalStreams at the end.
		/// </summary>
		public void UpdateConfigFile(ProgramConfig config)
		{
			string strFileName;	//Configuration filename
			strFileName = @"Program Files/PocketPlanner/PocketPlanner111.cfg";

			FileInfo fi = new FileInfo(strFileName);

			// OpenWrite creates the file if it is missing and otherwise writes from the start
			// without truncating, so any bytes past the new end stay in the file.
			BinaryWriter bw = new BinaryWriter(fi.OpenWrite());
			bw.Write(config.ChartName);
			bw.Write(config.ChartPath);
			bw.Write(config.DayLightSavings);
			bw.Write(config.Displaytrack);
			bw.Write(config.GPSPort);
			bw.Write(config.GPSType);
			bw.Write(config.GPSUpdateTime);
			bw.Write(config.Variation);
			bw.Write(config.MinSailingAngle);
			bw.Write(config.CalcInterval);
			bw.Write(config.VesselSpeed);
			bw.Write(config.WayPointFile);
			bw.Write(config.vectorson);
			bw.Write(config.ZeroMetreOn);

			bw.Write(config.boatlength);
			bw.Write(config.lineweight);
			bw.Write(config.fontsize);
			bw.Write(config.DisplayTidalStreams);

			bw.Close();
		}


	}
}
