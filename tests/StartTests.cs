/*
 * Checks the start-up dialogs and settings: the disclaimer's text and answers, the register check,
 * resetting the configuration file from the disclaimer's menu, and the help text.
 */
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace PocketPlanner.Tests
{
	public class StartTests : WorkingDirectory
	{
		[Fact]
		public void DisclaimerShowsItsTextAndAcceptOrDeclineAnswersIt()
		{
			FormDisclaimer fd = new FormDisclaimer();
			Assert.Contains("not to be used for navigation", fd.Controls[0].Text);
			// Menu item 0 accepts with OK and item 3 declines with Cancel.
			fd.Menu.MenuItems[0].PerformClick();
			Assert.Equal(DialogResult.OK, fd.DialogResult);
			fd.Menu.MenuItems[3].PerformClick();
			Assert.Equal(DialogResult.Cancel, fd.DialogResult);
		}

		[Fact]
		public void RegisterRefusesAWrongCodeOnAFreshMachine()
		{
			CopyControl cc = new CopyControl();
			string key = "";
			int days = 0;
			int checksum = 0;
			// On a fresh copy the program is locked, yet the key is still filled in with 8
			// characters.
			Assert.False(cc.IsUnlocked(ref key, ref days, ref checksum));
			Assert.Equal(8, key.Length);
			string code = "12345678";
			Assert.Equal(-1, cc.unlock(ref code));
			Assert.False(cc.IsUnlocked(ref key, ref days, ref checksum));
		}

		[Fact]
		public void ResetDefaultsDeletesTheConfigAndTheNextStartWritesTheDefaults()
		{
			// The working copy leaves out .cfg files, so the first ReadConfigFile call has to
			// create this file.
			string file = "Program Files/PocketPlanner/PocketPlanner111.cfg";
			clsConfiguration cConfig = new clsConfiguration();
			ProgramConfig config = new ProgramConfig();
			cConfig.ReadConfigFile(ref config);
			Assert.True(File.Exists(file));

			config.WayPointFile = "home.way";
			config.DisplayTidalStreams = false;
			cConfig.UpdateConfigFile(config);
			ProgramConfig read = new ProgramConfig();
			cConfig.ReadConfigFile(ref read);
			Assert.Equal("home.way", read.WayPointFile);
			Assert.False(read.DisplayTidalStreams);

			FormDisclaimer fd = new FormDisclaimer();
			// The first entry of the disclaimer's third menu deletes the configuration file.
			fd.Menu.MenuItems[2].MenuItems[0].PerformClick();
			Assert.False(File.Exists(file));

			cConfig.ReadConfigFile(ref read);
			Assert.True(File.Exists(file));
			// Reading after the reset writes the file again with the defaults: no waypoint file
			// and the demonstration chart.
			Assert.Equal("", read.WayPointFile);
			Assert.Equal("Demonstration/English Channel Central Part 2656", read.ChartName);
		}

		[Fact]
		public void HelpTellsEachMenuAndCloses()
		{
			FormHelp help = new FormHelp();
			foreach(string menu in new string[] { "Select Chart", "Unlock Chart Area", "Tide Predictions", "Waypoints", "Create Route", "GPS Monitor", "Exit", "Reset Defaults", "Register" })
			{
				Assert.Contains(menu, help.Controls[0].Text);
			}
			help.Menu.MenuItems[0].PerformClick();
			Assert.Equal(DialogResult.OK, help.DialogResult);
		}
	}
}
