using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

// Every test changes the process's working directory, so none run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PocketPlanner.Tests
{
	/// <summary>
	/// Runs a test in a new temporary working directory that holds a copy of the repository's
	/// "Program Files" tree, as the program expects when started from the repository root; the
	/// directory is removed afterwards, so no test leaves files in the checkout.
	/// </summary>
	public abstract class WorkingDirectory : IDisposable
	{
		private readonly string previous = Environment.CurrentDirectory;
		protected readonly string dir = Path.Combine(Path.GetTempPath(), "planner-test-" + Guid.NewGuid().ToString("N"));

		protected WorkingDirectory()
		{
			string root = AppDomain.CurrentDomain.BaseDirectory;
			while(!Directory.Exists(Path.Combine(root, "Program Files")))
			{
				root = Path.GetDirectoryName(root.TrimEnd('/'));
			}
			Copy(Path.Combine(root, "Program Files"), Path.Combine(dir, "Program Files"));
			Environment.CurrentDirectory = dir;
		}

		private static void Copy(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach(string file in Directory.GetFiles(from, "*.*"))
			{
				if(!file.EndsWith(".cfg") && !file.EndsWith(".way") && !file.EndsWith(".trk"))
				{
					File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
				}
			}
			foreach(string sub in Directory.GetDirectories(from))
			{
				Copy(sub, Path.Combine(to, Path.GetFileName(sub)));
			}
		}

		/// <summary>
		/// A main window loaded as its Load handler does after the disclaimer is accepted.
		/// </summary>
		internal static FormMain LoadedMain()
		{
			FormMain main = new FormMain();
			new clsConfiguration().ReadConfigFile(ref main.config);
			main.ulcharts.Demonstration = true;
			main.LoadChart();
			return main;
		}

		/// <summary>
		/// The highest reference port water within six hours of a time.
		/// </summary>
		internal static DateTime HighWaterNear(FormMain main, DateTime utc)
		{
			DateTime hw = utc;
			for(int m = -360; m <= 360; m++)
			{
				if(main.FHMHeight(utc.AddMinutes(m)) > main.FHMHeight(hw))
				{
					hw = utc.AddMinutes(m);
				}
			}
			return hw;
		}

		/// <summary>
		/// Closes each message box a dialog opens while action runs, and returns how many it closed.
		/// </summary>
		internal static int AnswerMessageBoxes(Action action)
		{
			int closed = 0;
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach(Form form in Application.OpenForms)
				{
					if(form.GetType().Name == "MessageBoxForm")
					{
						form.Close();
						closed++;
						break;
					}
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Stop();
			}
			return closed;
		}

		public void Dispose()
		{
			Environment.CurrentDirectory = previous;
			Directory.Delete(dir, true);
		}
	}
}
