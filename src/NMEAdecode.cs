using System;
using System.Globalization;
using System.Windows.Forms;

namespace PocketPlanner
{
	/// <summary>
	/// Summary description for NmeaDecode.
	/// </summary>
	internal class NmeaDecode
	{


		public int commacount(string strData)
		{
			int commas=0;

			char[] c=strData.ToCharArray();

			foreach(char n in c)
			{
				if(n==',')
				{
					commas++;
				}
			}

			return commas;
		}

		public void rmcdecode(string gpsdata, ref double latout, ref double lonout, ref bool fixvalid,ref double sog,ref double cog)
		{

			int commas=0;
			commas=commacount(gpsdata);
			double degrees;
			double minutes;
		
			string[] gpsarr=new string[13];

			///$GPRMC Recommended minimum specific GPS/Transit data
			gpsarr=gpsdata.Split(',');

			string sGPRMC, utc,valid,lat,north,lon,east,speed,course,date,variation;
			
			sGPRMC= gpsarr[0];

            utc=gpsarr[1];

			valid=gpsarr[2];

			lat=gpsarr[3];

			north=gpsarr[4];

			lon=gpsarr[5];

			east=gpsarr[6];

			speed=gpsarr[7];

			course=gpsarr[8];

			date=gpsarr[9];

			variation=gpsarr[10];

			// A receiver without a fix leaves the position fields empty, so there is no position
			// to read and fixvalid keeps the caller's reset value.
			if(lat=="" || lon=="")
			{
				return;
			}

			// Latitude is ddmm.mmm, so the first two characters are degrees; longitude below uses
			// three.
			degrees=Convert.ToDouble(gpsarr[3].Substring(0,2), CultureInfo.InvariantCulture);

			minutes=Convert.ToDouble(gpsarr[3].Substring(2), CultureInfo.InvariantCulture);

			if(gpsarr[4].Equals("N"))
			{
				latout=degrees + minutes/60;
			}
			else
			{
				latout=-1 * (degrees + minutes/60);
			}

			degrees=Convert.ToDouble(gpsarr[5].Substring(0,3), CultureInfo.InvariantCulture);

			minutes=Convert.ToDouble(gpsarr[5].Substring(3), CultureInfo.InvariantCulture);

			if(gpsarr[6].Equals("E"))
			{
				lonout=degrees + minutes/60;
			}
			else
			{
				lonout=-1 * (degrees + minutes/60);
			}
			
			// fixvalid is only set true here, never cleared, so callers must reset it before each
			// sentence.
			if(gpsarr[2].Equals("A"))
			{
				fixvalid=true;
			}

			// A stationary receiver may leave speed or course empty; they then keep their values.
			if(speed!="")
			{
				sog=Convert.ToDouble(gpsarr[7], CultureInfo.InvariantCulture);
			}

			if(course!="")
			{
				cog=Convert.ToDouble(gpsarr[8], CultureInfo.InvariantCulture);
			}

		}

		

		
	}

}
