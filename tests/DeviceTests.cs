/*
 * Runs the device screens end to end against simulated RDP1000 devices that are kept as folders on
 * disk. The constructor builds a fresh devices folder holding Dev-A and Dev-B. Each test opens a
 * screen, answers its dialogs through a Ui instance, and then checks both what the screen showed
 * and what was written back to the device files. Dev-A has version 2 firmware, listen hours 6 and
 * 18, transmit hour 12 and a clock an hour slow, while Dev-B has older firmware, no stored data
 * and 512 deleted bytes. Tests run one at a time because the devices folder is named through a
 * process-wide environment variable and Ui watches every open form.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GALVEFEN.RDP.Tests
{
    /// <summary>
    /// The device jobs, through the program's screens and tUSBCmds against simulated devices.
    /// </summary>
    public class DeviceTests : IDisposable
    {
        /// <summary>
        /// Firmware text for Dev-A and the extra devices; the configuration screen is expected to
        /// show it unchanged.
        /// </summary>
        private const string csFirmware2 = "RDP1000 DATA PLATFORM 02.10";
        /// <summary>
        /// Root devices folder made for this test instance; Dispose deletes it along with
        /// everything the tests wrote.
        /// </summary>
        private readonly string sDevices;
        /// <summary>
        /// Dev-A's page zero. The Schedules test shows that byte 1 + h flags listen hour h and byte
        /// 25 + h flags transmit hour h. That test compares the whole page after Send, so every
        /// other byte, byte 100 included, must come back unchanged.
        /// </summary>
        private readonly byte[] bPageZero2 = new byte[256];

        public DeviceTests()
        {
            // Points RDP1000_DEVICES at the new folder before any device is added, so the screens
            // the tests open look there.
            sDevices = Ui.NewDevices();
            bPageZero2[0] = 2;
            bPageZero2[1 + 6] = 1;
            bPageZero2[1 + 18] = 1;
            bPageZero2[25 + 12] = 1;
            bPageZero2[100] = 0x5A;
            // Serial 25014 splits into prefix 25 and number 014. Seeds 1 and 2 give 1000 stored
            // and 300 deleted bytes, and the -3600 offset puts the clock one hour behind the PC.
            Ui.AddDevice(sDevices, "Dev-A", "25014", csFirmware2, bPageZero2, Ui.Bytes(1000, 1), Ui.Bytes(300, 2), -3600);
            // Version 00.90 firmware, which leaves Set Clock as the only action; no stored bytes
            // and 512 deleted bytes.
            Ui.AddDevice(sDevices, "Dev-B", "24201", "RDP1000 DATA PLATFORM 00.90", new byte[256], new byte[0], Ui.Bytes(512, 3));
        }

        public void Dispose()
        {
            Directory.Delete(sDevices, true);
        }

        /// <summary>
        /// The index is the device's position in the listed order, so 0 is Dev-A and 1 is Dev-B.
        /// </summary>
        private static tUsbDevice Device(uint _Index)
        {
            return new tUsbDevice { uiSelectedDeviceIdx = _Index };
        }

        private static string Setting(string _Device, string _Key)
        {
            // Single throws when the key is missing or appears twice, so a bad file fails the test
            // instead of yielding a default.
            return File.ReadAllLines(Path.Combine(_Device, "device.txt")).Single(l => l.StartsWith(_Key + "=")).Substring(_Key.Length + 1);
        }

        /// <summary> Opens the configuration screen and waits for the first read and clock. </summary>
        private static frmRDPConfig OpenConfig(bool _Factory, uint _Index)
        {
            frmRDPConfig frm = new frmRDPConfig(_Factory, Device(_Index));
            frm.Show();
            // Both conditions must hold: the configuration has been read and the clock is shown.
            // Fails after PumpUntil's default 30 seconds.
            Assert.True(Ui.PumpUntil(() => Ui.Get<Label>(frm, "lblFirmwareVer").Text.Contains("RDP1000") && Ui.Get<Label>(frm, "lblCurrTime").Visible));
            return frm;
        }

        private static DateTime DeviceClock(Form _Frm)
        {
            // Pumps for one full second so the clock label can refresh; two calls in a row
            // therefore read times at least a second apart.
            Ui.PumpUntil(() => false, 1);
            // The two labels are joined and parsed with the invariant culture, so the screen's
            // format must stay MM/dd/yyyy HH:mm:ss.
            return DateTime.ParseExact(Ui.Get<Label>(_Frm, "lblCurrDate").Text + " " + Ui.Get<Label>(_Frm, "lblCurrTime").Text,
                                       "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        }

        [Fact]
        public void SelectDevice_FromMainWindow_ConfigureTalksToTheChosenDevice()
        {
            // Filled inside the dialog handlers and checked only after the windows are disposed.
            string[] sListed = null;
            string sSerial = null;
            // Three more devices make five, so both the list order and the chosen index can be
            // checked.
            foreach (string sName in new[] { "Dev-C", "Dev-D", "Dev-E" })
                Ui.AddDevice(sDevices, sName, "26001", csFirmware2, bPageZero2, new byte[0], new byte[0]);
            using (frmMainWinRDP main = new frmMainWinRDP())
            using (Ui ui = new Ui())
            {
                main.Show();
                // Chooses index 1, the second listed device, which is Dev-B.
                ui.On("frmSelectRdp", f =>
                {
                    ComboBox cb = Ui.Get<ComboBox>(f, "comboBox_Device");
                    sListed = cb.Items.Cast<object>().Select(o => o.ToString()).ToArray();
                    cb.SelectedIndex = 1;
                    Ui.Click(f, "cmdOk");
                });
                // The expected serial 24201 belongs to Dev-B, which shows that the screen talks to
                // the chosen device and not to Dev-A.
                ui.On("frmRDPConfig", f =>
                {
                    Ui.PumpUntil(() => Ui.Get<Label>(f, "lblFirmwareVer").Text.Contains("RDP1000"));
                    sSerial = Ui.Get<TextBox>(f, "txtBxSerPrefix").Text + Ui.Get<TextBox>(f, "txtSerNum").Text;
                    Ui.Click(f, "btnOk");
                });
                // The handlers must already be registered here, because the selection dialog opens
                // during this click.
                main.btnSelectDevice.PerformClick();
                Assert.True(main.fConnected);
                main.btnConfigure.PerformClick();
                Assert.Empty(ui.Messages);
            }
            Assert.Equal(new[] { "Dev-A", "Dev-B", "Dev-C", "Dev-D", "Dev-E" }, sListed);
            Assert.Equal("24201", sSerial);
        }

        [Fact]
        public void Configure_ReadsConfiguration_AndKeepsReadingTheDeviceClock()
        {
            using (Ui ui = new Ui())
            using (frmRDPConfig frm = OpenConfig(false, 0))
            {
                // Dev-A's serial 25014 is shown split into prefix and number.
                Assert.Equal("25", Ui.Get<TextBox>(frm, "txtBxSerPrefix").Text);
                Assert.Equal("014", Ui.Get<TextBox>(frm, "txtSerNum").Text);
                Assert.Equal(csFirmware2, Ui.Get<Label>(frm, "lblFirmwareVer").Text);
                DateTime dtFirst = DeviceClock(frm);
                // The device clock reads about an hour behind the PC, within three seconds,
                // matching Dev-A's -3600 second offset.
                Assert.InRange((DateTime.Now.AddHours(-1) - dtFirst).TotalSeconds, -3, 3);
                // The second reading is later than the first, which shows the screen keeps reading
                // the clock while it is open.
                Assert.True(DeviceClock(frm) > dtFirst);
                // Firmware version 2 offers Send, Get and the schedules, not Set Clock.
                Assert.True(frm.btnSend.Visible && frm.btnGet.Visible && frm.btnListenSched.Visible && frm.btnXmitSched.Visible);
                Assert.False(frm.btnSetClock.Visible);
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void SetClock_OnFirmwareVersionZero_IsTheOnlyChoice_AndSetsTheDeviceClock()
        {
            string sDevB = Path.Combine(sDevices, "Dev-B");
            // Changes Dev-B's offset from 0 to 7200 seconds, two hours ahead, so setting the clock
            // has a visible effect.
            File.WriteAllText(Path.Combine(sDevB, "device.txt"), File.ReadAllText(Path.Combine(sDevB, "device.txt")).Replace("ClockOffset=0", "ClockOffset=7200"));
            using (Ui ui = new Ui())
            using (frmRDPConfig frm = OpenConfig(false, 1))
            {
                Assert.True(frm.btnSetClock.Visible);
                Assert.False(frm.btnSend.Visible || frm.btnGet.Visible || frm.btnListenSched.Visible || frm.btnXmitSched.Visible);
                frm.btnSetClock.PerformClick();
                Assert.True(Ui.PumpUntil(() => Ui.Get<Label>(frm, "lblCurrTime").Visible));
                Assert.InRange((DateTime.Now - DeviceClock(frm)).TotalSeconds, -3, 3);
                Assert.Empty(ui.Messages);
            }
            // Read after the screen has closed: the stored offset is now within two seconds of
            // zero.
            Assert.InRange(double.Parse(Setting(sDevB, "ClockOffset"), CultureInfo.InvariantCulture), -2, 2);
        }

        [Fact]
        public void Send_WritesSerialSiteAndClock_AndGetShowsTheNewSerial()
        {
            string sDevA = Path.Combine(sDevices, "Dev-A");
            using (Ui ui = new Ui())
            using (frmRDPConfig frm = OpenConfig(false, 0))
            {
                frm.txtSerNum.Text = "777";
                // The underscore is expected back as a space in the stored site, while the
                // ampersand is kept.
                Ui.Get<TextBox>(frm, "txtSite").Text = "Dock_9&Co";
                frm.btnSend.PerformClick();
                Assert.Equal(new[] { "Configuration Sent." }, ui.Messages);
                // Clears the number so that Get has to reload 777 from the device.
                frm.txtSerNum.Text = "000";
                frm.btnGet.PerformClick();
                Assert.True(Ui.PumpUntil(() => frm.txtSerNum.Text == "777"));
            }
            Assert.Equal("777", Setting(sDevA, "Number"));
            Assert.Equal("Dock 9&Co", Setting(sDevA, "Site"));
            // Send also sets the clock, bringing Dev-A's -3600 offset to about zero.
            Assert.InRange(double.Parse(Setting(sDevA, "ClockOffset"), CultureInfo.InvariantCulture), -2, 2);
        }

        [Fact]
        public void Schedules_EditedInTheDialogs_AreSentBackInPageZero()
        {
            string sDevA = Path.Combine(sDevices, "Dev-A");
            bool[] fShown = null;
            using (Ui ui = new Ui())
            using (frmRDPConfig frm = OpenConfig(false, 0))
            {
                ui.On("frmListenSched", f =>
                {
                    // Records the 24 hour boxes, labelled 00 to 23, as the dialog first shows
                    // them, before any change.
                    fShown = Enumerable.Range(0, 24).Select(h => f.Controls.OfType<CheckBox>().Single(c => c.Text == h.ToString("D2")).Checked).ToArray();
                    f.Controls.OfType<CheckBox>().Single(c => c.Text == "09").Checked = true;
                    f.Controls.OfType<CheckBox>().Single(c => c.Text == "06").Checked = false;
                    Ui.Click(f, "btnSave");
                });
                ui.On("frmXmitSched", f =>
                {
                    f.Controls.OfType<CheckBox>().Single(c => c.Text == "13").Checked = true;
                    Ui.Click(f, "btnSave");
                });
                // Both dialogs are saved before a single Send, so both edits must be held until
                // Send writes page zero.
                frm.btnListenSched.PerformClick();
                frm.btnXmitSched.PerformClick();
                frm.btnSend.PerformClick();
                Assert.Equal(new[] { "Configuration Sent." }, ui.Messages);
            }
            // Only hours 6 and 18 were ticked on opening, matching bytes 7 and 19 of the page.
            Assert.Equal(Enumerable.Range(0, 24).Select(h => h == 6 || h == 18).ToArray(), fShown);
            // Expected page: the original, with listen hour 9 set, listen hour 6 cleared and
            // transmit hour 13 set.
            byte[] bExpected = (byte[])bPageZero2.Clone();
            bExpected[1 + 9] = 1;
            bExpected[1 + 6] = 0;
            bExpected[25 + 13] = 1;
            Assert.Equal(bExpected, File.ReadAllBytes(Path.Combine(sDevA, "pagezero.bin")));
        }

        [Fact]
        public void UnsentChanges_AskBeforeLeaving()
        {
            bool fClosed = false;
            using (Ui ui = new Ui())
            using (frmRDPConfig frm = OpenConfig(false, 0))
            {
                // Set only when the screen actually closes, so the result of each OK press can be
                // checked.
                frm.FormClosed += (s, e) => fClosed = true;
                bool fAnswer = false;
                // fAnswer is read when the dialog appears, so changing it between clicks changes
                // the reply.
                ui.On("frmChgsMade", f => Ui.Click(f, fAnswer ? "btnYes" : "btnNo"));
                // An unsent edit, so OK must ask before closing.
                Ui.Get<TextBox>(frm, "txtSite").Text = "Other";
                // A schedule dialog closed without saving keeps the change.
                ui.On("frmListenSched", f => Ui.Click(f, "btnCancel"));
                frm.btnListenSched.PerformClick();
                // The prompt is answered No, so the screen stays open.
                frm.btnOk.PerformClick();
                Assert.False(fClosed);
                fAnswer = true;
                // The prompt is answered Yes, so the screen closes.
                frm.btnOk.PerformClick();
                Assert.True(fClosed);
            }
        }

        [Fact]
        public void Offload_CountsStoredAndDeletedBytes_AndWritesWholePackets()
        {
            string sFile = Path.Combine(sDevices, "offload.bin");
            using (Ui ui = new Ui())
            {
                // Opened with false. Dev-B below is opened with true, which shows Get All Memory
                // and starts with Offload hidden.
                frmDataBytes frm = new frmDataBytes(Device(0), false);
                frm.Show();
                // The count is shown as six hex digits and then decimal: 1000 is 0x0003E8.
                Assert.Equal("0x0003E8 (1000)", frm.lblNumOfBytes.Text);
                frm.radioBtnDeletedData.Checked = true;
                // Choosing deleted data switches the count to Dev-A's 300 deleted bytes.
                Assert.Equal("0x00012C (300)", frm.lblNumOfBytes.Text);
                frm.radioBtnStoredData.Checked = true;
                Assert.False(frm.radioBtnGetAllMemory.Visible);
                ui.On("DialogForm", Ui.FileDialogAnswer(sFile));
                frm.cmdOffload.PerformClick();
                Assert.Equal(new[] { "Offload Complete." }, ui.Messages);
                // The screen disposes itself after the offload; up to ten seconds are allowed.
                Assert.True(Ui.PumpUntil(() => frm.IsDisposed, 10));
            }
            // The 1000 stored bytes are written as 1024 bytes with the rest zero, so the file ends
            // on a whole packet.
            byte[] bExpected = new byte[1024];
            Array.Copy(Ui.Bytes(1000, 1), bExpected, 1000);
            Assert.Equal(bExpected, File.ReadAllBytes(sFile));

            string sDeleted = Path.Combine(sDevices, "deleted.bin");
            using (Ui ui = new Ui())
            using (frmDataBytes frmB = new frmDataBytes(Device(1), true))
            {
                frmB.Show();
                Assert.False(frmB.cmdOffload.Visible);
                Assert.True(frmB.radioBtnGetAllMemory.Visible);
                // 512 bytes, a whole number of packets: the screen still closes at the end.
                frmB.radioBtnDeletedData.Checked = true;
                ui.On("DialogForm", Ui.FileDialogAnswer(sDeleted));
                frmB.cmdOffload.PerformClick();
                Assert.True(Ui.PumpUntil(() => frmB.IsDisposed, 10));
            }
            // Exactly 512 bytes, with no padding added.
            Assert.Equal(Ui.Bytes(512, 3), File.ReadAllBytes(sDeleted));
        }
    }
}
