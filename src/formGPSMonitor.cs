/*
 * Shows raw NMEA text from a serial GPS receiver so the user can find which COM port it uses.
 * Picking a port in listPorts reopens gpsPort at 4800 baud. DataReceived marshals each read onto
 * the UI thread, where the text is appended to the shared gpsdata buffer. Every two seconds
 * timer1_Tick cuts complete '$' sentences from that buffer, lists them and passes RMC sentences to
 * NmeaDecode. Config&Exit stores the chosen port name in config and closes the dialog with Yes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PocketPlanner
{
    public class formGPSMonitor : System.Windows.Forms.Form
    {
        public string strSerialData;
        /// <summary>
        /// Text received but not yet split into sentences; buildGPSbuffer appends to it and
        /// timer1_Tick consumes it, both on the UI thread.
        /// </summary>
        string gpsdata;
        public int noofports = 0;
        public int portno = 0;
        string[] ports;
		public ProgramConfig config = new ProgramConfig();
		
        public formGPSMonitor()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

        }

        private System.Windows.Forms.MainMenu mainMenu1;

		private void formGPSMonitor_Load(object sender, System.EventArgs e)
		{
			for (int a=0; a<32;a++)
			{
				this.listPorts.Items.Add("COM"+a.ToString());
			}
			
			portno=0;
		
		}
		
		
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			int l = 0;
			int p = 0;
			int q = 0;
			string st = "";
			NmeaDecode decoder = new NmeaDecode();
			double latitude=0;
			double longitude=0;

			bool fixvalid = true;
			double speed=0;
			double course=0;
			try
			{
				// Each pass takes one sentence: "xx$GPRMC,..$GPGGA,.." is trimmed to
				// "$GPRMC,..$GPGGA,..", then st becomes "$GPRMC,.." and "$GPGGA,.." stays
				// buffered, because a sentence with no following '$' may still be incomplete.
				while (p >-1)
				{
					
					// look for start of string
					l = gpsdata.IndexOf("$");
					
					// With no '$' in the buffer IndexOf gives -1, Substring throws, and the empty
					// catch ends this tick.
					gpsdata = gpsdata.Substring(l);
					
					//get next string
					p= gpsdata.IndexOf("$",1);
					
					if (p > -1)
					{
						st = gpsdata.Substring(0,p);
						gpsdata = gpsdata.Substring(p);
						this.listBox1.Items.Add(st);
						
						//Interpret if necessary
						q = st.IndexOf("RMC");
						
						if (q > -1)
						{
							decoder.rmcdecode(st,ref latitude, ref longitude,ref fixvalid,ref speed,ref course);
							
			
						}

						//Monitor entires in list
						int noi= this.listBox1.Items.Count;
						
						// Keeps the list at no more than 100 entries by clearing it once the count
						// passes 100, so the label then shows 0.
						if (noi > 100)
						{
							this.listBox1.Items.Clear();
							noi = 0;
						}
						
						this.label1.Text="Items in List = "+noi.ToString()+" (resets at 100)";
						
					}
				}
			}
			catch
			{}
		}
		
		private void listPorts_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Drops pending port data and any listed sentences before switching, so output from
			// the previous port is not shown under the new one.
			try
			{
				//clear the cache of com port information
				this.gpsPort.ReadExisting();
				this.gpsdata = "";
				this.listBox1.Items.Clear();
				gpsPort.Close();
			}
			catch
			{}

			this.timer1.Enabled=true;
			this.gpsPort.PortName = this.listPorts.Text;
			if (gpsPort.IsOpen)
			{
				try
				{
					this.gpsPort.Close();
				}
				catch
				{}
			}

			try
			{
				this.gpsPort.Open();
			}
			catch
			{
				MessageBox.Show("Unable to open port");
				return;
			}
		
		}
		private void gpsPort_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
		{
			

			try
			{
				// SerialPort raises DataReceived on a worker thread, so Invoke runs the read on
				// the UI thread, where gpsdata and the controls are also used by the timer.
				this.Invoke(new System.EventHandler(this.buildGPSbuffer));
			}
			catch
			{}
		}
		private void buildGPSbuffer(object s, System.EventArgs e)
		{
			
			gpsdata = gpsdata+this.gpsPort.ReadExisting();
			gpsPort.DiscardInBuffer();
			
		}
		private void DoGPSUpdate(object s, System.EventArgs e)
		{
			// Unlike timer1_Tick, this splits the buffer on spaces rather than '$', lists every
			// piece and empties the buffer whole.
			gpsdata = gpsdata+this.gpsPort.ReadExisting();
			int iSt= gpsdata.IndexOf ("$",0);
			gpsdata = gpsdata.Substring(iSt);
			
			char[] c= new char[]{' '};
			foreach (string s1 in gpsdata.Split(c))
			{
				this.listBox1.Items.Add(s1);

			}
			gpsdata = "";
			
			int noi= this.listBox1.Items.Count;
			
			if (noi > 100)
			{
				this.listBox1.Items.Clear();
				noi = 0;
			}
			
			this.label1.Text="Items in List = "+noi.ToString()+" (resets at 100)";
			
		}
		
		private void mnuClipboard_Click(object sender, System.EventArgs e)
		{
			//write these to a clipboard
			string st = "\n\r";
			
			// Selecting each row in turn makes listBox1.Text return that row; rows are joined with
			// no separator after the leading "\n\r".
			for (int i =0; i < listBox1.Items.Count; i++)
			{
				listBox1.SelectedIndex = i;
				st = st +listBox1.Text;
	
			}

			Clipboard.SetDataObject(st);
		}
		
		private void mnuClose_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}
		private void mnuConfigExit_Click(object sender, System.EventArgs e)
		{
			// Only this exit copies the selected port into config; Exit returns OK and Cancel
			// returns Cancel without changing it.
			config.GPSPort = gpsPort.PortName;
			this.DialogResult = DialogResult.Yes;
		}

		private void mnuCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}
		
		private System.Windows.Forms.MenuItem mnuClose;
		private System.Windows.Forms.MenuItem mnuConfigExit;
		private System.Windows.Forms.MenuItem mnuClipboard;
		private System.Windows.Forms.MenuItem mnuCancel;
		private System.IO.Ports.SerialPort gpsPort;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.ListBox listPorts;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.Label label1;

        private System.Windows.Forms.Label label3;
        private System.ComponentModel.IContainer components;


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    // gpsPort was created with this container, so disposing the container disposes
                    // the serial port too.
                    components.Dispose();
                }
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
            this.components = new System.ComponentModel.Container();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mnuClose = new System.Windows.Forms.MenuItem();
            this.mnuConfigExit = new System.Windows.Forms.MenuItem();
            this.mnuClipboard = new System.Windows.Forms.MenuItem();
            this.mnuCancel = new System.Windows.Forms.MenuItem();
            this.gpsPort = new System.IO.Ports.SerialPort(this.components);
            this.timer1 = new System.Windows.Forms.Timer();
            this.listPorts = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mnuClose);
            this.mainMenu1.MenuItems.Add(this.mnuConfigExit);
            this.mainMenu1.MenuItems.Add(this.mnuClipboard);
            this.mainMenu1.MenuItems.Add(this.mnuCancel);
            // 
            // mnuClose
            // 
            this.mnuClose.Text = "Exit";
            this.mnuClose.Click += new System.EventHandler(this.mnuClose_Click);
            // 
            // mnuConfigExit
            // 
            this.mnuConfigExit.Text = "|Config&&Exit";
            this.mnuConfigExit.Click += new System.EventHandler(this.mnuConfigExit_Click);
            // 
            // mnuClipboard
            // 
            this.mnuClipboard.Text = "|Clipboard";
            this.mnuClipboard.Click += new System.EventHandler(this.mnuClipboard_Click);
            // 
            // mnuCancel
            // 
            this.mnuCancel.Text = "|Cancel";
            this.mnuCancel.Click += new System.EventHandler(this.mnuCancel_Click);
            // 
            // gpsPort
            // 
            this.gpsPort.BaudRate = 4800;
            this.gpsPort.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.gpsPort_DataReceived);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 2000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // listPorts
            // 
            this.listPorts.Location = new System.Drawing.Point(62, 33);
            this.listPorts.Name = "listPorts";
            this.listPorts.Size = new System.Drawing.Size(100, 86);
            this.listPorts.TabIndex = 1;
            this.listPorts.SelectedIndexChanged += new System.EventHandler(this.listPorts_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 2);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(234, 28);
            this.label2.Text = "Select on a port number comm ports on device";
            // 
            // listBox1
            // 
            this.listBox1.Location = new System.Drawing.Point(0, 145);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(237, 86);
            this.listBox1.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 122);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(234, 20);
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 234);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(237, 34);
            this.label3.Text = "After using this utility it is recommended the program is exited and restarted.";
            // 
            // formGPSMonitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.listPorts);
            this.Menu = this.mainMenu1;
            this.Name = "formGPSMonitor";
            this.Text = "GPSMonitor";
            this.Load += new System.EventHandler(this.formGPSMonitor_Load);
            this.ResumeLayout(false);
        }


        #endregion


    }
}
