/*
 * Value type grouping a USB device's status code, selected index and identifier.
 */
using System;

namespace GALVEFEN.RDP
{
    public struct tUsbDevice
    {
        public Int32 iUsbStatus;
        public UInt32 uiSelectedDeviceIdx;
        public String sDeviceId;
    }
}
