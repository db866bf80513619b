/*
 * Checks the Remote PC settings screens. The COM port chosen in frmComPort is saved and read back
 * through tPortTools. The e-mail settings from frmEmail land under the program's current-user
 * registry key, where a new frmEmail loads them again.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace GALVEFEN.RDP.Tests
{
    /// <summary>
    /// The Remote PC dialogs and the saved COM port (the registry is the test run's own: the
    /// README's test command gives the tests a new home folder).
    /// </summary>
    public class RemotePCTests
    {
        [Fact]
        public void ComPort_ChosenInTheDialog_IsSavedAndReadBack()
        {
            tPortTools Pt = new tPortTools();
            // Nothing saved yet: the caller's default.
            Assert.Equal("COM9", Pt.GetSavedPort("COM9"));

            using (Ui ui = new Ui())
            {
                // Replaces the detected ports with two fixed names, so the result does not depend
                // on the machine's serial ports.
                ui.On("frmComPort", f =>
                {
                    ListBox lst = ((frmComPort)f).lstBxComPorts;
                    lst.Items.Clear();
                    lst.Items.AddRange(new object[] { "COM3", "COM4" });
                    lst.SelectedIndex = 1;
                    ((frmComPort)f).btnOk.PerformClick();
                });
                Pt.SavePort();
            }
            Assert.Equal("COM4", Pt.PortList.strPortUsed);
            // A new tPortTools reads COM4 back, so the choice was stored and not only kept in the
            // first instance.
            Assert.Equal("COM4", new tPortTools().GetSavedPort("COM9"));

            // Cancel leaves the port as it was; OK takes the preselected one.
            tComPortList Ports = new tComPortList { strComPorts = new[] { "COM3", "COM4" }, iSelectedComPort = 1 };
            // Cancel runs first: both passes share Ports, and after OK the port would already be
            // COM4.
            foreach (bool fOk in new[] { false, true })
            {
                using (frmComPort frm = new frmComPort { serPorts = Ports })
                {
                    frm.Show();
                    (fOk ? frm.btnOk : frm.btnCancel).PerformClick();
                    Assert.Equal(fOk ? "COM4" : null, Ports.strPortUsed);
                }
            }
        }

        [Fact]
        public void EmailSettings_AreSavedWhereRemotePCReadsThem()
        {
            using (frmEmail frm = new frmEmail())
            {
                frm.Show();
                frm.txtBxEmailAddress.Text = "ops@example.com";
                frm.txtBxEmailSender.Text = "rdp@example.com";
                frm.txtBxSmtpServer.Text = "localhost";
                frm.btnOk.PerformClick();
            }
            // Reads the values straight from the settings key rather than through the program.
            using (RegistryKey Key = Registry.CurrentUser.OpenSubKey(@"Software\Example Instruments, Inc\GALVEFEN RDP1000\Settings"))
            {
                Assert.Equal(new object[] { "ops@example.com", "rdp@example.com", "localhost" },
                             new[] { Key.GetValue("EmailAddress"), Key.GetValue("EmailSender"), Key.GetValue("SmtpServer") });
            }
            using (frmEmail frmAgain = new frmEmail())
            {
                // A new form has loaded the saved sender at construction, before it is shown.
                Assert.Equal("rdp@example.com", frmAgain.txtBxEmailSender.Text);
            }
        }
    }
}
