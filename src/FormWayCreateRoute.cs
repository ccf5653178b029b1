namespace PocketPlanner
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog form for building an ad-hoc GPS route from the waypoint file.
    /// Keeps up to <see cref="MAXNOOFLEGS"/> routing legs and may seed its
    /// starting point from the live GPS fix.
    /// </summary>
    public class FormWayCreateRoute : Form
    {
        /// <summary>
        /// Maximum number of routing legs the dialog supports.
        /// </summary>
        private const int MAXNOOFLEGS = 50;

        /// <summary>
        /// The WinForms helper-component container.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The dialog's main menu (OK / Cancel / Remove Last Point).
        /// </summary>
        private MainMenu mainMenu1;

        /// <summary>
        /// Adds the waypoint highlighted in <see cref="listBox1"/> to the route.
        /// </summary>
        private Button buttonAdd;

        /// <summary>
        /// Lists the waypoints of the waypoint file.
        /// </summary>
        private ListBox listBox1;

        /// <summary>
        /// Lists the waypoints that make up the constructed route.
        /// </summary>
        private ListBox listBox2;

        /// <summary>
        /// The "Route waypoints" section label.
        /// </summary>
        private Label label1;

        /// <summary>
        /// The "Waypoints in file:" section label.
        /// </summary>
        private Label label2;

        /// <summary>
        /// The OK menu entry.
        /// </summary>
        private MenuItem mnuOK;

        /// <summary>
        /// The Cancel menu entry.
        /// </summary>
        private MenuItem mnuCancel;

        /// <summary>
        /// The menu entry that removes the last route point.
        /// </summary>
        private MenuItem mnuRemove;

        /// <summary>
        /// Button that seeds the route start from the GPS.
        /// </summary>
        private Button btnGPStoStart;

        /// <summary>
        /// Whether the route uses the live GPS speed; exposed for the caller.
        /// </summary>
        public CheckBox chkUseGPSSpeed;

        /// <summary>
        /// Number of routing legs currently held.
        /// </summary>
        public int NoOfLegs;

        /// <summary>
        /// Number of route points currently held.
        /// </summary>
        public int NoOfRoutePoints;

        /// <summary>
        /// Path of the waypoint file. Set by the caller before showing.
        /// </summary>
        public string waypointFile;

        /// <summary>
        /// How many entries of <see cref="way"/> are filled. Set by the caller before showing.
        /// </summary>
        public int wayCount;

        /// <summary>
        /// The caller's live GPS snapshot.
        /// </summary>
        public gpsdataStructure GPS;

        /// <summary>
        /// Releases the designer-owned components (if any) before disposal.
        /// </summary>
        /// <param name="disposing">True when called from Dispose().</param>
        protected override void Dispose(bool disposing)
        {
            // components is only set by designer code, so it may be null here.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the dialog's controls and menus (designer output).
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new MainMenu();
            this.mnuOK = new MenuItem();
            this.mnuCancel = new MenuItem();
            this.mnuRemove = new MenuItem();
            this.buttonAdd = new Button();
            this.listBox1 = new ListBox();
            this.listBox2 = new ListBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.btnGPStoStart = new Button();
            this.chkUseGPSSpeed = new CheckBox();
            base.SuspendLayout();
            this.mainMenu1.MenuItems.Add(this.mnuOK);
            this.mainMenu1.MenuItems.Add(this.mnuCancel);
            this.mainMenu1.MenuItems.Add(this.mnuRemove);
            this.mnuOK.Text = "  OK  |  ";
            this.mnuOK.Click += new EventHandler(this.mnuOK_Click);
            this.mnuCancel.Text = "Cancel";
            this.mnuCancel.Click += new EventHandler(this.mnuCancel_Click);
            this.mnuRemove.Text = "| Remove Last Point";
            this.mnuRemove.Click += new EventHandler(this.mnuRemove_Click);
            this.buttonAdd.Font = new Font("Tahoma", 8f, FontStyle.Regular);
            this.buttonAdd.Location = new Point(9, 116);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new Size(99, 20);
            this.buttonAdd.TabIndex = 49;
            this.buttonAdd.Text = "Add To Route";
            this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);
            this.listBox1.Font = new Font("Tahoma", 8f, FontStyle.Regular);
            this.listBox1.Location = new Point(9, 16);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new Size(221, 93);
            this.listBox1.TabIndex = 46;
            this.listBox2.Font = new Font("Tahoma", 8f, FontStyle.Regular);
            this.listBox2.Location = new Point(6, 159);
            this.listBox2.Name = "listBox2";
            this.listBox2.Size = new Size(224, 93);
            this.listBox2.TabIndex = 50;
            this.label1.Font = new Font("Tahoma", 8f, FontStyle.Bold);
            this.label1.Location = new Point(9, 139);
            this.label1.Name = "label1";
            this.label1.Size = new Size(103, 20);
            this.label1.Text = "Route waypoints";
            this.label2.Font = new Font("Tahoma", 8f, FontStyle.Bold);
            this.label2.Location = new Point(9, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(103, 13);
            this.label2.Text = "Waypoints in file:";
            this.btnGPStoStart.Font = new Font("Tahoma", 8f, FontStyle.Regular);
            this.btnGPStoStart.Location = new Point(131, 116);
            this.btnGPStoStart.Name = "btnGPStoStart";
            this.btnGPStoStart.Size = new Size(99, 20);
            this.btnGPStoStart.TabIndex = 51;
            this.btnGPStoStart.Text = "Use GPS as Start";
            this.btnGPStoStart.Click += new EventHandler(this.btnGPStoStart_Click);
            this.chkUseGPSSpeed.Font = new Font("Tahoma", 8f, FontStyle.Regular);
            this.chkUseGPSSpeed.Location = new Point(131, 139);
            this.chkUseGPSSpeed.Name = "chkUseGPSSpeed";
            this.chkUseGPSSpeed.Size = new Size(109, 20);
            this.chkUseGPSSpeed.TabIndex = 52;
            this.chkUseGPSSpeed.Text = "Use GPS Speed";
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            base.AutoScroll = true;
            base.ClientSize = new Size(240, 268);
            base.Controls.Add(this.chkUseGPSSpeed);
            base.Controls.Add(this.btnGPStoStart);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.listBox2);
            base.Controls.Add(this.buttonAdd);
            base.Controls.Add(this.listBox1);
            base.Menu = this.mainMenu1;
            base.Name = "FormWayCreateRoute";
            this.Text = "Create Route - Pocket Planner";
            base.Load += new EventHandler(this.FormWayCreateRoute_Load);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// The legs that make up the route under construction.
        /// </summary>
        public LegDetails[] leg = new LegDetails[MAXNOOFLEGS];

        /// <summary>
        /// Copy of the leg table; never populated.
        /// </summary>
        private LegDetails[] copyleg = new LegDetails[MAXNOOFLEGS];

        /// <summary>
        /// Spare waypoint label table; never populated.
        /// </summary>
        private string[] listcopy = new string[200];

        /// <summary>
        /// The waypoints offered for the route.
        /// </summary>
        public wayStructure[] way = new wayStructure[200];

        /// <summary>
        /// Initialises a new instance of the <see cref="FormWayCreateRoute"/> class.
        /// </summary>
        public FormWayCreateRoute()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Event handler for the OK control click; does nothing.
        /// </summary>
        /// <param name="sender">The control that raised the event.</param>
        /// <param name="e">The event payload.</param>
        private void btnOK_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Event handler for the Cancel control click; does nothing.
        /// </summary>
        /// <param name="sender">The control that raised the event.</param>
        /// <param name="e">The event payload.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// On form load, fills the waypoint-file list, initialises the leg array and
        /// shows GPS-related controls only when a valid GPS fix is present.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">Event data.</param>
        private void FormWayCreateRoute_Load(object sender, EventArgs e)
        {
            // A null path also passes this test, and only string.Empty skips filling the list.
            if (this.waypointFile != string.Empty)
            {
                // wayCount must not exceed 200, the length of way.
                for (int i = 0; i < this.wayCount; i++)
                {
                    this.listBox1.Items.Add(this.way[i].Name);
                }
                // The first waypoint is selected only when one exists; selecting index 0 in an
                // empty list would throw.
                if (this.wayCount > 0)
                {
                    this.listBox1.SelectedIndex = 0;
                }
                this.listBox1.Refresh();
            }

            // Allocate the per-leg point/vector caches.
            for (int i = 0; i < MAXNOOFLEGS; i++)
            {
                // Each leg gets its own 1024-entry buffers, allocated up front for all 50 legs,
                // whether used or not.
                this.leg[i].vpoint = new dpoint[1024];
                this.leg[i].CTS = new dpoint[1024];
                this.leg[i].vectors = new dpoint[1024];
            }

            // Both GPS controls stay hidden unless the caller's snapshot reports a valid fix, so
            // the route can start at the GPS position only with a fix.
            this.btnGPStoStart.Visible = false;
            this.chkUseGPSSpeed.Visible = false;
            if (this.GPS.valid)
            {
                this.btnGPStoStart.Visible = true;
                this.chkUseGPSSpeed.Visible = true;
            }
        }

        /// <summary>
        /// Appends the selected file waypoint to the route list and, for non-first
        /// points, records a leg from the previous destination to the new point.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">Event data.</param>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // With no waypoint selected (an empty file list) there is no point to add.
            if (this.listBox1.SelectedIndex < 0)
            {
                return;
            }
            // The first point opens a leg without completing one, so NoOfLegs stays one less than
            // NoOfRoutePoints whenever points exist.
            if (this.NoOfRoutePoints == 0)
            {
                this.leg[this.NoOfLegs].startlat = this.way[this.listBox1.SelectedIndex].Latitude;
                this.leg[this.NoOfLegs].startlong = this.way[this.listBox1.SelectedIndex].Longitude;
                this.NoOfRoutePoints++;
            }
            else if (this.NoOfRoutePoints == MAXNOOFLEGS)
            {
                // The point is not recorded, so it is not listed either.
                MessageBox.Show("Max No Of legs reached");
                return;
            }
            else
            {
                this.leg[this.NoOfLegs].destlat = this.way[this.listBox1.SelectedIndex].Latitude;
                this.leg[this.NoOfLegs].destlong = this.way[this.listBox1.SelectedIndex].Longitude;
                // The new leg starts at the point just reached, so each leg's start is always the
                // previous leg's destination. After three points, legs 0 and 1 are complete and
                // leg 2 holds only a start.
                this.leg[this.NoOfLegs + 1].startlat = this.leg[this.NoOfLegs].destlat;
                this.leg[this.NoOfLegs + 1].startlong = this.leg[this.NoOfLegs].destlong;
                this.NoOfLegs++;
                this.NoOfRoutePoints++;
            }
            this.listBox2.Items.Add(this.listBox1.Text);
        }

        /// <summary>
        /// Event handler for the Remove control click; does nothing.
        /// </summary>
        /// <param name="sender">The control that raised the event.</param>
        /// <param name="e">The event payload.</param>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Closes the dialog with a positive result.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">Event data.</param>
        private void mnuOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal dialog closes it. The caller then reads leg,
            // NoOfLegs and chkUseGPSSpeed.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Closes the dialog, discarding any route changes.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">Event data.</param>
        private void mnuCancel_Click(object sender, EventArgs e)
        {
            // The leg data is left as it is; the caller decides from the result whether to use it.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Removes the most recently added route point and decrements both counters.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">Event data.</param>
        private void mnuRemove_Click(object sender, EventArgs e)
        {
            if (this.NoOfRoutePoints == 0)
            {
                return;
            }
            // With only a start point there is no leg to drop, so the legs counter stays at zero.
            if (this.NoOfLegs > 0)
            {
                // Leg data is not cleared. The kept leg's start still holds the previous point,
                // and the next add overwrites its destination and the following start.
                this.NoOfLegs--;
            }
            this.NoOfRoutePoints--;
            // After the decrement, NoOfRoutePoints equals the index of the last list entry. With 3
            // points it becomes 2, which selects the third item for removal.
            this.listBox2.SelectedIndex = this.NoOfRoutePoints;
            // Removed by position, since a route may list the same waypoint more than once.
            this.listBox2.Items.RemoveAt(this.NoOfRoutePoints);
        }

        /// <summary>
        /// Clears the route and starts it at the live GPS position, listing that
        /// position with the current speed.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">Event data.</param>
        private void btnGPStoStart_Click(object sender, EventArgs e)
        {
            clsNeptune helper = new clsNeptune();

            // The route is cleared before the GPS fix becomes the only point. The next add then
            // makes leg 0 run from the GPS position to the chosen waypoint.
            this.NoOfRoutePoints = 0;
            this.NoOfLegs = 0;
            this.listBox2.Items.Clear();

            this.NoOfRoutePoints++;
            this.leg[0].startlat = this.GPS.lat;
            this.leg[0].startlong = this.GPS.lon;

            string lon = string.Empty;
            helper.convert_long_dec2deg(this.GPS.lon, ref lon);

            string lat = string.Empty;
            // The speed is formatted with the current culture's number format.
            string speed = this.GPS.speed.ToString();
            helper.convert_lat_dec2deg(this.GPS.lat, ref lat);

            // The entry reads "GPS <lat>,<lon> at <speed>kn."; only the list text carries the
            // speed, while the leg stores only coordinates.
            string routePointText = "GPS " + lat + "," + lon + " at " + speed + "kn.";
            this.listBox2.Items.Add(routePointText);
        }
    }
}
