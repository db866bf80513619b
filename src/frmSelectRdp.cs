/*
 * Lists the USB devices that the SIUSBXP library reports and lets the user pick one. On load, and
 * on each timer tick while the combo box lacks focus, LoadupUsbConnections asks for the device
 * count and each product string, then rebuilds the combo box and strDevice, or shows a single
 * "None Available" entry. OK writes the chosen text and index into the public fields fConnected,
 * strUSBConnectionId and UsbDevice, which stay readable after the form closes. Skip records only
 * the combo box text.
 */
using System;
using System.Text;
using System.Windows.Forms;
using SIUSBXP_DLL;

namespace GALVEFEN.RDP
{

    public partial class frmSelectRdp : Form
    {
        public bool fConnected;
        public int iUSBDeviceCount;     // Used to detect changes in the number of USB connections.
        private int iUsbStatus;
        public string strUSBConnectionId;
        public string[] strDevice;
        public tUsbDevice UsbDevice;

        public frmSelectRdp(bool _connected)
        {
            try
            {
                InitializeComponent();

                fConnected = _connected;
                // Product strings indexed by device number; LoadupUsbConnections sizes it to the
                // device count.
                strDevice = new string[4];
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error frmSelectRdp 10 -  " + ex.Message, tRdpInfo.csStatusBox);
            }
        }

        /// <summary>
        /// Stores whatever the combo box shows, which may be "None Available", but leaves
        /// fConnected at its constructor value.
        /// </summary>
        private void btnCmdCancel_Click(object sender, EventArgs e)
        {
            UsbDevice.sDeviceId = comboBox_Device.Text;
            Close();
        }

        private void btnCmdOk_Click(object sender, EventArgs e)
        {
            // Hides OK while the selection is copied, and Refresh repaints at once so the change
            // shows.
            cmdOk.Visible = false;

            Refresh();

            // Indexes 0, 1, 3 and 4 are kept. Index 2, -1 (nothing selected) or anything above 4
            // falls back to the first entry.
            switch (comboBox_Device.SelectedIndex)
            {
                case 0:
                    break;         // Good
                case 1:
                    break;         // Good
                case 3:
                    break;         // Good
                case 4:
                    break;         // Good
                case 2:
                default:
                    comboBox_Device.SelectedIndex = 0;
                    break;
            }

            fConnected = true;
            strUSBConnectionId = comboBox_Device.Text;
            UsbDevice.sDeviceId = comboBox_Device.Text;
            // The index is cast to uint after the switch, by which point the switch has replaced
            // -1 with 0.
            UsbDevice.uiSelectedDeviceIdx = (uint)comboBox_Device.SelectedIndex;

            cmdOk.Visible = true;

            Refresh();

            Close();
        }

        private void comboBox_Device_SelectedIndexChanged(object sender, EventArgs e)
        {
            Refresh();
        }

        private void SelectScreen_Load(object sender, EventArgs e)
        {

            comboBox_Device.Items.Clear();

            LoadupUsbConnections();


            // Polling starts only after the first load. The interval overrides the 1000 ms set in
            // the designer.
            timer1.Enabled = true;
            timer1.Interval = 1500;
            timer1.Start();

            this.BringToFront();
        }

        void timer1_Tick(object sender, EventArgs e)
        {
            // Adjust the number of USB connections caused by things like Bluetooth being added or deleted
            if (!comboBox_Device.ContainsFocus)
            {
                LoadupUsbConnections();
            }
            // iUSBDeviceCount holds the item count from the previous tick. A change, for example
            // from 1 to 2 items, causes one repaint and then a new count is stored.
            if (comboBox_Device.Items.Count != iUSBDeviceCount)
            {
                Refresh();
                iUSBDeviceCount = comboBox_Device.Items.Count;
            }
        }

        private void LoadupUsbConnections()
        {
            uint NumDevs = 0;
            uint j;                 // Loop counter
            string strTemp;
            // strMiles marks how far the method got and is added to the error text if it fails.
            // Examples are "210" inside the device loop and "400" on the failure branch.
            string strMiles = "100";
            StringBuilder DevString = new StringBuilder(256);

            try
            {
                iUsbStatus = SIUSBXP.SI_GetNumDevices(ref NumDevs);
            }
            catch (Exception ex)
            {
                // Stops polling, so later ticks do not repeat the failing call and show the
                // message again.
                timer1.Enabled = false;
                MessageBox.Show("Error LoadupUsbConnections 10 - Unable to read USB device list.  Check if the driver is installed. " + ex.Message, tRdpInfo.csStatusBox);
            }


            try
            {
                strMiles = "200";
                if (iUsbStatus == SIUSBXP.SI_SUCCESS)
                {
                    strMiles = "210";
                    comboBox_Device.Items.Clear();
                    // The array is sized to the reported count, so strDevice[j] matches combo box
                    // item j.
                    strDevice = new string[NumDevs];
                    for (j = 0; j < NumDevs; j++)
                    {
                        iUsbStatus = SIUSBXP.SI_GetProductString(j, DevString, 0);
                        strTemp = Convert.ToString(DevString);
                        comboBox_Device.Items.Insert((int)j, strTemp);
                        // Each pass sets the displayed text, so after the loop the text is the
                        // last device's product string.
                        comboBox_Device.Text = strTemp;
                        strDevice[j] = strTemp;
                    }

                    strMiles = "300";
                    // Uses the same accepted index set as the OK handler. Any other selection
                    // turns the list into the single placeholder entry.
                    switch (comboBox_Device.SelectedIndex)
                    {
                        case 0:
                            break;         // Good
                        case 1:
                            break;         // Good
                        case 3:
                            break;         // Good
                        case 4:
                            break;         // Good
                        case 2:
                        default:
                            strMiles = "300";
                            comboBox_Device.Items.Clear(); 
                            comboBox_Device.Items.Insert(0, "None Available");
                            comboBox_Device.SelectedIndex = 0;
                            Refresh();
                            break;
                    }
                }
                else
                {
                    strMiles = "400";
                    comboBox_Device.Items.Clear();
                    comboBox_Device.Items.Insert(0, "None Available");
                    comboBox_Device.SelectedIndex = 0;
                    Refresh();
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show("Error LoadupUsbConnections 15 - Miles = " + strMiles + ex.Message, tRdpInfo.csStatusBox);
            }

        }
    }
}
