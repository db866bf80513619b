using System;

namespace GALVEFEN.RDP
{
    /// <summary>
    /// The RDP1000's page zero: 256 bytes as read from the device. Byte 0 is the firmware version,
    /// bytes 1-24 the listen schedule and bytes 25-48 the transmit schedule, one byte per hour
    /// 00-23 (1 = on). The other bytes are kept as read. A class, so the schedule dialogs edit
    /// the caller's copy.
    /// </summary>
    public class tRDP1000_PageZero
    {
        /// <summary> Defines the page size (in bytes). </summary>
        public const int ciPageSz = 256;
        /// <summary> Defines the size of one partition sent to the device (in bytes). </summary>
        public const int ciPartitionSz = 43;
        /// <summary> Defines where the listen schedule starts. </summary>
        public const int ciListenSched = 1;
        /// <summary> Defines where the transmit schedule starts. </summary>
        public const int ciXmitSched = 25;

        public byte[] bPage;

        public tRDP1000_PageZero()
        {
            bPage = new byte[ciPageSz];
        }

        public tRDP1000_PageZero(byte[] _Page)
        {
            bPage = new byte[ciPageSz];
            Array.Copy(_Page, bPage, Math.Min(_Page.Length, ciPageSz));
        }

        public byte FirmwareVersion
        {
            get { return bPage[0]; }
        }

        /// <summary> The 43 bytes from _Index * 43; bytes past the page are zero. </summary>
        public byte[] GetPartition(int _Index)
        {
            byte[] arrByte = new byte[ciPartitionSz];
            for (int Cntr = 0; Cntr < ciPartitionSz && _Index * ciPartitionSz + Cntr < ciPageSz; Cntr++)
            {
                arrByte[Cntr] = bPage[_Index * ciPartitionSz + Cntr];
            }
            return arrByte;
        }
    }
}
