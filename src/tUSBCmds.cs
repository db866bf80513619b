namespace GALVEFEN.RDP
{
	using System;
	using System.Text;
	using System.Threading;
	using System.IO;
	using SIUSBXP_DLL;

	public class tUSBCmds
	{
		public enum eMsgStatus
		{
			NA = 0,
			Busy = 1,
			Success = 2,
			Blue = 3,
			Yellow = 4,
			Reset = 5,
			Fail = 6,
			NotStarted = 7
		}

		public enum eOffloadType
		{
			All = 0,
			Recover = 1,
			Normal = 2
		}

		/// <summary>
		/// Every command written through Offload and SendOutCmdRecResponse is this many bytes.
		/// </summary>
		private const int ciCmdStringSz = 6;

		//Message status to be displayed
		public eMsgStatus MsgStatus;
		/// <summary>
		/// Busy while a request runs, then Success or Fail.
		/// </summary>
		public eMsgStatus UsbMsgStatus;

		public eOffloadType OffloadType;

		//flag to determine if we are done dealing with usb
		private bool fDisposed;

		public bool fDone;

		//Device send command
		public bool fSendCommand;

		public byte[] bInBuf;

		private uint uiBytesReadRequest;
		private uint uiBytesSucceed;
		private uint uiNumBytesInQueue;
		private uint uiQueueStatus;

		private int iInBufSize;

		//packet number for offload requests
		public int iPacketNum;

		private int iTries;
		private int iUsbStatus;

		//Temporary serial number
		public string sRecSerNum;

		//Temp - may type can be removed when strings are phased out
		private string sTemp;

		//setup binary reader and strem for use by progress of task
		public BinaryReader binUploadStream;

		private IntPtr hUsbDevice;

		//For Debugging purposes.
		public string sError = "NA";
		/// <summary>
		/// sMiles records the last milestone a USB call reached, or a write-failure message.
		/// </summary>
		public string sMiles = "";
		public string sRec = "";
		public string sPkt = "";
		public string sPktPrtl = "";

		private byte[] bCmdString = new byte[tUSBCmds.ciCmdStringSz];

		public tData.eError Error;

		//configuration object
		public tData.tConfig Config;

		//statistics object
		public tData.tStatistics Statistics;

		//USB device object
		public tUsbDevice UsbDevice;

		/// <summary>
		/// Every method that opens the device opens the one _Usb names.
		/// </summary>
		public tUSBCmds(tUsbDevice _Usb)
		{
			UsbDevice = _Usb;
			Error = tData.eError.None;
		}

		// Implement IDisposable.
		// Do not make this method virtual.
		// A derived class should not be able to override this method.
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		// Dispose(bool disposing) executes in two distinct scenarios.
		// If disposing equals true, the method has been called directly
		// or indirectly by a user's code. Managed and unmanaged resources
		// can be disposed.
		// If disposing equals false, the method has been called by the
		// runtime from inside the finalizer and you should not reference
		// other objects. Only unmanaged resources can be disposed.
		protected virtual void Dispose(bool _disposing)
		{
			// Check to see if Dispose has already been called.
			if (!fDisposed)
			{
				// Disposal only marks the object; device handles are opened and closed within each
				// call.
				fDisposed = true;
			}
		}

		// Use C# destructor syntax for finalization code.
		// This destructor will run only if the Dispose method
		// does not get called.
		// It gives your base class the opportunity to finalize.
		// Do not provide destructors in types derived from this class.
		~tUSBCmds()
		{
			// Do not re-create Dispose clean-up code here.
			Dispose(false);
		}

		/// <summary> Do not make this method virtual  </summary>
		public void Ack()
		{
			// The serial number is discarded here; the outcome shows in Error and sRecSerNum.
			GetSerialNum();
		}

		public void CmdClose()
		{
			iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);
		}

		public void CmdOpen()
		{
			// Read and write timeouts in milliseconds; the call takes no handle, so every method
			// that opens the device sets its own.
			iUsbStatus = SIUSBXP.SI_SetTimeouts(5000, 10000);
			iUsbStatus = SIUSBXP.SI_Open(UsbDevice.uiSelectedDeviceIdx, ref hUsbDevice);
		}

		/// <summary> Send configuration </summary>
		public int CmdSendConfig(byte[] _IOBuf, uint _BytesToWrite)
		{
			//Output bytes to file
			uint iBytesWritten = 0;

			iUsbStatus = SIUSBXP.SI_SetTimeouts(5000, 10000);

			iUsbStatus = SIUSBXP.SI_Open(UsbDevice.uiSelectedDeviceIdx, ref hUsbDevice);

			iUsbStatus = SIUSBXP.SI_Write(hUsbDevice, _IOBuf, _BytesToWrite, ref iBytesWritten, IntPtr.Zero);

			// Returns 0 only when every byte was written; the device is closed on both paths.
			if ((iBytesWritten != _BytesToWrite) || (iUsbStatus != 0))
			{
				iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);
				return 1;
			}

			iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);
			return 0;
		}

		public int CmdSendOneByteCommand(byte _Cmd)
		{
			//Output bytes to file
			uint iBytesWritten = 0;
			// 91 and 93 are '[' and ']', the frame around every command.
			byte[] bCmdString = new byte[] { 91, _Cmd, 93 };

			iUsbStatus = SIUSBXP.SI_SetTimeouts(5000, 10000);

			iUsbStatus = SIUSBXP.SI_Open(UsbDevice.uiSelectedDeviceIdx, ref hUsbDevice);

			iUsbStatus = SIUSBXP.SI_Write(hUsbDevice, bCmdString, 3, ref iBytesWritten, IntPtr.Zero);

			if ((iBytesWritten != 3) || (iUsbStatus != 0))
			{
				iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);
				return 1;
			}

			iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);
			return 0;
		}

		public int CmdSendOneByteCommandB(byte _Cmd)
		{
			//Output bytes to file
			uint iBytesWritten = 0;
			byte[] bCmdString = new byte[] { 91, _Cmd, 93 };

			// A 35-second read timeout, and the handle stays open on success, so a slow reply can
			// be read afterwards on the same handle.
			iUsbStatus = SIUSBXP.SI_SetTimeouts(35000, 10000);

			iUsbStatus = SIUSBXP.SI_Open(UsbDevice.uiSelectedDeviceIdx, ref hUsbDevice);

			iUsbStatus = SIUSBXP.SI_Write(hUsbDevice, bCmdString, 3, ref iBytesWritten, IntPtr.Zero);

			if ((iBytesWritten != 3) || (iUsbStatus != 0))
			{
				iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);
				return 1;
			}

			return 0;
		}

		public int CmdSendOneByteCommandC(byte _Cmd)
		{
			//Output bytes to file
			uint iBytesWritten = 0;
			byte[] bCmdString = new byte[] { 91, _Cmd, 93 };

			// Writes on the handle as it stands, so the device must already be open, e.g. by
			// CmdOpen or CmdSendOneByteCommandB; it is closed on both paths.
			iUsbStatus = SIUSBXP.SI_Write(hUsbDevice, bCmdString, 3, ref iBytesWritten, IntPtr.Zero);

			if ((iBytesWritten != 3) || (iUsbStatus != 0))
			{
				iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);
				return 1;
			}

			iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);
			return 0;
		}

		/// <summary>Send to USB device command to get details about device  </summary>
		public bool GetAck()
		{
			//Assuming command transfers properly this is a normal operation
			//Send empty string to see if he is alive
			byte[] byOutBuf = new byte[10];
			int iNumTries;

			// Seeded with spaces so the Substring checks below can run before the first read.
			string sAck = "                          ";
			iNumTries = 0;

			iUsbStatus = SIUSBXP.SI_SetTimeouts(5000, 10000);

			iUsbStatus = SIUSBXP.SI_Open(UsbDevice.uiSelectedDeviceIdx, ref hUsbDevice);

			// A reply is accepted only with '[' at 0 and ']' at 4; at most five reads are made.
			while (((sAck.Substring(0, 1) != "[") || (sAck.Substring(4, 1) != "]")) && (iNumTries < 5))
			{
				iUsbStatus = SIUSBXP.SI_Read(hUsbDevice, byOutBuf, tData.ciAckSz, ref uiBytesSucceed, IntPtr.Zero);

				if ((uiBytesSucceed == tData.ciAckSz) && (iUsbStatus == 0))
				{
					sAck = System.Text.Encoding.UTF7.GetString(byOutBuf);
					sTemp = sAck.Substring(0, 1);
					if (sTemp != "[")
					{
						// Out of sync: single bytes are dropped until a ']' so the next read
						// starts at a frame boundary.
						while ((byOutBuf[0] != 93) && (iUsbStatus == 0))
						{
							iUsbStatus = SIUSBXP.SI_Read(hUsbDevice, byOutBuf, 1, ref uiBytesSucceed, IntPtr.Zero);
						}

						if (iUsbStatus != 0)
						{
							Error = tData.eError.ReadingSerialNum_DataOutOfSync;
							return false;
						}
					}
				}
				iNumTries++;
			}

			// The three characters between the brackets; the device counts as alive if they
			// contain 'A'.
			sTemp = sAck.Substring(1, 3);
			sAck = sTemp;
			iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);

			if (sAck.Contains("A"))
			{
				return true;
			}

			return false;
		}

		public string GetBytes(byte _Option)
		{
			//..............Set up command string to be sent
			bCmdString = new byte[tUSBCmds.ciCmdStringSz];
			bCmdString[0] = 91;
			bCmdString[1] = (byte)'B';
			bCmdString[2] = _Option;
			bCmdString[3] = 93;

			//.............. setup a large buffer to send the data into
			uiBytesReadRequest = 9;
			iInBufSize = (int)uiBytesReadRequest;
			bInBuf = new byte[iInBufSize];

			string sBytes = SendOutCmdRecResponse(true, bCmdString);
			// Short replies become " ******" so that Substring(1, 6) below returns six asterisks
			// instead of throwing.
			if (sBytes.Length < 7)
			{
				sBytes = " ******";
			}

			return sBytes.Substring(1, 6);
		}

		public void GetConfig()
		{
			// A call made while UsbMsgStatus is Busy does nothing.
			if (UsbMsgStatus != eMsgStatus.Busy)
			{
				UsbMsgStatus = eMsgStatus.NA;
				Config = GetConfiguration();
			}
		}

		/// <summary> Receives data from device, verifies and then returns the configuration
		/// </summary>
		public tData.tConfig GetConfiguration()
		{
			string sConfig = "                                                ";
			UsbMsgStatus = eMsgStatus.Busy;

			tData.tConfig tmpConfig = new tData.tConfig();

			tmpConfig.dRecFirmwareVer = 0.0;
			tmpConfig.sRetrievalTime = " ";
			tmpConfig.sRetrievalDate = " ";
			tmpConfig.sSerialPrefix = " ";
			tmpConfig.sSerialNumber = " ";
			tmpConfig.sSite = " ";
			tmpConfig.sRecFirmwareVer = "              ";
			tmpConfig.Error = tData.eError.None;

			//..............Set up command string to be sent
			bCmdString[0] = 91;
			bCmdString[1] = (byte)'O';
			bCmdString[2] = 93;

			try
			{
				sMiles = "1010";

				//.............. setup a large buffer to send the data into
				uiBytesReadRequest = 86;
				iInBufSize = (int)uiBytesReadRequest;
				bInBuf = new byte[iInBufSize];

				sRec = "Configuration: ";
				sPkt = " ";
				sMiles = "1030";

				sRec += sConfig = SendOutCmdRecResponse(true, bCmdString);
				sMiles = "1035";

				// Retrieval time and date come from the PC clock, not the recorder.
				tmpConfig.sRetrievalTime = System.DateTime.Now.ToString("HH:mm:ss");
				tmpConfig.sRetrievalDate = System.DateTime.Now.ToString("MM/dd/yyyy");

				// Fixed offsets: characters 16 to 20 hold the serial (2-character prefix, then
				// 3-character number) and 21 to 47 the firmware version, so the reply must be at
				// least 48 characters; a shorter one throws and is reported as Fail.
				sTemp = sConfig.Substring(16, 5);
				sRecSerNum = sTemp; tmpConfig.sSerialNumber = sRecSerNum.Substring(2, 3);
				tmpConfig.sSerialPrefix = sRecSerNum.Substring(0, 2);
				tmpConfig.sRecFirmwareVer = sConfig.Substring(21, 27);
			}
			catch (Exception)
			{
				UsbMsgStatus = eMsgStatus.Fail;
				return tmpConfig;
			}

			UsbMsgStatus = eMsgStatus.Success;
			return tmpConfig;
		}

		/// <summary>Get data   </summary>
		public void GetData()
		{
			//increase the priority of the thread which will allow the data to be sent to recorder
			int iTries = 4;
			Thread.CurrentThread.Priority = ThreadPriority.AboveNormal;

			UsbMsgStatus = eMsgStatus.Busy;
			try
			{
				// Up to four attempts; success sets iTries to zero to leave the loop.
				while (iTries > 0)
				{
					//..............Set up command string to be sent
					bCmdString = new byte[tUSBCmds.ciCmdStringSz];

					// When fSendCommand is false the array stays all zero, and Offload still
					// writes those six bytes.
					if (fSendCommand)
					{
						bCmdString[0] = 91;
						int iTemp = iPacketNum;

						// There is no default case, so any other OffloadType leaves byte 1 at
						// zero.
						switch (OffloadType)
						{
							case eOffloadType.Normal:
								bCmdString[1] = (byte)'D';
								break;
							case eOffloadType.All:
								bCmdString[1] = (byte)'A';
								break;
							case eOffloadType.Recover:
								bCmdString[1] = (byte)'R';
								break;
						};

						//determine and set packet number
						iTemp = iTemp / 256;
						// The packet number goes out as three bytes, high byte first, so only its
						// low 24 bits are kept; e.g. 70000 gives 1, 17, 112 (1*65536 + 17*256 +
						// 112).
						bCmdString[2] = (byte)(iPacketNum / 65536);
						bCmdString[3] = (byte)(iTemp % 256);
						bCmdString[4] = (byte)(iPacketNum % 256);
						bCmdString[5] = 93;
					}

					uiBytesReadRequest = tData.ciDataPktSz;

					iInBufSize = (int)uiBytesReadRequest;

					// Cleared before each attempt so Error reflects only this attempt.
					Error = tData.eError.None;

					bInBuf = new byte[iInBufSize];

					sRec = "DataPkt: ";
					sRec += Offload();

					if (Error == tData.eError.None)
					{
						UsbMsgStatus = eMsgStatus.Success;
						iTries = 0;
					}
					else
					{
						UsbMsgStatus = eMsgStatus.Fail;
						iTries--;
					}
				}
			}
			catch (Exception)
			{
				Error = tData.eError.RequestingData_DataOutOfSync;
			}

			// Exceptions are caught above, so the priority is restored on every path.
			Thread.CurrentThread.Priority = ThreadPriority.Normal;
		}

		/// <summary>Get Page Zero data   </summary>
		public void GetPageZero()
		{
			//increase the priority of the thread which will allow the data to be sent to recorder
			int iTries = 4;
			Thread.CurrentThread.Priority = ThreadPriority.AboveNormal;

			UsbMsgStatus = eMsgStatus.Busy;

			try
			{
				while (iTries > 0)
				{
					//..............Set up command string to be sent
					bCmdString = new byte[tUSBCmds.ciCmdStringSz];

					// Same six-byte frame as GetData, but always built with 'P', whatever
					// fSendCommand holds.
					bCmdString[0] = 91;
					int iTemp = iPacketNum;

					bCmdString[1] = (byte)'P';

					//determine and set packet number
					iTemp = iTemp / 256;
					bCmdString[2] = (byte)(iPacketNum / 65536);
					bCmdString[3] = (byte)(iTemp % 256);
					bCmdString[4] = (byte)(iPacketNum % 256);
					bCmdString[5] = 93;

					uiBytesReadRequest = tData.ciDataPktSz;

					iInBufSize = (int)uiBytesReadRequest;

					Error = tData.eError.None;

					bInBuf = new byte[iInBufSize];

					sRec = "DataPkt: ";
					sRec += Offload();

					if (Error == tData.eError.None)
					{
						UsbMsgStatus = eMsgStatus.Success;
						iTries = 0;
					}
					else
					{
						UsbMsgStatus = eMsgStatus.Fail;
						iTries--;
					}
				}
			}
			catch (Exception)
			{
				Error = tData.eError.RequestingData_DataOutOfSync;
			}

			Thread.CurrentThread.Priority = ThreadPriority.Normal;
		}

		/// <summary> Receives data from device, verifies and then returns a valid serial number string
		/// </summary>
		public string GetSerialNum()
		{
			byte[] bySrnOutBuf = new byte[10];
			byte[] byWasteBytes = new byte[5];
			iTries = 0;
			sRecSerNum = "                           ";

			iUsbStatus = SIUSBXP.SI_SetTimeouts(5000, 10000);

			iUsbStatus = SIUSBXP.SI_Open(UsbDevice.uiSelectedDeviceIdx, ref hUsbDevice);

			// A valid reply is '[' plus five characters plus ']'; the command is resent on each
			// pass, up to five passes.
			while ((sRecSerNum.Substring(0, 1) != "[" || sRecSerNum.Substring(6, 1) != "]") && (iTries < 5))
			{
				//..............Set up serial number string to be sent
				bCmdString[0] = 91;
				bCmdString[1] = (byte)'N';
				bCmdString[2] = 93;
				uiBytesSucceed = 0; /*  start at 0 and get filled on read */

				iUsbStatus = SIUSBXP.SI_Write(hUsbDevice, bCmdString, 3, ref uiBytesSucceed, IntPtr.Zero);

				if ((uiBytesSucceed != 3) || (iUsbStatus != 0))
				{
					Error = tData.eError.RequestingSerialNum;
					iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);
					// On failure the untrimmed value is returned, and Error names the step that
					// failed.
					return sRecSerNum;
				}

				// Eight bytes are read, and only the first seven are checked for the frame.
				iUsbStatus = SIUSBXP.SI_Read(hUsbDevice, bySrnOutBuf, tData.ciSerialNumSz, ref uiBytesSucceed, IntPtr.Zero);

				if ((uiBytesSucceed == tData.ciSerialNumSz) && (iUsbStatus == 0))
				{
					sRecSerNum = System.Text.Encoding.UTF7.GetString(bySrnOutBuf);
					sTemp = sRecSerNum.Substring(0, 1);
					if (sTemp != "[")
					{
						while ((byWasteBytes[0] != 93) && (iUsbStatus == 0))
						{
							iUsbStatus = SIUSBXP.SI_Read(hUsbDevice, byWasteBytes, 1, ref uiBytesSucceed, IntPtr.Zero);
						}

						if (iUsbStatus != 0)
						{
							Error = tData.eError.ReadingSerialNum_DataOutOfSync;
							iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);
							return sRecSerNum;
						}
					}

				}
				iTries++;
			}

			iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);
			// If no read succeeded, this yields five of the seed spaces.
			sTemp = sRecSerNum.Substring(1, 5);
			sRecSerNum = sTemp;
			return sRecSerNum;
		}

		public void GetStats()
		{
			UsbMsgStatus = eMsgStatus.NA;
			// The result is kept in Statistics.
			GetStatistics(false);
		}

		/// <summary>
		/// Receives data from device, verifies and then returns a valid statistics struct
		/// </summary>
		/// <returns>tStatistics</returns>
		public tData.tStatistics GetStatistics(bool fDiag)
		{
			bool fMiles;
			int iTries;

			string sStats = "                                                ";
			string sMilestone = "15000";

			UsbMsgStatus = eMsgStatus.Busy;

			Statistics.sError1 = " ";
			Statistics.sError2 = " ";
			Statistics.sError3 = " ";
			Statistics.sError4 = " ";
			Statistics.sError5 = " ";
			Statistics.sSerialNumber = " ";
			Statistics.sStartTime = " ";
			Statistics.sBattUsage = " ";
			Statistics.sDateTimeLng = "   ";


			Thread.Sleep(250);

			bCmdString[0] = 91;
			bCmdString[1] = (byte)'N';
			bCmdString[2] = 93;

			try
			{
				//.............. setup a large buffer to send the data into
				uiBytesReadRequest = 9;
				iInBufSize = (int)uiBytesReadRequest;
				bInBuf = new byte[iInBufSize];

				sRec = "Serial Number: ";
				sPkt = "3 - Refreshing serial number";
				// Same framed reply as GetSerialNum; characters 1 to 5 are the serial.
				sRec += sRecSerNum = SendOutCmdRecResponse(true, bCmdString);

				sTemp = sRecSerNum.Substring(1, 5);
				sRecSerNum = sTemp;
				Statistics.sSerialNumber = sRecSerNum;

				//.............. setup a large buffer to send the data into
				uiBytesReadRequest = 120;
				iInBufSize = (int)uiBytesReadRequest;
				bInBuf = new byte[iInBufSize];
			}
			catch (Exception)
			{
				UsbMsgStatus = eMsgStatus.Fail;
				return Statistics;
			}

			try
			{
				sRec = "Statistics: ";
				sMilestone = "15000";
				fMiles = true;

				//**************************
				//Try twice to read the time...
				//This is a temporary work around.
				//**************************
				iTries = 0;
				// At most two passes; setting iTries to 3 ends the loop early once the time looks
				// valid.
				while (iTries < 2)
				{
					bCmdString[0] = 91;
					bCmdString[1] = (byte)'V';
					bCmdString[2] = 93;
					bInBuf = new byte[iInBufSize];
					sRec = "Statistics: ";
					sPkt = "4 - Getting current time";

					try
					{
						// fMiles is the send flag: after a reply without '/' in characters 1 to 6,
						// the next pass reads again without resending [V].
						sRec += sStats = SendOutCmdRecResponse(fMiles, bCmdString);
						iTries ++;
					}
					catch (Exception )
					{
						Error = tData.eError.RequestingData;
					}

					try
					{
						sTemp = sStats.Substring(1, 6);
						if (sTemp.Contains("/") == false)
						{
							fMiles = false;
						}
						else
						{
							fMiles = true;
						}
					}
					catch (Exception )
					{
						Error = tData.eError.TempRetrieval;
					}


					//DateTimeLng from "[07/21/2010, 12:43:11]"
					sTemp = sStats.Substring(4, 10);
					Statistics.sDateTimeLng = sTemp;
					sTemp = sStats.Substring(15, 8);
					Statistics.sDateTimeLng += " " + sTemp;

					// The time counts as valid when its sixth character is ':', as in hh:mm:ss.
					if (sTemp.Substring(5, 1) == ":")
					{
						iTries = 3;
					}
				}

				sMilestone = "15200";

				Statistics.Error = Error;
				// On this path UsbMsgStatus is not set to Success; the error is carried in
				// Statistics.Error.
				if (Error != tData.eError.None)
				{
					return Statistics;
				}

				Statistics.sBattUsage = "****";
				UsbMsgStatus = eMsgStatus.Success;

			}
			catch (Exception e)
			{
				string sTmpError = "Error USB GetStatistics 100:" + e.Message + ". Miles = " + sMilestone;

				UsbMsgStatus = eMsgStatus.Fail;
			}

			//return the response from incident
			return Statistics;
		}

		/// <summary>
		/// Reads the receive queue one byte at a time into bInBuf[0] until the driver reports it
		/// empty, so bInBuf must already hold at least one byte.
		/// </summary>
		private void FlushUsbBuffer()
		{
			SIUSBXP.SI_CheckRXQueue(hUsbDevice, ref uiNumBytesInQueue, ref uiQueueStatus);
			while (uiNumBytesInQueue != 0)
			{
				sMiles = "120";
				iUsbStatus = SIUSBXP.SI_Read(hUsbDevice, bInBuf, 1, ref uiBytesSucceed, IntPtr.Zero);
				SIUSBXP.SI_CheckRXQueue(hUsbDevice, ref uiNumBytesInQueue, ref uiQueueStatus);
			}
		}

		public string Offload()
		{
			string sOffload = " ";
			// The returned string is always this blank placeholder; the packet itself is left in
			// bInBuf.
			sOffload = "                                                                                                                                                                                                ";
			Error = tData.eError.None;

			try
			{
				sMiles = "100";
				iUsbStatus = SIUSBXP.SI_SetTimeouts(3000, 3000);

				iUsbStatus = SIUSBXP.SI_Open(UsbDevice.uiSelectedDeviceIdx, ref hUsbDevice);

				sMiles = "110";
				uiNumBytesInQueue = 0;
				uiQueueStatus = 0;
				// Drains bytes left from an earlier exchange so the read below starts with this
				// command's reply.
				FlushUsbBuffer();

				//..............Set up command string to be sent
				sMiles = "130";
				uiBytesSucceed = 0; /*  start at 0 and get filled on read */
				bInBuf = new byte[iInBufSize];

				iUsbStatus = SIUSBXP.SI_Write(hUsbDevice, bCmdString, tUSBCmds.ciCmdStringSz, ref uiBytesSucceed, IntPtr.Zero);

				if ((uiBytesSucceed != tUSBCmds.ciCmdStringSz) || (iUsbStatus != 0))
				{
					Error = tData.eError.RequestingData;
					sMiles = "***Error - Successfully wrote " + Convert.ToString(uiBytesSucceed) + " out of " + Convert.ToString(tUSBCmds.ciCmdStringSz) + ".";
					iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);
					return sOffload;
				}

				// if both were written properly, then we can assume we were successful in that
				// transfer, if not, we will have thrown an error at the call so far...

				sMiles = "140";
				uint dwRead = tData.ciDataPktSz;
				uint iBufSize = 300;
				byte[] pBuff = new byte[iBufSize];

				SIUSBXP.SI_CheckRXQueue(hUsbDevice, ref uiNumBytesInQueue, ref uiQueueStatus);
				iUsbStatus = SIUSBXP.SI_Read(hUsbDevice, pBuff, dwRead, ref uiBytesSucceed, IntPtr.Zero);

				// A short or failed read is an error, so the caller tries again.
				if ((uiBytesSucceed != dwRead) || (iUsbStatus != 0))
				{
					Error = tData.eError.ReadingDesiredNum;
					sMiles = "***Error - Successfully read " + Convert.ToString(uiBytesSucceed) + " out of " + Convert.ToString(dwRead) + ".";
					iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);
					return sOffload;
				}

				uint k;
				// This always copies 261 bytes, whatever the read returned, so the caller must set
				// iInBufSize to at least 261 or the copy throws into the catch below.
				for (k = 0; k < dwRead; k++)
				{
					bInBuf[k] = pBuff[k];
				}

				iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);
			}
			catch (Exception e)
			{
				Error = tData.eError.RequestingData_DataOutOfSync;
				iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);
				sError = e.Message;
			}

			//return the response from incident
			return sOffload;
		}

		/// <summary> send the data to the incident that does not send a command </summary>
		public int ReadData(out string _CurData)
		{
			byte bOut;
			string[] sData;
			int iNumPos = 0;
			uint iInBufSz = 4 + 128;

			uiBytesReadRequest = 128;
			uiBytesSucceed = 0;
			sTemp = "  ";
			byte[] _In = new byte[iInBufSz];
			bInBuf = new byte[900];
			_CurData = "";

			uiNumBytesInQueue = 0;
			uiQueueStatus = 0;
			SIUSBXP.SI_CheckRXQueue(hUsbDevice, ref uiNumBytesInQueue, ref uiQueueStatus);

			bOut = 0;
			// Both loops run only while iUsbStatus is 0, so a nonzero status left by an earlier
			// call makes them read nothing.
			while ((bOut != '[') && (iUsbStatus == 0))
			{
				iUsbStatus = SIUSBXP.SI_Read(hUsbDevice, _In, 1, ref uiBytesSucceed, IntPtr.Zero);

				// Bytes before the opening bracket are stored too, then overwritten from position
				// 1 once '[' arrives.
				bOut = bInBuf[iNumPos++] = _In[0];
				// The index is reset as soon as it passes 875, so the 900-byte bInBuf is never
				// overrun.
				if (iNumPos > 875)
				{
					_CurData += System.Text.Encoding.UTF7.GetString(bInBuf);
					iNumPos = 0;
				}
			}

			_CurData = System.Text.Encoding.UTF7.GetString(bInBuf);
			iNumPos = 1;
			bInBuf[0] = (byte)'[';

			while ((bOut != ']') && (iUsbStatus == 0))
			{
				iUsbStatus = SIUSBXP.SI_Read(hUsbDevice, _In, 1, ref uiBytesSucceed, IntPtr.Zero);

				bOut = bInBuf[iNumPos++] = _In[0];
				if (iNumPos > 875)
				{
					_CurData += System.Text.Encoding.UTF7.GetString(bInBuf);
					iNumPos = 0;
				}
			}

			// UTF-7 treats '+' as the start of an encoded run, so the decoded text matches the
			// bytes one for one only while the reply holds no '+'; the fixed offsets used by
			// callers rely on that.
			_CurData = System.Text.Encoding.UTF7.GetString(bInBuf);
			// Removes the zero bytes of the unused buffer tail.
			_CurData = _CurData.Replace("\0", "");

			sTemp = _CurData.Substring(0, 1);
			// This path runs only when the decoded text does not start with '['; it rebuilds a
			// frame and reads on until ']'.
			if (sTemp != "[")
			{
				bOut = 0;
				if (sTemp != "]")
				{
					sData = _CurData.Split(']');
					if (sData.Length > 1)
					{
						string sBuff = sData[1];

						sData = _CurData.Split(',');
						while (sData[0].Length < 30)
						{
							sData[0] = " " + sData[0];
						}

						if (sData[0].Contains("[") == true)
						{
							iNumPos = 0;
							while (iNumPos < sData[0].Length)
							{
								sTemp = sData[0].Substring(0, 1);
								if (sTemp == "[")
								{
									iNumPos = sData[0].Length;
								}

								sTemp = sData[0].Substring(1, sData[0].Length - 1);
								sData[0] = sTemp;
								iNumPos++;
							}
						}

						iNumPos = 0;
						sTemp = "[";
						while (iNumPos < sData.Length)
						{
							sTemp += sData[iNumPos++] + ",";
						}

						_CurData = sTemp;
						bOut = (byte)']';
					}
				}
				else
				{
					sTemp = _CurData;
				}

				if (sTemp.Contains("][") == true)
				{
					bOut = (byte)']';
				}

				iNumPos = 0;
				while ((bOut != ']') && (iUsbStatus == 0))
				{
					iUsbStatus = SIUSBXP.SI_Read(hUsbDevice, _In, 1, ref uiBytesSucceed, IntPtr.Zero);

					bOut = _In[0];
					bInBuf[iNumPos++] = bOut;

					if (iNumPos > 875)
					{
						sTemp += System.Text.Encoding.UTF7.GetString(bInBuf);
						iNumPos = 0;
					}
				}

				sTemp += System.Text.Encoding.UTF7.GetString(bInBuf);
				sData = _CurData.Split(']');
				sTemp = sData[0];
				sTemp = sTemp.Replace("\0", "");

				if (iUsbStatus != 0)
				{
					iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);
					return 1;
				}

			}
			// The device is closed on every return, so the next exchange must open it again; 1 is
			// returned only for a USB error in the path above.
			iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);
			return 0;
		}

		/// <summary> Send command to occlink device and parse the response and return the pure
		/// response data
		/// </summary>
		/// <returns> Response Data</returns>
		public string SendOutCmdRecResponse(bool _sendCmd, byte[] _Cmd)
		{
			string sResp = " ";

			sResp = "                                                                                                                                                                                                ";
			Error = tData.eError.None;

			sPktPrtl = "";

			try
			{
				sMiles = "100";

				sPktPrtl += ".";

				if (_sendCmd == true)
				{
					sMiles = "110";

					sPktPrtl += ".";
					//..............Set up command string to be sent
					uiNumBytesInQueue = 0;
					uiQueueStatus = 0;

					iUsbStatus = SIUSBXP.SI_SetTimeouts(3000, 3000);

					iUsbStatus = SIUSBXP.SI_Open(UsbDevice.uiSelectedDeviceIdx, ref hUsbDevice);

					FlushUsbBuffer();

					sMiles = "150";

					sPktPrtl += ".";

					// This always sends ciCmdStringSz (6) bytes, so a three-byte command like [O]
					// goes out followed by whatever the array holds after its closing bracket.
					iUsbStatus = SIUSBXP.SI_Write(hUsbDevice, _Cmd, tUSBCmds.ciCmdStringSz, ref uiBytesSucceed, IntPtr.Zero);

					if ((uiBytesSucceed != tUSBCmds.ciCmdStringSz) || (iUsbStatus != 0))
					{
						Error = tData.eError.RequestingData;
						sMiles = "***Error - Successfully wrote " + Convert.ToString(uiBytesSucceed) + " out of " + Convert.ToString(uiBytesReadRequest) + ".";
						iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);
						return sResp;
					}
				}


				// With _sendCmd false nothing is opened, flushed or written; ReadData just takes
				// the next frame on the current handle.
				if (ReadData(out sResp) > 0)
				{
					Error = tData.eError.RequestingData;
				}

			}
			catch (Exception e)
			{
				iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);
				sError = e.Message;
			}

			//return the response from incident
			return sResp;
		}

		public int SigStrength()
		{
			int iSigStrength = 0;

			string sData = "                                       ";
			string sChar = " ";
			int i = 15;
			byte[] _In = new byte[i];
			uiBytesSucceed = 0;

			sChar = "";
			uiBytesReadRequest = 3;
			// There is no try limit; the loop ends only when a reply starting with '[' has been
			// read.
			while (sChar != "[")
			{
				uiNumBytesInQueue = 0;
				uiQueueStatus = 0;
				// Reads on the current handle, so the device must already be open; it is left open
				// on return.
				iUsbStatus = SIUSBXP.SI_Read(hUsbDevice, _In, uiBytesReadRequest, ref uiBytesSucceed, IntPtr.Zero);

				if ((uiBytesSucceed != uiBytesReadRequest) || (iUsbStatus != 0))
				{
					// After a short read or error the device is closed, given 500 ms, reopened and
					// read again.
					iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);
					Thread.Sleep(500);

					iUsbStatus = SIUSBXP.SI_SetTimeouts(5000, 10000);
					iUsbStatus = SIUSBXP.SI_Open(UsbDevice.uiSelectedDeviceIdx, ref hUsbDevice);
					Thread.Sleep(500);
				}

				sData = System.Text.Encoding.UTF7.GetString(_In);
				sChar = sData.Substring(0, 1);
				if (sChar != "[")
				{
					while ((_In[0] != 93) && (iUsbStatus == 0))
					{
						iUsbStatus = SIUSBXP.SI_Read(hUsbDevice, _In, 1, ref uiBytesSucceed, IntPtr.Zero);
					}

					if (iUsbStatus != 0)
					{
						iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);
						Thread.Sleep(500);

						iUsbStatus = SIUSBXP.SI_SetTimeouts(5000, 10000);
						iUsbStatus = SIUSBXP.SI_Open(UsbDevice.uiSelectedDeviceIdx, ref hUsbDevice);
						Thread.Sleep(500);
					}
				}
			}

			try
			{

				// The digit after '['; e.g. "[7]" gives 7, and a non-digit gives -99.
				sChar = sData.Substring(1, 1);
				iSigStrength = Convert.ToInt32(sChar);
			}
			catch (Exception )
			{
				iSigStrength = -99;
			}

			return iSigStrength;

		}

		public int TimeRead(out string _Date, out string _Time)
		{
			uint iBufSize = 25; //Modify this size to accomodate the largest expected packet

			string sData = "                                       ";
			byte[] _In = new byte[iBufSize];
			uiBytesSucceed = 0;
			sTemp = "";
			// Reads 21 bytes, the length of a "[MM/DD/YYYY hh:mm:ss]" frame.
			uiBytesReadRequest = iBufSize - 4;
			_Date = "";
			_Time = "";

			iUsbStatus = SIUSBXP.SI_SetTimeouts(5000, 10000);
			iUsbStatus = SIUSBXP.SI_Open(UsbDevice.uiSelectedDeviceIdx, ref hUsbDevice);

			while (sTemp != "[")
			{
				uiNumBytesInQueue = 0;
				uiQueueStatus = 0;
				iUsbStatus = SIUSBXP.SI_Read(hUsbDevice, _In, uiBytesReadRequest, ref uiBytesSucceed, IntPtr.Zero);

				if ((uiBytesSucceed != uiBytesReadRequest) || (iUsbStatus != 0))
				{
					iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);
					Thread.Sleep(500);

					// The 'c' command is sent, on a handle of its own, before the device is
					// reopened for reading; if it cannot be written the method returns 1.
					if (CmdSendOneByteCommand((byte)'c') > 0)
					{
						iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);
						return 1;
					}

					iUsbStatus = SIUSBXP.SI_SetTimeouts(5000, 10000);
					iUsbStatus = SIUSBXP.SI_Open(UsbDevice.uiSelectedDeviceIdx, ref hUsbDevice);
					Thread.Sleep(500);
				}

				sData = System.Text.Encoding.UTF7.GetString(_In);
				sTemp = sData.Substring(0, 1);
				if (sTemp != "[")
				{
					while ((_In[0] != 93) && (iUsbStatus == 0))
					{
						iUsbStatus = SIUSBXP.SI_Read(hUsbDevice, _In, 1, ref uiBytesSucceed, IntPtr.Zero);
					}

					if (iUsbStatus != 0)
					{
						iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);
						Thread.Sleep(500);

						if (CmdSendOneByteCommand((byte)'c') > 0)
						{
							iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);
							return 1;
						}
						iUsbStatus = SIUSBXP.SI_SetTimeouts(5000, 10000);
						iUsbStatus = SIUSBXP.SI_Open(UsbDevice.uiSelectedDeviceIdx, ref hUsbDevice);
						Thread.Sleep(500);
					}
				}
			}
			
			//DateTimeLng from "[07/21/2010, 12:43:11]"
			_Date = sData.Substring(1, 10);
			// The date is characters 1 to 10 and the time 12 to 19; e.g. "[MM/DD/YYYY hh:mm:ss]"
			// gives "MM/DD/YYYY" and "hh:mm:ss".
			_Time = sData.Substring(12, 8);
			
			iUsbStatus = SIUSBXP.SI_Close(hUsbDevice);
			return 0;
		}
	}

}
