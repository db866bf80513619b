/*
 * LINQ to SQL entity for one row of dbo.tblRdpProduction, keyed by SerialNum. Each Column
 * attribute maps a property to the column named in it, so LINQ queries use the property names and
 * the generated SQL uses the column names. tCollectedTagData declares no table of this type, so a
 * context reaches it through GetTable<tRDP1000Device>().
 */
using System.Data.Common;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace GALVEFEN.RDP
{
    [Table(Name="dbo.tblRdpProduction")]
    public class tRDP1000Device
    {
        /// <summary>
        /// Sole primary key: LINQ to SQL identifies and updates a row by this value alone.
        /// </summary>
        [Column(Name="SerialNum", IsPrimaryKey=true)]
        public int iSerialNum
        {
            get;
            set;
        }


        [Column(Name = "PartNum", IsPrimaryKey = false)]
        public int iPartNum
        {
            get;
            set;
        }


        [Column(Name="FirmwareVers", IsPrimaryKey=false)]
        public string sFirmwareVers
        {
            get;
            set;
        }


        [Column(Name = "EmailAddress", IsPrimaryKey = false)]
        public string sEmailAddress
        {
            get;
            set;
        }

        
        [Column(Name="EmailFrequency", IsPrimaryKey=false)]
        public int iEmailFreq
        {
            get;
            set;
        }

        
        [Column(Name = "ProductionDate", IsPrimaryKey = false)]
        public System.DateTime dtProductionDate
        {
            get;
            set;
        }


        [Column(Name = "Notes", IsPrimaryKey = false)]
        public string sNotes
        {
            get;
            set;
        }


        [Column(Name = "ProblemReported", IsPrimaryKey = false)]
        public string sProblemReported
        {
            get;
            set;
        }


        [Column(Name = "ProblemNotes", IsPrimaryKey = false)]
        public string sProblemNotes
        {
            get;
            set;
        }


        [Column(Name = "JobNum", IsPrimaryKey = false)]
        public int iJobNum
        {
            get;
            set;
        }


    }
}
