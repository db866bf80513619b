/*
 * Reads and writes the serial port choice under HKEY_CURRENT_USER\Software, in a vendor key, then
 * a per-application key named by strAppName, then a Settings subkey, creating any that are
 * missing. The ComPort value holds only the port number, so GetSavedPort adds the "COM" prefix and
 * SavePort strips it. Both methods replace PortList with a fresh tComPortList.
 */
using System;
using System.Security.Permissions;
using Microsoft.Win32;

namespace GALVEFEN.RDP
{
    class tPortTools
    {
        public string                   strAppName = "GALVEFEN RDP1000";

        public tComPortList PortList;

        /// <summary>
        /// Returns "COM" plus the saved number, so a stored "3" gives "COM3"; strDefaultPort is
        /// used when the value is absent.
        /// </summary>
        public String GetSavedPort(String strDefaultPort)
        {

            PortList = new tComPortList();

            // AllAccess: Mono refuses a combination such as Read | Write here.
            RegistryPermission regPerm=new RegistryPermission(RegistryPermissionAccess.AllAccess,"HKEY_CURRENT_USER\\Software\\0");
            RegistryKey reg= Registry.CurrentUser.OpenSubKey("Software",true);
            RegistryKey subKey=reg.CreateSubKey("Advanced Telemetry Systems, Inc");
            RegistryKey compkey = subKey.CreateSubKey(strAppName);
            RegistryKey compkeyPath = compkey.CreateSubKey("Settings");

            try
            {
                PortList.strLastPortUsed = (string)compkeyPath.GetValue("ComPort");
            }
            catch (Exception e)
            {
                PortList.strLastPortUsed = strDefaultPort;
            }
            compkeyPath.Close();
            compkey.Close();
            subKey.Close();
            reg.Close();

            // A missing value takes strDefaultPort's number, so "COM4" gives "4".
            if (PortList.strLastPortUsed == null)
            {
                PortList.strLastPortUsed = strDefaultPort.Replace("COM", "");
            }

            PortList.iSelectedComPort = System.Convert.ToInt32(PortList.strLastPortUsed);
           
            PortList.strPortUsed = "COM" + PortList.iSelectedComPort;

            return (PortList.strPortUsed);
        }

        /// <summary>
        /// Preselects the saved port in the dialog, shows the dialog modally and, once it closes,
        /// stores the chosen port number. When the dialog leaves strPortUsed null, the registry is
        /// left unchanged and PortList only holds "1".
        /// </summary>
        public void SavePort()
        {
            int iPrt;
            frmComPort frmCP = new frmComPort();
            string strTestPort;

            PortList = new tComPortList();
            frmCP.serPorts = PortList;

            RegistryPermission regPerm = new RegistryPermission(RegistryPermissionAccess.AllAccess, "HKEY_CURRENT_USER\\Software\\0");
            RegistryKey reg = Registry.CurrentUser.OpenSubKey("Software", true);
            RegistryKey subKey = reg.CreateSubKey("Advanced Telemetry Systems, Inc");
            RegistryKey compkey = subKey.CreateSubKey(strAppName);
            RegistryKey compkeyPath = compkey.CreateSubKey("Settings");

            frmCP.serPorts.strLastPortUsed = (string)compkeyPath.GetValue("ComPort");
            
            iPrt = 0;
            strTestPort = "COM" + frmCP.serPorts.strLastPortUsed;

            // Finds the list index whose entry equals "COM" plus the saved number; with no match,
            // iPrt ends equal to the number of entries.
            foreach (String prt in frmCP.serPorts.strComPorts)
            {
                if (frmCP.serPorts.strComPorts[iPrt] == strTestPort)
                {
                    break;
                }
                iPrt++;
            }
            frmCP.serPorts.iSelectedComPort = iPrt;

            frmCP.ShowDialog();

            PortList = frmCP.serPorts;
            frmCP.Dispose();

            if (PortList.strPortUsed == null)
            {
                PortList.strPortUsed = "1";
            }
            else
            {
                compkeyPath.SetValue("ComPort", PortList.strPortUsed.Replace("COM", ""));
            }
            // Keys are closed innermost first, after SetValue, which needs the Settings key still
            // open.
            compkeyPath.Close();
            compkey.Close();
            subKey.Close();
            reg.Close();
        }

    }
}
