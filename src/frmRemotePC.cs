/*
 * Receives data dumps from a serial-attached RDP1000 or R4500 device and forwards each one either
 * to a TCP server or to local processing that logs, saves, translates and emails the results. The
 * serial DataReceived handler fills the shared byte buffer bIOBuf and raises the flags fIncoming
 * and fDataReceived. timer1_Tick fires every 100 ms on the UI thread; it watches those flags,
 * shows the buffer, dispatches a finished dump and then starts a fresh buffer. For the R4500 the
 * buffer is prefixed with a six-byte header of '#' and a five-digit station number, so writing
 * resumes at index 6. The Direct path runs ClientHandleData, then SaveAndProcessData, then
 * SendEmail on a day change, and all three share one log writer.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.IO.Ports;
using System.Net.Security;
using System.Text;
using System.Security.Cryptography;
using GALVEFEN.Translates;
using System.Net.Mime;
using System.Net.Mail;
using Microsoft.Win32;
using System.Security.Permissions;

namespace GALVEFEN.RDP
{
    public partial class frmRemotePC : Form
    {
        /// <summary>
        /// Size of every receive buffer. bIOBuf is reallocated at this size after each dispatched
        /// dump, and the whole array, trailing zeros included, is what gets displayed, sent and
        /// saved.
        /// </summary>
        private const int ciIOBufSize = 20000;

        /// <summary>
        /// Set by the serial handler at the start of each read burst and cleared by the next tick,
        /// once that tick has switched the label to "Receiving data".
        /// </summary>
        private bool fIncoming;
        /// <summary>
        /// Raised when a dump ends, either because the terminator was seen or because a read
        /// failed. timer1_Tick consumes it, but only on a tick count that is a multiple of 100.
        /// </summary>
        private bool fDataReceived;
        private tComPortList PortList;
        private byte[] bIOBuf;
        /// <summary>
        /// Index of the next byte the serial handler writes into bIOBuf. The timer resets it to 0
        /// for the RDP1000, or to 6 for the R4500 so the header is kept.
        /// </summary>
        private int iIoBufPtr;
        /// <summary>
        /// Counts 100 ms timer ticks. The serial handler sets it back to 1 while bytes arrive, so
        /// the 5-, 50- and 100-tick actions in timer1_Tick are measured from the last data byte.
        /// </summary>
        private int iTickCnt;

        private string sDefaultPort = "COM1";
        private string sOut = "";

        // EmailInfo
        string sEmailAdrFrom = "";
        string sEmailAdrTo = "";
        string sSmtpServer = "";
        /// <summary>
        /// Path of the current day's csv output. When the day's path changes, the file named here
        /// is emailed before it is replaced; empty means nothing has been saved since start.
        /// </summary>
        string sFileOutputData = "";

        tPortTools Pt = new tPortTools();

        // Log File name and writer
        FileStream fsDataLog;
        /// <summary>
        /// Opened by ClientHandleData for each dump and written to by SaveAndProcessData, SendEmail
        /// and the translator, so those two methods may only run while it is open.
        /// </summary>
        StreamWriter swDataLog;


        public frmRemotePC()
        {
            InitializeComponent();

            bIOBuf = new byte[ciIOBufSize];

            // Starts in RDP1000 mode with the Remote Server method, so the email menu, which only
            // the Direct path uses, stays hidden.
            mnuRdp1000Item.Checked = true;
            mnuR4500Item.Checked = false;
            mnuRemoteServerItem.Checked = true;
            mnuDirectItem.Checked = false;
            mnuEmailSettings.Visible = false;

            if (mnuRdp1000Item.Checked == true)
            {
                lblRecStnNum.Visible = false;
                numUpDnStnNum.Visible = false;
                // RDP1000 link: 9600 baud, 8 data bits, no parity, one stop bit. It has no header,
                // so writing starts at index 0.
                RdpSerPort = new SerialPort(sDefaultPort, 9600, Parity.None, 8, StopBits.One);
                iIoBufPtr = 0;
            }
            else
            {
                lblRecStnNum.Visible = true;
                numUpDnStnNum.Visible = true;
                // The R4500 header is '#' followed by the station number as five ASCII digits,
                // each being a truncated quotient plus 48 ('0'). For station 4521: 4521/10000
                // truncates to 0, 4521 mod 10000 / 1000 gives 4, then come 5, 2 and 1, so the
                // buffer starts with "#04521".
                bIOBuf[0] = 35;
                bIOBuf[1] = (byte)((((byte)(numUpDnStnNum.Value / 10000M)) + 48));
                bIOBuf[2] = (byte)((((byte)((numUpDnStnNum.Value % 10000M) / 1000M)) + 48));
                bIOBuf[3] = (byte)((((byte)((numUpDnStnNum.Value % 1000M) / 100M)) + 48));
                bIOBuf[4] = (byte)((((byte)((numUpDnStnNum.Value % 100M) / 10M)) + 48));
                bIOBuf[5] = (byte)((((byte)(numUpDnStnNum.Value % 10M) + 48)));
                iIoBufPtr = 6;
                // Only the baud rate differs from the RDP1000 setup, and the device menu handlers
                // switch it the same way.
                RdpSerPort = new SerialPort(sDefaultPort, 57600, Parity.None, 8, StopBits.One);
            }
            //** create a key value pair data with "GALVEFEN RDP1000" in registry.
            // AllAccess: Mono refuses a combination such as Read | Write here.
            RegistryPermission p1 = new RegistryPermission(RegistryPermissionAccess.AllAccess, "HKEY_CURRENT_USER\\Software\\" + "0");

            // Opens HKCU\Software for writing. CreateSubKey below opens each level when it already
            // exists and creates it otherwise, so the chain works on the first run and on later
            // runs alike.
            RegistryKey rkCU = Registry.CurrentUser.OpenSubKey("Software", true);

            RegistryKey rkApp1 = rkCU.CreateSubKey("Example Instruments, Inc");
            RegistryKey rkApp2 = rkApp1.CreateSubKey("GALVEFEN RDP1000");
            //** Check if this key has already existed or not
            RegistryKey rkApp3 = rkApp2.CreateSubKey("Settings");

            try
            {
                sEmailAdrFrom = "";
                sEmailAdrTo = "";
                sSmtpServer = "";

                // GetValue returns null for a missing value, so each email string may be null
                // until the email dialog has saved settings.
                sEmailAdrTo = (string)rkApp3.GetValue("EmailAddress");
                sEmailAdrFrom = (string)rkApp3.GetValue("EmailSender");
                sSmtpServer = (string)rkApp3.GetValue("SmtpServer");
            }
            catch { }

            rkApp3.Close();
            //***************************************************

            timer1.Enabled = true;
            // The 100 ms interval is the unit for every tick count in timer1_Tick: 5 ticks is half
            // a second, 50 ticks is five seconds and 100 ticks is ten seconds.
            timer1.Interval = 100;
            timer1.Start();

            toolStripStatusLblXmitStatus.Text = "";
            toolStripStatusLblSocket.Text = "";

            textBxData.Text = "";
            lblErr.Text = "";

            // A single ReadByte may wait up to 15.5 s. When it times out, the handler's catch
            // marks the dump as received, so a dump that lacks its terminator is still handed on.
            RdpSerPort.ReadTimeout = 15500;
            RdpSerPort.WriteTimeout = 5500;
            // The handler is raised on the first byte and then keeps reading synchronously until
            // the dump ends.
            RdpSerPort.ReceivedBytesThreshold = 1;

            PortList = new tComPortList();

            // Load last used Com Port
            try
            {
                // GetSavedPort is given the default name to fall back on. The result is then
                // reduced to its number, so "COM3" becomes "3".
                RdpSerPort.PortName = Pt.GetSavedPort(sDefaultPort);

                PortList.strLastPortUsed = RdpSerPort.PortName.Replace("COM", "");

                // The saved port's number, such as "3", must be 1-99; anything else falls back to
                // port 1.
                int iNum = System.Convert.ToInt32(PortList.strLastPortUsed);
                if (iNum < 1 || iNum > 99)
                {
                    PortList.strLastPortUsed = "1";
                }
            }
            catch
            {
                PortList.strLastPortUsed = "1";
            }

            // Try to open port based on what was just loaded
            try
            {
                // Guards the number before it is turned back into a name such as "COM3" and
                // opened.
                if (PortList.strLastPortUsed == "0" || PortList.strLastPortUsed == "")
                {
                    PortList.strLastPortUsed = "1";
                }

                PortList.iSelectedComPort = System.Convert.ToInt32(PortList.strLastPortUsed);
                PortList.strPortUsed = "COM" + PortList.strLastPortUsed;

                RdpSerPort.PortName = PortList.strPortUsed;    // 1,3,...32
                RdpSerPort.ReceivedBytesThreshold = 1;
                // The handler is attached once, here. Later port changes reuse this same
                // SerialPort object, so it stays attached across every close and reopen.
                RdpSerPort.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(RdpSerPort_DataReceived);

                RdpSerPort.Open();
            }
            catch
            {
                // Any failure in naming or opening the port falls back to the port dialog, so the
                // user can choose another port.
                SelectNewComPort();
            }

        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            RdpSerPort.Close();
            this.Close();
        }

        private void comPortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectNewComPort();
        }

        private void RdpSerPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Runs on a thread other than the UI thread and stays in this loop for the whole dump,
            // writing each byte at iIoBufPtr. The flags set here are read by timer1_Tick.
            fIncoming = true;
            iTickCnt = 1;

            try
            {
                bool bLoop = true;

                while (bLoop)
                {
                    bIOBuf[iIoBufPtr] = (byte)RdpSerPort.ReadByte();
                    // The end check starts only past index 3, so the first bytes written can never
                    // end the dump.
                    if (iIoBufPtr > 3)
                    {
                        // A '!' byte (0x21) ends the dump when it follows another '!', or once
                        // more than ten ticks (about a second) have passed since iTickCnt was last
                        // reset.
                        if (bIOBuf[iIoBufPtr] == 0x21)
                        {
                            if (bIOBuf[iIoBufPtr - 1] == 0x21 || iTickCnt > 10)     // wait 10 timer ticks for checksum or timer to expire
                            {
                                if (mnuRdp1000Item.Checked == true)
                                {
                                    // The RDP1000 needs three '!' in a row. With "AB!!!", the
                                    // third '!' stops the loop, and the final increment leaves
                                    // iIoBufPtr one past it.
                                    if (bIOBuf[iIoBufPtr - 2] == 0x21)      // RDP1000 - wait for 3 0x21 characters
                                    {
                                        bLoop = false;
                                        fDataReceived = true;
                                    }
                                }
                                else
                                {
                                    // For the R4500, two '!' placeholders are written after the
                                    // second '!'. A dump whose second '!' lands at index p gets
                                    // '!' at p+1 and p+2, and the trailing increment leaves
                                    // iIoBufPtr at p+3.
                                    iIoBufPtr++;    // R4500 2 more characters to include checksum in buffer
                                    bIOBuf[iIoBufPtr++] = 0x21;
                                    bIOBuf[iIoBufPtr] = 0x21;
                                    bLoop = false;
                                    fDataReceived = true;
                                }
                            }
                        }
                        else
                        {
                            // Any other byte restarts the tick count, so the timeout test above
                            // and the timer's periodic resets both wait for the line to go quiet.
                            iTickCnt = 1;
                        }
                    }
                    iIoBufPtr++;
                }
            }
            catch
            {
                // A read timeout or other read error still ends the dump, and whatever was read so
                // far is processed.
                fDataReceived = true;
            }

            fDataReceived = true;
        }

        private void mnuDirectItem_Click(object sender, EventArgs e)
        {
            // Direct and Remote Server are kept mutually exclusive: clicking either item flips
            // both. The email menu is shown only in Direct mode, the only mode in which SendEmail
            // runs.
            if (mnuDirectItem.Checked == false)
            {
                mnuDirectItem.Checked = true;
                mnuRemoteServerItem.Checked = false;
                toolStripStatusLblSocket.Text = " Direct";
                mnuEmailSettings.Visible = true;
            }
            else
            {
                mnuDirectItem.Checked = false;
                mnuRemoteServerItem.Checked = true;
                toolStripStatusLblSocket.Text = " Remote Server";
                mnuEmailSettings.Visible = false;
            }
            this.Refresh();
        }

        private void mnuEmailSettings_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the dialog closes, so the settings read below are the ones
            // it just saved.
            frmEmail formEmail = new frmEmail();
            formEmail.ShowDialog();
            formEmail.BringToFront();

            // The dialog saves to the registry; the next email uses what it saved.
            RegistryKey rkSettings = frmEmail.OpenSettings();
            sEmailAdrTo = (string)rkSettings.GetValue("EmailAddress");
            sEmailAdrFrom = (string)rkSettings.GetValue("EmailSender");
            sSmtpServer = (string)rkSettings.GetValue("SmtpServer");
            rkSettings.Close();
        }

        private void mnuR4500Item_Click(object sender, EventArgs e)
        {
            // The Checked test sees the state after CheckOnClick toggled it, so only a newly
            // checked item switches the device. The port is closed and reopened around the change,
            // and a failed reopen sends the user to the port dialog.
            RdpSerPort.Close();
            if (mnuR4500Item.Checked == true)
            {
                mnuRdp1000Item.Checked = false;
                lblWaitingForData.Text = "Waiting for data from the R4500";
                lblRecStnNum.Visible = true;
                numUpDnStnNum.Visible = true;
                // The station header for this mode is not written here; the next 50-tick reset in
                // timer1_Tick writes it.
                RdpSerPort.BaudRate = 57600;
            }
            try
            {
                RdpSerPort.Open();
            }
            catch
            {
                // As at startup, the user picks a port when this one cannot be opened.
                SelectNewComPort();
            }
            this.Refresh();
        }

        private void mnuRdp1000Item_Click(object sender, EventArgs e)
        {
            // Mirrors the R4500 handler: closes the port, switches to 9600 baud and hides the
            // station number, which RDP1000 buffers do not carry.
            RdpSerPort.Close();
            if (mnuRdp1000Item.Checked == true)
            {
                mnuR4500Item.Checked = false;
                lblWaitingForData.Text = "Waiting for data from the RDP1000";
                lblRecStnNum.Visible = false;
                numUpDnStnNum.Visible = false;
                RdpSerPort.BaudRate = 9600;
            }
            try
            {
                RdpSerPort.Open();
            }
            catch
            {
                // As at startup, the user picks a port when this one cannot be opened.
                SelectNewComPort();
            }
            this.Refresh();
        }

        private void mnuRemoteServerItem_Click(object sender, EventArgs e)
        {
            // Same toggle as mnuDirectItem_Click, seen from the other item.
            if (mnuRemoteServerItem.Checked == false)
            {
                mnuDirectItem.Checked = false;
                mnuRemoteServerItem.Checked = true;
                toolStripStatusLblSocket.Text = " Remote Server";
                mnuEmailSettings.Visible = false;
            }
            else
            {
                mnuDirectItem.Checked = true;
                mnuRemoteServerItem.Checked = false;
                toolStripStatusLblSocket.Text = " Direct";
                mnuEmailSettings.Visible = true;
            }
            this.Refresh();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Counts ticks since the serial handler's last reset; the branches below act on
            // multiples of 5, 50 and 100.
            iTickCnt++;
            toolStripStatusLblComPort.Text = RdpSerPort.PortName;
            
            if (RdpSerPort.IsOpen == true)
            {
                toolStripStatusLblComStatus.Text = "Open";
                if (fIncoming == true)
                {
                    fIncoming = false;
                    lblWaitingForData.Text = "Receiving data ";
                    if (mnuR4500Item.Checked == true)
                    {
                        lblWaitingForData.Text += "from the R4500 ...";
                    }
                    else
                    {
                        lblWaitingForData.Text += "from the RDP1000 ...";
                    }
                    lblWaitingForData.Refresh(); 
                }
                // A finished dump is dispatched only when the tick count reaches a multiple of
                // 100. Because the handler leaves iTickCnt at 1 after the last data byte, this
                // comes 99 ticks, about 9.9 s, after that byte.
                if (fDataReceived == true && (iTickCnt % 100) == 0)
                {
                    fDataReceived = false;
                    try
                    {
                        // The whole 20000-byte buffer is decoded, so the unused zero bytes appear
                        // after the data.
                        textBxData.Text = System.Text.Encoding.ASCII.GetString(bIOBuf);
                        textBxData.Refresh();
                        
                        if ((mnuRdp1000Item.Checked == true && textBxData.Text.Length != 0) ||
                            (mnuRdp1000Item.Checked == false && textBxData.Text.Length > 6))     // R4500 needs more than the station header
                        {
                            if (mnuRemoteServerItem.Checked == true) // send data to Server
                            {
                                lblWaitingForData.Text = "Sending Data to Remote Server...";
                                lblWaitingForData.Refresh();
                                // The send reads bIOBuf directly, so it must finish before the
                                // buffer is replaced below.
                                TcpClientSendData();
                                toolStripStatusLblXmitStatus.Text = "  " + Convert.ToString(textBxData.Text.Length) + " bytes sent at " + DateTime.Now.ToShortTimeString() + "  ";
                            }
                            else    // send incoming data to directly translate
                            {
                                // Direct path: log, save, translate and, on a new day, email.
                                // ClientHandleData reads bIOBuf and iIoBufPtr as they stand.
                                ClientHandleData();
                            }
                        }
                        // A new zeroed buffer is made here, but iIoBufPtr and the R4500 header are
                        // set again only by the 50-tick branch. That branch runs later in this
                        // same tick, because 100 is a multiple of 50.
                        bIOBuf = new byte[ciIOBufSize];
                        this.Refresh();
                    }
                    catch (Exception eHandle)
                    {
                        // The dump is dropped all the same, and the error is shown.
                        bIOBuf = new byte[ciIOBufSize];
                        lblErr.Text = "Error frmRemotePC at " + DateTime.Now.ToShortTimeString() + " " + DateTime.Now.ToShortDateString() + " - timer1_Tick:" + eHandle.Message;
                    }
                }

                // Every 5 ticks (half a second) the buffer is shown as it fills, and every 50
                // ticks the write position is reset for the next dump. Any byte past the fourth
                // other than '!' sets iTickCnt back to 1, so these resets only happen after a
                // pause in the data.
                if ((iTickCnt % 5) == 0)
                {
                    sOut = System.Text.Encoding.ASCII.GetString(bIOBuf);
                    textBxData.Text = sOut;
                    textBxData.Refresh();
                        
                    if ((iTickCnt % 50) == 0)       // 5 second refresh
                    {

                        lblWaitingForData.Text = "Waiting for data ";
                        if (mnuR4500Item.Checked == true)
                        {
                            lblWaitingForData.Text += "from the R4500 ";
                            // Rewrites the station header from the current spinner value, so a
                            // changed station number applies to the next dump.
                            bIOBuf[0] = 35;
                            bIOBuf[1] = (byte)((((byte)(numUpDnStnNum.Value / 10000M)) + 48));
                            bIOBuf[2] = (byte)((((byte)((numUpDnStnNum.Value % 10000M) / 1000M)) + 48));
                            bIOBuf[3] = (byte)((((byte)((numUpDnStnNum.Value % 1000M) / 100M)) + 48));
                            bIOBuf[4] = (byte)((((byte)((numUpDnStnNum.Value % 100M) / 10M)) + 48));
                            bIOBuf[5] = (byte)((((byte)(numUpDnStnNum.Value % 10M) + 48)));
                            iIoBufPtr = 6;
                        }
                        else
                        {
                            lblWaitingForData.Text += "from the RDP1000 ";
                            iIoBufPtr = 0;
                        }
                    }
                    else
                    {
                        lblWaitingForData.Text += ". ";
                    }
                }
            }
            else
            {
                // With the port closed nothing can be received, so only the status and the prompt
                // are updated.
                toolStripStatusLblComStatus.Text = "Closed";
                lblWaitingForData.Text = " Idle, com port closed. Select 'Com Port' from tool bar to open.";

            }

        }

        private void SelectNewComPort()
        {
            // The dialog is given the current PortList and hands back its selection. The port is
            // closed first because a SerialPort's name cannot be changed while it is open.
            frmComPort formComPort = new frmComPort();
            try
            {
                if (RdpSerPort.IsOpen == true)
                {
                    RdpSerPort.Close();
                }
                RdpSerPort.PortName = Pt.GetSavedPort(sDefaultPort);       	// Load last used Com Port
                
                formComPort.serPorts = PortList;
                formComPort.ShowDialog();
                formComPort.BringToFront();

                PortList = formComPort.serPorts;
                RdpSerPort.PortName = formComPort.serPorts.strPortUsed;    // 1,3,...32

                // ReadBufferSize can only be set while the port is closed, so it is applied here,
                // before Open.
                RdpSerPort.ReadBufferSize = 4096000;

                RdpSerPort.Open();

                lblWaitingForData.Text = "Waiting for data ";
                if (mnuR4500Item.Checked == true)
                {
                    lblWaitingForData.Text += "from the R4500 ";
                }
                else
                {
                    lblWaitingForData.Text += "from the RDP1000 ";
                }

            }
            catch (Exception ex)
            {
                // The error box is shown only when the dialog produced a port name.
                if (formComPort.serPorts.strPortUsed != null)
                    MessageBox.Show("Error frmRemotePC 18110 - comPortToolStripMenuItem_Click:" + ex.Message, tRdpInfo.csStatusBox);
            }

        }
        /// <summary>
        /// Handles one dump on the Direct path: opens the day's log file and records the dump size
        /// and station. It then has SaveAndProcessData write and translate the data, logging into
        /// that same file.
        /// </summary>
        private void ClientHandleData()
        {
            string sMessage = "";
            string sFilename;
            string sLogData = "";


            DateTime dtServerTime = System.DateTime.Now;
            string strPath = "c:\\Example Instruments, Inc\\GALVEFEN RDP1000\\Log\\\\";
            // Logs are filed by month number and day, for example Log\3\log_5.txt for the 5th of
            // month 3, so every dump on that day appends to one file.
            DirectoryInfo di = new DirectoryInfo(strPath + dtServerTime.Month.ToString() + "\\");

            toolStripStatusLblSocket.Text = " Direct Connection... sending data ";

            if (!di.Exists)
            {
                di.Create();
                sMessage = ": New Log Folder for new month. ";
            }

            sFilename = "c:\\Example Instruments, Inc\\GALVEFEN RDP1000\\Log\\\\" + dtServerTime.Month.ToString() + "\\log_" + dtServerTime.Day.ToString() + ".txt";
            // FileMode.Append creates the file when it is missing and otherwise writes after its
            // end.
            fsDataLog = new FileStream(sFilename, FileMode.Append);
            swDataLog = new StreamWriter(fsDataLog);

            // Add submitted info
            swDataLog.WriteLine(dtServerTime.ToShortTimeString() + " " + sMessage + sFilename);
            swDataLog.WriteLine();

            sLogData = dtServerTime.ToShortTimeString() + " " + sMessage + sFilename + "\r\n";

            try
            {
                fDataReceived = false;

                // iIoBufPtr is the count of bytes written, including any R4500 header and
                // placeholders, while the whole buffer is what gets saved.
                swDataLog.WriteLine("* Received {0} bytes from receiver {1} at {2}.", iIoBufPtr, numUpDnStnNum.Value, DateTime.Now.TimeOfDay.ToString());
                swDataLog.WriteLine();
                swDataLog.WriteLine("--> Saving data...");

                sLogData += String.Format("* Received {0} bytes from receiver {1} at {2}.\r\n\r\n", iIoBufPtr, numUpDnStnNum.Value, DateTime.Now.TimeOfDay.ToString());
                sLogData += "--> Saving data...\r\n";
                txtBxLogData.Text = sLogData;
                
                // The log writer must stay open through this call, because SaveAndProcessData,
                // SendEmail and the translator all write to swDataLog.
                SaveAndProcessData(bIOBuf, numUpDnStnNum.Value.ToString(), dtServerTime);
               
            }
            catch (SocketException se)
            {
                swDataLog.WriteLine(se.ErrorCode + ": " + se.Message);
                swDataLog.WriteLine();
                txtBxLogData.Text += String.Format("{0}: {1}\r\n\r\n", se.ErrorCode, se.Message);
            }

            // Closing the writer also closes fsDataLog; both are created again for the next dump.
            swDataLog.Close();

            txtBxLogData.Refresh();

            toolStripStatusLblSocket.Text = " Connection to Server Closed. ";
            this.Refresh();

        }

        /// <summary>
        /// Writes the dump into three per-station, per-month folders: the local data folder, a
        /// folder under the user profile, and the raw backup folder. The first two get csv output
        /// from tExtTranslate; the backup gets the raw bytes. _SerNum is the station number as text
        /// and names both the folders and the files.
        /// </summary>
        private void SaveAndProcessData(byte[] _InBuf, string _SerNum, DateTime _Cur)
        {

            string sFname, sFname2, sDate, sFname3;
            string sOldMonth = "0";

            // Dropbox:
            string sPath2 = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\Dropbox\\RDP1000_";  

            // path for local data folder:
            string sDataPath = "c:\\Example Instruments, Inc\\GALVEFEN RDP1000\\Data\\\\" + _SerNum + "\\";

            // path for dropbox data folder:
            string sDataPath2 = sPath2 + _SerNum + "\\Data\\";           

            // Backup folder
            string sBackupPath = "c:\\Example Instruments, Inc\\GALVEFEN RDP1000\\Backup\\RawData\\\\" + _SerNum + "\\";                  

            FileStream BinaryFile;
            BinaryWriter BinaryWriter;


            DirectoryInfo diD = new DirectoryInfo(sDataPath + "\\"  + _Cur.Month.ToString() + "\\");
            DirectoryInfo diB = new DirectoryInfo(sBackupPath + "\\" + _Cur.Month.ToString() + "\\");
            DirectoryInfo diS = new DirectoryInfo(sDataPath2 + "\\" + _Cur.Month.ToString() + "\\");



            try
            {
                // Make the Data folder for the current month if it does not exist and delete the folders of six months ago.
                if (!diD.Exists)
                {
                    // The data folder for a month is created on that month's first dump, and that
                    // is the only time older folders are pruned.
                    diD.Create();

                    // Create/check Delete Data Folders
                    int iMonth = _Cur.Month;

                    // Maps each month to the one six months away. Month 3 creates ...\3\ and
                    // removes ...\9\ under the data, backup, profile and log roots.
                    switch (iMonth)
                    {
                        case 1: sOldMonth = "\\7\\"; break;
                        case 2: sOldMonth = "\\8\\"; break;
                        case 3: sOldMonth = "\\9\\"; break;
                        case 4: sOldMonth = "\\10\\"; break;
                        case 5: sOldMonth = "\\11\\"; break;
                        case 6: sOldMonth = "\\12\\"; break;
                        case 7: sOldMonth = "\\1\\"; break;
                        case 8: sOldMonth = "\\2\\"; break;
                        case 9: sOldMonth = "\\3\\"; break;
                        case 10: sOldMonth = "\\4\\"; break;
                        case 11: sOldMonth = "\\5\\"; break;
                        case 12: sOldMonth = "\\6\\"; break;
                    }

                    //Delete the local data folder of six months ago.
                    DirectoryInfo diY = new DirectoryInfo(sDataPath + sOldMonth);
                    if (diY.Exists)
                    {
                        diY.Delete(true); //If true, to delete subdirectories and contained therein
                    }

                    //Delete the backup folder of six months ago.
                    diY = new DirectoryInfo(sBackupPath + sOldMonth);
                    if (diY.Exists)
                    {
                        diY.Delete(true); //If true, to delete subdirectories and contained therein
                    }

                    //Delete the dropbox data folder of six months ago.
                    diY = new DirectoryInfo(sDataPath2 + sOldMonth);        // use dropbox
                    if (diY.Exists)
                    {
                        diY.Delete(true); //If true, to delete subdirectories and contained therein
                    }

                    //Delete the log folder of six months ago.
                    diY = new DirectoryInfo("c:\\Example Instruments, Inc\\GALVEFEN RDP1000\\Log\\" + sOldMonth);
                    if (diY.Exists)
                    {
                        diY.Delete(true); //If true, to delete subdirectories and contained therein 
                    }
                }


                // Create/check Backup Folder
                if (!diB.Exists)
                {
                    diB.Create();
                }

                if (!diS.Exists)
                {
                    diS.Create();
                }

                // Month, day and year are joined with no separators or padding, so the 5th of
                // month 3 gives "35" followed by the year.
                sDate = _Cur.Month.ToString() + _Cur.Day.ToString() + _Cur.Year.ToString();

                sFname = sDataPath + "\\" + _Cur.Month.ToString() + "\\" + _SerNum + "_" + sDate + ".csv";        // local data dir
                sFname2 = sBackupPath + "\\" + _Cur.Month.ToString() + "\\" + _SerNum + "raw_" + sDate + ".bin";  // backup dir
                sFname3 = sDataPath2 + "\\" + _Cur.Month.ToString() + "\\" + _SerNum + "_" + sDate + ".csv";     // dropbox dir

                // Check if new day - email the previous day's file
                if (sFname != sFileOutputData)
                {
                    // On the first dump after start, sFileOutputData is empty, so the path is only
                    // recorded. After that, each day change emails the previous day's csv before
                    // switching to the new path.
                    if (sFileOutputData != "" )
                    {
                        SendEmail(sFileOutputData);
                    }
                    sFileOutputData = sFname;
                }

                // Open file
                BinaryFile = new FileStream(sFname2, FileMode.Append);
                // The whole buffer, trailing zeros included, is appended to the day's .bin file,
                // so each dump adds 20000 bytes to it.
                BinaryWriter = new BinaryWriter(BinaryFile);

                // Save BINARY output file data -----------------------------
                BinaryWriter.Write(_InBuf, 0, _InBuf.Length);
                BinaryFile.Close();

                // Convert incoming data
                tExtTranslate extTrans = new tExtTranslate(_InBuf, sFileOutputData, sFname3, swDataLog, _InBuf.Length);
                // tExtTranslate is given both csv paths and the open log writer, and its
                // sOutputString is shown in the log box after CrunchBufData.
                extTrans.CrunchBufData();
                txtBxLogData.Text += extTrans.sOutputString;
                txtBxLogData.Refresh();
                extTrans.Dispose();

            }
            catch (Exception e)
            {
                // On any error the message goes to both the log file and the log box, and "done"
                // is not written.
                swDataLog.WriteLine("*** Error frmRemotePC SaveAndProcessData 18190: Problems opening and writing the output file. ");
                swDataLog.WriteLine(e.Message);

                txtBxLogData.Text += "*** Error frmRemotePC SaveAndProcessData 18190: Problems opening and writing the output file. ";
                txtBxLogData.Text += e.Message;
                txtBxLogData.Refresh();
                return;
            }

            swDataLog.WriteLine("--> done ");

            txtBxLogData.Text += "--> done.\n";
            txtBxLogData.Refresh();

        }

        private void TcpClientSendData()
        {
            const string SERVER_NAME = "203.0.113.10";
            const int SEND_SERVER_PORT = 50000;
            Socket sendSocket = null;

            try
            {
                sendSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                // Uses the first address that DNS returns for the configured host.
                IPEndPoint ipEndPoint = new IPEndPoint(Dns.GetHostEntry(SERVER_NAME).AddressList[0], SEND_SERVER_PORT);
                sendSocket.Connect(ipEndPoint);

                toolStripStatusLblSocket.Text = " Connected to server... sending data ";
                this.Refresh();

                // The full buffer is sent, not just the first iIoBufPtr bytes, so the server
                // receives 20000 bytes per dump.
                sendSocket.Send(bIOBuf, 0, bIOBuf.Length, SocketFlags.None);

                fDataReceived = false;

                toolStripStatusLblSocket.Text = " Connection to Server Closed. ";
                this.Refresh();

            }
            catch (Exception eTcpClient)
            {
                // A failed send is reported only in the error label; the timer then discards the
                // dump as usual.
                lblErr.Text = "Error frmRemotePC 18200 at " + DateTime.Now.ToShortTimeString() + " " + DateTime.Now.ToShortDateString() + " - TcpClientSendData:" + eTcpClient.Message;
            }
            sendSocket.Close();
        }

        /// <summary>
        /// Emails the given csv file through the SMTP server read from settings, logging progress
        /// and errors to swDataLog, which must be open.
        /// </summary>
        private void SendEmail(string _Attachment)
        {

            string sLogString = "";
            string strOutputEmailSubject;
            // Date for the subject, written as month/day/year without padding.
            string Today = DateTime.Now.Month.ToString() + "/" + DateTime.Now.Day.ToString() + "/" + DateTime.Now.Year.ToString();

            MailMessage msg = null;
            Attachment data;
            ContentDisposition disposition, disposition2;

            try
            {
                strOutputEmailSubject = "Translated Data Dump from " + System.Convert.ToString(numUpDnStnNum.Value) + " on " + Today + ".";

                sLogString = "Emailing data for R4500 Station " + System.Convert.ToString(numUpDnStnNum.Value) + " at " + DateTime.Now.TimeOfDay.ToString()  + " from address " + sEmailAdrFrom + " to address " + sEmailAdrTo + "\n" ;

                swDataLog.Write(sLogString);
                swDataLog.WriteLine();

                txtBxLogData.Text += sLogString;
                txtBxLogData.Refresh();

                //Create a message and attach the generated file.
                msg = new MailMessage(sEmailAdrFrom, sEmailAdrTo, strOutputEmailSubject, "see attachment");

                data = new Attachment(_Attachment);

                // Add time stamp information for the file.
                disposition = data.ContentDisposition;
                // The attachment carries the file's own creation, write and access times.
                disposition.CreationDate = File.GetCreationTime(_Attachment);
                disposition.ModificationDate = File.GetLastWriteTime(_Attachment);
                disposition.ReadDate = File.GetLastAccessTime(_Attachment);

                // Add the file attachment to this email message.
                msg.Attachments.Add(data);

                //Send the message.
                SmtpClient client = new SmtpClient(sSmtpServer);
                // Add credentials if the SMTP server requires them.
                client.Credentials = CredentialCache.DefaultNetworkCredentials;

                // The message is sent through the SMTP server from settings, using the default
                // network credentials of the current user context.
                client.Send(msg);
                client.Dispose();

                // Display the values in the ContentDisposition for the attachment.
                disposition2 = data.ContentDisposition;
                // After sending, the attachment's disposition details are written to the log.
                swDataLog.WriteLine("Content disposition");
                swDataLog.WriteLine(disposition2.ToString());
                swDataLog.WriteLine("File {0}", disposition2.FileName);
                swDataLog.WriteLine("Size {0}", disposition2.Size);

                swDataLog.WriteLine("Creation {0}", disposition2.CreationDate);
                swDataLog.WriteLine("Modification {0}", disposition2.ModificationDate);
                swDataLog.WriteLine("Read {0}", disposition2.ReadDate);

                swDataLog.WriteLine("Inline {0}", disposition2.Inline);
                swDataLog.WriteLine("Parameters: {0}", disposition2.Parameters.Count);
                swDataLog.WriteLine();
            }
            catch (Exception e)
            {
                // Errors here are logged only to the file, whereas SaveAndProcessData also shows
                // its errors in the log box.
                swDataLog.WriteLine();
                swDataLog.WriteLine("*** Error frmRemotePC SendMail 18050: Problem sending email of Data. ");
                swDataLog.WriteLine(e.Message);
            }
            finally
            {
                // Also disposes the attachment, which releases the data file.
                if (msg != null)
                    msg.Dispose();
            }
        }
    }
}
