/*
 * Lets the user unlock individual tidal chart areas on this device. On load, the list box is
 * filled with each chart area whose folder exists under the Charts directory and whose flag in
 * ulcharts is still false. Picking an entry shows an eight-character serial for it in lblSerialNo.
 * The serial is taken from a per-area window of the device ID that CopyControl returns, or from a
 * fixed per-area value when the ID's first window is blank. The Unlock menu passes the typed code
 * and the selected area to CopyControl.CheckTidalCode. When the code is accepted, it sets that
 * area's flag in ulcharts, saves it with WriteUnlockedChartsFile and drops the entry from the
 * list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace PocketPlanner
{
	/// <summary>
	/// The OK and Cancel menu items only set DialogResult, which ends the form when it was opened
	/// with ShowDialog; ulcharts is read as the caller left it before the form loads.
	/// </summary>
	public class FormUnlockChartArea : System.Windows.Forms.Form
	{
		//Global Variables...
		public UnlockedCharts ulcharts;
		/// <summary>
		/// Helper used for every device-specific step here: reading the device ID shown as the
		/// serial, checking the unlock code and saving the unlocked flags.
		/// </summary>
		private CopyControl cc = new CopyControl();

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtUnlock;
		private System.Windows.Forms.Label lblSerialNo;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem mnuOK;
		private System.Windows.Forms.MenuItem mnuUnlock;
		private System.Windows.Forms.MenuItem mnuCancel;
	

		public FormUnlockChartArea()
		{
			InitializeComponent();
		}


		/// <summary>
		/// Each of the fifteen areas follows the same pattern. Adding an area needs a folder check
		/// here, a case in both serial switches and a block in mnuUnlock_Click, all using the same
		/// display text.
		/// </summary>
		private void FormUnlockChartArea_Load(object sender, System.EventArgs e)
		{
			DirectoryInfo diCharts;

			// The folder is only tested for existence. An area is listed only when its chart
			// folder is installed and its ulcharts flag is still false, so missing or already
			// unlocked areas never appear.
			diCharts = new DirectoryInfo(@"Program Files/PocketPlanner/Charts/Brittany");

			if(true == diCharts.Exists && false == ulcharts.Brittany)
			{
				// The display text added here is the key used later: the serial switches and the
				// unlock checks compare listBox1.Text against these exact strings, so a spelling
				// change must be made in all three places.
				listBox1.Items.Add("Brittany");
			}

			diCharts = new DirectoryInfo(@"Program Files/PocketPlanner/Charts/DoverToThames");

			if(true == diCharts.Exists && false == ulcharts.DoverToThames)
			{
				listBox1.Items.Add("Dover To Thames");
			}

			diCharts = new DirectoryInfo(@"Program Files/PocketPlanner/Charts/EastCoast");

			if(true == diCharts.Exists && false == ulcharts.EastCoast)
			{
				listBox1.Items.Add("East Coast");
			}
			diCharts = new DirectoryInfo(@"Program Files/PocketPlanner/Charts/FranceAndNetherlands");

			if(true == diCharts.Exists && false == ulcharts.FranceAndNetherlands)
			{
				listBox1.Items.Add("France And Netherlands");
			}
			diCharts = new DirectoryInfo(@"Program Files/PocketPlanner/Charts/FranceToMed");

			if(true == diCharts.Exists && false == ulcharts.FranceToMed)
			{
				listBox1.Items.Add("France To Med");
			}
			diCharts = new DirectoryInfo(@"Program Files/PocketPlanner/Charts/Ireland");

			if(true == diCharts.Exists && false == ulcharts.Ireland)
			{
				listBox1.Items.Add("Ireland");
			}

			diCharts = new DirectoryInfo(@"Program Files/PocketPlanner/Charts/MullToPentlandFirth");

			if(true == diCharts.Exists && false == ulcharts.MullToPentlandFirth)
			{
				listBox1.Items.Add("Mull To Pentland Firth");
			}

			diCharts = new DirectoryInfo(@"Program Files/PocketPlanner/Charts/NorthDevonAndBristol");

			if(true == diCharts.Exists && false == ulcharts.NorthDevonAndBristol)
			{
				listBox1.Items.Add("North Devon And Bristol");
			}
			diCharts = new DirectoryInfo(@"Program Files/PocketPlanner/Charts/NWEnglandAndIrishSea");

			if(true == diCharts.Exists && false == ulcharts.NWEnglandAndIrishSea)
			{
				listBox1.Items.Add("NW England And Irish Sea");
			}

			diCharts = new DirectoryInfo(@"Program Files/PocketPlanner/Charts/PentlandFirthToMontrose");

			if(true == diCharts.Exists && false == ulcharts.PentlandFirthToMontrose)
			{
				listBox1.Items.Add("Pentland Firth To Montrose");
			}

			diCharts = new DirectoryInfo(@"Program Files/PocketPlanner/Charts/SmallChartsSolent");

			if(true == diCharts.Exists && false == ulcharts.SmallChartsSolent)
			{
				listBox1.Items.Add("Small Charts Solent");
			}

			diCharts = new DirectoryInfo(@"Program Files/PocketPlanner/Charts/SouthCoastEast");

			if(true == diCharts.Exists && false == ulcharts.SouthCoastEast)
			{
				listBox1.Items.Add("South Coast East");
			}

			diCharts = new DirectoryInfo(@"Program Files/PocketPlanner/Charts/SouthCoastWest");

			if(true == diCharts.Exists && false == ulcharts.SouthCoastWest)
			{
				listBox1.Items.Add("South Coast West");
			}

			diCharts = new DirectoryInfo(@"Program Files/PocketPlanner/Charts/WestScotlandAndNorthIreland");

			if(true == diCharts.Exists && false == ulcharts.WestScotlandAndNorthIreland)
			{
				listBox1.Items.Add("West Scotland And North Ireland");
			}

			diCharts = new DirectoryInfo(@"Program Files/PocketPlanner/Charts/Wales");

			if(true == diCharts.Exists && false == ulcharts.Wales)
			{
				listBox1.Items.Add("Wales");
			}

			listBox1.Refresh();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
		}

		private void buttonUnlock_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Builds the serial shown for the selected area. Each call fetches the device ID again
		/// through GetDeviceID(0) rather than caching it.
		/// </summary>
		private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Characters 1 to 8 of the device ID decide which branch is used; this needs an ID of
			// at least 9 characters, or Substring throws.
			string strDeviceID = cc.GetDeviceID(0).Substring(1, 8);
			// A blank or whitespace-only window falls back to the fixed per-area serials below
			// instead of the device ID.
			if(strDeviceID.Trim() == "")
			{
				// Text that matches no case leaves lblSerialNo showing whatever it held before.
				switch(listBox1.Text)
				{
					case "Brittany":
						lblSerialNo.Text = "931127B6";
						break;
					case "Dover To Thames":
						lblSerialNo.Text = "A7D91732";
						break;
					case "East Coast":
						lblSerialNo.Text = "721046A9";
						break;
					case "France And Netherlands":
						lblSerialNo.Text = "F7632819";
						break;
					case "France To Med":
						lblSerialNo.Text = "E39F165B";
						break;
					case "Ireland":
						lblSerialNo.Text = "2A66B971";
						break;
					case "Mull To Pentland Firth":
						lblSerialNo.Text = "8C11649A";
						break;
					case "North Devon And Bristol":
						lblSerialNo.Text = "E39F165B";
						break;
					case "NW England And Irish Sea":
						lblSerialNo.Text = "17DF8322";
						break;
					case "Pentland Firth To Montrose":
						lblSerialNo.Text = "C1334572";
						break;
					case "Small Charts Solent":
						lblSerialNo.Text = "5921A173";
						break;
					case "South Coast East":
						lblSerialNo.Text = "23FF567A";
						break;
					case "South Coast West":
						lblSerialNo.Text = "A743B3C9";
						break;
					case "West Scotland And North Ireland":
						lblSerialNo.Text = "B3212587";
						break;
					case "Wales":
						lblSerialNo.Text = "67824139";
						break;
                	
				}
			}
			else
			{
				// Each area takes an 8-character window of the device ID, starting one position
				// further along in list order, from index 1 for Brittany to 15 for Wales. For
				// example, Ireland shows characters 6 to 13. The Wales case needs an ID of at
				// least 23 characters.
				switch(listBox1.Text)
				{
					case "Brittany":
						lblSerialNo.Text = cc.GetDeviceID(0).Substring(1, 8);
						break;
					case "Dover To Thames":
						lblSerialNo.Text = cc.GetDeviceID(0).Substring(2, 8);
						break;
					case "East Coast":
						lblSerialNo.Text = cc.GetDeviceID(0).Substring(3, 8);
						break;
					case "France And Netherlands":
						lblSerialNo.Text = cc.GetDeviceID(0).Substring(4, 8);
						break;
					case "France To Med":
						lblSerialNo.Text = cc.GetDeviceID(0).Substring(5, 8);
						break;
					case "Ireland":
						lblSerialNo.Text = cc.GetDeviceID(0).Substring(6, 8);
						break;
					case "Mull To Pentland Firth":
						lblSerialNo.Text = cc.GetDeviceID(0).Substring(7, 8);
						break;
					case "North Devon And Bristol":
						lblSerialNo.Text = cc.GetDeviceID(0).Substring(8, 8);
						break;
					case "NW England And Irish Sea":
						lblSerialNo.Text = cc.GetDeviceID(0).Substring(9, 8);
						break;
					case "Pentland Firth To Montrose":
						lblSerialNo.Text = cc.GetDeviceID(0).Substring(10, 8);
						break;
					case "Small Charts Solent":
						lblSerialNo.Text = cc.GetDeviceID(0).Substring(11, 8);
						break;
					case "South Coast East":
						lblSerialNo.Text = cc.GetDeviceID(0).Substring(12, 8);
						break;
					case "South Coast West":
						lblSerialNo.Text = cc.GetDeviceID(0).Substring(13, 8);
						break;
					case "West Scotland And North Ireland":
						lblSerialNo.Text = cc.GetDeviceID(0).Substring(14, 8);
						break;
					case "Wales":
						lblSerialNo.Text = cc.GetDeviceID(0).Substring(15, 8);
						break;
					// Any other text, including an empty selection, leaves the label unchanged.
					default:
						break;
                	
				}
			
			}
		}

		/// <summary>
		/// Setting DialogResult closes a form shown with ShowDialog and hands OK back to the
		/// caller; nothing is saved here, since mnuUnlock_Click writes each unlock as it happens.
		/// </summary>
		private void mnuOK_Click(object sender, System.EventArgs e)
		{
			//Return DialogResult.OK
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Checks the typed code against the selected area and records the unlock only when
		/// CheckTidalCode accepts it.
		/// </summary>
		private void mnuUnlock_Click(object sender, System.EventArgs e)
		{
		
			int iYear = DateTime.Today.Year;

			string strDollar;	//First character of unlock code = '$'
			string strMonth;//Next 2 characters = current calander month
			string strDecimalMonth;
			string strDecimalYear;
			int iChartIndex;
			// Upper-cased once so that the code check sees the same text regardless of the case it
			// was typed in.
			string strSecret = txtUnlock.Text.ToUpper();

			// Check chars in unlock code > 7
			if(strSecret.Length > 7)
			{
				// These slices need at least 8 characters, which the length test guarantees. A
				// 7-character code goes to the else branch, while 8 is the minimum for
				// Substring(6, 2).
				strDollar = "$" + strSecret.Substring(0, 4) + "*";
				strMonth = strSecret.Substring(4, 2);
				strDecimalMonth = strSecret.Substring(6, 2);
				strDecimalYear = strSecret.Substring(6, 2);

							//Check unlock code
				iChartIndex = cc.CheckTidalCode(ref strSecret, listBox1.Text);
							// CheckTidalCode receives the code by ref, so it may change strSecret.
							// A return of -1 rejects the code; any other value lets the area
							// matching listBox1.Text be unlocked.
							if(iChartIndex == -1)
							{
								//Secret key error= show message

								MessageBox.Show("Error in unlock code");
								// Returning here leaves ulcharts, the saved file and the list
								// untouched.
								return;
							}			

							// Each block sets one flag, passes ulcharts to WriteUnlockedChartsFile
							// and only then removes the entry. The save therefore already includes
							// the unlock when the list changes.
							if(listBox1.Text == "Brittany")
							{
								//Unlock Brittany area
								MessageBox.Show("Brittany Tidal Area Unlocked");
								ulcharts.Brittany = true;
								// Saved straight away, so the unlock stays recorded even if the
								// dialog is then closed with Cancel.
								cc.WriteUnlockedChartsFile(ref ulcharts);
								//Remove chart from list
								listBox1.Items.Remove(listBox1.SelectedItem);
							}
							if(listBox1.Text == "Dover To Thames")
							{
	
								//Unlock Dover to Thames
								MessageBox.Show("Dover To Thames Tidal Area Unlocked");
								ulcharts.DoverToThames = true;
								cc.WriteUnlockedChartsFile(ref ulcharts);
								listBox1.Items.Remove(listBox1.SelectedItem);
							}
							if(listBox1.Text == "East Coast")
							{	
								//Unlock East Coast
								MessageBox.Show("East Coast Tidal Area Unlocked");
								ulcharts.EastCoast = true;
								cc.WriteUnlockedChartsFile(ref ulcharts);
								//Remove chart from list
								listBox1.Items.Remove(listBox1.SelectedItem);
							}
							if(listBox1.Text == "France And Netherlands")
							{
								MessageBox.Show("France And Netherlands Tidal Area Unlocked");
								ulcharts.FranceAndNetherlands = true;
								cc.WriteUnlockedChartsFile(ref ulcharts);
								//Remove chart from list
								listBox1.Items.Remove(listBox1.SelectedItem);
							}
							if(listBox1.Text == "France To Med")
							{
								MessageBox.Show("France To Med Tidal Area Unlocked");
								ulcharts.FranceToMed = true;
								cc.WriteUnlockedChartsFile(ref ulcharts);
								//Remove chart from list
								listBox1.Items.Remove(listBox1.SelectedItem);
							}
							if(listBox1.Text == "Ireland")
							{

								MessageBox.Show("Ireland Tidal Area Unlocked");
								ulcharts.Ireland = true;
								cc.WriteUnlockedChartsFile(ref ulcharts);
								//Remove chart from list
								listBox1.Items.Remove(listBox1.SelectedItem);
							}
							if(listBox1.Text == "Mull To Pentland Firth")
							{

								MessageBox.Show("Mull To Pentland Firth Tidal Area Unlocked");
								ulcharts.MullToPentlandFirth = true;
								cc.WriteUnlockedChartsFile(ref ulcharts);
								//Remove chart from list
								listBox1.Items.Remove(listBox1.SelectedItem);
							}
							if(listBox1.Text == "North Devon And Bristol")
							{

								//Unlock North Devon And Bristol
								MessageBox.Show("North Devon And Bristol Tidal Area Unlocked");
								ulcharts.NorthDevonAndBristol = true;
								cc.WriteUnlockedChartsFile(ref ulcharts);
								//Remove chart from list
								listBox1.Items.Remove(listBox1.SelectedItem);
							}
							if(listBox1.Text == "NW England And Irish Sea")
							{

								MessageBox.Show("NW England And Irish Sea Tidal Area Unlocked");
								ulcharts.NWEnglandAndIrishSea = true;
								cc.WriteUnlockedChartsFile(ref ulcharts);
								//Remove chart from list
								listBox1.Items.Remove(listBox1.SelectedItem);
							}
							if(listBox1.Text == "Pentland Firth To Montrose")
							{
								//Unlock Pentland Firth To Montrose
								MessageBox.Show("Pentland Firth To Montrose Tidal Area Unlocked");
								ulcharts.PentlandFirthToMontrose = true;
								cc.WriteUnlockedChartsFile(ref ulcharts);
								//Remove chart from list
								listBox1.Items.Remove(listBox1.SelectedItem);
							}
							if(listBox1.Text == "Small Charts Solent")
							{
	
								MessageBox.Show("Small Charts Solent Tidal Area Unlocked");
								ulcharts.SmallChartsSolent = true;
								cc.WriteUnlockedChartsFile(ref ulcharts);
								//Remove chart from list
								listBox1.Items.Remove(listBox1.SelectedItem);
							}
							if(listBox1.Text == "South Coast East")
							{	
								//Unlock South Coast East
								MessageBox.Show("South Coast East Tidal Area Unlocked");
								ulcharts.SouthCoastEast = true;
								cc.WriteUnlockedChartsFile(ref ulcharts);
								//Remove chart from list
								listBox1.Items.Remove(listBox1.SelectedItem);
							}
							if(listBox1.Text == "South Coast West")
							{
								//Unlock South Coast West
								MessageBox.Show("South Coast West Tidal Area Unlocked");
								ulcharts.SouthCoastWest = true;
								cc.WriteUnlockedChartsFile(ref ulcharts);
								//Remove chart from list
								listBox1.Items.Remove(listBox1.SelectedItem);
							}
							if(listBox1.Text == "Wales")
							{
								//Unlock Wales
								MessageBox.Show("Wales Tidal Area Unlocked");
								ulcharts.Wales = true;
								cc.WriteUnlockedChartsFile(ref ulcharts);
								//Remove chart from list
								listBox1.Items.Remove(listBox1.SelectedItem);
							}
							if(listBox1.Text == "West Scotland And North Ireland")
							{	
								//Unlock West Scotland And North Ireland
								MessageBox.Show("West Scotland And North Ireland Tidal Area Unlocked");
								ulcharts.WestScotlandAndNorthIreland = true;
								cc.WriteUnlockedChartsFile(ref ulcharts);
								//Remove chart from list
								listBox1.Items.Remove(listBox1.SelectedItem);
							}			
							
	
			}
									//Unlock not ok
									else
									{
										// Codes of 7 characters or fewer never reach
										// CheckTidalCode.
										MessageBox.Show("Insufficient chars in unlock code");
									}
		}

		/// <summary>
		/// Cancel only sets DialogResult; it does not undo unlocks already written by
		/// mnuUnlock_Click.
		/// </summary>
		private void mnuCancel_Click(object sender, System.EventArgs e)
		{
			//Return DialogResult.Cancel
			this.DialogResult = DialogResult.Cancel;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose call, not when the
			// finalizer runs.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtUnlock = new System.Windows.Forms.TextBox();
			this.lblSerialNo = new System.Windows.Forms.Label();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.mnuOK = new System.Windows.Forms.MenuItem();
			this.mnuUnlock = new System.Windows.Forms.MenuItem();
			this.mnuCancel = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// listBox1
			// 
			this.listBox1.Location = new System.Drawing.Point(0, 0);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(240, 142);
			this.listBox1.TabIndex = 36;
			this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label3.Location = new System.Drawing.Point(16, 171);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(93, 20);
			this.label3.Text = "Enter Unlock";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label2.Location = new System.Drawing.Point(16, 147);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(93, 20);
			this.label2.Text = "Serial Number";
			// 
			// txtUnlock
			// 
			this.txtUnlock.Location = new System.Drawing.Point(124, 170);
			this.txtUnlock.Name = "txtUnlock";
			this.txtUnlock.Size = new System.Drawing.Size(69, 21);
			this.txtUnlock.TabIndex = 40;
			// 
			// lblSerialNo
			// 
			this.lblSerialNo.Location = new System.Drawing.Point(124, 147);
			this.lblSerialNo.Name = "lblSerialNo";
			this.lblSerialNo.Size = new System.Drawing.Size(100, 20);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.mnuOK);
			this.mainMenu1.MenuItems.Add(this.mnuUnlock);
			this.mainMenu1.MenuItems.Add(this.mnuCancel);
			// 
			// mnuOK
			// 
			this.mnuOK.Text = "OK   |";
			this.mnuOK.Click += new System.EventHandler(this.mnuOK_Click);
			// 
			// mnuUnlock
			// 
			this.mnuUnlock.Text = "Unlock   | ";
			this.mnuUnlock.Click += new System.EventHandler(this.mnuUnlock_Click);
			// 
			// mnuCancel
			// 
			this.mnuCancel.Text = "Cancel";
			this.mnuCancel.Click += new System.EventHandler(this.mnuCancel_Click);
			// 
			// FormUnlockChartArea
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtUnlock);
			this.Controls.Add(this.lblSerialNo);
			this.Controls.Add(this.listBox1);
			this.Menu = this.mainMenu1;
			this.Name = "FormUnlockChartArea";
			this.Text = "Unlock Chart Area - Pocket Planner";
			this.Load += new System.EventHandler(this.FormUnlockChartArea_Load);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
