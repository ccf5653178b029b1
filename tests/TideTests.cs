using System;
using Xunit;

namespace PocketPlanner.Tests
{
	public class TideTests : WorkingDirectory
	{
		private static double RangeAround(FormMain main, DateTime utc)
		{
			double max = -99;
			double min = 99;
			for(int m = -420; m <= 420; m++)
			{
				double h = main.FHMHeight(utc.AddMinutes(m));
				max = Math.Max(max, h);
				min = Math.Min(min, h);
			}
			return max - min;
		}

		[Fact]
		public void TidePredictionListsAlternatingHighAndLowWatersAndTheRange()
		{
			FormMain main = LoadedMain();
			string[] lines = main.TidePredictionText(main.cht0, new DateTime(2026, 3, 20)).TrimEnd('\n').Split('\n');
			Assert.Equal("Weymouth", lines[0]);
			Assert.Equal("20 Mar 2026", lines[1]);
			Assert.StartsWith("(Range ", lines[lines.Length - 1]);
			Assert.InRange(lines.Length - 3, 3, 5);

			double previousheight = -1;
			double previoustime = -1;
			bool? rising = null;
			for(int idx = 2; idx < lines.Length - 1; idx++)
			{
				string[] parts = lines[idx].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				string[] hhmm = parts[0].Split(':');
				double time = int.Parse(hhmm[0]) + int.Parse(hhmm[1]) / 60.0;
				double height = double.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture);
				if(previoustime >= 0)
				{
					Assert.InRange(time - previoustime, 5.0, 7.5);
					bool up = height > previousheight;
					Assert.NotEqual(rising, up);
					rising = up;
				}
				previoustime = time;
				previousheight = height;
			}
		}

		[Fact]
		public void DaylightSavingListsTheSameWatersAnHourLater()
		{
			FormMain main = LoadedMain();
			DateTime day = new DateTime(2026, 6, 10);
			string[] ut = main.TidePredictionText(main.cht1, day).Split('\n');
			main.config.DayLightSavings = true;
			string summer = main.TidePredictionText(main.cht1, day);
			int compared = 0;
			for(int idx = 2; idx < ut.Length && !ut[idx].StartsWith("("); idx++)
			{
				int hour = int.Parse(ut[idx].Substring(0, 2));
				if(hour < 23)
				{
					Assert.Contains((hour + 1).ToString("00") + ut[idx].Substring(2), summer);
					compared++;
				}
			}
			Assert.True(compared >= 3);
		}

		[Fact]
		public void StreamAtADiamondFollowsItsEntryForTheTimeFromHighWater()
		{
			FormMain main = LoadedMain();
			// Three hours after high water at Dover, between springs and neaps
			DateTime hw = HighWaterNear(main, new DateTime(2026, 3, 24, 12, 0, 0));
			double range = RangeAround(main, hw.AddHours(3));
			Assert.InRange(range, main.cht0.portneaprange, main.cht0.portspringrange);

			l20Structure diamond = main.l20[1];
			tide stream = main.TidalStream(diamond.northing, diamond.easting, hw.AddHours(3));
			Assert.Equal(diamond.dir[9], stream.dir);
			Assert.InRange(stream.rate, diamond.neap[9], diamond.spring[9]);

			// Before high water the stream takes the entry of that hour
			stream = main.TidalStream(diamond.northing, diamond.easting, hw.AddHours(-4));
			Assert.Equal(diamond.dir[2], stream.dir);
		}

		[Fact]
		public void StreamRateIsTheSpringRateAtSpringRangeAndTheNeapRateAtNeapRange()
		{
			FormMain main = LoadedMain();
			DateTime time = HighWaterNear(main, new DateTime(2026, 3, 24, 12, 0, 0)).AddHours(2);
			double range = RangeAround(main, time);
			l20Structure diamond = main.l20[2];

			main.cht0.portspringrange = range;
			main.cht0.portneaprange = range - 2;
			Assert.Equal(diamond.spring[8], main.TidalStream(diamond.northing, diamond.easting, time).rate, 6);

			main.cht0.portspringrange = range + 2;
			main.cht0.portneaprange = range;
			Assert.Equal(diamond.neap[8], main.TidalStream(diamond.northing, diamond.easting, time).rate, 6);

			// No reference port: no stream
			main.refportloaded = false;
			Assert.Equal(0, main.TidalStream(diamond.northing, diamond.easting, time).rate);
		}

		[Fact]
		public void NodalCorrectionsOfM2AndK1StayInDegrees()
		{
			clsOrbitalConstants orbital = new clsOrbitalConstants();
			tide_constituent[] constituents = new tide_constituent[(int)cname.SIZE];
			orbitalelements elements = new orbitalelements();
			orbital.initialiseconstituents(ref constituents);
			foreach(int year in new int[] { 1995, 2004, 2013, 2026, 2031 })
			{
				orbital.FHM_OrbConstants(15, 6, year, ref constituents, ref elements);
				Assert.InRange(Math.Abs(constituents[(int)cname.M2].u), 0, 2.2);
				Assert.InRange(Math.Abs(constituents[(int)cname.K1].u), 0, 12);
				Assert.InRange(constituents[(int)cname.M1].u, 0, 360);
			}
		}
	}
}
