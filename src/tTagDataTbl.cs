/*
 * LINQ to SQL entity for one row of dbo.TblRecordedStationData, identified by the combination of
 * DetDateTime, TagCode and FileName. Every column is mapped as text, so readings such as signal
 * strength or battery voltage are stored as strings, as tCsvDataIn holds them. Every member has
 * UpdateCheck.Never, so no column takes part in optimistic concurrency checks. An update or delete
 * therefore matches the row by its key alone and overwrites changes others made since it was read.
 */
using System.Data.Common;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace GALVEFEN.RDP
{
    [Table(Name="dbo.TblRecordedStationData")]
    public class tTagDataTbl
    {
        #region Generated Code
        /// <summary>
        /// First of three primary key columns; together with TagCode and FileName it must be
        /// unique, so a second insert with the same three values collides with the first. LINQ to
        /// SQL treats key members as the object's identity and rejects changing them on a tracked
        /// row; delete and reinsert instead.
        /// </summary>
        [Column(Name = "DetDateTime", IsPrimaryKey = true, UpdateCheck = UpdateCheck.Never)]
        public string DetDateTime
        {
            get;
            set;
        }

        [Column(Name = "TagCode", IsPrimaryKey = true, UpdateCheck = UpdateCheck.Never)]
        public string TagCode
        {
            get;
            set;
        }

        [Column(Name = "FileName", IsPrimaryKey = true, UpdateCheck = UpdateCheck.Never)]
        public string FileName
        {
            get;
            set;
        }

        [Column(Name = "DetNum", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string DetNum
        {
            get;
            set;
        }

        [Column(Name = "DspVer", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string DspVer
        {
            get;
            set;
        }

        /// <summary>
        /// tCsvDataIn names its field BitPeriod; this column is BitPrd.
        /// </summary>
        [Column(Name = "BitPrd", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string BitPrd
        {
            get;
            set;
        }


        [Column(Name = "EstPRI", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string EstPRI
        {
            get;
            set;
        }

        [Column(Name = "EventNum", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string EventNum
        {
            get;
            set;
        }

        [Column(Name = "FileFormatVer", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string FileFormatVer
        {
            get;
            set;
        }

        /// <summary>
        /// Property and column names differ here: queries use FilteredOut, while the table holds
        /// Filtered.
        /// </summary>
        [Column(Name = "Filtered", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string FilteredOut
        {
            get;
            set;
        }

        /// <summary>
        /// Likewise, the property Filter maps to the column FilterType.
        /// </summary>
        [Column(Name = "FilterType", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string Filter
        {
            get;
            set;
        }

        [Column(Name = "FirmwareVer", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string FirmwareVer
        {
            get;
            set;
        }

        [Column(Name = "LogStartDate", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string LogStartDate
        {
            get;
            set;
        }

        [Column(Name = "LogEndDate", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string LogEndDate
        {
            get;
            set;
        }

        [Column(Name = "Multipath", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string Multipath
        {
            get;
            set;
        }

        [Column(Name = "NominalPRI", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string NominalPRI
        {
            get;
            set;
        }

        [Column(Name = "Pressure", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string Pressure
        {
            get;
            set;
        }

        [Column(Name = "RecSerialNum", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string RecSerialNum
        {
            get;
            set;
        }

        [Column(Name = "SigStr", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string SigStr
        {
            get;
            set;
        }

        /// <summary>
        /// tCsvDataIn calls these three site parts SiteName1 to SiteName3; here they are SitePt1 to
        /// SitePt3.
        /// </summary>
        [Column(Name = "SitePt1", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string SitePt1
        {
            get;
            set;
        }
        
        [Column(Name = "SitePt2", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string SitePt2
        {
            get;
            set;
        }

        [Column(Name = "SitePt3", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string SitePt3
        {
            get;
            set;
        }

        /// <summary>
        /// Named Temp both as property and as column, where tCsvDataIn uses Temperature.
        /// </summary>
        [Column(Name = "Temp", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string Temp
        {
            get;
            set;
        }

        [Column(Name = "Threshold", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string Threshold
        {
            get;
            set;
        }

        [Column(Name = "Tilt", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string Tilt
        {
            get;
            set;
        }

        [Column(Name = "TimeSinceLastDet", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string TimeSinceLastDet
        {
            get;
            set;
        }

        /// <summary>
        /// ImportTime, LogStartDate, LogEndDate and ReleaseDate are mapped as text too, so no date
        /// parsing happens on the .NET side and any format written in is read back as the same
        /// string.
        /// </summary>
        [Column(Name = "ImportTime", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string ImportTime
        {
            get;
            set;
        }

        [Column(Name = "VBatt", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string VBatt
        {
            get;
            set;
        }

        [Column(Name = "AvePRI", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string AvePRI
        {
            get;
            set;
        }
        
        [Column(Name = "ReleaseDate", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string ReleaseDate
        {
            get;
            set;
        }

        [Column(Name = "Notes", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string Notes
        {
            get;
            set;
        }

        #endregion
    }
}
