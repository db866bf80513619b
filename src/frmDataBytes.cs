/*
 * Shows how many bytes a USB device reports for a chosen offload mode, then copies that many bytes
 * from the device into a binary file the user picks. The radio buttons call GetBytes with an
 * option code, which fills iNumOfBytes and shows or hides the Offload button. cmdOffload_Click
 * then sets UsbCmds.OffloadType, opens the file and calls OffloadData. OffloadData runs one
 * UsbCmds.GetData worker thread per packet, writes 256 data bytes from each accepted packet and
 * adds them to iNumOfBytesRecd, which timer1_Tick reads to update the label and close the form.
 * GetBytes must run before OffloadData, because iNumOfBytes becomes the progress maximum.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace GALVEFEN.RDP
{
    public partial class frmDataBytes : System.Windows.Forms.Form
    { 
        /// <summary>
        /// Byte count from the last GetBytes call, used as the progress maximum and the stopping
        /// point of OffloadData; it is left unchanged when the reply fails to parse.
        /// </summary>
        private int iNumOfBytes = 0;
        /// <summary>
        /// Grows by 256 per accepted packet, so it can pass iNumOfBytes by up to 255.
        /// </summary>
        private int iNumOfBytesRecd = 0;

        private BinaryWriter bwData;
        private FileStream fsData;

        private tUSBCmds UsbCmds;

        /// <summary>
        /// OffloadData sets this marker to "125", "130", "150" through "185" and "200" as it passes
        /// each stage, and its error message reports the last value reached.
        /// </summary>
        private string sMiles = "100";
        
        public frmDataBytes(tUsbDevice _Device, bool _FactoryLevel)
        {
            InitializeComponent();

            UsbCmds = new tUSBCmds(_Device);

            // The designer sets the stored-data button as checked before it attaches the
            // CheckedChanged handler, so no event fires then and the first count has to be fetched
            // here.
            GetBytes(0);
            lblBytesRecd.Visible = false;

            // Only at factory level is option 1 (all memory) offered.
            if (_FactoryLevel)
                radioBtnGetAllMemory.Visible = true;
            else
                radioBtnGetAllMemory.Visible = false;

            this.Refresh();
        }

        private void cmdCancel_Click(System.Object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void cmdOffload_Click(System.Object sender, System.EventArgs e)
        {
            // The start button is hidden here and the mode buttons below, so a second offload or a
            // change of mode can't begin while this one runs.
            this.cmdOffload.Visible = false;
            this.Text = "Remote Data Platform: GALVEFEN RDP1000 - Data Offload";
            
            
            // If neither of the first two buttons is checked, the offload type is All.
            if (this.radioBtnStoredData.Checked)
                UsbCmds.OffloadType = tUSBCmds.eOffloadType.Normal;
            else if (this.radioBtnDeletedData.Checked)
                UsbCmds.OffloadType = tUSBCmds.eOffloadType.Recover;
            else
                UsbCmds.OffloadType = tUSBCmds.eOffloadType.All;

            this.radioBtnDeletedData.Visible = false;
            this.radioBtnGetAllMemory.Visible = false;
            this.radioBtnStoredData.Visible = false;

            this.Refresh();

            // A null result means the dialog was not confirmed, and the form then closes without
            // another device request.
            string sFullFileName = SelectOffloadFile("c:\\Sample Vendor Co\\GALVEFEN RDP1000\\Data\\");

            if (sFullFileName != null)
            {
                fsData = new FileStream(sFullFileName, FileMode.Create);
                bwData = new BinaryWriter(fsData);

                OffloadData();
            }
            else
            {
                this.Close();
            }
        }
        
        
        
        /// <summary>
        /// The option codes are 0 for stored data, 2 for deleted data and 1 for all memory. Each
        /// handler acts only on the button that became checked, because unchecking the old button
        /// also raises CheckedChanged.
        /// </summary>
        private void radioBtnDeletedData_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.radioBtnDeletedData.Checked)
                GetBytes(2);
        }

        private void radioBtnStoredData_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.radioBtnStoredData.Checked)
                GetBytes(0);
        }

        private void radioBtnGetAllMemory_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.radioBtnGetAllMemory.Checked)
                GetBytes(1);
        }


        /// <summary>
        /// The form closes once the received count reaches the progress maximum.
        /// Until then the tick just shows the count. The 2050 ms sleep blocks the UI thread before
        /// closing.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            if (iNumOfBytesRecd >= this.progressBar_DataOffload.Maximum)
            {
                this.timer1.Stop();
                this.Refresh();
                Thread.Sleep(2050);
                Close();
            }
            else
            {
                lblBytesRecd.Text = Convert.ToString(iNumOfBytesRecd);
                this.Refresh();
            }
        }







        /// <summary>
        /// Reads the byte count as a hex string and shows it in hex and in decimal. For example,
        /// the reply "1A00" becomes "0x1A00", which parses to 6656 and is shown as "0x1A00 (6656)".
        /// A count of 0 hides the Offload button. A reply that isn't valid hex throws; the reply
        /// and the error text are then shown and the button is hidden.
        /// </summary>
        private void GetBytes(byte _Option)
        {
            string sBytes = UsbCmds.GetBytes(_Option);

            string sHex = "0x" + sBytes;

            string s;

            try
            {
                iNumOfBytes = Convert.ToInt32(sHex, 16);
                s = Convert.ToString(iNumOfBytes);

                lblNumOfBytes.Text = "0x" + UsbCmds.GetBytes(_Option) + " (" + s + ")";

                if (iNumOfBytes == 0)
                    cmdOffload.Visible = false;
                else
                    cmdOffload.Visible = true;
            }
            catch (Exception x)
            {
                lblNumOfBytes.Text = sBytes + " Error " + x.Message;
                cmdOffload.Visible = false;
            }

            this.Refresh();
        }


        /// <summary>
        /// Runs on the UI thread and loops once per packet, starting a GetData worker each time.
        /// While it waits it pumps messages with DoEvents, so the form repaints and timer1 keeps
        /// ticking. It needs bwData open and iNumOfBytes set.
        /// </summary>
        public void OffloadData()
        {
            try
            {
                UsbCmds.fDone = false;

                lblTotBlksRec.Visible = true;
                lblBytesRecd.Visible = true;
                progressBar_DataOffload.Visible = true;
                progressBar_DataOffload.Minimum = 0;
                progressBar_DataOffload.Maximum = iNumOfBytes;
                progressBar_DataOffload.Value = 0;


                iNumOfBytesRecd = 0;
                timer1.Enabled = true;
                timer1.Interval = 300;
                timer1.Start();
                this.Refresh();

                UsbCmds.fSendCommand = true;
                UsbCmds.iPacketNum = 0;

                while (!UsbCmds.fDone)
                {
                    sMiles = "125";
                    Thread UsbThread = new Thread(UsbCmds.GetData);
                    UsbThread.Start();

                    // The worker is polled every 5 ms until it exits, so bInBuf is read only after
                    // GetData has returned.
                    while (UsbThread.IsAlive)
                    {
                        Application.DoEvents();
                        Thread.Sleep(5);
                    }

                    sMiles = "130";

                    // A packet is accepted if byte 0 is '[' or its last byte, 260, is ']'. Any
                    // other packet ends the loop.
                    if (UsbCmds.bInBuf[0] == '[' || UsbCmds.bInBuf[260] == ']')
                    {
                        sMiles = "150";
                        
                        sMiles = "175";

                        sMiles = "180";

                        // Only bytes 1 through 256 go to the file; byte 0 and bytes 257 to 260 are
                        // left out.
                        bwData.Write(UsbCmds.bInBuf, 1, 256);

                        sMiles = "185";

                        UsbCmds.iPacketNum++;

                        iNumOfBytesRecd += 256;

                        // Example: with 1000 bytes reported, the totals run 256, 512 and 768. The
                        // fourth packet brings the total to 1024, which ends the loop, so the file
                        // holds 1024 bytes.
                        if (iNumOfBytesRecd >= progressBar_DataOffload.Maximum)
                        {
                            UsbCmds.fDone = true;

                            this.progressBar_DataOffload.Value = progressBar_DataOffload.Maximum - 1;
                            this.progressBar_DataOffload.Refresh();

                            this.progressBar_DataOffload.Visible = false;
                            this.progressBar_DataOffload.Refresh();

                            lblBytesRecd.Text = Convert.ToString(iNumOfBytesRecd);
                            this.lblBytesRecd.Refresh();

                            MessageBox.Show("Offload Complete.", tRdpInfo.csStatusBox);
                        }
                        else
                        {
                            // In this branch the count is below Maximum, so the value is in range.
                            // PerformStep then adds the bar's Step, and ProgressBar clamps the
                            // result at Maximum.
                            progressBar_DataOffload.Value = iNumOfBytesRecd;
                            progressBar_DataOffload.PerformStep();
                        }
                    }
                    else
                        UsbCmds.fDone = true;
                }
                
                
                sMiles = "200";
                    
                    fsData.Close();
                    bwData.Close();

                    if (UsbCmds.Error == tData.eError.ReadingDesiredNum)
                    {
                        UsbCmds.sPkt += " failed";
                        UsbCmds.sPktPrtl = "";
                    }
                
                
            }
            catch (Exception x)
            {
                MessageBox.Show("Error OffloadData 100: " + x.Message + " Miles = " + sMiles, tRdpInfo.csStatusBox);
                // Also closes fsData.
                bwData.Close();
            }
        }


        /// <summary>
        /// Proposes "RDP_" + time + "_" + date + ".bin" in the given folder, in current-culture
        /// formats with colons, spaces and slashes removed. For example, "2:05:07 PM" gives
        /// "20507PM". The folder is created if it is missing. Returns null when the dialog is not
        /// confirmed.
        /// </summary>
        private String SelectOffloadFile(String _initialDirectory)
        {
            String sName;
            String strDate = "";
            
            SaveFileDialog save = new SaveFileDialog();
            
            DirectoryInfo InitialDir = new DirectoryInfo(_initialDirectory);

            DateTime now = DateTime.Now;
            strDate = now.ToShortDateString();

            sName = DateTime.Now.ToLongTimeString();
            sName = sName.Replace(":", "");
            sName = sName.Replace(" ", "");
            strDate = strDate.Replace("/", "");
            sName = sName + "_" + strDate;

            if (!InitialDir.Exists)
            {
                InitialDir.Create();
            }

            save.Filter = "bin files (*.bin)|*.bin|All files (*.*)|*.*";
            save.RestoreDirectory = true;
            save.InitialDirectory = _initialDirectory;

            save.FileName = _initialDirectory + "RDP_" + sName + ".bin";

            save.Title = "Save Offloaded Data to File";

            if (save.ShowDialog() != DialogResult.OK)
            {
                return (null);
            }
            else
            {
                return (save.FileName);
            }
        }



                #region Windows Form Designer generated code

        /// <summary>
        /// Dispose
        /// </summary>
        #pragma warning disable 1591
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!(components == null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Button cmdCancel;
        public System.Windows.Forms.Button cmdOffload;
        public System.Windows.Forms.Label lblLblNumOfBytes;
        public System.Windows.Forms.Label lblNumOfBytes;
        public System.Windows.Forms.RadioButton radioBtnGetAllMemory;
        public System.Windows.Forms.RadioButton radioBtnDeletedData;
        public System.Windows.Forms.RadioButton radioBtnStoredData;
        internal System.Windows.Forms.Label lblTotBlksRec;
        internal System.Windows.Forms.ProgressBar progressBar_DataOffload;
        /// <summary>
        /// Runs at a 300 ms interval once OffloadData starts it.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        public System.Windows.Forms.Label lblBytesRecd;

        /// <summary>
        /// initialize
        /// </summary>
        /// <remarks>
        /// Required by the Windows Form Designer
        /// </remarks>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDataBytes));
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdOffload = new System.Windows.Forms.Button();
			this.lblLblNumOfBytes = new System.Windows.Forms.Label();
			this.lblNumOfBytes = new System.Windows.Forms.Label();
			this.radioBtnGetAllMemory = new System.Windows.Forms.RadioButton();
			this.radioBtnDeletedData = new System.Windows.Forms.RadioButton();
			this.radioBtnStoredData = new System.Windows.Forms.RadioButton();
			this.lblTotBlksRec = new System.Windows.Forms.Label();
			this.progressBar_DataOffload = new System.Windows.Forms.ProgressBar();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.lblBytesRecd = new System.Windows.Forms.Label();
			this.SuspendLayout();
			//
			//cmdCancel
			//
			this.cmdCancel.BackColor = System.Drawing.Color.Red;
			this.cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdCancel.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
			this.cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdCancel.Location = new System.Drawing.Point(354, 161);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdCancel.Size = new System.Drawing.Size(125, 55);
			this.cmdCancel.TabIndex = 40;
			this.cmdCancel.Text = "&Cancel";
			this.cmdCancel.UseVisualStyleBackColor = false;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			//
			//cmdOffload
			//
			this.cmdOffload.BackColor = System.Drawing.Color.LimeGreen;
			this.cmdOffload.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdOffload.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
			this.cmdOffload.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdOffload.Location = new System.Drawing.Point(137, 161);
			this.cmdOffload.Name = "cmdOffload";
			this.cmdOffload.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdOffload.Size = new System.Drawing.Size(125, 55);
			this.cmdOffload.TabIndex = 41;
			this.cmdOffload.Text = "&Offload";
			this.cmdOffload.UseVisualStyleBackColor = false;
			this.cmdOffload.Click += new System.EventHandler(this.cmdOffload_Click);
			//
			//lblLblNumOfBytes
			//
			this.lblLblNumOfBytes.BackColor = System.Drawing.Color.Black;
			this.lblLblNumOfBytes.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblLblNumOfBytes.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
			this.lblLblNumOfBytes.ForeColor = System.Drawing.Color.Yellow;
			this.lblLblNumOfBytes.Location = new System.Drawing.Point(12, 35);
			this.lblLblNumOfBytes.Name = "lblLblNumOfBytes";
			this.lblLblNumOfBytes.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblLblNumOfBytes.Size = new System.Drawing.Size(355, 25);
			this.lblLblNumOfBytes.TabIndex = 39;
			this.lblLblNumOfBytes.Text = "Number of bytes of data available for offload:";
			//
			//lblNumOfBytes
			//
			this.lblNumOfBytes.BackColor = System.Drawing.Color.Black;
			this.lblNumOfBytes.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblNumOfBytes.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
			this.lblNumOfBytes.ForeColor = System.Drawing.Color.Lime;
			this.lblNumOfBytes.Location = new System.Drawing.Point(387, 35);
			this.lblNumOfBytes.Name = "lblNumOfBytes";
			this.lblNumOfBytes.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblNumOfBytes.Size = new System.Drawing.Size(225, 25);
			this.lblNumOfBytes.TabIndex = 42;
			this.lblNumOfBytes.Text = "0";
			//
			//radioBtnGetAllMemory
			//
			this.radioBtnGetAllMemory.BackColor = System.Drawing.Color.Black;
			this.radioBtnGetAllMemory.Cursor = System.Windows.Forms.Cursors.Default;
			this.radioBtnGetAllMemory.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
			this.radioBtnGetAllMemory.ForeColor = System.Drawing.Color.Cyan;
			this.radioBtnGetAllMemory.Location = new System.Drawing.Point(417, 63);
			this.radioBtnGetAllMemory.Name = "radioBtnGetAllMemory";
			this.radioBtnGetAllMemory.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.radioBtnGetAllMemory.Size = new System.Drawing.Size(195, 34);
			this.radioBtnGetAllMemory.TabIndex = 45;
			this.radioBtnGetAllMemory.Text = "Get All of Memory";
			this.radioBtnGetAllMemory.UseVisualStyleBackColor = false;
			this.radioBtnGetAllMemory.CheckedChanged += new System.EventHandler(this.radioBtnGetAllMemory_CheckedChanged);
			//
			//radioBtnDeletedData
			//
			this.radioBtnDeletedData.BackColor = System.Drawing.Color.Black;
			this.radioBtnDeletedData.Cursor = System.Windows.Forms.Cursors.Default;
			this.radioBtnDeletedData.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
			this.radioBtnDeletedData.ForeColor = System.Drawing.Color.Cyan;
			this.radioBtnDeletedData.Location = new System.Drawing.Point(216, 63);
			this.radioBtnDeletedData.Name = "radioBtnDeletedData";
			this.radioBtnDeletedData.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.radioBtnDeletedData.Size = new System.Drawing.Size(195, 34);
			this.radioBtnDeletedData.TabIndex = 44;
			this.radioBtnDeletedData.Text = "Recover Deleted Data";
			this.radioBtnDeletedData.UseVisualStyleBackColor = false;
			this.radioBtnDeletedData.CheckedChanged += new System.EventHandler(this.radioBtnDeletedData_CheckedChanged);
			//
			//radioBtnStoredData
			//
			this.radioBtnStoredData.BackColor = System.Drawing.Color.Black;
			this.radioBtnStoredData.Checked = true;
			this.radioBtnStoredData.Cursor = System.Windows.Forms.Cursors.Default;
			this.radioBtnStoredData.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
			this.radioBtnStoredData.ForeColor = System.Drawing.Color.Cyan;
			this.radioBtnStoredData.Location = new System.Drawing.Point(15, 63);
			this.radioBtnStoredData.Name = "radioBtnStoredData";
			this.radioBtnStoredData.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.radioBtnStoredData.Size = new System.Drawing.Size(195, 34);
			this.radioBtnStoredData.TabIndex = 43;
			this.radioBtnStoredData.TabStop = true;
			this.radioBtnStoredData.Text = "Offload Stored Data";
			this.radioBtnStoredData.UseVisualStyleBackColor = false;
			this.radioBtnStoredData.CheckedChanged += new System.EventHandler(this.radioBtnStoredData_CheckedChanged);
			//
			//lblTotBlksRec
			//
			this.lblTotBlksRec.AutoSize = true;
			this.lblTotBlksRec.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
			this.lblTotBlksRec.Location = new System.Drawing.Point(12, 108);
			this.lblTotBlksRec.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.lblTotBlksRec.Name = "lblTotBlksRec";
			this.lblTotBlksRec.Size = new System.Drawing.Size(188, 19);
			this.lblTotBlksRec.TabIndex = 46;
			this.lblTotBlksRec.Text = "Total  Blocks Received:";
			this.lblTotBlksRec.Visible = false;
			//
			//progressBar_DataOffload
			//
			this.progressBar_DataOffload.Location = new System.Drawing.Point(16, 131);
			this.progressBar_DataOffload.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.progressBar_DataOffload.Name = "progressBar_DataOffload";
			this.progressBar_DataOffload.Size = new System.Drawing.Size(586, 23);
			this.progressBar_DataOffload.TabIndex = 47;
			this.progressBar_DataOffload.Visible = false;
			//
			//timer1
			//
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			//
			//lblBytesRecd
			//
			this.lblBytesRecd.BackColor = System.Drawing.Color.Black;
			this.lblBytesRecd.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblBytesRecd.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
			this.lblBytesRecd.ForeColor = System.Drawing.Color.Lime;
			this.lblBytesRecd.Location = new System.Drawing.Point(208, 108);
			this.lblBytesRecd.Name = "lblBytesRecd";
			this.lblBytesRecd.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblBytesRecd.Size = new System.Drawing.Size(225, 19);
			this.lblBytesRecd.TabIndex = 48;
			this.lblBytesRecd.Text = "0";
			this.lblBytesRecd.Visible = false;
			//
			//frmDataBytes
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(616, 225);
			this.Controls.Add(this.lblBytesRecd);
			this.Controls.Add(this.lblTotBlksRec);
			this.Controls.Add(this.progressBar_DataOffload);
			this.Controls.Add(this.radioBtnGetAllMemory);
			this.Controls.Add(this.radioBtnDeletedData);
			this.Controls.Add(this.radioBtnStoredData);
			this.Controls.Add(this.lblNumOfBytes);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOffload);
			this.Controls.Add(this.lblLblNumOfBytes);
			this.ForeColor = System.Drawing.Color.Yellow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDataBytes";
			this.Text = "Remote Data Platform: GALVEFEN RDP1000 - Number of Bytes Stored";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
        #pragma warning restore 1591
        #endregion
    }
}
