/*
 * Shows a fixed, read-only help text on each menu of the program in a scrolling box, and closes
 * with DialogResult.OK when Close is chosen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PocketPlanner
{
	/// <summary>
	/// Dialog that tells what each menu of the program does; Close returns DialogResult.OK.
	/// </summary>
	public class FormHelp : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Multiline, read-only and the same size as the client area, with vertical scroll bars so
		/// the long help text can be read.
		/// </summary>
		private System.Windows.Forms.TextBox txtHelp;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem mnuClose;

		public FormHelp()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Setting DialogResult on a form shown with ShowDialog closes it and returns that value to
		/// the caller.
		/// </summary>
		private void mnuClose_Click(object sender, System.EventArgs e)
		{
			//Return DialogResult.OK
			this.DialogResult = DialogResult.OK;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtHelp = new System.Windows.Forms.TextBox();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.mnuClose = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// txtHelp
			// 
			this.txtHelp.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.txtHelp.Location = new System.Drawing.Point(0, 0);
			this.txtHelp.Multiline = true;
			this.txtHelp.Name = "txtHelp";
			this.txtHelp.ReadOnly = true;
			this.txtHelp.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtHelp.Size = new System.Drawing.Size(240, 268);
			this.txtHelp.TabIndex = 0;
			this.txtHelp.Text = "POCKET PLANNER HELP\r\n\r\n" +
				"Start: Accept the disclaimer to open the chart. Register enters the unlock code " +
				"for the serial number shown. Menu > Reset Defaults deletes the settings file, so " +
				"the next start writes the defaults again.\r\n\r\n" +
				"Chart | Select Chart: pick a chart from an unlocked area (+ expands a folder).\r\n" +
				"Chart | Unlock Chart Area: select an area to see its serial number, then enter " +
				"its unlock code.\r\n" +
				"Chart | Tide Predictions: today's high and low waters and range at the chart's " +
				"ports.\r\n\r\n" +
				"Tap the chart to read a position in the title; it is offered for a new waypoint.\r\n\r\n" +
				"Route | Waypoints: create a waypoint file and add waypoints by name and position " +
				"(50.30.00N, 002.10.00W) or from the GPS.\r\n" +
				"Route | Create Route: add waypoints of the file to the route in order; OK gives " +
				"each leg's distance, bearing, course to steer through the tidal streams, time, " +
				"departure and arrival, and draws the legs.\r\n\r\n" +
				"GPS Monitor |: select the port of the GPS receiver; Config&Exit keeps it. The " +
				"chart then shows the boat and its track.\r\n\r\n" +
				"Exit: close the program.";
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.mnuClose);
			// 
			// mnuClose
			// 
			this.mnuClose.Text = "Close";
			this.mnuClose.Click += new System.EventHandler(this.mnuClose_Click);
			// 
			// FormHelp
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.txtHelp);
			this.Menu = this.mainMenu1;
			this.Name = "FormHelp";
			this.Text = "Help - Pocket Planner";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
