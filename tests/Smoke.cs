using System;
using System.Linq;
using Xunit;
namespace GALVEFEN.RDP.Tests
{
    public class Smoke
    {
        [Fact]
        public void Runs()
        {
            TestEnv.UseDatabases(); var db = new System.Data.Linq.DataContext(Properties.Settings.Default.SalesProductionBomConnectionString);
            var t = db.GetTable<tRDP1000Device>();
            try { int m = (from d in t where d.iSerialNum >= 26000 select d.iSerialNum).Max(); Console.WriteLine("max " + m); }
            catch (Exception e) { Console.WriteLine(e.GetType() + " " + e.Message); }
            t.InsertOnSubmit(new tRDP1000Device { iSerialNum = 26001, iPartNum = 1000, sFirmwareVers = "02.10", sEmailAddress = "a@b", iEmailFreq = 3, dtProductionDate = DateTime.Now.Date, sNotes = "n", iJobNum = 5 });
            db.SubmitChanges();
            var db2 = new System.Data.Linq.DataContext(Properties.Settings.Default.SalesProductionBomConnectionString);
            var q = from d in db2.GetTable<tRDP1000Device>() where d.iSerialNum == 26001 select d;
            Console.WriteLine("count " + q.Count());
            foreach (var d in q) { d.sFirmwareVers = "03.00"; d.dtProductionDate = DateTime.Now.Date; }
            db2.SubmitChanges();
            Console.WriteLine(string.Join(";", new System.Data.Linq.DataContext(Properties.Settings.Default.SalesProductionBomConnectionString).GetTable<tRDP1000Device>().ToList().Select(d => d.iSerialNum + " " + d.sFirmwareVers + " " + d.dtProductionDate)));
            var tags = new tCollectedTagData(Properties.Settings.Default.SonicTagDataConnectionString);
            tags.Tags.InsertOnSubmit(new tTagDataTbl { DetDateTime = "x", TagCode = "G72", FileName = "f" });
            tags.SubmitChanges();
            Console.WriteLine(new tCollectedTagData(Properties.Settings.Default.SonicTagDataConnectionString).Tags.Where(g => g.TagCode == "G72").Count());
        }
    }
}
