namespace GALVEFEN.RDP
{
    /// <summary> This class defines input csv header information. </summary>
    internal class tCsvHdrIn
    {
        /// <summary> Defines input site name. </summary>
        public string SiteName { get; set; }
        /// <summary> Defines input file name. </summary>
        public string FileName { get; set; }
        /// <summary> Defines input serial number. </summary>
        public string SerialNumber { get; set; }
        /// <summary> Defines input firmware version number. </summary>
        public string FirmwareVer { get; set; }
        /// <summary> Defines input DSP version number. </summary>
        public string DspVer { get; set; }
        /// <summary> Defines input file format version number. </summary>
        public string FileFormatVer { get; set; }
        /// <summary> Defines input log start date. </summary>
        public string LogStartDate { get; set; }
        /// <summary> Defines input log start year. </summary>
        public string LogStartYr { get; set; }
        /// <summary> Defines input log stop date. </summary>
        public string LogStopDate { get; set; }
    }
}
