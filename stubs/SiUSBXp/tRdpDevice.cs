// Stand-in of the USBXpress API simulating RDP1000 devices: one simulated device, kept in its
// folder. See README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace SIUSBXP_DLL
{
    /// <summary>
    /// A simulated RDP1000. Its folder holds device.txt (key=value: Prefix, Number, Site,
    /// Firmware, ClockOffset in seconds), pagezero.bin (256 bytes), stored.bin and deleted.bin.
    /// Commands start with '['; the letter gives the length, and the replies are queued.
    /// </summary>
    internal class tRdpDevice
    {
        public readonly Queue<byte> Queue = new Queue<byte>();
        public bool fClockMode;

        private readonly string sFolder;
        private readonly Dictionary<string, string> Settings = new Dictionary<string, string>();

        public tRdpDevice(string _Folder)
        {
            sFolder = _Folder;
            string sFile = Path.Combine(sFolder, "device.txt");
            if (File.Exists(sFile))
                foreach (string sLine in File.ReadAllLines(sFile).Where(l => l.Contains("=")))
                    Settings[sLine.Substring(0, sLine.IndexOf('=')).Trim()] = sLine.Substring(sLine.IndexOf('=') + 1);
        }

        private string Setting(string _Key, string _Default)
        {
            string sValue;
            return Settings.TryGetValue(_Key, out sValue) ? sValue : _Default;
        }

        private void SaveSettings()
        {
            File.WriteAllLines(Path.Combine(sFolder, "device.txt"), Settings.Select(kv => kv.Key + "=" + kv.Value));
        }

        private byte[] ReadFile(string _Name)
        {
            string sFile = Path.Combine(sFolder, _Name);
            return File.Exists(sFile) ? File.ReadAllBytes(sFile) : new byte[0];
        }

        private byte[] PageZero()
        {
            byte[] bPage = new byte[256];
            byte[] bFile = ReadFile("pagezero.bin");
            Array.Copy(bFile, bPage, Math.Min(bFile.Length, 256));
            return bPage;
        }

        private byte[] Memory(char _Type)
        {
            if (_Type == 'R')
                return ReadFile("deleted.bin");
            if (_Type == 'A')
                return ReadFile("stored.bin").Concat(ReadFile("deleted.bin")).ToArray();
            return ReadFile("stored.bin");
        }

        private DateTime Clock()
        {
            return DateTime.Now.AddSeconds(double.Parse(Setting("ClockOffset", "0"), CultureInfo.InvariantCulture));
        }

        private void QueueText(string _Text)
        {
            foreach (byte b in Encoding.ASCII.GetBytes(_Text))
                Queue.Enqueue(b);
        }

        public void QueueClock()
        {
            QueueText(Clock().ToString("[MM/dd/yyyy HH:mm:ss]", CultureInfo.InvariantCulture));
        }

        /// <summary> '[', 256 bytes from _Data at _Packet * 256 (zero past its end), 3 bytes, ']'. </summary>
        private void QueuePacket(byte[] _Data, int _Packet)
        {
            Queue.Enqueue((byte)'[');
            for (long i = _Packet * 256L; i < _Packet * 256L + 256; i++)
                Queue.Enqueue(i < _Data.Length ? _Data[i] : (byte)0);
            Queue.Enqueue((byte)(_Packet / 65536));
            Queue.Enqueue((byte)(_Packet / 256 % 256));
            Queue.Enqueue((byte)(_Packet % 256));
            Queue.Enqueue((byte)']');
        }

        private static int CommandLength(char _Letter)
        {
            switch (_Letter)
            {
                case 'B': return 4;
                case 'P': case 'D': case 'A': case 'R': return 6;
                case 'T': return 14;
                case 'I': return 42;
                case 'p': return 46;
                default: return 3;
            }
        }

        /// <summary> Acts on every command in the bytes written; bytes outside a command are dropped. </summary>
        public void Receive(byte[] _Buffer, int _Count)
        {
            int i = 0;
            while (i + 1 < _Count)
            {
                if (_Buffer[i] != '[')
                {
                    i++;
                    continue;
                }
                int iLen = CommandLength((char)_Buffer[i + 1]);
                byte[] bCmd = new byte[iLen];
                Array.Copy(_Buffer, i, bCmd, 0, Math.Min(iLen, _Count - i));
                Command(bCmd);
                i += iLen;
            }
        }

        private void Command(byte[] _Cmd)
        {
            char cLetter = (char)_Cmd[1];
            string sSerial = Setting("Prefix", "00") + Setting("Number", "000");
            switch (cLetter)
            {
                case 'N':
                    QueueText("[" + sSerial + "]\r");
                    break;
                case 'O':
                    QueueText("[" + new string(' ', 15) + sSerial + Setting("Firmware", "").PadRight(27).Substring(0, 27) + "]");
                    break;
                case 'B':
                    int iCount = Memory(_Cmd[2] == 1 ? 'A' : _Cmd[2] == 2 ? 'R' : 'D').Length;
                    QueueText("[" + iCount.ToString("X6") + "]");
                    break;
                case 'P':
                case 'D':
                case 'A':
                case 'R':
                    int iPacket = _Cmd[2] * 65536 + _Cmd[3] * 256 + _Cmd[4];
                    QueuePacket(cLetter == 'P' ? PageZero() : Memory(cLetter), iPacket);
                    break;
                case 'T':
                    DateTime dtSet = DateTime.ParseExact(Encoding.ASCII.GetString(_Cmd, 2, 12), "MMddyyHHmmss", CultureInfo.InvariantCulture);
                    Settings["ClockOffset"] = (dtSet - DateTime.Now).TotalSeconds.ToString("R", CultureInfo.InvariantCulture);
                    SaveSettings();
                    break;
                case 'I':
                    Settings["Prefix"] = Encoding.ASCII.GetString(_Cmd, 2, 2);
                    Settings["Number"] = Encoding.ASCII.GetString(_Cmd, 4, 3);
                    int iEnd = 7;
                    while (iEnd < _Cmd.Length && _Cmd[iEnd] != 0 && _Cmd[iEnd] != 0xA0)
                        iEnd++;
                    Settings["Site"] = Encoding.ASCII.GetString(_Cmd, 7, iEnd - 7);
                    SaveSettings();
                    break;
                case 'p':
                    byte[] bPage = PageZero();
                    for (int i = 0; i < 43 && _Cmd[2] * 43 + i < 256; i++)
                        bPage[_Cmd[2] * 43 + i] = _Cmd[3 + i];
                    File.WriteAllBytes(Path.Combine(sFolder, "pagezero.bin"), bPage);
                    break;
                case 'S':
                case 'c':
                    fClockMode = true;
                    break;
                case 'F':
                case 'E':
                    fClockMode = false;
                    break;
            }
        }
    }
}
