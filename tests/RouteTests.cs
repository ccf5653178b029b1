/*
 * Covers waypoint files and routes: entering waypoints through the current-position dialog and
 * reading them back with clsData, building routes in the create-route dialog, and planning legs
 * with PlanRoute against the tidal streams. RouteThrough builds its route by selecting each
 * waypoint and pressing Add as a user would. It then copies the resulting legs into a loaded main
 * window before planning. Waypoint files start absent because the working copy leaves out every
 * .way file.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace PocketPlanner.Tests
{
	public class RouteTests : WorkingDirectory
	{
		private const string ChartPath = "Program Files/PocketPlanner/Charts/";

		/// <summary>
		/// Saves one waypoint to the named file through the dialog's first menu item, expecting
		/// exactly one message box and an OK result.
		/// </summary>
		private static void AddWaypoint(string file, string name, string lat, string lon)
		{
			FormCurrentPosition fcp = new FormCurrentPosition();
			fcp.waypointFile = file;
			fcp.Show();
			fcp.textName.Text = name;
			fcp.textLat.Text = lat;
			fcp.textLong.Text = lon;
			Assert.Equal(1, AnswerMessageBoxes(delegate { fcp.Menu.MenuItems[0].PerformClick(); }));
			Assert.Equal(DialogResult.OK, fcp.DialogResult);
			fcp.Close();
		}

		/// <summary>
		/// A route through the waypoints, built in FormWayCreateRoute as a user adds them.
		/// </summary>
		private static FormMain RouteThrough(params double[] latlon)
		{
			FormMain main = LoadedMain();
			// Values come in latitude, longitude pairs, so an odd trailing value is ignored; three
			// pairs give three waypoints and two legs.
			for(int idx = 0; idx < latlon.Length / 2; idx++)
			{
				main.way[idx].Name = "WP" + idx;
				main.way[idx].Latitude = latlon[2 * idx];
				main.way[idx].Longitude = latlon[2 * idx + 1];
			}
			main.wayCount = latlon.Length / 2;
			FormWayCreateRoute fr = new FormWayCreateRoute();
			fr.way = main.way;
			fr.wayCount = main.wayCount;
			fr.waypointFile = "route.way";
			fr.Show();
			ListBox waypoints = (ListBox)fr.Controls["listBox1"];
			Button add = (Button)fr.Controls["buttonAdd"];
			for(int idx = 0; idx < main.wayCount; idx++)
			{
				// Selecting each list entry in turn and pressing Add appends that waypoint, so the
				// route follows the order of the pairs.
				waypoints.SelectedIndex = idx;
				add.PerformClick();
			}
			main.leg = fr.leg;
			main.NoOfLegs = fr.NoOfLegs;
			fr.Close();
			return main;
		}

		[Fact]
		public void WaypointsSavedByTheDialogReadBackFromTheFile()
		{
			FormCurrentPosition fcp = new FormCurrentPosition();
			fcp.waypointFile = "";
			fcp.Show();
			fcp.textFileName.Text = "Home";
			// With no file open, Create File adds ".way" to the typed name, shows one message and
			// makes the result the dialog's file.
			Assert.Equal(1, AnswerMessageBoxes(delegate { ((Button)fcp.Controls["buttonCreateFile"]).PerformClick(); }));
			Assert.Equal("Home.way", fcp.waypointFile);
			fcp.Close();

			// The first entry of a new, empty file, then a second one
			AddWaypoint("Home.way", "Portland Bill", "50.30.00N", "002.10.00W");
			AddWaypoint("Home.way", "Anvil Point", "50.35.50N", "001.57.30W");
			// An entry with no position gets a message and is not added
			fcp = new FormCurrentPosition();
			fcp.waypointFile = "Home.way";
			fcp.Show();
			fcp.textName.Text = "Nowhere";
			// Only a name is filled in, so the latitude and longitude boxes stay empty.
			Assert.Equal(1, AnswerMessageBoxes(delegate { fcp.Menu.MenuItems[0].PerformClick(); }));
			Assert.Equal(DialogResult.None, fcp.DialogResult);
			fcp.Close();
			// A name longer than the file's 35-character field is cut to fit
			AddWaypoint("Home.way", "Portland Harbour North Ship Channel Buoy", "50.35.00N", "002.25.00W");

			// Opened again, the dialog lists each waypoint once
			FormCurrentPosition again = new FormCurrentPosition();
			again.waypointFile = "Home.way";
			again.Show();
			Assert.Equal(3, ((ListBox)again.Controls["listBox1"]).Items.Count);
			again.Close();

			wayStructure[] way = new wayStructure[200];
			int wayCount = 0;
			new clsData().ReadDataFile_way(ref way, ref wayCount, ChartPath + "Home.way");
			Assert.Equal(3, wayCount);
			Assert.Equal("Portland Bill", way[0].Name);
			// "50.30.00N" gives 50 + 30/60 = 50.5, and "002.10.00W" gives -(2 + 10/60) =
			// -2.1666667, west being negative.
			Assert.Equal(50.5, way[0].Latitude, 5);
			Assert.Equal(-2.1666667, way[0].Longitude, 5);
			Assert.Equal("Anvil Point", way[1].Name);
			// "50.35.50N" reads as 50 + 35.50/60 = 50.5916667, and "001.57.30W" as -(1 + 57.30/60)
			// = -1.955, so the last field is hundredths of a minute, not seconds.
			Assert.Equal(50.5916667, way[1].Latitude, 5);
			Assert.Equal(-1.955, way[1].Longitude, 5);
			// The 40-character name keeps its first 35 characters, ending at "Channel".
			Assert.Equal("Portland Harbour North Ship Channel", way[2].Name);
			Assert.Equal(50.5833333, way[2].Latitude, 5);
		}

		[Fact]
		public void CreateRouteOnAFileWithNoWaypointsOpensAndAddsNothing()
		{
			FormWayCreateRoute fr = new FormWayCreateRoute();
			fr.waypointFile = "empty.way";
			fr.wayCount = 0;
			fr.Show();
			((Button)fr.Controls["buttonAdd"]).PerformClick();
			Assert.Equal(0, fr.NoOfRoutePoints);
			Assert.Empty(((ListBox)fr.Controls["listBox2"]).Items);
			fr.Close();
		}

		[Fact]
		public void RemoveLastPointRemovesTheLastOfARouteThatRepeatsAWaypoint()
		{
			FormWayCreateRoute fr = new FormWayCreateRoute();
			fr.way[0].Name = "Out";
			fr.way[1].Name = "Back";
			fr.wayCount = 2;
			fr.waypointFile = "route.way";
			fr.Show();
			ListBox waypoints = (ListBox)fr.Controls["listBox1"];
			ListBox route = (ListBox)fr.Controls["listBox2"];
			// Out, back and out again
			for(int idx = 0; idx < 3; idx++)
			{
				// idx % 2 runs 0, 1, 0, which gives Out, Back, Out.
				waypoints.SelectedIndex = idx % 2;
				((Button)fr.Controls["buttonAdd"]).PerformClick();
			}

			// The last point goes, though the same name stands earlier in the route
			fr.Menu.MenuItems[2].PerformClick();
			Assert.Equal(2, route.Items.Count);
			Assert.Equal("Out", route.Items[0]);
			Assert.Equal("Back", route.Items[1]);
			Assert.Equal(1, fr.NoOfLegs);
			fr.Close();
		}

		[Fact]
		public void TwoLegPlanSteersAcrossTheStreamAndLeavesEachLegAtTheLastArrival()
		{
			FormMain main = RouteThrough(50.62, -2.0, 50.35, -2.1, 50.60, -1.7);
			Assert.Equal(2, main.NoOfLegs);
			// Streams running east from just after high water, between springs and neaps
			DateTime dep = HighWaterNear(main, new DateTime(2026, 3, 24, 15, 0, 0)).AddMinutes(30);
			string plan = main.PlanRoute(8.0, dep);

			Assert.Contains("Leg 1", plan);
			Assert.Contains("Leg 2", plan);
			Assert.Equal(dep, main.leg[0].depdatetime);
			// Leg 2 departs at leg 1's arrival time.
			Assert.Equal(main.leg[0].arrdatetime, main.leg[1].depdatetime);
			for(int n = 0; n < 2; n++)
			{
				Assert.True(main.leg[n].noofcalcs > 0);
				// Over the ground each leg covers exactly its range; the stream changes only the
				// heading and the distance through the water.
				Assert.Equal(main.leg[n].range, main.leg[n].distOG);
				// A stream across the leg must turn the course to steer more than two degrees away
				// from the bearing.
				Assert.True(Math.Abs(main.leg[n].cts - main.leg[n].bearing) > 2.0);
				// Journey time is the distance through the water divided by the speed of 8.0
				// passed to PlanRoute.
				Assert.Equal(main.leg[n].distthrowater / 8.0, main.leg[n].journeytime, 6);
				Assert.Equal(main.leg[n].destlat, main.leg[n].CTS[1].lat);
			}
			// Leg 1 heads south across an east-going stream, so it steers west of its bearing
			Assert.True(main.leg[0].cts > main.leg[0].bearing);
		}

		[Fact]
		public void WithNoStreamTheCourseToSteerIsTheBearing()
		{
			FormMain main = RouteThrough(50.62, -2.0, 50.35, -2.1);
			// Clearing the reference-port flag leaves no stream, as TidalStream's rate of zero in
			// TideTests shows.
			main.refportloaded = false;
			main.PlanRoute(5.0, new DateTime(2026, 3, 24, 13, 0, 0));
			Assert.Equal(main.leg[0].bearing, main.leg[0].cts, 6);
			Assert.Equal(main.leg[0].range, main.leg[0].distthrowater, 6);
		}

		[Fact]
		public void ASpeedOfZeroGivesAMessageAndNoPlan()
		{
			FormMain main = RouteThrough(50.62, -2.0, 50.35, -2.1);
			string plan = main.PlanRoute(0, new DateTime(2026, 3, 24, 13, 0, 0));
			// No line of the plan names a leg, leg 0 gets no calculations and its arrival stays at
			// DateTime's default.
			Assert.DoesNotContain("Leg", plan);
			Assert.Equal(0, main.leg[0].noofcalcs);
			Assert.Equal(default(DateTime), main.leg[0].arrdatetime);
		}
	}
}
