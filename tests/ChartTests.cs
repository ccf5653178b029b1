/*
 * Checks chart loading, the mapping between chart positions and screen pixels, the chart-selection
 * dialog and the area-unlock check. Each test starts from a main window that LoadedMain has set up
 * on the demonstration chart, inside a fresh copy of the program's files.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace PocketPlanner.Tests
{
	public class ChartTests : WorkingDirectory
	{
		[Fact]
		public void LoadChartReadsTheDemonstrationChart()
		{
			FormMain main = LoadedMain();
			Assert.Equal("Weymouth", main.cht0.port);
			Assert.Equal("Lyme Regis", main.cht1.port);
			Assert.Equal("Dover.lnt", main.cht0.refportfile);
			// The loaded chart spans 50.0 to 50.8 north and 3 to 1 west, each compared to three
			// decimals.
			Assert.Equal(50.0, main.cht0.lowerlat, 3);
			Assert.Equal(-3.0, main.cht0.lowerlong, 3);
			Assert.Equal(50.8, main.cht0.upperlat, 3);
			Assert.Equal(-1.0, main.cht0.upperlong, 3);
			Assert.Equal(7, main.l20Count);
			Assert.Equal(49, main.l30Count);
			Assert.Equal(5, main.l40Count);
			Assert.Equal(7, main.l50Count);
			Assert.True(main.refportloaded);
			Assert.Equal("Dover", main.refport.portname);
		}

		[Fact]
		public void AClickOnTheChartGivesBackThePositionDrawnThere()
		{
			FormMain main = LoadedMain();
			// 50.5 N, 2.1 W lies inside those bounds, so its pixel must fall within the window's
			// client area.
			Point p = main.ChartToScreen(50.5, -2.1);
			Assert.InRange(p.X, 0, main.ClientSize.Width);
			Assert.InRange(p.Y, 0, main.ClientSize.Height);
			double lat = 0;
			double lon = 0;
			main.ScreenToChart(p.X, p.Y, ref lat, ref lon);
			// Within one pixel's worth of the chart
			Assert.Equal(50.5, lat, 2);
			Assert.Equal(-2.1, lon, 2);
			// North is up and west is left
			Assert.True(main.ChartToScreen(50.6, -2.1).Y < p.Y);
			Assert.True(main.ChartToScreen(50.5, -2.2).X < p.X);
		}

		[Fact]
		public void SelectChartGivesAChartNameThatNamesTheChartFiles()
		{
			FormSelectChart fsc = new FormSelectChart();
			fsc.ulcharts.Demonstration = true;
			fsc.Show();
			// The tree is taken to be the dialog's first control, and the demonstration flag
			// leaves it with a single region node.
			TreeView tree = (TreeView)fsc.Controls[0];
			Assert.Single(tree.Nodes);
			Assert.Equal("Demonstration", tree.Nodes[0].Text);
			// The region alone gets the dialog's message and leaves the dialog open
			tree.SelectedNode = tree.Nodes[0];
			Assert.Equal(1, AnswerMessageBoxes(delegate { fsc.Menu.MenuItems[0].PerformClick(); }));
			Assert.Equal(DialogResult.None, fsc.DialogResult);

			// Selecting the region's first chart node instead lets the same menu item close the
			// dialog with OK.
			tree.SelectedNode = tree.Nodes[0].Nodes[0];
			fsc.Menu.MenuItems[0].PerformClick();
			Assert.Equal(DialogResult.OK, fsc.DialogResult);
			Assert.Equal("Demonstration/English Channel Central Part 2656", fsc.ChartName);

			FormMain main = LoadedMain();
			// The chosen name, put after the configured chart path and followed by ".cht", must
			// name a file in the copied tree, so the name also works as a relative file path.
			Assert.True(File.Exists(main.config.ChartPath + fsc.ChartName + ".cht"));
			fsc.Close();
		}

		[Fact]
		public void ChartAreaUnlockRefusesAWrongCode()
		{
			CopyControl cc = new CopyControl();
			string code = "12345678";
			Assert.Equal(-1, cc.CheckTidalCode(ref code, "Brittany"));
			// Substring(1, 8) throws unless the device ID has at least nine characters, so this
			// checks the ID's length as well as the slice.
			Assert.Equal(8, cc.GetDeviceID(0).Substring(1, 8).Length);
		}
	}
}
