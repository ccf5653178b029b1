/*
 * Reads the program's fixed-layout binary files into structures and arrays supplied by the caller,
 * and adds records to a track file. Every reader and writer uses ASCII encoding, so each stored
 * character is one byte. The way, l20, l30, l40 and l50 readers find the record count by dividing
 * the file length by a fixed record size, which drops any trailing partial record. The cht and
 * l-series readers add their own extension to a base name and return with outputs unchanged when
 * that file is missing, while the way and lnt readers take a full path. Arrays, including those
 * inside structures, must already be large enough, because the readers write into them by index.
 */
using System;
using System.IO;

namespace PocketPlanner
{
	/// <summary>
	/// Summary description for clsData.
	/// </summary>
	internal class clsData
	{
		private const string ChartPath = @"Program Files/PocketPlanner/Charts/";

		public clsData()
		{
		}

		/// <summary>
		/// Loads a waypoint file in the layout SaveWayFile writes, and TrimEnd removes the space
		/// padding from each name. The file must exist, because its Length is read before the file
		/// is opened.
		/// </summary>
		public void ReadDataFile_way(ref wayStructure[] way, ref int wayCount, string WayFile)
		{
			int charCount = 35;
			char[] wayname = new char[charCount];

			FileInfo fi = new FileInfo(WayFile);

			// Each record is 35 name bytes plus two 4-byte floats, 43 bytes in all. For example, a
			// 130-byte file gives 3 records and the last byte is ignored.
			wayCount = (int)(fi.Length / 43);
			BinaryReader br = new BinaryReader(File.Open(WayFile, FileMode.Open), System.Text.Encoding.ASCII);

			for (int idx = 0; idx < wayCount; idx++)
			{
				charCount = 35;
				for(int cdx = 0; cdx < charCount; cdx++)
				{
					wayname[cdx] = br.ReadChar();
				}
				way[idx].Name = new string(wayname).TrimEnd();
				way[idx].Latitude  = br.ReadSingle();
				way[idx].Longitude = br.ReadSingle();
			}
			br.Close();
		}

		/// <summary>
		/// Reads two tide records of the same layout from the .cht file, cht0 first and then cht1.
		/// Each record is 495 bytes: eight floats for bounds and Unused, two range floats, a UInt16
		/// port number, text fields of 256, 5 and 35 characters, two position floats, a 1-character
		/// comment, thirteen floats, then twelve monthz and twelve monthm floats. Unused, monthz
		/// and monthm must already hold 4, 12 and 12 entries.
		/// </summary>
		public void ReadDataFile_cht(ref chtStructure cht0, ref chtStructure cht1, string ChartFile)
		{
			ChartFile += ".cht";
			if(!File.Exists(ChartFile))
			{
				return;
			}
			
			// Fields are read strictly in file order, so moving or adding one read shifts every
			// later field.
			BinaryReader br = new BinaryReader(File.Open(ChartFile, FileMode.Open), System.Text.Encoding.ASCII);

			int charCount = 256;
			char [] charArray = new char[charCount];

			//First Tide
			cht0.lowerlat = br.ReadSingle();
			cht0.lowerlong = br.ReadSingle();
			cht0.upperlat = br.ReadSingle();
			cht0.upperlong = br.ReadSingle();
			for(int idx = 0; idx < 4; idx++)
			{
				cht0.Unused[idx] = br.ReadSingle();
			}
			cht0.portspringrange = br.ReadSingle();
			cht0.portneaprange = br.ReadSingle();
			// This is the only 2-byte field in the record, so it breaks the 4-byte alignment of
			// everything after it.
			cht0.refportno = br.ReadUInt16();
			charCount = 256;
			charArray = new char[charCount];
			for(int idx = 0; idx < charCount; idx++)
			{
				charArray[idx] = br.ReadChar();
			}
			cht0.refportfile = (new string(charArray)).TrimEnd();
			charCount = 5;
			charArray = new char[charCount];
			for(int idx = 0; idx < charCount; idx++)
			{
				charArray[idx] = br.ReadChar();
			}
			cht0.portno = (new string(charArray)).TrimEnd();
			charCount = 35;
			charArray = new char[charCount];
			for(int idx = 0; idx < charCount; idx++)
			{
				charArray[idx] = br.ReadChar();
			}
			cht0.port = (new string(charArray)).TrimEnd();
			cht0.northing = br.ReadSingle();
			cht0.easting = br.ReadSingle();
			charCount = 1;
			charArray = new char[charCount];
			for(int idx = 0; idx < charCount; idx++)
			{
				charArray[idx] = br.ReadChar();
			}
			cht0.comment = (new string(charArray)).TrimEnd();
			cht0.z0 = br.ReadSingle();
			cht0.m2g = br.ReadSingle();
			cht0.m2hm = br.ReadSingle();
			cht0.s2g = br.ReadSingle();
			cht0.s2hm = br.ReadSingle();
			cht0.k1g = br.ReadSingle();
			cht0.k1hm = br.ReadSingle();
			cht0.o1g = br.ReadSingle();
			cht0.o1hm = br.ReadSingle();
			cht0.sf4 = br.ReadSingle();
			cht0.lf4 = br.ReadSingle();
			cht0.sf6 = br.ReadSingle();
			cht0.lf6 = br.ReadSingle();
			for(int idx = 0; idx < 12; idx++)
			{
				cht0.monthz[idx] = br.ReadSingle();
			}
			for(int idx = 0; idx < 12; idx++)
			{
				cht0.monthm[idx] = br.ReadSingle();
			}

			// The second record starts right after the first, at byte 495.
			cht1.lowerlat = br.ReadSingle();
			cht1.lowerlong = br.ReadSingle();
			cht1.upperlat = br.ReadSingle();
			cht1.upperlong = br.ReadSingle();
			for(int idx = 0; idx < 4; idx++)
			{
				cht1.Unused[idx] = br.ReadSingle();
			}
			cht1.portspringrange = br.ReadSingle();
			cht1.portneaprange = br.ReadSingle();
			cht1.refportno = br.ReadUInt16();
			charCount = 256;
			charArray = new char[charCount];
			for(int idx = 0; idx < charCount; idx++)
			{
				charArray[idx] = br.ReadChar();
			}
			cht1.refportfile = (new string(charArray)).TrimEnd();
			charCount = 5;
			charArray = new char[charCount];
			for(int idx = 0; idx < charCount; idx++)
			{
				charArray[idx] = br.ReadChar();
			}
			cht1.portno = (new string(charArray)).TrimEnd();
			charCount = 35;
			charArray = new char[charCount];
			for(int idx = 0; idx < charCount; idx++)
			{
				charArray[idx] = br.ReadChar();
			}
			cht1.port = (new string(charArray)).TrimEnd();
			cht1.northing = br.ReadSingle();
			cht1.easting = br.ReadSingle();
			charCount = 1;
			charArray = new char[charCount];
			for(int idx = 0; idx < charCount; idx++)
			{
				charArray[idx] = br.ReadChar();
			}
			cht1.comment = (new string(charArray)).TrimEnd();
			cht1.z0 = br.ReadSingle();
			cht1.m2g = br.ReadSingle();
			cht1.m2hm = br.ReadSingle();
			cht1.s2g = br.ReadSingle();
			cht1.s2hm = br.ReadSingle();
			cht1.k1g = br.ReadSingle();
			cht1.k1hm = br.ReadSingle();
			cht1.o1g = br.ReadSingle();
			cht1.o1hm = br.ReadSingle();
			cht1.sf4 = br.ReadSingle();
			cht1.lf4 = br.ReadSingle();
			cht1.sf6 = br.ReadSingle();
			cht1.lf6 = br.ReadSingle();
			for(int idx = 0; idx < 12; idx++)
			{
				cht1.monthz[idx] = br.ReadSingle();
			}
			for(int idx = 0; idx < 12; idx++)
			{
				cht1.monthm[idx] = br.ReadSingle();
			}

			br.Close();
		}

		/// <summary>
		/// Each record is latitude then longitude as 4-byte floats, so a 64-byte .l30 file gives 8
		/// points, and l30 needs at least that many slots.
		/// </summary>
		public void ReadDataFile_l30(ref l30Structure[] l30, ref int l30Count, string ChartFile)
		{
			ChartFile += ".l30";
			if(!File.Exists(ChartFile))
			{
				return;
			}
			FileInfo fi = new FileInfo(ChartFile);
			l30Count = (int)(fi.Length / 8);
			BinaryReader br = new BinaryReader(File.Open(ChartFile, FileMode.Open), System.Text.Encoding.ASCII);
			for (int idx = 0; idx < l30Count; idx++)
			{
				l30[idx].Latitude  = br.ReadSingle();
				l30[idx].Longitude  = br.ReadSingle();
			}
			br.Close();
		}

		/// <summary>
		/// Uses the same 8-byte point layout as ReadDataFile_l30, read from the .l40 file.
		/// </summary>
		public void ReadDataFile_l40(ref l40Structure[] l40, ref int l40Count, string ChartFile)
		{
			ChartFile += ".l40";
			if(!File.Exists(ChartFile))
			{
				return;
			}
			FileInfo fi = new FileInfo(ChartFile);
			l40Count = (int)(fi.Length / 8);
			BinaryReader br = new BinaryReader(File.Open(ChartFile, FileMode.Open), System.Text.Encoding.ASCII);
			for (int idx = 0; idx < l40Count; idx++)
			{
				l40[idx].Latitude  = br.ReadSingle();
				l40[idx].Longitude = br.ReadSingle();
			}
			br.Close();
		}

		/// <summary>
		/// Each 90-byte record holds five floats (20 bytes), then a 35-character name and a
		/// 35-character details field. For example, a 270-byte file gives 3 records.
		/// </summary>
		public void ReadDataFile_l50(ref l50Structure[] l50, ref int l50Count, string ChartFile)
		{
			ChartFile += ".l50";
			int charCount = 35;
			char[] temparray = new char[charCount];

			if(!File.Exists(ChartFile))
			{
				return;
			}
			FileInfo fi = new FileInfo(ChartFile);

			l50Count = (int)(fi.Length / 90);
			BinaryReader br = new BinaryReader(File.Open(ChartFile, FileMode.Open), System.Text.Encoding.ASCII);
			for (int idx = 0; idx < l50Count; idx++)
			{
				l50[idx].Latitude = br.ReadSingle();
				l50[idx].Longitude = br.ReadSingle();
				l50[idx].Height = br.ReadSingle();
				l50[idx].Spare1 = br.ReadSingle();
				l50[idx].Spare2 = br.ReadSingle();
				charCount = 35;
				temparray = new char[charCount];
				for(int cdx = 0; cdx < charCount; cdx++)
				{
					temparray[cdx] = br.ReadChar();
				}
				l50[idx].Name = new string(temparray).TrimEnd();
				charCount = 35;
				temparray = new char[charCount];
				for(int cdx = 0; cdx < charCount; cdx++)
				{
					temparray[cdx] = br.ReadChar();
				}
				l50[idx].Details = new string(temparray).TrimEnd();
			}
			br.Close();
		}

		/// <summary>
		/// Reads a reference port's full harmonic constants: a 35-character name, a 2-character
		/// reference, latitude and longitude, the time zone and its offset, then an H and g pair
		/// of floats for each of the 69 constituents in cname order. port.constituent must hold
		/// 69 entries. If the file is missing, port is left unchanged.
		/// </summary>
		public void ReadDataFile_lnt(ref FullHarmonics port, string PortFile)
		{
			int charCount = 35;
			char[] temparray = new char[charCount];

			if(!File.Exists(PortFile))
			{
				return;
			}
			// Unlike the other readers, this opens the file with FileAccess.Read; File.Open given
			// only a mode asks for read and write access.
			BinaryReader br = new BinaryReader(File.Open(PortFile, FileMode.Open, FileAccess.Read), System.Text.Encoding.ASCII);
			for(int cdx = 0; cdx < charCount; cdx++)
			{
				temparray[cdx] = br.ReadChar();
			}
			port.portname = new string(temparray).TrimEnd();
			charCount = 2;
			temparray = new char[charCount];
			for(int cdx = 0; cdx < charCount; cdx++)
			{
				temparray[cdx] = br.ReadChar();
			}
			port.portref = new string(temparray).TrimEnd();
			port.lat = br.ReadSingle();
			port.lon = br.ReadSingle();
			port.timezone = br.ReadInt32();
			port.offset = br.ReadSingle();
			// The loop runs to cname.SIZE, so adding or reordering cname members changes which
			// file values land in each constituent.
			for(int idx = 0; idx < (int)cname.SIZE; idx++)
			{
				port.constituent[idx].H = br.ReadSingle();
				port.constituent[idx].g = br.ReadSingle();
			}
			br.Close();
		}

		/// <summary>
		/// Each 165-byte record is northing and easting floats, a 1-character id, then 13 groups of
		/// direction, spring and neap floats (156 bytes). The dir, spring and neap arrays in each
		/// entry must hold 13 values.
		/// </summary>
		public void ReadDataFile_l20(ref l20Structure[] l20, ref int l20Count, string ChartFile)
		{
			ChartFile += ".l20";
			int charCount = 1;
			char[] charArray = new char[charCount];
			if(!File.Exists(ChartFile))
			{
				return;
			}
			FileInfo fi = new FileInfo(ChartFile);

			l20Count = (int)(fi.Length / 165);
			BinaryReader br = new BinaryReader(File.Open(ChartFile, FileMode.Open), System.Text.Encoding.ASCII);
			for (int idx = 0; idx < l20Count; idx++)
			{
				l20[idx].northing = br.ReadSingle();
				l20[idx].easting = br.ReadSingle();
				charCount = 1;
				charArray = new char[charCount];
				for(int cdx = 0; cdx < charCount; cdx++)
				{
					charArray[cdx] = br.ReadChar();
				}
				l20[idx].id = new string(charArray).TrimEnd();
				for(int dir_idx = 0; dir_idx < 13; dir_idx++)
				{
					// The three values for one step are interleaved in the file, not stored as
					// three separate blocks.
					l20[idx].dir[dir_idx] = br.ReadSingle();
					l20[idx].spring[dir_idx] = br.ReadSingle();
					l20[idx].neap[dir_idx] = br.ReadSingle();
				}
			}
			br.Close();
		}

		/// <summary>
		/// Appends one track record and returns 0, or returns -1 on any exception. The record is 35
		/// comment bytes followed by doubles and ints, written with ASCII encoding so that each
		/// comment character takes one byte.
		/// </summary>
		public int UpdateTrack(string strFileName, double hour, int day, int month, int year, double lat, double lon, double speed, double bearing,
			string comment)
		{
			// The record size is 35 comment bytes, then hour as an 8-byte double, three 4-byte
			// ints and four doubles: 35 + 8 + 12 + 32 = 87.
			int tsize = 87;
			char[] strData = new char[35];
			strFileName = strFileName + ".trk";
			FileInfo fi = new FileInfo(strFileName);

			BinaryWriter bw = null;
			try
			{
				// OpenWrite creates the file if needed and keeps any existing content, so earlier
				// records survive.
				bw = new BinaryWriter(fi.OpenWrite(), System.Text.Encoding.ASCII);
				// Rounding the length down to whole records means a partial record at the end gets
				// overwritten. For example, a 180-byte file counts 2 records, so writing starts at
				// byte 174.
				int recordCount = (int)(fi.Length / tsize);
				bw.Seek(recordCount * tsize, SeekOrigin.Begin);
				// A comment longer than 35 characters overflows strData. The catch turns that into
				// a -1 return and closes the file.
				for(int cdx = 0; cdx < comment.Length; cdx++)
				{
					strData[cdx] = comment[cdx];
				}
				for(int cdx = comment.Length; cdx < 35; cdx++)
				{
					strData[cdx] = ' ';
				}
				for(int cdx = 0; cdx < 35; cdx++)
				{
					bw.Write(strData[cdx]);
				}

				bw.Write(hour);
				bw.Write(day);
				bw.Write(month);
				bw.Write(year);
				bw.Write(lat);
				bw.Write(lon);
				bw.Write(speed);
				bw.Write(bearing);
				// Closing flushes the record to the file before 0 is returned.
				bw.Close();
				return 0;
			
			}
			catch
			{
				if(bw != null)
				{
					bw.Close();
				}
				return -1;
			}
		}
	}
}
