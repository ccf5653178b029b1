/*
 * Shows a tree of chart regions, each with its .cht files, and returns the chosen chart through a
 * public field. On Load, each region folder under a relative Charts path becomes a top-level node,
 * but only if the folder exists and the matching flag on ulcharts is true. Each .cht file in that
 * folder is added as a child node. Each tree selection stores the node's full path in ChartName.
 * The OK menu accepts only a path that contains a dot, cuts it at that dot and closes with OK,
 * while Cancel closes with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Resources;
 
#pragma warning disable 169, 414, 219
 
namespace PocketPlanner
{
	#region
	/// <summary>
	/// Dialog that lists unlocked, installed chart regions with their .cht files and returns the
	/// picked chart as "region/name" without the extension in ChartName. The caller reads ChartName
	/// only after DialogResult.OK.
	/// </summary>
	public class FormSelectChart : System.Windows.Forms.Form
	{

		#region 

		/// <summary>
		/// Null until a node is selected. AfterSelect overwrites it on every selection, and OK
		/// replaces it with the text before the first dot.
		/// </summary>
		public string ChartName;
		/// <summary>
		/// The caller must set this before the form loads. Load reads its flags only for region
		/// folders that exist, so a null value fails only once a folder is found.
		/// </summary>
		public UnlockedCharts ulcharts;
		#endregion

		#region "Controls Defined"
		
		private System.Windows.Forms.TreeView treeChartSelect;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem mnuOK;
		private System.Windows.Forms.MenuItem mnuCancel;
		/// <summary>
		/// Has no Click handler; its text is only a hint shown in the menu bar.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItem1;
		private System.ComponentModel.IContainer components;		/// <summary>
		#endregion

		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Sets PathSeparator to "/", which fixes the "region/name" form of ChartName. It also
		/// wires the Load, AfterSelect and the two menu Click handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.treeChartSelect = new System.Windows.Forms.TreeView();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.mnuOK = new System.Windows.Forms.MenuItem();
			this.mnuCancel = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// treeChartSelect
			// 
			this.treeChartSelect.Location = new System.Drawing.Point(8, 3);
			this.treeChartSelect.Name = "treeChartSelect";
			this.treeChartSelect.PathSeparator = "/";
			this.treeChartSelect.Size = new System.Drawing.Size(240, 278);
			this.treeChartSelect.TabIndex = 33;
			this.treeChartSelect.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeChartSelect_AfterSelect);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.mnuOK);
			this.mainMenu1.MenuItems.Add(this.mnuCancel);
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			// 
			// mnuOK
			// 
			this.mnuOK.Text = "   OK  |";
			this.mnuOK.Click += new System.EventHandler(this.mnuOK_Click);
			// 
			// mnuCancel
			// 
			this.mnuCancel.Text = "Cancel";
			this.mnuCancel.Click += new System.EventHandler(this.mnuCancel_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "|(+Expands Folder)";
			// 
			// FormSelectChart
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(256, 284);
			this.ControlBox = false;
			this.Controls.Add(this.treeChartSelect);
			this.Menu = this.mainMenu1;
			this.Name = "FormSelectChart";
			this.Text = "Select Chart - Pocket Planner";
			this.Load += new System.EventHandler(this.FormSelectChart_Load);
			this.ResumeLayout(false);
		}
		#endregion

		#region

		/// <summary>
		/// Only builds the controls; the tree stays empty until the Load event fills it.
		/// </summary>
		public FormSelectChart()
		{
			InitializeComponent();
		}
		#endregion

		#region Form events to OK and Cancel

        /// <summary>
        /// Runs sixteen blocks with the same pattern, one per region, and their order sets the
        /// order of the top-level nodes. Each node's text is the folder name, which becomes the
        /// region part of ChartName. A new region therefore needs a folder and node text that
        /// match, plus its own flag on ulcharts. A region whose folder holds no .cht files still
        /// appears, as a node with no children.
        /// </summary>
        private void FormSelectChart_Load(object sender, System.EventArgs e)
        {
            System.IO.DirectoryInfo dirChtPath;
            // The path has no leading slash, so it is relative rather than rooted.
            dirChtPath = new System.IO.DirectoryInfo(@"Program Files/PocketPlanner/Charts/Brittany");
            // Exists is tested first, so the && skips the flag read when the folder is absent. A
            // region is listed only when both tests hold.
            if (dirChtPath.Exists == true && ulcharts.Brittany==true)
            {
                TreeNode treNode1 = treeChartSelect.Nodes.Add("Brittany");
                // Only files ending in .cht are returned, in whatever order GetFiles gives them.
                // Each child node keeps the full file name with its extension, which OK later
                // removes.
                FileInfo[] fiCht = dirChtPath.GetFiles("*.cht");
                foreach (FileInfo fi in fiCht)
                {
                    treNode1.Nodes.Add(fi.Name);
                }
            }
            dirChtPath = new System.IO.DirectoryInfo(@"Program Files/PocketPlanner/Charts/Demonstration");
            if (dirChtPath.Exists == true && ulcharts.Demonstration==true)
            {
                TreeNode treNode2 = treeChartSelect.Nodes.Add("Demonstration");
                FileInfo[] fiCht = dirChtPath.GetFiles("*.cht");
                foreach (FileInfo fi in fiCht)
                {
                    treNode2.Nodes.Add(fi.Name);
                }
            }
            dirChtPath = new System.IO.DirectoryInfo(@"Program Files/PocketPlanner/Charts/DoverToThames");
            if (dirChtPath.Exists == true && ulcharts.DoverToThames==true)
            {
                TreeNode treNode3 = treeChartSelect.Nodes.Add("DoverToThames");
                FileInfo[] fiCht = dirChtPath.GetFiles("*.cht");
                foreach (FileInfo fi in fiCht)
                {
                    treNode3.Nodes.Add(fi.Name);
                }
            }
            dirChtPath = new System.IO.DirectoryInfo(@"Program Files/PocketPlanner/Charts/EastCoast");
            if (dirChtPath.Exists == true && ulcharts.EastCoast==true)
            {
                TreeNode treNode4 = treeChartSelect.Nodes.Add("EastCoast");
                FileInfo[] fiCht = dirChtPath.GetFiles("*.cht");
                foreach (FileInfo fi in fiCht)
                {
                    treNode4.Nodes.Add(fi.Name);
                }
            }
            dirChtPath = new System.IO.DirectoryInfo(@"Program Files/PocketPlanner/Charts/FranceAndNetherlands");
            if (dirChtPath.Exists == true && ulcharts.FranceAndNetherlands==true)
            {
                TreeNode treNode5 = treeChartSelect.Nodes.Add("FranceAndNetherlands");
                FileInfo[] fiCht = dirChtPath.GetFiles("*.cht");
                foreach (FileInfo fi in fiCht)
                {
                    treNode5.Nodes.Add(fi.Name);
                }
            }
            dirChtPath = new System.IO.DirectoryInfo(@"Program Files/PocketPlanner/Charts/FranceToMed");
            if (dirChtPath.Exists == true && ulcharts.FranceToMed==true)
            {
                TreeNode treNode6 = treeChartSelect.Nodes.Add("FranceToMed");
                FileInfo[] fiCht = dirChtPath.GetFiles("*.cht");
                foreach (FileInfo fi in fiCht)
                {
                    treNode6.Nodes.Add(fi.Name);
                }
            }
            dirChtPath = new System.IO.DirectoryInfo(@"Program Files/PocketPlanner/Charts/Ireland");
            if (dirChtPath.Exists == true && ulcharts.Ireland==true)
            {
                TreeNode treNode7 = treeChartSelect.Nodes.Add("Ireland");
                FileInfo[] fiCht = dirChtPath.GetFiles("*.cht");
                foreach (FileInfo fi in fiCht)
                {
                    treNode7.Nodes.Add(fi.Name);
                }
            }
            dirChtPath = new System.IO.DirectoryInfo(@"Program Files/PocketPlanner/Charts/MullToPentlandFirth");
            if (dirChtPath.Exists == true && ulcharts.MullToPentlandFirth==true)
            {
                TreeNode treNode8 = treeChartSelect.Nodes.Add("MullToPentlandFirth");
                FileInfo[] fiCht = dirChtPath.GetFiles("*.cht");
                foreach (FileInfo fi in fiCht)
                {
                    treNode8.Nodes.Add(fi.Name);
                }
            }
            dirChtPath = new System.IO.DirectoryInfo(@"Program Files/PocketPlanner/Charts/NorthDevonAndBristol");
            if (dirChtPath.Exists == true && ulcharts.NorthDevonAndBristol==true)
            {
                TreeNode treNode9 = treeChartSelect.Nodes.Add("NorthDevonAndBristol");
                FileInfo[] fiCht = dirChtPath.GetFiles("*.cht");
                foreach (FileInfo fi in fiCht)
                {
                    treNode9.Nodes.Add(fi.Name);
                }
            }
            dirChtPath = new System.IO.DirectoryInfo(@"Program Files/PocketPlanner/Charts/NWEnglandAndIrishSea");
            if (dirChtPath.Exists == true && ulcharts.NWEnglandAndIrishSea==true)
            {
                TreeNode treNode10 = treeChartSelect.Nodes.Add("NWEnglandAndIrishSea");
                FileInfo[] fiCht = dirChtPath.GetFiles("*.cht");
                foreach (FileInfo fi in fiCht)
                {
                    treNode10.Nodes.Add(fi.Name);
                }
            }
            dirChtPath = new System.IO.DirectoryInfo(@"Program Files/PocketPlanner/Charts/PentlandFirthToMontrose");
            if (dirChtPath.Exists == true && ulcharts.PentlandFirthToMontrose==true)
            {
                TreeNode treNode11 = treeChartSelect.Nodes.Add("PentlandFirthToMontrose");
                FileInfo[] fiCht = dirChtPath.GetFiles("*.cht");
                foreach (FileInfo fi in fiCht)
                {
                    treNode11.Nodes.Add(fi.Name);
                }
            }
            dirChtPath = new System.IO.DirectoryInfo(@"Program Files/PocketPlanner/Charts/SmallChartsSolent");
            if (dirChtPath.Exists == true && ulcharts.SmallChartsSolent==true)
            {
                TreeNode treNode12 = treeChartSelect.Nodes.Add("SmallChartsSolent");
                FileInfo[] fiCht = dirChtPath.GetFiles("*.cht");
                foreach (FileInfo fi in fiCht)
                {
                    treNode12.Nodes.Add(fi.Name);
                }
            }
            dirChtPath = new System.IO.DirectoryInfo(@"Program Files/PocketPlanner/Charts/SouthCoastEast");
            if (dirChtPath.Exists == true && ulcharts.SouthCoastEast==true)
            {
                TreeNode treNode13 = treeChartSelect.Nodes.Add("SouthCoastEast");
                FileInfo[] fiCht = dirChtPath.GetFiles("*.cht");
                foreach (FileInfo fi in fiCht)
                {
                    treNode13.Nodes.Add(fi.Name);
                }
            }
            dirChtPath = new System.IO.DirectoryInfo(@"Program Files/PocketPlanner/Charts/SouthCoastWest");
            if (dirChtPath.Exists == true && ulcharts.SouthCoastWest==true)
            {
                TreeNode treNode14 = treeChartSelect.Nodes.Add("SouthCoastWest");
                FileInfo[] fiCht = dirChtPath.GetFiles("*.cht");
                foreach (FileInfo fi in fiCht)
                {
                    treNode14.Nodes.Add(fi.Name);
                }
            }
            dirChtPath = new System.IO.DirectoryInfo(@"Program Files/PocketPlanner/Charts/WestScotlandAndNorthIreland");
            if (dirChtPath.Exists == true && ulcharts.WestScotlandAndNorthIreland==true)
            {
                TreeNode treNode15 = treeChartSelect.Nodes.Add("WestScotlandAndNorthIreland");
                FileInfo[] fiCht = dirChtPath.GetFiles("*.cht");
                foreach (FileInfo fi in fiCht)
                {
                    treNode15.Nodes.Add(fi.Name);
                }
            }
            // Wales is the last region added, so it appears below WestScotlandAndNorthIreland
            // rather than in alphabetical order.
            dirChtPath = new System.IO.DirectoryInfo(@"Program Files/PocketPlanner/Charts/Wales");
            if (dirChtPath.Exists == true && ulcharts.Wales==true)
            {
                TreeNode treNode16 = treeChartSelect.Nodes.Add("Wales");
                FileInfo[] fiCht = dirChtPath.GetFiles("*.cht");
                foreach (FileInfo fi in fiCht)
                {
                    treNode16.Nodes.Add(fi.Name);
                }
            }
        }

        /// <summary>
        /// Fires on each selection, so ChartName always holds the most recent node. If the user
        /// picks a chart and then clicks its region, only the region name remains and OK will
        /// refuse it.
        /// </summary>
        private void treeChartSelect_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // FullPath joins the region node and the file node with the tree's path separator, "/",
            // so a selected chart gives a value such as "Brittany/Harbour.cht". Selecting a region
            // alone gives just "Brittany".
            ChartName = e.Node.FullPath;
        }

        private void mnuOK_Click(object sender, System.EventArgs e)
        {
            // ChartName is null if no node was ever selected; the ?? turns that into an empty
            // string, so Split and IndexOf do not throw.
            string x = ChartName ?? "";
            string[] s = x.Split('.');
            // Region nodes have no dot in their text, so a dot in the full path means a chart file
            // was picked. With the tree's "/" separator, "Brittany/Harbour.cht" keeps
            // "Brittany/Harbour" as ChartName. A file name with more than one dot keeps only the
            // text before the first dot.
            int i = x.IndexOf('.');
            if (i > -1)
            {
                ChartName = s[0];
                // Setting DialogResult on a modal form closes it. The caller then gets OK together
                // with the trimmed ChartName set on the line above.
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else
            {
                // The dialog stays open and ChartName keeps the region-only path, so the user can
                // expand a region, pick a file and press OK again.
                MessageBox.Show("No chart selected!     \n\rExpand the directory tree\n\rby pressing the + sign and then " +
                                "\n\rselect an individual chart.");
            }
        }
        private void mnuCancel_Click(object sender, System.EventArgs e)
        {
            // Closes without touching ChartName, which may still hold the last selected path with
            // its extension or a bare region name.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
        #endregion
    }
    #endregion
}
