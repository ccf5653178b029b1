/*
 * Offers the arithmetic used for plotting courses and tides: bearing and distance between
 * positions, splitting a speed or distance into north and east parts, and rebuilding a position
 * from them. It also formats and parses latitude and longitude strings, computes NMEA checksums,
 * turns dates into day-of-year numbers and steps them back, and converts decimal hours to clock
 * text. sortresults walks one day of per-minute tide heights and lists each high and low, using
 * dectimetohrsmins for the times. Angles are in degrees, measured clockwise from north (the +y
 * axis) with x as east, and distances in nautical miles, where one minute of latitude is one mile.
 */
using System;
using System.Windows.Forms;


namespace PocketPlanner
{
	/// <summary>
	/// Summary description for clsNeptune.
	/// </summary>
	internal class clsNeptune
	{


		/// <summary>
		/// Gives the bearing in degrees of the vector (x, y), clockwise from +y. Each quadrant uses
		/// whichever arctangent ratio stays positive and adds the quadrant's base angle.
		/// </summary>
		public void anglefromxy(double x, double y, ref double angle)
		{
			double pi;
			double radtodeg;
			double h;


			pi = System.Math.Atan2(1, 1) * 4.0; //3.14159265358
			radtodeg = 360.0 / (2 * pi);//57.29577951308232

			h = System.Math.Sqrt((y * y) + (x * x));

			// Example: x=1, y=-1 takes the y<0 branch: atan(1) + pi/2 = 135 degrees; x=-1, y=1
			// gives atan(1) + 3pi/2 = 315 degrees.
			if (x > 0)
			{
				if (y > 0)
				{
					angle = (System.Math.Atan(x / y));
				}

				if (y < 0)
				{
					angle = (System.Math.Atan(System.Math.Abs(y / x)) + pi / 2);
				}

				if (y == 0)
				{
					angle = (pi / 2);
				}
			}

			if (x < 0)
			{
				if (y > 0)
				{
					angle = (System.Math.Atan(System.Math.Abs(y / x)) + ((3 * pi) / 2));
				}

				if (y < 0)
				{
					angle = (System.Math.Atan(System.Math.Abs(x / y)) + (pi));
				}
				if (y == 0)
				{
					angle = ((3 * pi) / 2);
				}
			}

			if (x == 0)
			{
				if (y > 0)
				{
					angle = 0;
				}

				if (y < 0)
				{
					angle = pi;
				}
			}
			angle = angle * radtodeg;// angle in degrees
		}

		/// <summary>
		/// Builds the NMEA checksum: XOR of every character after '$' up to the first '*', or to
		/// the end when there is no '*'. Example: "$AB*" gives 0x41 ^ 0x42 = 0x03, returned as
		/// "03".
		/// </summary>
		public string GetChecksum(string sentence)
		{
			Int16 checksum = 0;
			char data;

			foreach (char element in sentence)
			{
				data = element;

				if (data == '$')
				{
					continue;
				}

				if (data == '*')
				{
					break;
				}

				// Assigning the byte while the running value is zero gives the same result as XOR
				// with zero.
				if (checksum == 0)
				{
					checksum = System.Convert.ToByte(data);
				}
				else
				{
					checksum = (System.Byte)(checksum ^ System.Convert.ToByte(data));
				}


			}

			// X2 gives two upper-case hex digits, so values below 16 keep a leading zero.
			return (checksum.ToString("X2"));

		}

		/// <summary>
		/// Maps minutes from high water (-420 to 420) to one of 13 hourly slots, 0 to 12, plus the
		/// minutes left in that slot. Values outside that span leave entry and minsleft unchanged.
		/// </summary>
		public void calcslot(int minsfromHW, ref int entry, ref int minsleft)
		{
			//calc slot and mins remaining for each npt.
			int bin;

			bin = 60;

			// The bands before high water mirror those after it, so every minute from -420 to 420
			// falls in one band; -30 and 30 fall in slot 6, -90 in slot 5 and 90 in slot 7.
			if ((minsfromHW > -421) & (minsfromHW < -330))
			{
				entry = 0;
				// Example: -100 minutes falls in slot 4, and (100 - 30) % 60 gives 10 minutes
				// left.
				minsleft = (System.Math.Abs(minsfromHW) - 30) % bin;

			}

			if ((minsfromHW > -331) & (minsfromHW < -270))
			{
				entry = 1;
				minsleft = (System.Math.Abs(minsfromHW) - 30) % bin;
			}

			if ((minsfromHW > -271) & (minsfromHW < -210))
			{
				entry = 2;
				minsleft = (System.Math.Abs(minsfromHW) - 30) % bin;
			}

			if ((minsfromHW > -211) & (minsfromHW < -150))
			{
				entry = 3;
				minsleft = (System.Math.Abs(minsfromHW) - 30) % bin;
			}

			if ((minsfromHW > -151) & (minsfromHW < -90))
			{
				entry = 4;
				minsleft = (System.Math.Abs(minsfromHW) - 30) % bin;
			}


			if ((minsfromHW > -91) & (minsfromHW < -30))
			{
				entry = 5;
				minsleft = (System.Math.Abs(minsfromHW) - 30) % bin;
			}

			if ((minsfromHW > -31) & (minsfromHW < 31))
			{
				entry = 6;
				// The middle slot is centred on high water: -10 gives 30 - (-10) = 40 minutes
				// left.
				minsleft = 30 - (minsfromHW);
			}


			if ((minsfromHW > 30) & (minsfromHW < 91))
			{
				entry = 7;
				// After high water the count runs the other way: 100 gives slot 8 and 60 - (70 %
				// 60) = 50 minutes left.
				minsleft = 60 -((System.Math.Abs(minsfromHW) - 30) % bin);
			}

			if ((minsfromHW > 90) & (minsfromHW < 151))
			{
				entry = 8;
				minsleft = 60 -((System.Math.Abs(minsfromHW) - 30) % bin);
			}

			if ((minsfromHW > 150) & (minsfromHW < 211))
			{
				entry = 9;
				minsleft = 60 -((System.Math.Abs(minsfromHW) - 30) % bin);
			}

			if ((minsfromHW > 210) & (minsfromHW < 271))
			{
				entry = 10;
				minsleft = 60 -((System.Math.Abs(minsfromHW) - 30) % bin);
			}

			if ((minsfromHW > 270) & (minsfromHW < 331))
			{
				entry = 11;
				minsleft = 60 -((System.Math.Abs(minsfromHW) - 30) % bin);
			}

			if ((minsfromHW > 330) & (minsfromHW < 421))
			{
				entry = 12;
				minsleft = 60 -((System.Math.Abs(minsfromHW) - 30) % bin);
			}




		}

		/// <summary>
		/// Splits a magnitude at a bearing (degrees) into its east part (xcomp, sine) and north
		/// part (ycomp, cosine). Example: 90 degrees and 2 knots give xcomp 2 and ycomp about 0.
		/// </summary>
		public void components(ref double angle, ref double value, ref double xcomp, ref double ycomp)
		{

			double radangle=0;
			// angle must be in degrees 0 - 360

            double pi;

			pi = System.Math.Atan2(1, 1) * 4.0; //3.14159265358
			
            radangle = ((2.0 * angle) / 360.0) * pi; //convert to radians

			ycomp = value * System.Math.Cos(radangle);
			xcomp = value * System.Math.Sin(radangle);


		}


		/// <summary>
		/// Returns the day of the year. Zero or negative inputs, or a month above 12, return 0. The
		/// day is not checked against the month's length.
		/// </summary>
		public int daynumber(int month, int day, int year)
		{
			int d;

			d = 0;
			if (day <= 0)
			{
				return 0;
			}

			if (year <= 0)
			{
				return 0;
			}

			if (month <= 0)
			{
				return 0;
			}

			switch (month)
			{
				case 1:
					d = day;
					return d;
				case 2:
					d = 31 + day;
					return d;
				case 3:
					// Each offset counts the days in the earlier months, plus one from March on in
					// a leap year. Example: 1 March in a leap year gives 60 + 1 = 61.
					if (isaleapyear(year))
					{
						d = day + 60;
					}
					else
					{
						d = day + 59;
					}

					return d;
				case 4:
					if (isaleapyear(year))
					{
						d = day + 91;
					}
					else
					{
						d = day + 90;
					}
					return d;
				case 5:
					if (isaleapyear(year))
					{
						d = day + 121;
					}
					else
					{
						d = day + 120;
					}
					return d;
				case 6:
					if (isaleapyear(year))
					{
						d = day + 152;
					}
					else
					{
						d = day + 151;
					}
					return d;
				case 7:
					if (isaleapyear(year))
					{
						d = day + 182;
					}
					else
					{
						d = day + 181;
					}
					return d;
				case 8:
					if (isaleapyear(year))
					{
						d = day + 213;
						return d;
					}
					else
					{
						d = day + 212;
					}
					return d;
				case 9:
					if (isaleapyear(year))
					{
						d = day + 244;
					}
					else
					{
						d = day + 243;
					}
					return d;
				case 10:
					if (isaleapyear(year))
					{
						d = day + 274;
					}
					else
					{
						d = day + 273;
					}
					return d;
				case 11:
					if (isaleapyear(year))
					{
						d = day + 305;
					}
					else
					{
						d = day + 304;
					}
					return d;
				case 12:
					if (isaleapyear(year))
					{
						d = day + 335;
					}
					else
					{
						d = day + 334;
					}
					return d;
				default:
					return 0;

			}


		}

		/// <summary>
		/// Writes decimal hours as "HH:MM" text into msg and always returns 1. A value above 24 is
		/// reduced by 24 once.
		/// </summary>
		public int dectimetohrsmins(double t, ref string msg)
		{
			double d;
			int h, m;
			string mins="";
			string hours="";
            
			if (t > 24)
			{
				t = t - 24;
			}

			// Adding half a minute makes the truncation below round to the nearest minute.
			// Example: 13.5 becomes 13.508333, so h=13, d=30.5 and m=30, giving "13:30".
			t = t + 0.008333; // add 30 secs for rounding 0-60 sec=0-0.01666

			h = (int)t;
			d = (t - h) * 60;
            m = (int)d;

			if (m == 0)
			{
				mins = String.Format(":00");
			}

			if (m > 0 && m < 10)
			{
				mins = String.Format(":0{0}", m);
			}

			if (m > 9)
			{
				mins = String.Format(":{0}", m);
			}

           

			//now for hours

            if (h == 0)
            {
                hours = String.Format("00");
            }

            if (h > 0 && h < 10)
            {
                hours = String.Format("0{0}", h);
            }

            if (h >= 10)
            {
                hours = String.Format("{0}", h);
            }

			msg = hours + mins;
			
			return 1;
		}

		/// <summary>
		/// The factor is pi/180.
		/// </summary>
		public double degtorads(double C)
		{
			double C1;

			C1 = C * 0.017453292519943;

			return C1;
		}

		/// <summary>
		/// Gregorian rule: 1900 is not a leap year, but 2000 and 2024 are.
		/// </summary>
		public bool isaleapyear(int y)
		{

			return (((y % 4 == 0) && (y % 100 != 0)) || (y % 400 == 0));

		}

		/// <summary>
		/// Scans 1440 minutes of tide heights in row 1 of results and lists each turning point in
		/// strpredictions. Entry 0 holds the date. Each later entry holds "HH:MM   height", with
		/// the time measured in hours from the start column. The return value is the count of date
		/// and turning-point entries.
		/// </summary>
		public int sortresults(int day, int month ,int year, int noofdays, bool daylightsaving, 
			ref double tiderange,ref double tidemax, ref double[,] results, string[] strpredictions)
		{
			const bool use_summer_time=true;
			const int no_of_mins_in_day = 1440;
		
			double max;
			double min;
			int noofpredictions;       
			int start_time=0;
			int dst_start=420;
			int nst_start=480;
			int boat1;
			int offset;
			int count;
			int minute_count=0;
			double time_y,time_n;
			string ystring,nstring;
		
			bool daylight_savings;
            
			System.DateTime start_date;
			System.DateTime actual_date;
    
    
			boat1=1;

			max=0;
			min=99;
			noofpredictions=0;

			daylight_savings=daylightsaving;

    
			start_date=new System.DateTime(year,month,day,0,0,0);

			actual_date=start_date;

			// With daylight saving on the scan starts at column 420, otherwise at 480.
			if(!daylight_savings)
			{
				start_time=nst_start;
			}
			else if(daylight_savings==use_summer_time)
			{
				start_time=dst_start;
			}

			strpredictions[noofpredictions]=String.Format("{0:dd MMM yyyy}",actual_date);

			noofpredictions++;

			// The loop reads up to column offset + 1, so results needs at least start_time + 1442
			// columns in row 1.
			offset=start_time+no_of_mins_in_day;

			for(count=start_time;count<offset;count++)
			{
				minute_count++;

				// A low water is a value below both of its neighbours. The comparisons are strict,
				// so the turning value is the middle column count+1.
				if(results[boat1,count]>results[boat1,count+1] && results[boat1,count+1]<results[boat1,count+2])
				{
					// Max and min are taken from the turning value printed next to the time.
					if(min>results[boat1,count+1])
					{
						min=results[boat1,count+1];
					}


					if(max<results[boat1,count+1])
					{
						max=results[boat1,count+1];
					}
					

					// minute_count is count+1 - start_time, so the turning point's column, less
					// the start, is turned into hours. Example: 390 minutes gives 6.5, shown as
					// "06:30".
					time_y=minute_count * 24.0/no_of_mins_in_day;
                    
					ystring=String.Format("{0:0.00}",results[boat1,count+1]);

					dectimetohrsmins(time_y,ref strpredictions[noofpredictions]);

					strpredictions[noofpredictions]=strpredictions[noofpredictions] + "   " + ystring;

					noofpredictions++;
                   
				}
         
            
				// A high water is a value above both of its neighbours.
				if(results[boat1, count] < results[boat1, count+1] && results[boat1, count+2] < results[boat1, count+1])
				{
                
					if(min>results[boat1, count+1])
					{
						min=results[boat1, count+1];
					}

					if(max<results[boat1, count+1])
					{
						max=results[boat1, count+1];
					}


					time_n=minute_count * 24.0/no_of_mins_in_day;

					nstring=String.Format("{0:0.00}",results[boat1, count+1]);

					dectimetohrsmins(time_n,ref strpredictions[noofpredictions]);

					strpredictions[noofpredictions]=strpredictions[noofpredictions] + "   " + nstring;

					noofpredictions++;

				}
            
            

			}

        
		// The range spans the lowest and highest turning values found in the day.
		tiderange=max-min;
		tidemax=max;

		string rangestring;

		rangestring=String.Format("{0:0.00}",tiderange);

		// The range line goes after the last counted entry and is not included in the returned
		// count.
		strpredictions[noofpredictions]="(Range " +  rangestring + ")";

		return noofpredictions;

		}

		/// <summary>
		/// Steps a day-of-year counter back by one. Day 1 wraps to the last day of the previous
		/// year, for example 366 when that year is a leap year.
		/// </summary>
		public void subtractaday(ref int day, ref int year)
		{
			//adjust date stepping counter
			int d=day;
			d=d-1;
			if(d<=0)
			{
                year=year-1;
				if(isaleapyear(year))
				{
					day=366;
				}
				else
				{
					day=365;
				}
			}

			else
			{
              day=day-1;
			}
		}


		/// <summary>
		/// Converts (x, y) to a radius r and a bearing theta in degrees clockwise from +y, using
		/// the same quadrant rules as anglefromxy.
		/// </summary>
		public void whichquadrant(double x, double y, ref double r, ref double theta)
		{
			int u1;
			double angle;
			double pi;
			double radtodeg;


			u1 = 0;
			angle = 0;
			pi = System.Math.Atan2(1, 1) * 4.0; //3.14159265358

			radtodeg = 360.0 / (2 * pi);//57.29577951308232
						
			r = System.Math.Abs(System.Math.Sqrt((y * y) + (x * x)));

			if (x > 0)
			{
				u1 = 1;
			}

			if (x < 0)
			{
				u1 = -1;
			}

			if (x == 0)
			{
				u1 = 0;
			}

			switch (u1)
			{
				case 1: // x>0
					if (y > 0)
					{
						angle = (System.Math.Atan(x / y));
					}
					if (y < 0)
					{
						angle = (System.Math.Atan(System.Math.Abs(y / x)) + pi / 2);
					}

					if (y == 0)
					{
						angle = (pi / 2);
					}
					break;
				case -1: //x<0
					if (y > 0)
					{
						angle = (System.Math.Atan(System.Math.Abs(y / x)) + ((3 * pi) / 2));
					}

					if (y < 0)
					{
						angle = (System.Math.Atan(System.Math.Abs(x / y)) + (pi));
					}

					if (y == 0)
					{
						angle = ((3 * pi) / 2);
					}
					break;
				case 0: //x=0
					if (y > 0)
					{
						angle = 0;
					}
					if (y < 0)
					{
						angle = pi;
					}
					break;
			}


			theta = angle * radtodeg;// angle now in degrees
            
		}

		/// <summary>
		/// Brings an angle into the range 0 to under 360: -30 becomes 330, 725 becomes 5, and 360
		/// becomes 0.
		/// </summary>
		public double within360(double angle)
		{

			if (angle < 0)
			{
				while (angle < 0)
				{
					angle = angle + 360;
				}
			}


			if (angle > 360)
			{
				while (angle > 360)
				{
					angle = angle - 360;

				}
			}

			if (angle == 360)
			{
				angle = 0;
			}

			return angle;
		}

		/// <summary>
		/// Plane-sailing estimate: the latitude difference in minutes gives miles north, and the
		/// longitude difference is scaled by the cosine of the mean latitude to give miles east.
		/// Distance and bearing then follow from that triangle.
		/// </summary>
		public void pointtopoint(double startlat, double startlong, double destlat, double destlong, ref double distance, ref double bearing)
		{
			double dlt;
			double dln;
			double meanlat;
			double h;
			double angle;
			double pi;
			double radtodeg;
			angle = 0;
			dlt = 0;
			dln = 0;


			h = 0;
			pi = System.Math.Atan2(1, 1) * 4.0; //3.14159265358
			radtodeg = 360.0 / (2 * pi);//57.29577951308232

			if (startlat > destlat)
			{
				// In every branch dlt equals (destlat - startlat) * 60, which is positive when
				// heading north.
				dlt = (startlat - destlat) * -1 * 60;
			}

			if (startlat < destlat)
			{
				dlt = (destlat - startlat) * 60;
			}

			if (startlat == destlat)
			{ //same lat no dif
				dlt = 0;
			}


			if (startlong < destlong)
			{
				dln = destlong - startlong;
			}
			if (startlong > destlong)
			{
				dln = -1 * (startlong - destlong);
			}

			if (startlong == destlong)
			{
				dln = 0;
			}

			meanlat = degtorads((startlat + destlat) / 2);

			// Example: 1 degree of longitude at a mean latitude of 60 gives 0.5 * 60 = 30 miles of
			// departure.
			h = dln * System.Math.Cos(meanlat);

			h = h * 60;

			distance = System.Math.Sqrt((h * h) + (dlt * dlt));

			// Uses the same quadrant rules as anglefromxy, with h as east and dlt as north.
			// Example: going 1 degree due north gives h=0 and dlt=60, so distance is 60 and
			// bearing is 0.
			if (h > 0)
			{
				if (dlt > 0)
				{
					angle = System.Math.Atan(h / dlt);
				}

				if (dlt < 0)
				{
					angle = (System.Math.Atan(System.Math.Abs(dlt / h)) + pi / 2);
				}

				if (dlt == 0)
				{
					angle = pi / 2;
				}
			}

			else	if (h < 0)
			{
				if (dlt > 0)
				{
					angle = (System.Math.Atan(System.Math.Abs(dlt / h)) + ((pi * 3) / 2));
				}

				if (dlt < 0)
				{
					angle = (System.Math.Atan(System.Math.Abs(h / dlt)) + pi);
				}

				if (dlt == 0)
				{
					angle = (pi * 3) / 2;
				}

			}

			else if (h == 0)
			{
				if (dlt > 0)
				{
					angle = 0;
				}
				if (dlt < 0)
				{
					angle = pi;
				}
			}



			bearing = angle * radtodeg; //angle now in degs
		}

		/// <summary>
		/// Splits a distance along a bearing in degrees into north (dlat) and east (dlong) parts.
		/// Always returns 0.
		/// </summary>
		public int dlatdlong(double angle, double distance, ref double dlat, ref double dlong)
		{
			angle = degtorads(angle);//angle now in radians
			dlat = distance * System.Math.Cos(angle);
			dlong = distance * System.Math.Sin(angle);
			return 0;
		}

		/// <summary>
		/// Reverses pointtopoint's flat-earth step: dlat miles become degrees by dividing by 60,
		/// and east miles are widened by the start latitude's cosine. dlong comes before dlat in
		/// the parameter list.
		/// </summary>
		public void newposfromdlatdlong(double startlat, double startlong, double dlong,double dlat, ref double destlat, ref double destlong)
		{
			//dlat & dlong in nm, lat & long in degrees
			double d;

			destlat=startlat + dlat/60;
			// Example: 30 miles east at latitude 60 gives 30 / 0.5 = 60 minutes, so 1 degree.
			d=dlong/System.Math.Cos(degtorads(startlat));
			d=d/60;
			destlong=startlong + (d);
		}

		/// <summary>
		/// Formats a signed decimal latitude as "DD.MM.mmN" or "DD.MM.mmS": degrees, whole minutes,
		/// then hundredths of a minute.
		/// </summary>
		public void convert_lat_dec2deg(double latin, ref string latout)
		{
			bool south;
			double a;
			double b;

			if(latin>=0)
			{
				south=false;
			}
			else
			{
				south=true;
			}

			a=System.Math.Floor(System.Math.Abs(latin));
			// Minutes are rounded to hundredths. Example: 50.5 gives a=50 and b=3000/100=30, so
			// "50.30.00N"; -5.25 gives "05.15.00S".
			b=System.Math.Round((System.Math.Abs(latin)-a)*6000)/100;
			if(a<10)
			{
			latout="0";
			}
			else
			{
				latout="";
			}
			latout= latout + System.Math.Round(a,0) + ".";

			latout=latout + b.ToString("00.00");
			
			if(south)
			{
				latout=latout + "S";
			}
			else
			{
				latout=latout + "N";
			}


		}

		/// <summary>
		/// Same layout as the latitude text, ending in E or W. Degrees are padded only below 10, so
		/// 5 shows as "05" and 120 as "120".
		/// </summary>
		public void convert_long_dec2deg(double longin, ref string longout)
		{
			bool west;
			double a;
			double b;

			if(longin>=0)
			{
				west=false;
			}
			else
			{
				west=true;
			}

			a=System.Math.Floor(System.Math.Abs(longin));
			b=System.Math.Round((System.Math.Abs(longin)-a)*6000)/100;

			if(a<10)
			{
				longout="0";
			}
			else
			{
				longout="";
			}

			longout=longout + Math.Round(a,0) + ".";

			longout=longout + b.ToString("00.00");


			if(west)
			{
				longout=longout + "W";
			}
			else
			{
				longout=longout + "E";
			}

		}

		/// <summary>
		/// Parses the "DD.MM.mmN/S" text back to signed decimal degrees. The text must have three
		/// dot-separated parts after the letter is removed, or the array index fails.
		/// </summary>
		public double convert_lat_deg2dec(string latin)
		{
			double b;
			double b1;
			bool south;
			string [] arr;
			int i;
			b=0;
			b1=0;
			south=false;

			i=latin.IndexOf("S");
			if(i>-1)
			{
				south=true;
				latin=latin.Substring(0,i).Trim();
			}

			i=latin.IndexOf("N");
			if(i>-1)
			{
				south=false;
				latin=latin.Substring(0,i).Trim();
			}
			
			arr=latin.Split('.');
			b=Convert.ToDouble(arr[0]);
			// Example: "50.30.00N" gives 50 + (30 + 0/100)/60 = 50.5.
			b1=Convert.ToDouble(arr[1]) + Convert.ToDouble(arr[2])/100;
			b1=b1/60;

			b=b+b1;
			if(south)
			{
				b=b*-1;
			}

			return b;
		}

		/// <summary>
		/// Same parsing as the latitude form, with W giving a negative value.
		/// </summary>
		public double convert_long_deg2dec(string longin)
		{

			double b;
			double b1;
			bool west;
			string [] arr;
			int i;
			b=0;
			b1=0;
			west=false;

			i=longin.IndexOf("W");
			if(i>-1)
			{
				west=true;
				longin=longin.Substring(0,i).Trim();
			}

			i=longin.IndexOf("E");
			if(i>-1)
			{
				west=false;
				longin=longin.Substring(0,i).Trim();
			}

			arr=longin.Split('.');
			b=Convert.ToDouble(arr[0]);
			b1=Convert.ToDouble(arr[1]) + Convert.ToDouble(arr[2])/100;
			b1=b1/60;


            b=b+b1;
			if(west)
			{
				b=b*-1;
			}

            return b;

		}
	


	}

}
