/*
 * Main window that launches each tool as a modal dialog through OpenDialog. It keeps the selected
 * USB device and the connection flag, and only the selection dialog updates them, when it closes.
 * The configure and offload screens receive that device along with the factory check box state.
 * Each button passes a code that tags the error message if building or showing its dialog throws.
 */
using System;
using System.Windows.Forms;

namespace GALVEFEN.RDP
{
    /// <summary>
    /// The program's main window: it keeps the chosen USB device and the factory setting, and
    /// opens each screen as a dialog.
    /// </summary>
    public partial class frmMainWinRDP : Form
    {
        public bool fConnected;
        public tUsbDevice UsbDevice;

        public frmMainWinRDP()
        {
            InitializeComponent();

            fConnected = false;
            this.Text = tRdpInfo.cApplication;
        }

        /// <summary>
        /// This is read live from the check box, so each dialog gets the state at the moment it
        /// opens.
        /// </summary>
        private bool fFactory
        {
            get { return chkBxFactory.Checked; }
        }

        /// <summary>
        /// Opens the screen _NewForm makes as a dialog; an exception while opening it is shown.
        /// </summary>
        private void OpenDialog(Func<Form> _NewForm, string _Miles)
        {
            try
            {
                // The using block disposes the dialog after ShowDialog returns, so any result must
                // be copied out before then.
                using (Form frm = _NewForm())
                {
                    frm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // For example, a failure opening the configure screen shows "Error MainWin 110: "
                // followed by the exception message.
                MessageBox.Show("Error MainWin " + _Miles + ": " + ex.Message, tRdpInfo.csStatusBox);
            }
        }

        private void btnSelectDevice_Click(object sender, EventArgs e)
        {
            OpenDialog(() =>
            {
                frmSelectRdp frmSelect = new frmSelectRdp(fConnected);
                // FormClosed runs before ShowDialog returns and before disposal, so the device and
                // flag are copied while frmSelect still holds them. The copy happens on every
                // close, however the dialog was ended.
                frmSelect.FormClosed += (s, a) =>
                {
                    UsbDevice = frmSelect.UsbDevice;
                    fConnected = frmSelect.fConnected;
                };
                return frmSelect;
            }, "100");
        }

        private void btnConfigure_Click(object sender, EventArgs e)
        {
            // This passes the device from the last selection; before any selection it is the
            // field's default value.
            OpenDialog(() => new frmRDPConfig(fFactory, UsbDevice), "110");
        }

        private void btnOffload_Click(object sender, EventArgs e)
        {
            OpenDialog(() => new frmDataBytes(UsbDevice, fFactory), "120");
        }

        private void btnTranslate_Click(object sender, EventArgs e)
        {
            OpenDialog(() => new frmExtXlate(), "130");
        }

        private void btnRemotePC_Click(object sender, EventArgs e)
        {
            OpenDialog(() => new frmRemotePC(), "140");
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
