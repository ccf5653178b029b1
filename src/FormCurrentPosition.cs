/*
 * Lets the user pick or create a waypoint file in the chart folder and add a named position to it.
 * The file list comes from a *.way search at load. Choosing a file in the combo box sets
 * waypointFile, and FillListBox then reloads the way array and the list box through
 * clsData.ReadDataFile_way. OK converts the typed latitude and longitude, adds the entry to way,
 * rewrites the whole file with SaveWayFile and reloads the list. The public position fields are
 * read only when the GPS check box changes, which copies one pair into the text boxes.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PocketPlanner
{
	/// <summary>
	/// Summary description for FormCurrentPosition.
	/// </summary>
	public class FormCurrentPosition : System.Windows.Forms.Form
	{
		/// <summary>
		/// Relative folder that holds the .way files. File names are joined to it by plain string
		/// concatenation, so it must keep its trailing slash.
		/// </summary>
		private const string ChartPath = @"Program Files/PocketPlanner/Charts/";
		/// <summary>
		/// Name of the current waypoint file inside ChartPath, including its extension. An empty
		/// string at load skips preloading, and the combo box handler overwrites it whenever a file
		/// is chosen.
		/// </summary>
		public string waypointFile;
		/// <summary>
		/// Positions that chkUseGPS_CheckStateChanged copies into the text boxes. The GPS pair is
		/// used when the box is checked and the clicked pair when it is unchecked; both go through
		/// the dec2deg conversions.
		/// </summary>
		public double clickedlat;
		public double clickedlon;
		public double gpslat;
		public double gpslon;

        private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label label4;
		public System.Windows.Forms.TextBox textFileName;
		private System.Windows.Forms.Button buttonCreateFile;
		private System.Windows.Forms.Label label3;
		public System.Windows.Forms.TextBox textName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.TextBox textLat;
		public System.Windows.Forms.TextBox textLong;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.ListBox listBox1;		private System.Windows.Forms.MenuItem mnuOK;
		private System.Windows.Forms.MenuItem mnuCancel;
        public System.Windows.Forms.CheckBox chkUseGPS;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;

		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// These are two separate clsNeptune instances: cNeptune formats positions for the text
		/// boxes and neptune parses the typed text back.
		/// </summary>
		private clsNeptune cNeptune = new clsNeptune();
		private clsData data = new clsData();
		clsNeptune neptune = new clsNeptune();
        /// <summary>
        /// In-memory copy of the current file's waypoints, where only the first wayCount slots are
        /// live. mnuOK_Click checks against this capacity of 200, and ReadDataFile_way writes into
        /// it by index, so a loaded file must not hold more records than there are slots.
        /// </summary>
        wayStructure[] way = new wayStructure[200];
		int wayCount = 0;

        public FormCurrentPosition()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.mnuOK = new System.Windows.Forms.MenuItem();
			this.mnuCancel = new System.Windows.Forms.MenuItem();
			this.label4 = new System.Windows.Forms.Label();
			this.textFileName = new System.Windows.Forms.TextBox();
			this.buttonCreateFile = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.textName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.textLat = new System.Windows.Forms.TextBox();
			this.textLong = new System.Windows.Forms.TextBox();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.chkUseGPS = new System.Windows.Forms.CheckBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.mnuOK);
			this.mainMenu1.MenuItems.Add(this.mnuCancel);
			// 
			// mnuOK
			// 
			this.mnuOK.Text = "OK     ";
			this.mnuOK.Click += new System.EventHandler(this.mnuOK_Click);
			// 
			// mnuCancel
			// 
			this.mnuCancel.Text = "|     Cancel";
			this.mnuCancel.Click += new System.EventHandler(this.mnuCancel_Click);
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.label4.Location = new System.Drawing.Point(3, 125);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(49, 20);
			this.label4.Text = "NewFile";
			// 
			// textFileName
			// 
			this.textFileName.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.textFileName.Location = new System.Drawing.Point(52, 125);
			this.textFileName.Name = "textFileName";
			this.textFileName.Size = new System.Drawing.Size(109, 19);
			this.textFileName.TabIndex = 66;
			this.textFileName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textFileName_KeyPress);
			this.textFileName.TextChanged += new System.EventHandler(this.textFileName_TextChanged);
			// 
			// buttonCreateFile
			// 
			this.buttonCreateFile.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.buttonCreateFile.Location = new System.Drawing.Point(165, 125);
			this.buttonCreateFile.Name = "buttonCreateFile";
			this.buttonCreateFile.Size = new System.Drawing.Size(72, 20);
			this.buttonCreateFile.TabIndex = 65;
			this.buttonCreateFile.Text = "CreateFile";
			this.buttonCreateFile.Click += new System.EventHandler(this.buttonCreateFile_Click_1);
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.label3.Location = new System.Drawing.Point(3, 154);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(41, 20);
			this.label3.Text = "Name";
			// 
			// textName
			// 
			this.textName.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.textName.Location = new System.Drawing.Point(52, 154);
			this.textName.Name = "textName";
			this.textName.Size = new System.Drawing.Size(109, 19);
			this.textName.TabIndex = 61;
			this.textName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textName_KeyPress);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.label2.Location = new System.Drawing.Point(3, 180);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(41, 20);
			this.label2.Text = "Lat.";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(3, 208);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(41, 20);
			this.label1.Text = "Long.";
			// 
			// textLat
			// 
			this.textLat.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.textLat.Location = new System.Drawing.Point(52, 180);
			this.textLat.Name = "textLat";
			this.textLat.Size = new System.Drawing.Size(109, 19);
			this.textLat.TabIndex = 60;
			this.textLat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textLat_KeyPress);
			// 
			// textLong
			// 
			this.textLong.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.textLong.Location = new System.Drawing.Point(52, 208);
			this.textLong.Name = "textLong";
			this.textLong.Size = new System.Drawing.Size(109, 19);
			this.textLong.TabIndex = 59;
			this.textLong.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textLong_KeyPress);
			// 
			// comboBox1
			// 
			this.comboBox1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.comboBox1.Location = new System.Drawing.Point(3, 24);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(234, 20);
			this.comboBox1.TabIndex = 58;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// listBox1
			// 
			this.listBox1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.listBox1.Location = new System.Drawing.Point(3, 62);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(234, 54);
			this.listBox1.TabIndex = 57;
			this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
			// 
			// chkUseGPS
			// 
			this.chkUseGPS.Location = new System.Drawing.Point(3, 242);
			this.chkUseGPS.Name = "chkUseGPS";
			this.chkUseGPS.Size = new System.Drawing.Size(234, 20);
			this.chkUseGPS.TabIndex = 70;
			this.chkUseGPS.Text = "Create waypoint using GPS data";
			this.chkUseGPS.CheckStateChanged += new System.EventHandler(this.chkUseGPS_CheckStateChanged);
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.label5.Location = new System.Drawing.Point(3, 4);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(229, 17);
			this.label5.Text = "Existing Files";
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.label6.Location = new System.Drawing.Point(3, 47);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(229, 15);
			this.label6.Text = "Waypoints in File";
			// 
			// FormCurrentPosition
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.chkUseGPS);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.textFileName);
			this.Controls.Add(this.buttonCreateFile);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.textName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textLat);
			this.Controls.Add(this.textLong);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.listBox1);
			this.Menu = this.mainMenu1;
			this.Name = "FormCurrentPosition";
			this.Text = "CurrentPosition";
			this.Load += new System.EventHandler(this.CurrentPosition_Load);
			this.ResumeLayout(false);
		}
		#endregion

        /// <summary>
        /// Rewrites the whole file from way[0] to way[wayCount - 1]. Each record is 35 one-byte
        /// characters, space-padded, then latitude and longitude as 4-byte floats, 43 bytes in all,
        /// the layout ReadDataFile_way expects. For example, a 7-character name is followed by 28
        /// spaces.
        /// </summary>
        private void SaveWayFile()
        {
			// One buffer serves every record. The padding loop refills the tail each time, so no
			// characters from a longer earlier name carry over.
			char[] strData = new char[35];

			FileInfo fi = new FileInfo(ChartPath + waypointFile);
			// OpenWrite does not truncate an existing file. Deleting it first stops a shorter list
			// from leaving old records at the end, which ReadDataFile_way would still count from
			// the file length.
			if(fi.Exists)
			{
				fi.Delete();
			}
			// ASCII encoding writes each char as one byte, and the fixed 43-byte record size
			// depends on that.
			BinaryWriter bw = new BinaryWriter(fi.OpenWrite(), System.Text.Encoding.ASCII);
			try
			{
				for(int idx = 0; idx < wayCount; idx++)
				{
					// Only the first 35 characters of a name fit the fixed field; the rest is not
					// written.
					for(int cdx = 0; cdx < Math.Min(way[idx].Name.Length, 35); cdx++)
					{
						strData[cdx] = way[idx].Name[cdx];
					}
					for(int cdx = way[idx].Name.Length; cdx < 35; cdx++)
					{
						strData[cdx] = ' ';
					}
					for(int cdx = 0; cdx < 35; cdx++)
					{
						bw.Write (strData[cdx]);
					}
					// The doubles are narrowed to float, so positions read back later carry only
					// single precision.
					bw.Write(Convert.ToSingle(way[idx].Latitude));
					bw.Write(Convert.ToSingle(way[idx].Longitude));
				}
			}
			finally
			{
				bw.Close();
			}
        }

        /// <summary>
        /// Reloads way and wayCount from the current file and lists the names in file order, so
        /// list index i matches way[i].
        /// </summary>
        private void FillListBox()
        {
            listBox1.Items.Clear();
			data.ReadDataFile_way(ref way, ref wayCount, ChartPath + waypointFile);
			for(int idx = 0; idx < wayCount; idx++)
			{
				listBox1.Items.Add(way[idx].Name);
			}
        }

        /// <summary>
        /// Unlike buttonCreateFile_Click_1, this handler neither trims the name nor adds the .way
        /// extension, so the file it creates is not picked up by the *.way search in
        /// CurrentPosition_Load.
        /// </summary>
        private void buttonCreateFile_Click(object sender, EventArgs e)
        {
            string x = textFileName.Text;
            if (x != "")
            {
                FileInfo fi = new FileInfo(ChartPath + x);
                if (fi.Exists)
                {
                    MessageBox.Show("File Name Already Exists");
                    return;
                }
                // This creates an empty file, and a zero-length file reads back as zero waypoints.
                BinaryWriter bw = new BinaryWriter(fi.OpenWrite());
                bw.Close();
                comboBox1.Items.Add(x);
                comboBox1.SelectedItem = x;
                listBox1.Items.Clear();
                for (int idx = 0; idx < wayCount; idx++)
				{
					way[idx].Name = "";
					way[idx].Latitude = 0;
					way[idx].Longitude = 0;
				}
				wayCount = 0;
                return;
            }
            MessageBox.Show("No File Name Specified");
        }

        /// <summary>
        /// Shifts every entry after the selected one down by one slot, then saves and reloads. For
        /// example, with three entries and index 1 selected, way[1] takes way[2] and wayCount drops
        /// to 2. An item must be selected when this runs.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
		{
			for(int idx = listBox1.SelectedIndex; idx < wayCount; idx++)
			{
				way[idx].Name = way[idx+1].Name;
				way[idx].Latitude = way[idx+1].Latitude;
				way[idx].Longitude = way[idx+1].Longitude;
			}
			wayCount--;
			SaveWayFile();
			FillListBox();
			// Selecting index 0 needs at least one item left in the list.
			listBox1.SelectedIndex = 0;
		}

		/// <summary>
		/// Overwrites the selected entry with the typed name and parsed position, then rewrites the
		/// file and reloads the list. An item must be selected.
		/// </summary>
		private void buttonUpdate_Click(object sender, EventArgs e)
		{
			way[listBox1.SelectedIndex].Name = textName.Text;
			way[listBox1.SelectedIndex].Latitude = neptune.convert_lat_deg2dec(textLat.Text);
			way[listBox1.SelectedIndex].Longitude = neptune.convert_long_deg2dec(textLong.Text);
			SaveWayFile();
			listBox1.Items.Clear();
			FillListBox();
			listBox1.SelectedIndex = 0;
		}
		/// <summary>
		/// Adds the typed entry at index wayCount, then rewrites the file and reloads the list.
		/// </summary>
		private void buttonAdd_Click(object sender, EventArgs e)
		{
			wayCount++;
			way[wayCount-1].Name = textName.Text;
			way[wayCount-1].Latitude = neptune.convert_lat_deg2dec(textLat.Text);
			way[wayCount-1].Longitude = neptune.convert_long_deg2dec(textLong.Text);
			SaveWayFile();
			FillListBox();
			listBox1.SelectedIndex = 0;
		}

		private void textLong_TextChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Lists the name of every *.way file in the chart folder. When waypointFile is not empty,
		/// it then selects that file, loads its waypoints and puts the cursor in the name box.
		/// </summary>
		private void CurrentPosition_Load(object sender, EventArgs e)
		{
			DirectoryInfo dInfo = new DirectoryInfo(ChartPath);
			FileInfo[] fInfo = dInfo.GetFiles("*.way");
			foreach(FileInfo fiterator in fInfo)
				{
					comboBox1.Items.Add(fiterator.Name);
				}
				if(waypointFile != "")
				{
					comboBox1.Text = waypointFile;
					data.ReadDataFile_way(ref way, ref wayCount, ChartPath + waypointFile);
					// Setting the text selects the file, whose handler may have filled the list already.
					listBox1.Items.Clear();
					for(int idx = 0; idx < wayCount; idx++)
					{
						listBox1.Items.Add(way[idx].Name);
					}
					textName.Focus();
				}
		}

		/// <summary>
		/// Appends the typed position to the current file, saves it, refills the list box from the
		/// file and closes the dialog with OK.
		/// </summary>
		private void mnuOK_Click(object sender, EventArgs e)
        {
            // At this point way is full, and one more entry would index past its 200 slots.
            if (wayCount == way.Length)
            {
                MessageBox.Show("Max No Of waypoints reached");
                return;
            }
            // The count is raised before parsing so that the new slot is way[wayCount - 1]; the
            // catch below lowers it again.
            wayCount++;
            way[wayCount - 1].Name = textName.Text;
            try
            {
                way[wayCount - 1].Latitude = neptune.convert_lat_deg2dec(textLat.Text);
                way[wayCount - 1].Longitude = neptune.convert_long_deg2dec(textLong.Text);
            }
            catch
            {
                // A position that is empty or not in the dd.mm.hh form cannot be read, so the
                // entry is dropped and the dialog stays open.
                wayCount--;
                MessageBox.Show("Invalid Position");
                return;
            }
            // The file is saved first and the list is reloaded from disk, so the list shows
            // exactly what was written.
            SaveWayFile();
            FillListBox();
            listBox1.SelectedIndex = 0;
            MessageBox.Show("Entry added");
            // Setting DialogResult closes the form when it is shown as a modal dialog.
            this.DialogResult = DialogResult.OK;
        }

        private void mnuCancel_Click(object sender, EventArgs e)
        {
            // Closes a modal dialog with Cancel. Entries already saved by earlier actions stay in
            // the file.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Refills both position boxes on every check state change, which replaces any text the
        /// user typed there. Checked uses gpslat and gpslon; unchecked goes back to clickedlat and
        /// clickedlon.
        /// </summary>
        private void chkUseGPS_CheckStateChanged(object sender, System.EventArgs e)
        {
            string latdeg;
            string longdeg;
            latdeg = "";
            longdeg = "";
            if (chkUseGPS.Checked)
            {
                cNeptune.convert_lat_dec2deg(gpslat, ref latdeg);
                cNeptune.convert_long_dec2deg(gpslon, ref longdeg);
                textLat.Text = latdeg;
                textLong.Text = longdeg;
            }
            else
            {
                cNeptune.convert_lat_dec2deg(clickedlat, ref latdeg);
                cNeptune.convert_long_dec2deg(clickedlon, ref longdeg);
                textLat.Text = latdeg;
                textLong.Text = longdeg;
            }
        }

        /// <summary>
        /// This is the handler the CreateFile button is wired to. It trims the name and adds .way,
        /// so "  Harbour " becomes Harbour.way. It refuses a name that already exists and otherwise
        /// writes an empty file.
        /// </summary>
        private void buttonCreateFile_Click_1(object sender, System.EventArgs e)
        {
            string x = textFileName.Text.Trim();
            if (x != "")
            {
                x += ".way";
                FileInfo fi = new FileInfo(ChartPath + x);
                if (fi.Exists)
                {
                    MessageBox.Show("File Name Already Exists");
                    return;
                }
                BinaryWriter bw = new BinaryWriter(fi.OpenWrite());
                bw.Close();
                comboBox1.Items.Add(x);
                // Selecting the new item raises comboBox1_SelectedIndexChanged. That handler
                // points waypointFile at the new file and reloads the empty list before the
                // clearing loop below runs.
                comboBox1.SelectedItem = x;
                listBox1.Items.Clear();
                for (int idx = 0; idx < wayCount; idx++)
                {
                    way[idx].Name = "";
                    way[idx].Latitude = 0;
                    way[idx].Longitude = 0;
                }
                wayCount = 0;
                MessageBox.Show("File created.");
                return;
            }
            MessageBox.Show("No File Name Specified");
        }

        private void buttonAdd_Click_1(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Accepts only ASCII letters, digits, space, underscore, backspace (8) and delete (127).
        /// Any other key is swallowed by setting Handled, so it never reaches the text box.
        /// </summary>
        private void textFileName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if ((e.KeyChar < 'a' || e.KeyChar > 'z') && (e.KeyChar < 'A' || e.KeyChar > 'Z') &&
                (e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar != ' ') && (e.KeyChar != '_') &&
                (e.KeyChar != (char)(8)) && (e.KeyChar != (char)(127)))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Uses the same filter as the file name box, which keeps waypoint names to characters that
        /// take one byte each in the ASCII record.
        /// </summary>
        private void textName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if ((e.KeyChar < 'a' || e.KeyChar > 'z') && (e.KeyChar < 'A' || e.KeyChar > 'Z') &&
                (e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar != ' ') && (e.KeyChar != '_') &&
                (e.KeyChar != (char)(8)) && (e.KeyChar != (char)(127)))
            {
                e.Handled = true;
            }
        }

        private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Runs whenever a file is picked, including when the create handlers select it in code.
        /// The wayCount check is needed because setting SelectedIndex to 0 on an empty list throws.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.waypointFile = this.comboBox1.Text;
            FillListBox();
            if (this.wayCount > 0)
            {
                this.listBox1.SelectedIndex = 0;
            }
        }


        /// <summary>
        /// Allows only uppercase N and S, the dot, digits and backspace. Lowercase hemisphere
        /// letters and delete are swallowed.
        /// </summary>
        private void textLat_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case 'N': case 'S': case '.': case '0': case '1': case '2': case '3': case '4':
                case '5': case '6': case '7': case '8': case '9': case (char)8: break;
                default: e.Handled = true; break;
            }
        }
        /// <summary>
        /// Uses the same filter for longitude, with E and W as the hemisphere letters.
        /// </summary>
        private void textLong_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case 'E': case 'W': case '.': case '0': case '1': case '2': case '3': case '4':
                case '5': case '6': case '7': case '8': case '9': case (char)8: break;
                default: e.Handled = true; break;
            }
        }

        private void textFileName_TextChanged(object sender, System.EventArgs e)
        {
        }
    }
}
