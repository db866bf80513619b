/*
 * Offloads device data into a binary file the user picks, without first asking for a byte count.
 * The constructor fixes UsbCmds.OffloadType. OffloadData, which this form's own code never calls,
 * asks for a file name, then starts UsbCmds.GetData worker threads one after another and writes
 * part of bInBuf after each, until UsbCmds.fDone becomes true. The form updates no progress
 * display while this runs.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace GALVEFEN.RDP
{
    public partial class frmDataOffload : System.Windows.Forms.Form
    {
        private BinaryWriter bwData;
        private FileStream fsData;

        private tUSBCmds UsbCmds;

        /// <summary>
        /// Shown in the error message; it stays "100" because nothing here changes it.
        /// </summary>
        string sMiles = "100";

        public frmDataOffload(tUSBCmds.eOffloadType _Type, tUsbDevice _Device)
        {
            InitializeComponent();

            UsbCmds = new tUSBCmds(_Device);

            UsbCmds.OffloadType = _Type;
        }

        /// <summary>
        /// Cancelling the dialog closes the form and returns before any USB request. This method
        /// never sets fDone to true, so the loop ends only when something else sets it or an
        /// exception leaves the loop.
        /// </summary>
        public void OffloadData()
        {
            try
            {
                String sFullFileName = SelectOffloadFile("c:\\Sample Vendor Co\\GALVEFEN RDP1000\\Data\\");

                UsbCmds.fDone = false;

                if (sFullFileName != null)
                {
                    fsData = new FileStream(sFullFileName, FileMode.Create);
                    bwData = new BinaryWriter(fsData);
                }
                else
                {
                    this.Close();
                    return;
                }


                // True only for the first GetData call; it is cleared once the first packet is
                // written, so later packets are fetched without it.
                UsbCmds.fSendCommand = true;

                while (!UsbCmds.fDone)
                {

                    // The status left by the previous packet is reset, so the wait below lasts
                    // until this worker has finished.
                    UsbCmds.UsbMsgStatus = tUSBCmds.eMsgStatus.NotStarted;
                    Thread UsbThread = new Thread(UsbCmds.GetData);
                    UsbThread.Start();

                    // The wait follows the status that GetData reports rather than the thread
                    // itself, pumping messages every 5 ms. Any status other than Busy or
                    // NotStarted ends the wait.
                    while ((UsbCmds.UsbMsgStatus == tUSBCmds.eMsgStatus.Busy) || (UsbCmds.UsbMsgStatus == tUSBCmds.eMsgStatus.NotStarted))
                    {
                        Application.DoEvents();
                        Thread.Sleep(5);
                    }

                    // Every packet writes bytes 1 through 258 of bInBuf, with no check of the
                    // buffer's contents or of the status that ended the wait.
                    bwData.Write(UsbCmds.bInBuf, 1, 258);
                    UsbCmds.fSendCommand = false;
                }

                if (UsbCmds.Error == tData.eError.ReadingDesiredNum)
                {
                    UsbCmds.sPkt += " failed";
                    UsbCmds.sPktPrtl = "";
                }
            }

            catch (Exception x)
            {
                MessageBox.Show("Error Offload 100: " + x.Message + " Miles = " + sMiles, tRdpInfo.csStatusBox);
            }
            finally
            {
                // Also closes fsData.
                if (bwData != null)
                    bwData.Close();
            }
        }

        /// <summary>
        /// Proposes "RDP_" + time + "_" + date + ".bin" with colons, spaces and slashes removed, in
        /// the given folder, which is created if it is missing. Returns null when the dialog is not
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

            if (!InitialDir.Exists) {
                InitialDir.Create();
            }

            save.Filter = "bin files (*.bin)|*.bin|All files (*.*)|*.*";

            save.RestoreDirectory = true;
            save.InitialDirectory = _initialDirectory;

            save.FileName = _initialDirectory + "RDP_" + sName + ".bin";

            save.Title = "Save Offloaded Data to File";

            if (save.ShowDialog() != DialogResult.OK) {
                return (null);
            } else {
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
        internal System.Windows.Forms.Label lblNumBlksRec;
        internal System.Windows.Forms.Label label1;
        internal System.Windows.Forms.ProgressBar progressBar_DataOffload;
        public System.Windows.Forms.Button cmdPickOffloadFileName;

        /// <summary>
        /// initialize
        /// </summary>
        /// <remarks>
        /// Required by the Windows Form Designer
        /// </remarks>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDataOffload));
			this.lblNumBlksRec = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.progressBar_DataOffload = new System.Windows.Forms.ProgressBar();
			this.cmdPickOffloadFileName = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			//lblNumBlksRec
			//
			this.lblNumBlksRec.AutoSize = true;
			this.lblNumBlksRec.Location = new System.Drawing.Point(-330, 156);
			this.lblNumBlksRec.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.lblNumBlksRec.Name = "lblNumBlksRec";
			this.lblNumBlksRec.Size = new System.Drawing.Size(188, 19);
			this.lblNumBlksRec.TabIndex = 35;
			this.lblNumBlksRec.Text = "Total  Blocks Received:";
			this.lblNumBlksRec.Visible = false;
			//
			//label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 60);
			this.label1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(188, 19);
			this.label1.TabIndex = 37;
			this.label1.Text = "Total  Blocks Received:";
			this.label1.Visible = false;
			//
			//progressBar_DataOffload
			//
			this.progressBar_DataOffload.Location = new System.Drawing.Point(28, 83);
			this.progressBar_DataOffload.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.progressBar_DataOffload.Name = "progressBar_DataOffload";
			this.progressBar_DataOffload.Size = new System.Drawing.Size(529, 23);
			this.progressBar_DataOffload.TabIndex = 38;
			this.progressBar_DataOffload.Visible = false;
			//
			//cmdPickOffloadFileName
			//
			this.cmdPickOffloadFileName.AutoSize = true;
			this.cmdPickOffloadFileName.BackColor = System.Drawing.Color.LimeGreen;
			this.cmdPickOffloadFileName.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdPickOffloadFileName.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
			this.cmdPickOffloadFileName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdPickOffloadFileName.Location = new System.Drawing.Point(193, 131);
			this.cmdPickOffloadFileName.Name = "cmdPickOffloadFileName";
			this.cmdPickOffloadFileName.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdPickOffloadFileName.Size = new System.Drawing.Size(204, 55);
			this.cmdPickOffloadFileName.TabIndex = 64;
			this.cmdPickOffloadFileName.Text = "Select Offload File Name";
			this.cmdPickOffloadFileName.UseVisualStyleBackColor = false;
			//
			//frmDataOffload
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(10f, 19f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(590, 212);
			this.Controls.Add(this.cmdPickOffloadFileName);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.progressBar_DataOffload);
			this.Controls.Add(this.lblNumBlksRec);
			this.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
			this.ForeColor = System.Drawing.Color.Yellow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDataOffload";
			this.Text = "Remote Data Platform: GALVEFEN RDP1000 - Data Offload";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#pragma warning restore 1591
        #endregion
    }
}
