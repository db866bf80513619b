/*
 * Runs a dialog that reads an RDP device's configuration and page zero over USB, lets the user
 * edit the serial number, site and schedules, and writes them back along with the PC clock. The
 * first timer tick after construction calls GetConfig, which starts a worker thread on the shared
 * tUSBCmds object and pumps messages until its status leaves Busy and NA, then reads page zero the
 * same way and starts clock polling. While clock polling is on, each tick reads the device date
 * and time; GetConfig, SetClock and btnGet_Click stop it first with a FinishedRead command.
 * Outgoing frames are built in one shared buffer, bIOBuf, and sent through CmdSendConfig, whose
 * positive return means failure. In factory mode a confirmed send of a changed configuration also
 * records the device in the production database.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Text;

namespace GALVEFEN.RDP
{
    public partial class frmRDPConfig : Form
    {
        #region Class-Level Variables/Constants

        /// <summary>
        /// Frame buffer shared by the config, page-zero and time frames; each frame overwrites only
        /// the bytes it sets, so other positions keep what an earlier frame left there.
        /// </summary>
        private byte[] bIOBuf;

        /// <summary>
        /// Result of the last SendUsbTime; false means the form has already been closed, and both
        /// callers of SetClock return at once.
        /// </summary>
        private bool fCheckTime;
        /// <summary>
        /// Set from the constructor argument; it shows the serial-number and database buttons after
        /// a read or send, and it gates the database update after a send.
        /// </summary>
        private bool fFactorySetup;
        /// <summary>
        /// True until the initial read has run; the first timer tick sees it and calls
        /// GetConfig(true), which then starts its worker thread after a one-second pause instead of
        /// at once.
        /// </summary>
        private bool fGetFirstConfig;
        /// <summary>
        /// Marks unsaved edits; btnCancel_Click asks before closing when it is set, and
        /// btnSend_Click only refuses or updates the database when it is set.
        /// </summary>
        private bool fMadeChange;
        /// <summary>
        /// While true, each timer tick polls the device clock through TimeKeepingRead.
        /// </summary>
        private bool fTimeKeeping;

        /// <summary>
        /// Seconds added to the PC time before it is sent; both callers set it to zero, so the
        /// frame carries the PC time plus one second.
        /// </summary>
        private double dSecondsAdjust;

        private int iIOBufSize;

        /// <summary>
        /// Connection string for the LINQ to SQL DataContext used by the serial-number lookup and
        /// by UpdateDataBase.
        /// </summary>
        private string sConn = Properties.Settings.Default.SalesProductionBomConnectionString;
        /// <summary>
        /// Progress marker set at points in GetConfig and its helpers and appended to their error
        /// messages to show how far the read got.
        /// </summary>
        private string sMiles = "000";
    
        /// <summary>
        /// Last configuration read from the device; GetConfig blanks it, then replaces it with
        /// UsbCmds.Config.
        /// </summary>
        private tData.tConfig Config;

        private tRDP1000_PageZero RDP1000_PageZero;

        private tUSBCmds UsbCmds;

        private tUsbDevice UsbDevice;
        
        /// <summary>
        /// Length handed to CmdSendConfig by SendUsbTime; SetClock sets it to 14.
        /// </summary>
        private uint uiBytesToSend;

        #endregion Class-Level Variables/Constants =

        /// <summary>
        /// Hides every action button until the first read finishes, then arms a 300 ms timer whose
        /// first tick performs that read. Setting txtSite.Text here fires txtSite_TextChanged and
        /// sets fMadeChange, which frmRDPConfig_Load clears again.
        /// </summary>
        public frmRDPConfig(Boolean _FactorySetup, tUsbDevice _UsbDevice)
        {
      
            InitializeComponent();

            fFactorySetup = _FactorySetup;
            fGetFirstConfig = true;
            fMadeChange = false;
            fTimeKeeping = false;

            txtSerNum.Enabled = true;
            txtBxSerPrefix.Text = "##";
            txtSerNum.Text = "###";
            txtSite.Text = "pending...";
            btnStartStopClockRd.Visible = false;

            btnSetClock.Visible      = false;
            btnListenSched.Visible   = false;
            btnXmitSched.Visible     = false;

            btnSend.Visible          = false;
            btnGet.Visible           = false;
            lblDateRetrievallbl.Visible = false;
            lblDate.Visible          = false;
            lblTime.Visible          = false;

            // Both branches hide the same two buttons; they appear only after a read or send, and
            // then only in factory mode.
            if (fFactorySetup)
            {
                btnGetNewSerNo.Visible = false;
                btnViewData.Visible = false;
            }
            else
            {
                btnGetNewSerNo.Visible = false;
                btnViewData.Visible = false;
            }

            lblCurrDate.Text        = "pending...";
            lblFirmwareVer.Text     = " ";

            lblCurrTime.Visible     = false;

            this.Refresh();

            RDP1000_PageZero = new tRDP1000_PageZero();
            iIOBufSize = 200;
            bIOBuf = new byte[iIOBufSize];


            UsbDevice = _UsbDevice;
            UsbCmds = new tUSBCmds(UsbDevice);

            // Ticks are raised on the UI message loop, so the initial read happens only after the
            // constructor returns and messages are pumped.
            timer1.Enabled = true;
            timer1.Interval = 300;
            timer1.Start();
        }

        #region Button Event Handlers
        /// <summary>
        /// Bound to the Ok button. With unsaved changes it shows frmChgsMade and closes only if
        /// that dialog sets fContinue; whenever it closes, it first sends ExitTime to the device.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (fMadeChange)
            {
                frmChgsMade frmChgs = new frmChgsMade();

                frmChgs.ShowDialog();

                if (frmChgs.fContinue)
                {
                    ExitTimeMode();
                    this.Close();
                    frmChgs.Dispose();
                }
                frmChgs.Dispose();
            }
            else
            {
                ExitTimeMode();
                this.Close();
            }
        }

        /// <summary>
        /// Hides all actions, stops clock polling and rereads the device; afterwards firmware
        /// version 0 gets only Set Clock, while any other version gets Send, Get and both schedule
        /// buttons. This overrides GetConfig(false), which hides Ok for nonzero versions.
        /// </summary>
        private void btnGet_Click(object sender, EventArgs e)
        {
            btnGet.Visible = false;
            btnSend.Visible = false;
            btnSetClock.Visible = false;
            btnOk.Visible       = false;
            btnListenSched.Visible = false;
            btnXmitSched.Visible = false;
           
            lblDateRetrievallbl.Visible = false;
            lblDate.Visible          = false;
            lblTime.Visible = false;
            this.Refresh();

            TimeKeepingStop();

            GetConfig(false);

            if (fFactorySetup)
            {
                btnGetNewSerNo.Visible = true;
                btnViewData.Visible = true;
            }

            lblDateRetrievallbl.Visible = true;
            lblDate.Visible = true;
            lblTime.Visible = true;
            btnOk.Visible = true;

            if(RDP1000_PageZero.FirmwareVersion == 0)
            {
                btnSetClock.Visible = true;
            }
            else
            {
                btnSend.Visible = true;
                btnGet.Visible = true;
                btnListenSched.Visible = true;
                btnXmitSched.Visible = true;
            }
            fMadeChange = false;
            this.Refresh();
         }

        /// <summary>
        /// Proposes the next serial number for this year: the prefix is the last two digits of the
        /// year, and the number is one past the highest stored serial at or above prefix × 1000,
        /// kept to its remainder. For 2024 with a stored maximum of 24017: YearPrefix 24000, 24018
        /// % 24000 = 18, shown as "018".
        /// </summary>
        private void btnGetNewSerNo_Click(object sender, EventArgs e)
        {
            Int32 SerNo = 0;

            txtBxSerPrefix.Text = (DateTime.Now.Year % 100).ToString("D2");
            Int32 YearPrefix = Convert.ToInt16(txtBxSerPrefix.Text) * 1000;
         
            try
            {
                System.Data.Linq.DataContext db = new System.Data.Linq.DataContext(sConn);

                System.Data.Linq.Table<tRDP1000Device> deviceTable = db.GetTable<tRDP1000Device>();

                var deviceQuery = from device in deviceTable
                                  where device.iSerialNum >= YearPrefix
                                  select device.iSerialNum;

                // If this Max fails with a message containing "null", the catch treats the year as
                // having no serials yet and starts at YearPrefix + 1, e.g. 24001 % 24000 = 1,
                // shown as "001"; any other failure is only shown in a message box.
                SerNo = deviceQuery.Max();
                SerNo++;
                SerNo %= YearPrefix;
                txtSerNum.Text = String.Format("{0:D3}", SerNo);

                fMadeChange = true;
            }
            catch(Exception f)
            {
                if (f.Message.Contains("null"))
                {
                    SerNo = YearPrefix + 1;
                    SerNo %= YearPrefix;
                    txtSerNum.Text = String.Format("{0:D3}", SerNo);
                    fMadeChange = true;
                }
                else
                {
                    MessageBox.Show(f.Message);
                }
            }
        }

        private void btnListenSched_Click(object sender, EventArgs e)
        {
            frmListenSched frmListen = new frmListenSched(RDP1000_PageZero, true);
            frmListen.ShowDialog();
            // A save in the dialog sets the flag; an earlier change stays.
            fMadeChange |= frmListen.bSave;
            frmListen.Dispose();
        }

        private void btnProductionDatabase_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sends the PC clock first, then a configuration frame of length 42 and, for firmware
        /// above 1, page zero in six frames. A confirmed send in factory mode with changes also
        /// writes the database row.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            Int32 Cntr, iRetVal, Index;
            byte[] arrByte = new byte[50];

            try
            {
                dSecondsAdjust = 0;
                fCheckTime = true;

                // Page zero is kept in a local across SetClock and put back afterwards.
                tRDP1000_PageZero RDP1000_PageZeroDummy = RDP1000_PageZero;
                SetClock(dSecondsAdjust);
                // SendUsbTime has closed the form when the time frame could not be sent.
                if (!fCheckTime)
                    return;
                btnSend.Visible = false;
                btnGet.Visible = false;
                this.Refresh();

                RDP1000_PageZero = RDP1000_PageZeroDummy; 

                // The frame starts with 0x5b and 73; the 0x5d at index 2 survives only if the
                // serial prefix is empty, since the prefix bytes are written from index 2.
                bIOBuf[0] = 0x5b;
                bIOBuf[1] = 73;
                bIOBuf[2] = 0x5d;

                // cModel.Substring(0, 4) is "1000" and csAppName.Substring(0, 6) is "RDP100". The
                // constructor blanks this label, so in factory mode a changed configuration is
                // refused until a read has filled the label with a firmware string containing one
                // of them.
                if (fFactorySetup && fMadeChange && !lblFirmwareVer.Text.Contains(tRdpInfo.cModel.Substring(0, 4)) && !lblFirmwareVer.Text.Contains(tRdpInfo.csAppName.Substring(0, 6)))
                {
                    MessageBox.Show("Error Production 100: You need to do a successful get from receiver first!", tRdpInfo.csStatusBox);
                    return;
                }

                // With prefix "24" and number "018", bytes 2–3 get "24" and bytes 4–6 get "018".
                arrByte = System.Text.Encoding.ASCII.GetBytes(txtBxSerPrefix.Text);

                Index = 2;
                for (Cntr = 0; Cntr < arrByte.Length; Cntr++)
                {
                    bIOBuf[Index++] = arrByte[Cntr];
                }


                arrByte = System.Text.Encoding.ASCII.GetBytes(txtSerNum.Text);

                for (Cntr = 0; Cntr < arrByte.Length; Cntr++)
                {
                    bIOBuf[Index++] = arrByte[Cntr];
                }


                txtSite.Text = txtSite.Text.Replace('_', ' ');          // user used to indicate spaces with underscore character
                arrByte = System.Text.Encoding.ASCII.GetBytes(txtSite.Text);

                // The site always starts at byte 7, whatever lengths the prefix and number had.
                Index = 7;
                for (Cntr = 0; Cntr < arrByte.Length; Cntr++)
                    bIOBuf[Index++] = arrByte[Cntr];

                // Names under eight characters are padded with 0xA0 up to eight; "Site A" fills
                // bytes 7–12 and pads bytes 13–14. Longer names are written without padding.
                for (Cntr = arrByte.Length; Cntr < 8; Cntr++)           // pad the site name
                {
                    bIOBuf[Index++] = 0xA0;
                }
               
                // The frame is closed with 0x5d at index 42 and sent with length 42.
                bIOBuf[42] = 0x5d;

                iRetVal = SendUsbConfig(42);     // kludgy to combine two separate functions, but it works

                // Page zero is sent only when the configuration frame went through and the
                // firmware version is above 1.
                if (iRetVal > 0 && RDP1000_PageZero.FirmwareVersion > 1)
                {
                    iRetVal = SendUsbPageZero();
                }
               
                // The database is written only after a confirmed send in factory mode with
                // changes; the flag is cleared after any confirmed send.
                if (iRetVal > 0)
                {
                    MessageBox.Show("Configuration Sent.", tRdpInfo.csStatusBox);

                        if (fFactorySetup && fMadeChange)
                        {
                            UpdateDataBase();
                        }
                        fMadeChange = false;
                }
            }
            catch (Exception f)
            {
                MessageBox.Show("Error SendConfig 100: " + f.Message, tRdpInfo.csStatusBox);
            }

            // Reached after the send whether it succeeded, failed or threw, so the action buttons
            // come back in each of those cases.
            if (fFactorySetup)
            {
                btnGetNewSerNo.Visible = true;
                btnViewData.Visible = true;
            }

            btnSend.Visible = true;
            btnGet.Visible = true;

            btnOk.Visible = true;

            btnStartStopClockRd.Visible = true;

            btnListenSched.Visible = true;
            btnXmitSched.Visible = true;

            this.Refresh();
        }

        /// <summary>
        /// Offered when firmware version 0 was read: sends the PC time, rereads the configuration,
        /// then restarts clock polling so the new device time can be watched.
        /// </summary>
        private void btnSetClock_Click(object sender, EventArgs e)
        {
            dSecondsAdjust = 0.0f;
            fCheckTime = true;
            SetClock(dSecondsAdjust);
            // SendUsbTime has closed the form when the time frame could not be sent.
            if (!fCheckTime)
                return;

            GetConfig(false);
            Thread.Sleep(1500);
            
            // GetConfig ends by starting clock polling, so it is stopped and started again here
            // with the timer at 1000 ms; the first polling tick lowers the interval to 250 ms.
            TimeKeepingStop();
            timer1.Interval = 1000;

            lblWaitingForNewMin.Visible = false;
            lblNewMinCountDown.Visible = false;

            TimeKeepingStart();
        }

        /// <summary>
        /// The button is shown after a send; TimeKeepingStart hides it again once the start command
        /// succeeds.
        /// </summary>
        private void btnStartStopClockRd_Click(object sender, EventArgs e)
        {
            TimeKeepingStart();
        }

        private void btnViewData_Click(object sender, EventArgs e)
        {
            Form frm = new frmRDPDeviceData();
            frm.ShowDialog();
            frm.Dispose();
        }

        /// <summary>
        /// Passes the page-zero object that SendUsbPageZero later splits into partitions; as with
        /// the listening schedule, a save in the dialog sets fMadeChange.
        /// </summary>
        private void btnXmitSched_Click(object sender, EventArgs e)
        {
            frmXmitSched frmXmit = new frmXmitSched(RDP1000_PageZero, true);
            frmXmit.ShowDialog();
            fMadeChange |= frmXmit.bSave;
            frmXmit.Dispose();
        }
        #endregion Button Event Handlers

        #region Form-Level Events
        /// <summary>
        /// Clears the flag set when the constructor assigned txtSite.Text.
        /// </summary>
        private void frmRDPConfig_Load(object sender, EventArgs e)
        {
            fMadeChange = false;
        }

        /// <summary>
        /// Any change to the site text counts as an edit, including changes made by code, which is
        /// why the readers clear fMadeChange after filling the box.
        /// </summary>
        private void txtSite_TextChanged(object sender, EventArgs e)
        {
            fMadeChange = true;
        }

        /// <summary>
        /// Polls the clock every 250 ms while time keeping is on, runs the initial read once, and
        /// animates the waiting label. Ticks also arrive while GetConfig and GetPageZero pump
        /// messages with Application.DoEvents, which is what adds the dots during a read.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (fTimeKeeping)
            {
                timer1.Interval = 250;
                TimeKeepingRead();
                lblCurrTime.Visible = true;
            }

            if (fGetFirstConfig)
            {
                // GetConfig(true) shows Send, Get and the schedule buttons for a nonzero firmware
                // version. The flag is normally cleared inside GetConfig; clearing it here too
                // keeps an exception before the wait loop from making every later tick retry.
                GetConfig(true);
                fGetFirstConfig = false;
                lblWaitingForNewMin.Visible = false;
            }

            // Adds one dot per tick and strips all dots once nine have built up, so "Waiting for
            // configuration ........." becomes "Waiting for configuration ".
            lblWaitingForNewMin.Text += ".";
            if (lblWaitingForNewMin.Text.Contains("........."))
                lblWaitingForNewMin.Text = lblWaitingForNewMin.Text.Replace(".", "");

        }
        #endregion Form-Level Events

        #region Retrieval of Configuration from USB/RDP
        /// <summary>
        /// Reads the configuration on a worker thread running UsbCmds.GetConfig, waiting on the UI
        /// thread until UsbMsgStatus leaves Busy and NA or a ReadingDesiredNum error appears, then
        /// fills the screen, reads page zero and starts clock polling. _btnCnfg decides whether a
        /// nonzero firmware version shows the edit buttons (true) or hides Ok (false).
        /// </summary>
        private void GetConfig(Boolean _btnCnfg)
        {
            fMadeChange = false;

            // Clock polling is stopped before the read, so ticks during the read only animate the
            // waiting label.
            TimeKeepingStop();

            timer1.Interval = 400;
            timer1.Start();
            timer1.Enabled = true;

            lblWaitingForNewMin.Visible = true; 
            lblWaitingForNewMin.Text = "Waiting for configuration ";

            UsbCmds.Error = tData.eError.None;


            Config.dRecFirmwareVer      = 0;          // init our configuration
            Config.sRecFirmwareVer      = "       ";
            Config.sRetrievalDate       = "  ";
            Config.sRetrievalTime       = "   ";
            Config.sSerialNumber        = "   ";
            Config.sSerialPrefix        = " ";
            sMiles                      = "110";
            Config.sSite                = "  ";

            try
            {
                #region Reading in the config
                sMiles = "113";

                this.Refresh();
                // The wait below ends on any status other than Busy or NA, so the status left by
                // an earlier read is reset first.
                UsbCmds.UsbMsgStatus = tUSBCmds.eMsgStatus.NA;
                Thread thrdGetHeader = new Thread(new ThreadStart(UsbCmds.GetConfig));

                // On the initial read the thread is started inside the wait loop after a
                // one-second pause; otherwise it starts here.
                if (!fGetFirstConfig)
                {
                    thrdGetHeader.Start();
                }

                while (UsbCmds.UsbMsgStatus == tUSBCmds.eMsgStatus.Busy || UsbCmds.UsbMsgStatus == tUSBCmds.eMsgStatus.NA)
                {
                    if (fGetFirstConfig)
                    {
                        fGetFirstConfig = false;
                        Thread.Sleep(1000);
                        thrdGetHeader.Start();
                    }
                    // The partial-packet string is cleared whenever it grows past 10 characters
                    // while waiting.
                    if(UsbCmds.sPktPrtl.Length > 10)
                        UsbCmds.sPktPrtl = "";

                    Application.DoEvents();
                    Thread.Sleep(5);

                    if (UsbCmds.Error == tData.eError.ReadingDesiredNum)             // don't want to die until FinishedRead
                        break;
                }

                Config = UsbCmds.Config;

                sMiles = "117";
                // The screen is filled from Config even when the read ended with
                // ReadingDesiredNum, before that error is reported below.
                GetConfig_FillHeaderScrVals();

                thrdGetHeader.Abort();

                if (UsbCmds.Error == tData.eError.ReadingDesiredNum)
                {
                    UsbCmds.sPkt += " failed";
                    UsbCmds.sPktPrtl = "";
                    lblNewMinCountDown.Text = UsbCmds.sPkt;
                    GetConfig_ErrorOut();

                    return;
                }
                #endregion

                sMiles = "120";
                // GetPageZero's wait loop also ends on any status other than Busy or NA, so the
                // status left by this read is reset first.
                UsbCmds.UsbMsgStatus = tUSBCmds.eMsgStatus.NA;

                GetPageZero();

                btnOk.Visible = true;

                lblDateRetrievallbl.Visible = true;
                lblDate.Visible = true;
                lblTime.Visible = true;

                // Version 0 gets only Set Clock; the send and schedule buttons stay hidden.
                if (RDP1000_PageZero.FirmwareVersion == 0)
                {
                    btnSetClock.Visible = true;
                }
                else if (_btnCnfg)
                {
                    btnSend.Visible        = true;
                    btnGet.Visible         = true;
                    btnListenSched.Visible = true;
                    btnXmitSched.Visible   = true;
                }
                else
                {
                    btnOk.Visible = false;
                }

                if (fFactorySetup)
                {
                    btnGetNewSerNo.Visible = true;
                    btnViewData.Visible = true;
                }

                this.Refresh();

                // Clock polling resumes only after a read that reached this point; the error
                // return above and the catch leave it stopped.
                TimeKeepingStart();
            }
            catch (Exception f)
            {
                MessageBox.Show("Error GetConfig 100: " + f.Message + " Miles = " + sMiles, tRdpInfo.csStatusBox);

                btnOk.Visible = true;
                this.Refresh();

                return;
            }
            lblWaitingForNewMin.Visible = false;
        }

        private void GetConfig_ErrorOut()
        {
            MessageBox.Show("Error GetConfig 110: Failed to read the configuration. Miles = " + sMiles, tRdpInfo.csStatusBox);
            lblWaitingForNewMin.Visible = false;
        }

        /// <summary>
        /// Copies the read configuration into the text boxes and labels. Assigning txtSite.Text
        /// fires txtSite_TextChanged, so fMadeChange is cleared at the end.
        /// </summary>
        private void GetConfig_FillHeaderScrVals()
        {
            sMiles = "009";

            txtSite.Text = Config.sSite;
            txtSite.Visible = true;
            lblSite.Visible = true;
            txtBxSerPrefix.Text = Config.sSerialPrefix;
            txtBxSerPrefix.Visible = true;
            txtSerNum.Text = Config.sSerialNumber;
            txtSerNum.Visible = true;

            sMiles = "016";
            lblFirmwareVer.Text = Config.sRecFirmwareVer;
            lblFirmwareVer.Visible = true;

            sMiles = "024";

            sMiles = "033";

            lblTime.Text = Config.sRetrievalTime;
            lblDate.Text = Config.sRetrievalDate;
            lblCurrDate.Visible = true;

            fMadeChange = false;
        }

        /// <summary>
        /// Reads page zero on a worker thread running UsbCmds.GetPageZero and waits like GetConfig;
        /// callers must set UsbMsgStatus to NA first, or the loop ends at once on the status left
        /// by an earlier read.
        /// </summary>
        public void GetPageZero()
        {
            byte[] arrByte = new byte[tRDP1000_PageZero.ciPageSz];
            int Cntr;

            try
            {
                UsbCmds.iPacketNum = 0;

                Thread thrdGetHeader = new Thread(new ThreadStart(UsbCmds.GetPageZero));
                thrdGetHeader.Start();

                while (UsbCmds.UsbMsgStatus == tUSBCmds.eMsgStatus.Busy || UsbCmds.UsbMsgStatus == tUSBCmds.eMsgStatus.NA)
                {
                    Application.DoEvents();
                    Thread.Sleep(5);
                }


                // Byte 0 of the input buffer is skipped; page-zero byte n comes from bInBuf[n +
                // 1].
                for (Cntr = 0; Cntr < tRDP1000_PageZero.ciPageSz; Cntr++)
                {
                    arrByte[Cntr] = UsbCmds.bInBuf[Cntr + 1];
                }


                // A failed read keeps the page zero held before.
                if (UsbCmds.Error != tData.eError.None)
                {
                    UsbCmds.sPkt += " failed";
                    UsbCmds.sPktPrtl = "";
                    return;
                }

                RDP1000_PageZero = new tRDP1000_PageZero(arrByte);

            }
            catch (Exception f)
            {
                MessageBox.Show("Error Offload 100: " + f.Message + " Miles = " + sMiles, tRdpInfo.csStatusBox);
            }

        }
        #endregion Retrieval of Configuration from USB/RDP

        #region Clock Keeping Methods
        /// <summary>
        /// Sends the ExitTime mode command before the dialog closes; a positive return is a failure
        /// and leaves the time label visible.
        /// </summary>
        private void ExitTimeMode()
        {
            Int32 iRetVal = 0;

            iRetVal = UsbCmds.CmdSendOneByteCommand((byte)tData.eUSBCmdValMode.ExitTime);

            if (iRetVal > 0)
            {
                MessageBox.Show("Error ExitTimeMode 100: Exiting the Time Mode on  the Autonomous Node was unsuccessful. Run it through a power cycle"
                                , tRdpInfo.csStatusBox);
            }
            else
            {
                lblCurrTime.Visible = false;
                this.Refresh();
            }
        }
        
        /// <summary>
        /// Hands bIOBuf and _Size to CmdSendConfig and turns a positive result into a message and
        /// -99, anything else into 1; btnSend_Click tests for a positive value and SendUsbPageZero
        /// for a negative one.
        /// </summary>
        private Int32 SendUsbConfig(UInt32 _Size)
        {
            UInt32 RetSize = 0;
            Int32 iRetVal = 0;

            iRetVal = UsbCmds.CmdSendConfig(bIOBuf, _Size);

            if (iRetVal > 0)
            {
                MessageBox.Show("Error SendUsbConfig 100 : Wrote " + RetSize.ToString() + " of "
                                                + "42 bytes. Application is aborting. Unplug USB cable, plug in and try again."
                                                , tRdpInfo.csStatusBox);
                return -99;
            }

            return 1;
        }

        /// <summary>
        /// Sends page zero as six frames: 0x5b, 0x70, the partition index 0–5, that partition's
        /// ciPartitionSz bytes from index 3, and 0x5d at index 46, each sent with length 46. The
        /// first failed frame returns -99, so the later partitions are not sent.
        /// </summary>
        private Int32 SendUsbPageZero()
        {
            Int32 Cntr, Cntr2, iRetVal;
            Int32 NumPartitions = 6;
            byte[] arrByte = new byte[tRDP1000_PageZero.ciPartitionSz];

            for (Cntr2 = 0; Cntr2 < NumPartitions; Cntr2++)
            {

                bIOBuf[0] = 0x5b;
                bIOBuf[1] = 0x70;
                bIOBuf[2] = (byte)Cntr2;

                arrByte = RDP1000_PageZero.GetPartition(Cntr2);
                for (Cntr = 0; Cntr < tRDP1000_PageZero.ciPartitionSz; Cntr++)
                {
                    bIOBuf[Cntr + 3] = arrByte[Cntr];
                }

                bIOBuf[46] = 0x5d;

                iRetVal = SendUsbConfig(46);     // kludgy to combine two separate functions, but it works
                if (iRetVal < 0)
                    return -99;
            }

            return 1;
        }
 
        /// <summary>
        /// Builds and sends a 14-byte time frame carrying the PC time of the next whole second. It
        /// hides the action buttons, stops clock polling, then spins at highest thread priority
        /// until the millisecond count reaches 975 so the frame goes out early in the second it
        /// names.
        /// </summary>
        private void SetClock(double _AdjustSecs)
        {
            btnSetClock.Visible = false;
            btnGet.Visible = false;
            btnOk.Visible = false;
            btnSend.Visible = false;
            btnListenSched.Visible = false;
            btnXmitSched.Visible = false;

            lblDateRetrievallbl.Visible = false;
            lblDate.Visible = false;
            lblTime.Visible = false;

            TimeKeepingStop();
            
            Thread.Sleep(500);

            btnStartStopClockRd.Visible = false;

            this.Refresh();

            lblCurrDate.Visible = false;
            lblCurrTime.Visible = false; 
            lblWaitingForNewMin.Visible = true;         //don't show the time mode top sec after minute
     
            byte[] Buff;

            // The time frame is 0x5b, 'T', twelve ASCII digits at indexes 2–13, and 0x5d at index
            // 14.
            bIOBuf[0] = 0x5b;
            bIOBuf[1] = (byte)'T';

            lblNewMinCountDown.Text = System.DateTime.Now.Second.ToString("ss");
            lblWaitingForNewMin.Visible = false;
            lblNewMinCountDown.Visible = false;

            bIOBuf[14] = 0x5d;
            uiBytesToSend = 14;

            // precision problems

            Thread.CurrentThread.Priority = System.Threading.ThreadPriority.Highest;
            while (System.DateTime.Now.Millisecond < 975);

            // Reached at millisecond 975 or later; adding _AdjustSecs + 1 gives the next second.
            // At 14:05:58.975 the frame carries 14:05:59, and the 700 ms sleep below sends it at
            // about 14:05:59.675, inside that second.
            System.DateTime dtNow = System.DateTime.Now;
            dtNow = dtNow.AddSeconds(_AdjustSecs + 1.0);

            // Every character is a digit, '/', ' ' or ':', which UTF-7 writes as one ASCII byte
            // each, so string indexes and byte indexes match.
            String sStr = dtNow.ToString("MM/dd/yyyy HH:mm");
            sStr += String.Format(":{0:D2}", dtNow.Second);
            Thread.Sleep(700);
            Buff = System.Text.Encoding.UTF7.GetBytes(sStr);

            // For "03/07/2024 14:05:59" the frame gets 03, 07, 24 (from indexes 8–9), 14, 05 and
            // 59: month, day, two-digit year, hour, minute, second.
            bIOBuf[2] = Buff[0];
            bIOBuf[3] = Buff[1];
            bIOBuf[4] = Buff[3];

            bIOBuf[5] = Buff[4];

            bIOBuf[6] = Buff[8];
            bIOBuf[7] = Buff[9];

            bIOBuf[8] = Buff[11];
            bIOBuf[9] = Buff[12];

            bIOBuf[10] = Buff[14];
            bIOBuf[11] = Buff[15];

            bIOBuf[12] = Buff[17];
            bIOBuf[13] = Buff[18];

            // A false result means SendUsbTime closed the form; callers check fCheckTime and stop.
            fCheckTime = SendUsbTime();

            Thread.CurrentThread.Priority = System.Threading.ThreadPriority.Normal;
            Thread.Sleep(1000);
        }

        /// <summary>
        /// Sends the 14-byte time frame; a positive result from CmdSendConfig shows an error,
        /// closes the form and returns false.
        /// </summary>
        private Boolean SendUsbTime()
        {
            Int32 iRetVal = 0;

            iRetVal = UsbCmds.CmdSendConfig(bIOBuf, uiBytesToSend);

            if (iRetVal > 0)
            {
                MessageBox.Show("Error SendUsbTime 100: Exit Command was sent unsuccessfully. Application is aborting. Unplug USB cable, plug in and try again."
                                                , tRdpInfo.csStatusBox);

                Close();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Called from timer ticks while polling; the date label changes only when a date came
        /// back, while the time label takes whatever was read, even an empty string.
        /// </summary>
        private void TimeKeepingRead()
        {
            String sTimeRead = "";
            String sDateRead = "";

            UsbCmds.TimeRead(out sDateRead, out sTimeRead);

            if (sDateRead != "")
            {
                lblCurrDate.Text = sDateRead;
                lblCurrDate.Refresh();
            }

            lblCurrTime.Text = sTimeRead;

            lblCurrTime.Refresh();
            lblTime.Refresh();

            Thread.CurrentThread.Priority = System.Threading.ThreadPriority.Normal;
        }

        /// <summary>
        /// Sends StartMode; on success it sets fTimeKeeping and enables the timer so ticks poll the
        /// clock, and on failure it leaves polling off and shows an error.
        /// </summary>
        private void TimeKeepingStart()
        {
            Int32 iRetVal = 0;

            iRetVal = UsbCmds.CmdSendOneByteCommand((byte)tData.eUSBCmdValMode.StartMode);
            
            if (iRetVal > 0)
            {
                MessageBox.Show("Error StartTimeKeeping 100: Starting the clock read via a USB command was unsuccessful."
                                , tRdpInfo.csStatusBox);
                fTimeKeeping = false;
            }
            else
            {
                btnStartStopClockRd.Visible = false;

                fTimeKeeping = true;
                timer1.Enabled = true;
            }
            this.Refresh();
        }

        /// <summary>
        /// Disables the timer and sends FinishedRead. On failure fTimeKeeping keeps its value and
        /// fGetFirstConfig is cleared, so a pending initial read starts its thread at once without
        /// the one-second pause.
        /// </summary>
        private void TimeKeepingStop()
        {
            Int32 iRetVal = 0;

            btnStartStopClockRd.Visible = false;
            timer1.Enabled = false;

            iRetVal = UsbCmds.CmdSendOneByteCommand((byte)tData.eUSBCmdValRead.FinishedRead);

            if (iRetVal > 0)
            {
                fGetFirstConfig = false;
                MessageBox.Show("Error StopTimeKeeping 100: Stopping the clock read via a USB command was unsuccessful."
                                , tRdpInfo.csStatusBox);
            }
            else
            {
                fTimeKeeping = false;
            }

            this.Refresh();
        }
        #endregion Clock Keeping Methods

        /// <summary>
        /// Records the device in the production table keyed by the full serial number: an existing
        /// row gets part number 1000, the firmware text and today's date, and a missing one is
        /// created from frmAddlData input. Any exception, such as a non-numeric job number, is
        /// shown in a message box.
        /// </summary>
        private void UpdateDataBase()
        {
            string sPartNum = "";
            string sFirmwareVers = "";

            try
            {
                // Prefix "24" and number "018" give 24 × 1000 + 18 = 24018.
                Int32 iSerialNum;

                // serial number format: first two chars is year, last three are sequence

                iSerialNum = Convert.ToInt32(txtBxSerPrefix.Text) * 1000 + Convert.ToInt32(txtSerNum.Text);

                // Check to see if it exists (based on serial number)

                sPartNum = "1000";
                // The three spaces let Substring(22, 5) succeed for any label of at least 24
                // characters; a shorter label throws into the catch. The padding stays on the
                // visible label.
                lblFirmwareVer.Text += "   ";
                sFirmwareVers = lblFirmwareVer.Text.Substring(22, 5);

                System.Data.Linq.DataContext db = new System.Data.Linq.DataContext(sConn);

                System.Data.Linq.Table<tRDP1000Device> deviceTable = db.GetTable<tRDP1000Device>();

                var deviceQuery = from device in deviceTable
                                  where device.iSerialNum == iSerialNum
                                  select device;
                // Every row with this serial is updated; with none, the additional-data dialog
                // supplies email, email frequency, notes and job number for a new row.
                if (deviceQuery.Count() > 0)
                    foreach (tRDP1000Device device in deviceQuery)
                    {
                        device.iPartNum = Convert.ToInt32(sPartNum);
                        device.sFirmwareVers = sFirmwareVers;
                        device.dtProductionDate = DateTime.Now.Date;
                    }
                else
                {
                    frmAddlData frm = new frmAddlData(false);
                    frm.ShowDialog();

                    tRDP1000Device newDevice = new tRDP1000Device();

                        newDevice.iSerialNum = iSerialNum;
                        newDevice.iPartNum = Convert.ToInt32(sPartNum);
                        newDevice.sFirmwareVers = sFirmwareVers;
                        newDevice.sEmailAddress = frm.txtBxEmail.Text;
                        newDevice.iEmailFreq = Convert.ToInt32(frm.numUpDnEmailFreq.Value);
                        newDevice.sNotes = frm.txtNotes.Text;
                        newDevice.iJobNum = Convert.ToInt32(frm.txtJobNum.Text);
                        newDevice.dtProductionDate = DateTime.Now.Date;

                   deviceTable.InsertOnSubmit(newDevice);

                }
                // Writes the updates or the insert in one call.
                db.SubmitChanges();
                
            }

            catch (Exception g)
            {
                MessageBox.Show("Error Database update Access 100:" + g.Message, tRdpInfo.csStatusBox);
            }

        }
    }
}
