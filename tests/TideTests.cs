/*
 * Checks tide heights, tide tables, tidal streams and the orbital constants behind them. Most
 * tests find a reference-port high water with HighWaterNear and sample FHMHeight minute by minute
 * to measure the range. They then compare stream directions and rates with a diamond's hourly
 * entries, in which entry 6 falls at high water. The last two tests call clsOrbitalConstants
 * directly to check the nodal corrections and the constituent speeds.
 */
using System;
using Xunit;

namespace PocketPlanner.Tests
{
	public class TideTests : WorkingDirectory
	{
		/// <summary>
		/// Samples the height each minute for seven hours either side, 841 points, and returns the
		/// highest less the lowest; the starting -99 and 99 give way to the first sample.
		/// </summary>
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
			// Between the date line and the range line there must be three to five high and low
			// waters.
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
					// Successive waters lie 5 to 7.5 hours apart and alternate higher and lower;
					// rising starts null, so the first comparison always passes.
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
				// The first two characters are the hour; a water at 23:00 or later would move past
				// midnight in summer time, so it is skipped.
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
			// The range three hours after high water must lie between the chart's neap and spring
			// ranges, so the rate should fall between the two.
			Assert.InRange(range, main.cht0.portneaprange, main.cht0.portspringrange);

			l20Structure diamond = main.l20[1];
			tide stream = main.TidalStream(diamond.northing, diamond.easting, hw.AddHours(3));
			// Entry 9 applies three hours after and entry 2 four hours before, which puts entry 6
			// at high water.
			Assert.Equal(diamond.dir[9], stream.dir);
			Assert.InRange(stream.rate, diamond.neap[9], diamond.spring[9]);

			// Before high water the stream takes the entry of that hour
			stream = main.TidalStream(diamond.northing, diamond.easting, hw.AddHours(-4));
			Assert.Equal(diamond.dir[2], stream.dir);

			// On the half hours before high water, as after it, the entry nearer high water
			Assert.NotEqual(diamond.dir[4], diamond.dir[5]);
			Assert.Equal(diamond.dir[5], main.TidalStream(diamond.northing, diamond.easting, hw.AddMinutes(-90)).dir);
			Assert.Equal(diamond.dir[6], main.TidalStream(diamond.northing, diamond.easting, hw.AddMinutes(-30)).dir);
		}

		[Fact]
		public void StreamRateIsTheSpringRateAtSpringRangeAndTheNeapRateAtNeapRange()
		{
			FormMain main = LoadedMain();
			DateTime time = HighWaterNear(main, new DateTime(2026, 3, 24, 12, 0, 0)).AddHours(2);
			double range = RangeAround(main, time);
			l20Structure diamond = main.l20[2];

			// When the spring range equals the measured range, the rate two hours after high water
			// (entry 8) must be exactly the spring rate; making the neap range equal to it below
			// gives the neap rate.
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
				// M2's correction stays within 2.2 degrees and K1's within 12 in every sampled
				// year, and M1's u is kept within 0 to 360.
				Assert.InRange(Math.Abs(constituents[(int)cname.M2].u), 0, 2.2);
				Assert.InRange(Math.Abs(constituents[(int)cname.K1].u), 0, 12);
				Assert.InRange(constituents[(int)cname.M1].u, 0, 360);
			}

			// Each u is odd and each f even in the node's longitude
			orbitalelements node90 = new orbitalelements();
			// Only the node's longitude N is set, so the two calls differ by N alone, at 90 and
			// 270 degrees.
			node90.N = 90;
			orbitalelements node270 = new orbitalelements();
			node270.N = 270;
			tide_constituent[] at90 = new tide_constituent[(int)cname.SIZE];
			orbital.nodalcorrections(ref at90, ref node90);
			orbital.nodalcorrections(ref constituents, ref node270);
			foreach(cname n in new cname[] { cname.Mf, cname.O1, cname.K1, cname.J1, cname.K2 })
			{
				Assert.Equal(-at90[(int)n].u, constituents[(int)n].u, 6);
				Assert.Equal(at90[(int)n].f, constituents[(int)n].f, 6);
			}

			// L2's corrections turn with twice the perigee, so half a turn of it leaves them alone
			orbitalelements perigee30 = new orbitalelements();
			perigee30.p = 30;
			orbitalelements perigee210 = new orbitalelements();
			// 210 less 30 is 180, so twice the perigee differs by 360 and L2's u and f must match.
			perigee210.p = 210;
			orbital.nodalcorrections(ref at90, ref perigee30);
			orbital.nodalcorrections(ref constituents, ref perigee210);
			Assert.Equal(at90[(int)cname.L2].u, constituents[(int)cname.L2].u, 6);
			Assert.Equal(at90[(int)cname.L2].f, constituents[(int)cname.L2].f, 6);
		}

		[Fact]
		public void N2RunsMidwayBetween2N2AndM2()
		{
			// 2N2, N2 and M2 differ in turn by the moon's rate less its perigee's
			tide_constituent[] constituents = new tide_constituent[(int)cname.SIZE];
			new clsOrbitalConstants().initialiseconstituents(ref constituents);
			double m2 = constituents[(int)cname.M2].speed;
			// The speeds step down by 0.5443747 each time: N2 = M2 - 0.5443747 and 2N2 = M2 - 2 ×
			// 0.5443747, which makes N2 their mean.
			Assert.Equal(m2 - 0.5443747, constituents[(int)cname.N2].speed, 6);
			Assert.Equal(m2 - 2 * 0.5443747, constituents[(int)cname._2N2].speed, 6);
		}
	}
}
