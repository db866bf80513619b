/*
 * Tests tExtTranslate on text and binary receiver files and on an in-memory buffer through
 * CrunchBufData, along with the tFilter and tCsvDataIn rules. Each test gets its own temporary
 * folder. The text test drives frmExtXlate through Ui, answering two file dialogs and the
 * spreadsheet preview, while the other tests call the classes directly and compare the CSV lines
 * written. The static tExtTranslate.sLowFreq is shared between tests, so the tests that depend on
 * it set it first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GALVEFEN.Translates;
using Xunit;

namespace GALVEFEN.RDP.Tests
{
    /// <summary>
    /// Translation of receiver data to CSV, and the filter and detection-line rules.
    /// </summary>
    public class TranslateTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test writes into its own folder,
        /// which Dispose removes.
        /// </summary>
        private readonly string sDir;

        // A label, a 13-byte R4500C RUDICS header ended by CR, two 7-byte datagrams and a "+ n !"
        // trailer.
        private static readonly byte[] bDump = Encoding.ASCII.GetBytes("12345330/07:0012").Concat(new byte[] {
            50, (byte)'c', 0x0d,
            0x85, 0x29, 0x83, 200, 0x47, 5, 0xCF,
            0x85, 0x2D, 0x83, 190, 0x47, 6, 0xD4,
            (byte)'+', 2, (byte)'!' }).ToArray();

        /// <summary>
        /// Expected first five lines for bDump, in this order: a line from the label and header,
        /// the column row, one row per datagram, and the END line from the trailer.
        /// </summary>
        private static readonly string[] sDumpLines = {
            "12345 330/07:00 1.2 RUDICS 50c",
            "Day/Hr:Min,Volts,Freq,Code,Ant#,Signal,Hr:Min,#Matches,Mort",
            "330/07:00,1.2 ,330,3,1,200,7:15,5,yes",
            "330/07:00,1.2 ,331,3,1,190,7:20,6,yes",
            "END 2" };

        public TranslateTests()
        {
            sDir = Path.Combine(Path.GetTempPath(), "xlt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sDir);
        }

        public void Dispose()
        {
            Directory.Delete(sDir, true);
        }

        [Fact]
        public void TranslateText_FromTheScreen_FirstOfTheRun_WritesCsvAndShowsIt()
        {
            string sSource = Path.Combine(sDir, "goes.txt");
            string sDest = Path.Combine(sDir, "goes_xlt.csv");
            // The last line of the file is a data line.
            File.WriteAllLines(sSource, new[] { "330/07:00 125", "ABCDEFGHI", "ABCD", "ABCDEFGHJ" });
            // As at the start of a run, before any translation set the low frequency.
            tExtTranslate.sLowFreq = null;

            List<string[]> Shown = null;
            // The first file dialog receives the source path and the second the destination, so
            // the order in which the screen asks matters.
            Queue<string> Answers = new Queue<string>(new[] { sSource, sDest });
            using (Ui ui = new Ui())
            using (frmExtXlate frm = new frmExtXlate())
            {
                ui.On("DialogForm", f => Ui.FileDialogAnswer(Answers.Dequeue())(f));
                ui.On("frmSpreadsheetEditor", f =>
                {
                    // Each grid row becomes its cells up to the first empty one, so rows with
                    // fewer fields give shorter arrays.
                    Shown = ((frmSpreadsheetEditor)f).dgvData.Rows.Cast<DataGridViewRow>()
                              .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => (string)c.Value).TakeWhile(v => v != null).ToArray()).ToList();
                    f.Close();
                });
                frm.Show();
                frm.btnTranslate.PerformClick();
                // Returns once the preview has been read, or after ten seconds.
                Ui.PumpUntil(() => Shown != null, 10);
                Assert.Empty(ui.Messages);
            }
            // The header 330/07:00 125 prefixes each row as 330/07:00,12.5. The short line ABCD
            // becomes an error row, and the two data lines, which differ only in their last
            // letter, give 8:9 and 8:10.
            string[] sExpected = {
                "Day/Hr:Min,Volts,Freq,Code,Ant#,Signal,Hr:Min,#Matches",
                "330/07:00,12.5,264,196,0,40,8:9,135",
                "330/07:00,12.5,*** Error incomplete sentence: ABCD",
                "330/07:00,12.5,264,196,0,40,8:10,135" };
            Assert.Equal(sExpected, File.ReadAllLines(sDest));
            // The preview holds the same cells as the file.
            Assert.Equal(sExpected.Select(l => l.Split(',')), Shown);
        }

        [Fact]
        public void TranslateText_AFailure_IsReported_AndTheLinesBeforeItAreWritten()
        {
            string sSource = Path.Combine(sDir, "bad.txt");
            string sDest = Path.Combine(sDir, "bad_xlt.csv");
            // The second header is too short for its voltage field.
            File.WriteAllLines(sSource, new[] { "330/07:00 125", "ABCDEFGHI", "END", "330/07:00 12" });

            // The constructor runs the whole translation, so Status is ready as soon as it
            // returns.
            tExtTranslate Xlt = new tExtTranslate(sSource, sDest);

            Assert.StartsWith("*** Error ProcessString 6210", Xlt.Status);
            // Lines written before the failing header are kept, including the END line, which is
            // copied through as is.
            Assert.Equal(new[] { "Day/Hr:Min,Volts,Freq,Code,Ant#,Signal,Hr:Min,#Matches", "330/07:00,12.5,264,196,0,40,8:9,135", "END" },
                         File.ReadAllLines(sDest));
        }

        /// <summary> Reaches the data-line decoder, which the translator keeps to itself. </summary>
        private class DataLine : tExtTranslate
        {
            private DataLine() : base("", "", "", null) { }

            public static string Format(string _Line, int _Type)
            {
                return new tExtData(_Line).Format(_Type, "p");
            }
        }

        [Fact]
        public void TemperatureLine_TenCharacters_MatchesTakeSixBitsOfTheEighthCharacter()
        {
            // Set before decoding because it is static state that other tests change.
            tExtTranslate.sLowFreq = "0";
            // 'G' gives (71 % 4) * 16 = 48 and 'H' adds 72 % 64 = 8.
            Assert.Equal("56", DataLine.Format("ABCDEFGHIJ", 7).Split(',')[5]);
        }

        [Fact]
        public void TranslateBinaryDump_DecodesHeaderDatagramsAndTrailer()
        {
            string sSource = Path.Combine(sDir, "dump.bin");
            string sDest = Path.Combine(sDir, "dump_xlt.csv");
            File.WriteAllBytes(sSource, bDump);

            tExtTranslate Xlt = new tExtTranslate(sSource, sDest);

            // Binary input finishes with the status Done.
            Assert.Equal("Done", Xlt.Status);
            // Only the first five lines are compared.
            Assert.Equal(sDumpLines, File.ReadAllLines(sDest).Take(5));
        }

        [Fact]
        public void CrunchBufData_AppendsToTheOutput_AndCopiesItToTheSecondPath()
        {
            string sOut = Path.Combine(sDir, "13000_1.csv");
            string sCopy = Path.Combine(sDir, "copy.csv");
            File.WriteAllText(sOut, "earlier dump\r\n");

            // Works on the dump's bytes in memory instead of reading a source file, with the whole
            // length given.
            tExtTranslate Xlt = new tExtTranslate(bDump, sOut, sCopy, new StreamWriter(new MemoryStream()), bDump.Length);
            Xlt.CrunchBufData();

            // This path reports Ok, not the Done of a file translation.
            Assert.Equal("Ok", Xlt.Status);
            // The earlier content stays first, so the translation is appended.
            Assert.Equal(new[] { "earlier dump" }.Concat(sDumpLines), File.ReadAllLines(sOut).Take(6));
            Assert.Equal(File.ReadAllBytes(sOut), File.ReadAllBytes(sCopy));
            // sOutputString holds the translated rows with CRLF line ends.
            Assert.Contains("330/07:00,1.2 ,331,3,1,190,7:20,6,yes\r\n", Xlt.sOutputString);
        }

        [Fact]
        public void Filter_PeriodAndWindowLimits_ForSvpAndMinMode()
        {
            tFilter Svp = new tFilter();
            // Two periods are loaded; a value passes when it lies near either one.
            Svp.LoadPeriod("10.0", tFilter.eFilterSpecs.SVP);
            Svp.LoadPeriod("20.0", tFilter.eFilterSpecs.SVP);
            // Around 10.0, 8.6 and 11.4 pass while 8.5 and 11.5 fail; 22.9 passes because of the
            // 20.0 period.
            Assert.Equal(new[] { false, true, true, false, true },
                         new[] { 8.5, 8.6, 11.4, 11.5, 22.9 }.Select(Svp.PeriodOk));
            // AssignedPeriod widens each range by 0.2 and otherwise gives the last period loaded.
            Assert.Equal(new[] { "10.0", "20.0", "20.0" },
                         new[] { 8.4, 15.0, 23.1 }.Select(Svp.AssignedPeriod));

            tFilter MinMode = new tFilter();
            MinMode.LoadPeriod("10.0", tFilter.eFilterSpecs.MinMode);
            // In MinMode the same 10.0 period accepts 6.52 to 12.99 but not 6.5 or 13.0.
            Assert.Equal(new[] { false, true, true, false },
                         new[] { 6.5, 6.52, 12.99, 13.0 }.Select(MinMode.PeriodOk));
            // With no period loaded, nothing passes.
            Assert.False(new tFilter().PeriodOk(10.0));

            // WindowOk(10.0, 3, w) accepts 28.0 to 32.0 inclusive, a range around 10 × 3 = 30.
            Assert.Equal(new[] { false, true, true, false },
                         new[] { 27.9, 28.0, 32.0, 32.1 }.Select(w => Svp.WindowOk(10.0, 3, w)));
        }

        [Fact]
        public void CsvDataIn_SplitsLongAndShortLines_AndLineRebuildsThem()
        {
            string sLong = "12.5,my,file.csv,SiteA,SiteB,SiteC,05/06/2026 07:08:09,G72-0101,1.5,3.6,12.5,100.2,88,250,30,";
            // true means the line starts with the time-since-last-detection field, which is 12.5
            // here.
            tCsvDataIn Long = new tCsvDataIn(sLong, true);
            // The file name keeps its embedded comma, and the signal strength comes back as the
            // int 88.
            Assert.Equal(new object[] { "my,file.csv", "SiteC", "G72-0101", "100.2", 88, "12.5" },
                         new object[] { Long.FileName, Long.SiteName3, Long.TagCode, Long.Pressure, Long.iSigStr, Long.TimeSinceLastDet });
            // Line rebuilds the long form exactly as it was read.
            Assert.Equal(sLong, Long.Line());

            tCsvDataIn Short = new tCsvDataIn("f.csv,S1,S2,S3,05/06/2026 07:08:09,A69-1303,-75,150,", false);
            // A short line is rebuilt in the long form: an empty first field, na for four
            // readings, then -99, 0 and 0. The -75 and 150 after the tag code do not appear.
            Assert.Equal(",f.csv,S1,S2,S3,05/06/2026 07:08:09,A69-1303,na,na,na,na,-99,0,0,", Short.Line());

            // A short line with nothing after the tag code.
            Assert.Equal(",f.csv,S1,S2,S3,05/06/2026 07:08:09,A69-1303,na,na,na,na,-99,0,0,",
                         new tCsvDataIn("f.csv,S1,S2,S3,05/06/2026 07:08:09,A69-1303,", false).Line());
            // Without the extra field, a comma in the file name.
            Assert.Equal("my,file.csv", new tCsvDataIn(sLong.Substring(5), false).FileName);
            // With it, a short line still gives field 0 as the time since the last detection.
            Assert.Equal("12.5", new tCsvDataIn("12.5,f.csv,S1,S2,S3,05/06/2026 07:08:09,A69-1303,-75,150,", true).TimeSinceLastDet);
        }
    }
}
