// Stand-in of the Silicon Labs USBXpress API (SIUSBXP_DLL.SIUSBXP) that simulates RDP1000
// devices from folders; no USB device or driver is used. See README.md.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace SIUSBXP_DLL
{
    /// <summary>
    /// Stand-in of the USBXpress API simulating RDP1000 devices. Each sub-folder of the folder
    /// named by RDP1000_DEVICES (the shipped devices folder when unset) is one device; its index
    /// is its place in name order and its product string is its name. Handles are device index
    /// plus one, and any handle of an existing device reads and writes, open or not.
    /// </summary>
    public static class SIUSBXP
    {
        public const int SI_SUCCESS = 0;
        /// <summary> Returned by SI_Read when the device has nothing queued. </summary>
        public const int SI_NOTHING_QUEUED = 1;
        public const int SI_DEVICE_NOT_FOUND = 2;

        private static readonly object oLock = new object();
        private static readonly Dictionary<string, tRdpDevice> Devices = new Dictionary<string, tRdpDevice>();

        private static string[] DeviceFolders()
        {
            string sRoot = Environment.GetEnvironmentVariable("RDP1000_DEVICES");
            if (string.IsNullOrEmpty(sRoot))
                sRoot = Path.Combine(Path.GetDirectoryName(typeof(SIUSBXP).Assembly.Location), "devices");
            if (!Directory.Exists(sRoot))
                return new string[0];
            return Directory.GetDirectories(sRoot).OrderBy(d => Path.GetFileName(d), StringComparer.Ordinal).ToArray();
        }

        private static tRdpDevice Device(IntPtr _Handle)
        {
            string[] sFolders = DeviceFolders();
            long lIdx = _Handle.ToInt64() - 1;
            if (lIdx < 0 || lIdx >= sFolders.Length)
                return null;
            tRdpDevice Dev;
            if (!Devices.TryGetValue(sFolders[lIdx], out Dev))
            {
                Dev = new tRdpDevice(sFolders[lIdx]);
                Devices[sFolders[lIdx]] = Dev;
            }
            return Dev;
        }

        public static int SI_GetNumDevices(ref uint _NumDevices)
        {
            lock (oLock)
                _NumDevices = (uint)DeviceFolders().Length;
            return SI_SUCCESS;
        }

        public static int SI_GetProductString(uint _DeviceNum, StringBuilder _DeviceString, uint _Flags)
        {
            lock (oLock)
            {
                string[] sFolders = DeviceFolders();
                if (_DeviceNum >= sFolders.Length)
                    return SI_DEVICE_NOT_FOUND;
                _DeviceString.Clear();
                _DeviceString.Append(Path.GetFileName(sFolders[_DeviceNum]));
                return SI_SUCCESS;
            }
        }

        public static int SI_Open(uint _DeviceNum, ref IntPtr _Handle)
        {
            lock (oLock)
            {
                if (Device(new IntPtr(_DeviceNum + 1L)) == null)
                    return SI_DEVICE_NOT_FOUND;
                _Handle = new IntPtr(_DeviceNum + 1L);
                return SI_SUCCESS;
            }
        }

        public static int SI_Close(IntPtr _Handle)
        {
            return SI_SUCCESS;
        }

        public static int SI_SetTimeouts(uint _ReadTimeout, uint _WriteTimeout)
        {
            return SI_SUCCESS;
        }

        public static int SI_Write(IntPtr _Handle, byte[] _Buffer, uint _BytesToWrite, ref uint _BytesWritten, IntPtr _Overlapped)
        {
            lock (oLock)
            {
                tRdpDevice Dev = Device(_Handle);
                _BytesWritten = 0;
                if (Dev == null)
                    return SI_DEVICE_NOT_FOUND;
                Dev.Receive(_Buffer, (int)_BytesToWrite);
                _BytesWritten = _BytesToWrite;
                return SI_SUCCESS;
            }
        }

        public static int SI_Read(IntPtr _Handle, byte[] _Buffer, uint _BytesToRead, ref uint _BytesReturned, IntPtr _Overlapped)
        {
            lock (oLock)
            {
                tRdpDevice Dev = Device(_Handle);
                _BytesReturned = 0;
                if (Dev == null)
                    return SI_DEVICE_NOT_FOUND;
                if (Dev.Queue.Count == 0 && Dev.fClockMode)
                    Dev.QueueClock();
                while (_BytesReturned < _BytesToRead && Dev.Queue.Count > 0)
                    _Buffer[_BytesReturned++] = Dev.Queue.Dequeue();
                return _BytesReturned > 0 ? SI_SUCCESS : SI_NOTHING_QUEUED;
            }
        }

        public static int SI_CheckRXQueue(IntPtr _Handle, ref uint _NumBytesInQueue, ref uint _QueueStatus)
        {
            lock (oLock)
            {
                tRdpDevice Dev = Device(_Handle);
                _NumBytesInQueue = Dev == null ? 0 : (uint)Dev.Queue.Count;
                _QueueStatus = 0;
                return Dev == null ? SI_DEVICE_NOT_FOUND : SI_SUCCESS;
            }
        }
    }
}
