namespace PocketPlanner
{
    partial class FormDisclaimer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDisclaimer));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mnuAccept = new System.Windows.Forms.MenuItem();
            this.mnuRegister = new System.Windows.Forms.MenuItem();
            this.menuMnu = new System.Windows.Forms.MenuItem();
            this.menuResetDefaults = new System.Windows.Forms.MenuItem();
            this.menuHelp = new System.Windows.Forms.MenuItem();
            this.mnuDecline = new System.Windows.Forms.MenuItem();
            this.txtDisclaim = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mnuAccept);
            this.mainMenu1.MenuItems.Add(this.mnuRegister);
            this.mainMenu1.MenuItems.Add(this.menuMnu);
            this.mainMenu1.MenuItems.Add(this.mnuDecline);
            // 
            // mnuAccept
            // 
            this.mnuAccept.Text = "Accept  |";
            this.mnuAccept.Click += new System.EventHandler(this.mnuAccept_Click);
            // 
            // mnuRegister
            // 
            this.mnuRegister.Text = "Register  |";
            this.mnuRegister.Click += new System.EventHandler(this.mnuRegister_Click);
            // 
            // menuMnu
            // 
            this.menuMnu.MenuItems.Add(this.menuResetDefaults);
            this.menuMnu.MenuItems.Add(this.menuHelp);
            this.menuMnu.Text = "Menu  |";
            // 
            // menuResetDefaults
            // 
            this.menuResetDefaults.Text = "Reset Defaults";
            this.menuResetDefaults.Click += new System.EventHandler(this.menuResetDefaults_Click);
            // 
            // menuHelp
            // 
            this.menuHelp.Text = "Help";
            this.menuHelp.Click += new System.EventHandler(this.menuHelp_Click);
            // 
            // mnuDecline
            // 
            this.mnuDecline.Text = "Decline";
            this.mnuDecline.Click += new System.EventHandler(this.mnuDecline_Click);
            // 
            // txtDisclaim
            // 
            this.txtDisclaim.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtDisclaim.Location = new System.Drawing.Point(0, 0);
            this.txtDisclaim.Multiline = true;
            this.txtDisclaim.Name = "txtDisclaim";
            this.txtDisclaim.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDisclaim.Size = new System.Drawing.Size(240, 208);
            this.txtDisclaim.TabIndex = 5;
            this.txtDisclaim.Text = resources.GetString("txtDisclaim.Text");
            // 
            // FormDisclaimer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.txtDisclaim);
            this.Menu = this.mainMenu1;
            this.Name = "FormDisclaimer";
            this.Text = "Neptune Outline Planner";
            this.Load += new System.EventHandler(this.FormDisclaimer_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
