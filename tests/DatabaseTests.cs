/*
 * Each test starts after TestEnv.UseDatabases with a new devices folder holding one simulated
 * device, Dev-A; the constructor builds the folder and Dispose deletes it. Most tests open
 * frmRDPConfig in factory mode, answer its dialogs through Ui.On handlers, and read rows back
 * through fresh contexts on the production connection string. The last test uses only the tag-data
 * context.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GALVEFEN.RDP.Properties;
using Xunit;

namespace GALVEFEN.RDP.Tests
{
    /// <summary>
    /// Factory mode and the detection table, through LINQ to SQL against the stand-in SQL Server.
    /// </summary>
    public class DatabaseTests : IDisposable
    {
        /// <summary>
        /// The tests expect "02.10", the end of this firmware string, in the production row's
        /// sFirmwareVers.
        /// </summary>
        private const string csFirmware = "RDP1000 DATA PLATFORM 02.10";
        private readonly string sDevices;

        public DatabaseTests()
        {
            TestEnv.UseDatabases();
            sDevices = Ui.NewDevices();
            Ui.AddDevice(sDevices, "Dev-A", "25014", csFirmware, new byte[] { 2 }, new byte[0], new byte[0]);
        }

        public void Dispose()
        {
            System.IO.Directory.Delete(sDevices, true);
        }

        private static System.Data.Linq.Table<tRDP1000Device> Production()
        {
            // Each call builds a new DataContext, so a query reads the database as it is now
            // rather than objects an earlier context has cached.
            return new System.Data.Linq.DataContext(Settings.Default.SalesProductionBomConnectionString).GetTable<tRDP1000Device>();
        }

        private static frmRDPConfig OpenFactoryConfig()
        {
            frmRDPConfig frm = new frmRDPConfig(true, new tUsbDevice());
            frm.Show();
            // Pumps messages until the form shows the Send button and a firmware label naming
            // RDP1000; the test fails if PumpUntil gives false.
            Assert.True(Ui.PumpUntil(() => frm.btnSend.Visible && Ui.Get<Label>(frm, "lblFirmwareVer").Text.Contains("RDP1000")));
            return frm;
        }

        private static Action<Form> AddlData(string _JobNum)
        {
            return f =>
            {
                frmAddlData frm = (frmAddlData)f;
                frm.txtBxEmail.Text = "lab@example.com";
                frm.numUpDnEmailFreq.Value = 4;
                frm.txtNotes.Text = "first unit";
                frm.txtJobNum.Text = _JobNum;
                frm.btnOk.PerformClick();
            };
        }

        [Fact]
        public void FactorySerialNumbers_AndTheProductionRow_InsertThenUpdate()
        {
            // Serial numbers are year prefix times 1000 plus the number; in 2025 this is 25000,
            // and the first serial of the year is 25001.
            int iYear = DateTime.Now.Year % 100 * 1000;
            System.Data.Linq.Table<tRDP1000Device> Old = Production();
            // Removes this year's rows so btnGetNewSerNo starts again at 001.
            Old.DeleteAllOnSubmit(Old.Where(d => d.iSerialNum >= iYear).ToList());
            Old.Context.SubmitChanges();

            using (Ui ui = new Ui())
            using (frmRDPConfig frm = OpenFactoryConfig())
            {
                ui.On("frmAddlData", AddlData("123"));
                Ui.Click(frm, "btnGetNewSerNo");
                Assert.Equal((DateTime.Now.Year % 100).ToString("D2"), frm.txtBxSerPrefix.Text);
                Assert.Equal("001", frm.txtSerNum.Text);
                frm.btnSend.PerformClick();

                tRDP1000Device Row = Production().Where(d => d.iSerialNum == iYear + 1).ToList().Single();
                Assert.Equal(new object[] { 1000, "02.10", "lab@example.com", 4, "first unit", 123, DateTime.Now.Date },
                             new object[] { Row.iPartNum, Row.sFirmwareVers, Row.sEmailAddress, Row.iEmailFreq, Row.sNotes, Row.iJobNum, Row.dtProductionDate });

                // Serial 001 now has a row, so the next new number is 002.
                Ui.Click(frm, "btnGetNewSerNo");
                Assert.Equal("002", frm.txtSerNum.Text);

                // Sending on a serial that has a row refreshes its firmware and date.
                System.Data.Linq.Table<tRDP1000Device> Table = Production();
                tRDP1000Device Stale = Table.Where(d => d.iSerialNum == iYear + 1).ToList().Single();
                // Stores old values so the later send can be seen to overwrite them; the asserts
                // after the form closes expect "02.10" and today's date again.
                Stale.sFirmwareVers = "01.00";
                Stale.dtProductionDate = new DateTime(2001, 2, 3);
                Table.Context.SubmitChanges();
                frm.txtSerNum.Text = "001";
                Ui.Get<TextBox>(frm, "txtSite").Text = "Bench";
                frm.btnSend.PerformClick();
                // One "Configuration Sent." message for each of the two sends.
                Assert.Equal(new[] { "Configuration Sent.", "Configuration Sent." }, ui.Messages);
            }
            // Single shows that the second send on 001 updated the row instead of adding one; 002
            // was never sent.
            tRDP1000Device[] Rows = Production().Where(d => d.iSerialNum >= iYear).ToArray();
            Assert.Equal(iYear + 1, Rows.Single().iSerialNum);
            Assert.Equal("02.10", Rows[0].sFirmwareVers);
            Assert.Equal(DateTime.Now.Date, Rows[0].dtProductionDate);
            Assert.Equal("first unit", Rows[0].sNotes);
        }

        [Fact]
        public void ProductionRow_WithAJobNumberThatIsNotANumber_IsRefused()
        {
            using (Ui ui = new Ui())
            using (frmRDPConfig frm = OpenFactoryConfig())
            {
                ui.On("frmAddlData", AddlData("12x"));
                frm.txtBxSerPrefix.Text = "10";
                frm.txtSerNum.Text = "555";
                Ui.Get<TextBox>(frm, "txtSite").Text = "Bench";
                frm.btnSend.PerformClick();
                Assert.Equal(2, ui.Messages.Count);
                Assert.StartsWith("Error Database update Access 100", ui.Messages[1]);
            }
            // Prefix "10" and number "555" give serial 10 * 1000 + 555 = 10555; no row may exist
            // for it after the refused update.
            Assert.Equal(0, Production().Count(d => d.iSerialNum == 10555));
        }

        [Fact]
        public void ViewData_ListsTheProductionRows()
        {
            System.Data.Linq.Table<tRDP1000Device> Table = Production();
            // The row is inserted only if missing, so later runs against the same database reuse
            // it instead of adding the key again.
            if (!Table.Any(d => d.iSerialNum == 11001))
            {
                Table.InsertOnSubmit(new tRDP1000Device { iSerialNum = 11001, iPartNum = 1000, sFirmwareVers = "02.10", sNotes = "listed", iJobNum = 7, dtProductionDate = new DateTime(2011, 5, 6) });
                Table.Context.SubmitChanges();
            }
            using (Ui ui = new Ui())
            using (frmRDPConfig frm = OpenFactoryConfig())
            {
                bool fListed = false;
                // Checks the grid while the data form is open, then closes it; fListed stays false
                // if the form never opens.
                ui.On("frmRDPDeviceData", f =>
                {
                    fListed = ((frmRDPDeviceData)f).dgvDevices.Rows.Cast<DataGridViewRow>()
                                .Any(r => (int)r.Cells["iSerialNum"].Value == 11001 && (string)r.Cells["sNotes"].Value == "listed");
                    f.Close();
                });
                Ui.Click(frm, "btnViewData");
                Assert.True(fListed);
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void DetectionTable_TakesADetection_AndGivesItBack()
        {
            // A unique file name lets Single find only this run's row, even though the table keeps
            // rows from earlier runs.
            string sFile = "det-" + Guid.NewGuid().ToString("N") + ".csv";
            tCollectedTagData Data = new tCollectedTagData(Settings.Default.SonicTagDataConnectionString);
            Data.Tags.InsertOnSubmit(new tTagDataTbl { DetDateTime = "05/06/2026 07:08:09", TagCode = "G72-0101", FileName = sFile, SigStr = "88", Temp = "12.5" });
            Data.SubmitChanges();

            tTagDataTbl Back = new tCollectedTagData(Settings.Default.SonicTagDataConnectionString).Tags.Where(t => t.FileName == sFile).ToList().Single();
            // Notes was never set, so it must come back null.
            Assert.Equal(new[] { "05/06/2026 07:08:09", "G72-0101", "88", "12.5", null },
                         new[] { Back.DetDateTime, Back.TagCode, Back.SigStr, Back.Temp, Back.Notes });
        }
    }
}
