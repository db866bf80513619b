namespace GALVEFEN.RDP
{
    /// <summary> This class defines RDP die and dat file information. </summary>
    public class tData
    {
        /// <summary> Defines RDP acknowledgement packet size (in bytes).</summary>
        public const int ciAckSz = 6;
        /// <summary> Defines RDP data packet size (in bytes).</summary>
        public const int ciDataPktSz = 261;
        /// <summary> Defines RDP serial number size (in bytes).</summary>
        public const int ciSerialNumSz = 8;
        /// <summary> Defines RDP statistics size (in bytes).</summary>
        public const int ciStatisticsSz = 119;

        /// <summary> Defines RDP config information. </summary>
        public struct tConfig
        {
            /// <summary> Defines RDP firmware version as a double. </summary>
            public double dRecFirmwareVer;
            /// <summary> Defines RDP firmware version as a string. </summary>
            public string sRecFirmwareVer;
            /// <summary> Defines datalogger retrieval time. </summary>
            public string sRetrievalTime;
            /// <summary> Defines datalogger retrieval date. </summary>
            public string sRetrievalDate;
            /// <summary> Defines RDP serial number prefix. </summary>
            public string sSerialPrefix;
            /// <summary> Defines RDP serial number. </summary>
            public string sSerialNumber;
            /// <summary> Defines site description </summary>
            public string sSite;
            /// <summary> Defines RDP error codes. </summary>
            public eError Error;
        }

        /// <summary> Defines RDP statistics information. </summary>
        public struct tStatistics
        {
            /// <summary> Defines RDP serial number. </summary>
            public string sSerialNumber;
            /// <summary> Defines RDP start time. </summary>
            public string sStartTime;
            /// <summary> Defines RDP total number of detections. </summary>
            public string sTotNumDetections;
            /// <summary> Defines RDP total number of detections in past 60 mins. </summary>
            public string sHrNumDetections;
            /// <summary> Defines RDP error code 1 number. </summary>
            public string sError1;
            /// <summary> Defines RDP error code 2 number. </summary>
            public string sError2;
            /// <summary> Defines RDP error code 3 number. </summary>
            public string sError3;
            /// <summary> Defines RDP error code 4 number. </summary>
            public string sError4;
            /// <summary> Defines RDP error code 5 number. </summary>
            public string sError5;
            /// <summary> Defines RDP Battery Usage. </summary>
            public string sBattUsage;
            /// <summary> Defines RDP time and date in long string format. </summary>
            public string sDateTimeLng;
            /// <summary> Defines RDP error codes. </summary>
            public eError Error;
        }

        /// <summary> One-byte USB commands that start and end the device's time mode. </summary>
        public enum eUSBCmdValMode
        {
            /// <summary> Leave time mode. </summary>
            ExitTime = 'E',
            /// <summary> Start time mode: the device then answers each clock read. </summary>
            StartMode = 'S'
        }

        /// <summary> One-byte USB command that ends a series of reads. </summary>
        public enum eUSBCmdValRead
        {
            /// <summary> Stop the clock reads. </summary>
            FinishedRead = 'F'
        }

        /// <summary> RDP error enumeration. </summary>
        public enum eError
        {
            /// <summary> An RDP error exists - configuration error. </summary>
            CorruptConfig,
            /// <summary> An RDP error exists - requesting serial number. </summary>
            RequestingSerialNum,
            /// <summary> An RDP error exists - reading serial number, data out of sync. </summary>
            ReadingSerialNum_DataOutOfSync,
            /// <summary> An RDP error exists - requesting data. </summary>
            RequestingData,
            /// <summary> An RDP error exists - requesting data, data out of sync. </summary>
            RequestingData_DataOutOfSync,
            /// <summary> An RDP error exists - reading desired number of detections. </summary>
            ReadingDesiredNum,
            /// <summary> An RDP error exists - timed out. </summary>
            TimeOut,
            /// <summary> An RDP error exists - temp retrieval. </summary>
            TempRetrieval,
            /// <summary> No RDP error. </summary>
            None
        }
    }
}
