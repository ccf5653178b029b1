using System;
using System.Drawing;
using System.Windows.Forms;

namespace PocketPlanner
{
	/// <summary>
	/// Dialog that registers the program: it shows the registration serial and passes the typed
	/// unlock code to CopyControl.unlock. Returns DialogResult.OK only when the code is accepted.
	/// </summary>
	public class frmUnlock : System.Windows.Forms.Form
	{
		//Global Variables...
		private CopyControl cc = new CopyControl();

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtUnlock;
		private System.Windows.Forms.Label lblSerialNo;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem mnuUnlock;
		private System.Windows.Forms.MenuItem mnuCancel;

		public frmUnlock()
		{
			InitializeComponent();
		}

		private void frmUnlock_Load(object sender, System.EventArgs e)
		{
			int intCheckSum = 0;
			int NoDaysRun = 0;
			string strRegKey = "";
			// The serial shown is the registered key that the unlock code is checked against.
			cc.IsUnlocked(ref strRegKey, ref NoDaysRun, ref intCheckSum);
			lblSerialNo.Text = strRegKey;
		}

		/// <summary>
		/// Codes of 7 characters or fewer are rejected before the check; longer ones are passed to
		/// CopyControl.unlock.
		/// </summary>
		private void mnuUnlock_Click(object sender, System.EventArgs e)
		{
			string strSecret = txtUnlock.Text.ToUpper();

			// Check chars in unlock code > 7
			if(strSecret.Length > 7)
			{
				// A return of -1 means the code did not match, and nothing is saved.
				if(cc.unlock(ref strSecret) == -1)
				{
					MessageBox.Show("Error in unlock code");
					return;
				}
				MessageBox.Show("Pocket Planner Unlocked");
				this.DialogResult = DialogResult.OK;
			}
			else
			{
				// Shown for 7 characters or fewer, including an empty box.
				MessageBox.Show("Insufficient chars in unlock code");
			}
		}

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
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtUnlock = new System.Windows.Forms.TextBox();
			this.lblSerialNo = new System.Windows.Forms.Label();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.mnuUnlock = new System.Windows.Forms.MenuItem();
			this.mnuCancel = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label2.Location = new System.Drawing.Point(16, 47);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 20);
			this.label2.Text = "Serial Number";
			// 
			// lblSerialNo
			// 
			this.lblSerialNo.Location = new System.Drawing.Point(124, 47);
			this.lblSerialNo.Name = "lblSerialNo";
			this.lblSerialNo.Size = new System.Drawing.Size(100, 20);
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label3.Location = new System.Drawing.Point(16, 75);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 20);
			this.label3.Text = "Enter Unlock";
			// 
			// txtUnlock
			// 
			this.txtUnlock.Location = new System.Drawing.Point(124, 74);
			this.txtUnlock.Name = "txtUnlock";
			this.txtUnlock.Size = new System.Drawing.Size(80, 21);
			this.txtUnlock.TabIndex = 1;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.mnuUnlock);
			this.mainMenu1.MenuItems.Add(this.mnuCancel);
			// 
			// mnuUnlock
			// 
			this.mnuUnlock.Text = "Unlock   |";
			this.mnuUnlock.Click += new System.EventHandler(this.mnuUnlock_Click);
			// 
			// mnuCancel
			// 
			this.mnuCancel.Text = "Cancel";
			this.mnuCancel.Click += new System.EventHandler(this.mnuCancel_Click);
			// 
			// frmUnlock
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtUnlock);
			this.Controls.Add(this.lblSerialNo);
			this.Menu = this.mainMenu1;
			this.Name = "frmUnlock";
			this.Text = "Register - Pocket Planner";
			this.Load += new System.EventHandler(this.frmUnlock_Load);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
