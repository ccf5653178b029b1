/*
 * Displays a disclaimer dialog whose menu decides its DialogResult: OK on accept or after the
 * unlock dialog closes, Cancel on decline. On load, it asks CopyControl.IsUnlocked and hides the
 * register item when that returns true. Its menu also deletes the planner's config file and shows
 * help.
 */
using System;
using System.Windows.Forms;

namespace PocketPlanner
{
    public partial class FormDisclaimer : System.Windows.Forms.Form
    {

        private MainMenu mainMenu1;
        private TextBox txtDisclaim;
        private MenuItem menuMnu;
        private MenuItem menuResetDefaults;
        private MenuItem menuHelp;
        private MenuItem mnuRegister;
        private MenuItem mnuAccept;
        private MenuItem mnuDecline;

        public FormDisclaimer()
        {
            InitializeComponent();
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
        }

        private void btnDecline_Click(object sender, EventArgs e)
        {

        }

        private void FormDisclaimer_Load(object sender, EventArgs e)
        {
            CopyControl cc = new CopyControl();
            int intCheckSum = 0;
            int NoDaysRun = 0;
            string DeviceID = "";
            // A true result means the registry checksum and device ID match outplan.dat, despite
            // the variable's name. The call may also create the registry key and the file as side
            // effects.
            bool Locked = cc.IsUnlocked(ref DeviceID, ref NoDaysRun, ref intCheckSum);
            if (Locked == true)
            {
                mnuRegister.Text = "";
                mnuRegister.Enabled = false;
            }
        }

        private void menuResetDefaults_Click(object sender, EventArgs e)
        {
            // Delete the config file if it exists
            string strCFGFilename = @"Program Files/PocketPlanner/PocketPlanner111.cfg";
            System.IO.FileInfo fi = new System.IO.FileInfo(strCFGFilename);

            if (fi.Exists == true)
            {
                try
                {
                    fi.Delete();
                }
                catch
                {
                    // Any deletion failure lands here. The program then carries on with the file
                    // still present.
                    MessageBox.Show("Problem deleting PocketPlanner.cfg - close program and delete manually from folder Program Files\\PocketPlanner");
                }
            }
        }

        private void menuHelp_Click(object sender, EventArgs e)
        {
            FormHelp frmhelp = new FormHelp();
            frmhelp.ShowDialog();
            frmhelp.Dispose();
        }

        private void mnuRegister_Click(object sender, EventArgs e)
        {
            frmUnlock fu = new frmUnlock();
            fu.ShowDialog();
            fu.Dispose();
            // OK is set whatever the unlock dialog's outcome was, so the caller proceeds in either
            // case.
            this.DialogResult = DialogResult.OK;

        }

        private void mnuDecline_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void mnuAccept_Click(object sender, EventArgs e)
        {
            // Lets pending messages be handled before DialogResult closes the form.
            System.Windows.Forms.Application.DoEvents();
            this.DialogResult = DialogResult.OK;
        }
    }
}
