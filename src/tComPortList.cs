using System;
using System.IO.Ports;

namespace GALVEFEN.RDP
{
    /// <summary>
    /// The machine's serial port names, read when the list is created, and the port chosen.
    /// </summary>
    public class tComPortList
    {
        public string[] strComPorts;
        public string strLastPortUsed;
        /// <summary> The chosen port's name, e.g. "COM4"; null until one is chosen. </summary>
        public string strPortUsed;
        public int iSelectedComPort;

        public tComPortList()
        {
            strComPorts = SerialPort.GetPortNames();
        }
    }
}
