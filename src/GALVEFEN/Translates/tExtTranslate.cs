using System;
using System.Windows.Forms;
using System.Text;
using System.IO;

namespace GALVEFEN.Translates
{
    public class tExtTranslate
    {
        #region regexes
        #region Class declarations
        /// <summary>
        /// Decodes one data item: a text line in sDataIn or a binary datagram in bDataBuf. Fields
        /// are reused across Format calls and hold the last values decoded.
        /// </summary>
        protected class tExtData
        {
            private byte[] bAsc, bDataBuf;

            private int iAnt;
            private int iByte;
            private int iCode;
            private int iFreq;
            private int iHr;
            private int iLowFreq;
            private int iMinute;
            private int iMort;
            private int iNumMatch;
            private int iPrevHr;                    // For RDP
            private int iPrevMin;                   // For RDP
            private int iSign;
            private int iSignal;

            public int iFormatType;

            private string sDataIn;
            private string sDataOut;
            private string sByte;
            private string sMort;

            private Encoding ascii = Encoding.ASCII;

            /// <summary>
            /// This is for text lines only; bDataBuf stays null here.
            /// </summary>
            public tExtData(string sDataLine)
            {
                sDataIn = sDataLine;
            }

            /// <summary>
            /// This is for binary datagrams only. iPrevHr and iPrevMin live on the instance, so the
            /// minute check in FormatR4500C_RUDICS compares only against earlier Format calls on
            /// this same object.
            /// </summary>
            public tExtData(byte[] _DataBuf)
            {
                bDataBuf = _DataBuf;
                iPrevHr = 0;
                iPrevMin = 0;
            }

            private bool DataLenOk(int iOkLen)
            {
                // The line length must match the layout exactly. On a mismatch the error text is
                // appended and no fields are decoded, so a GOES line gives "<prefix>,*** Error
                // incomplete sentence: <line>".
                if (sDataIn.Length != iOkLen)
                {
                    sDataOut += "*** Error incomplete sentence: " + sDataIn;
                    return false;
                }
                else
                {
                    return true;
                }
            }

            /// <summary>
            /// iType is an eFormatTypes value. iFormatType is stored first because
            /// FormatR4500S_GOES_Temp9Char reads it to choose the temperature scaling.
            /// </summary>
            public string Format(int iType, string sPrefix)
            {
                sDataOut = "";
                iFormatType = iType;

                switch (iType)
                {
                    case (int)eFormatTypes.GOES_R4500C:     // Begin GOES R4500C - No Matching Period
                        sDataOut = sPrefix + ",";
                        if (DataLenOk(9))
                            sDataOut += FormatR4500C_GOES;
                        break;
                    case (int)eFormatTypes.GOES_R4500S_FixedPeriodMatching:     // Begin GOES R4500S - Matching Period
                        sDataOut = sPrefix + ",";
                        if (DataLenOk(9))
                            sDataOut += FormatR4500S_GOES_FixedPeriodMatching;
                        break;
                    case (int)eFormatTypes.GOES_R4500S_Altitude:
                    case (int)eFormatTypes.GOES_R4500S_Depth:
                    case (int)eFormatTypes.GOES_R4500S_Period:
                        sDataOut = sPrefix + ",";
                        if (DataLenOk(10))
                            sDataOut += FormatR4500S_GOES_VariableRateNonTemperature;
                        break;
                    case (int)eFormatTypes.GOES_R4500S_Tmp_1:
                    case (int)eFormatTypes.GOES_R4500S_Tmp_2:
                    case (int)eFormatTypes.GOES_R4500S_Tmp_3:
                        sDataOut = sPrefix + ",";
                        if (DataLenOk(9))
                            sDataOut += FormatR4500S_GOES_Temp9Char;
                        break;
                    case (int)eFormatTypes.GOES_R4500S_Tmp_4:
                        sDataOut = sPrefix + ",";
                        if (DataLenOk(10))
                            sDataOut += FormatR4500S_GOES_Temp10Char;
                        break;
                    // RDP records put the fields first and the prefix last. An empty decoder
                    // result stays empty so callers skip the line, but an incomplete line still
                    // gets the prefix after its error text.
                    case (int)eFormatTypes.RDP_R4500C:     // Begin RDP R4500C - no Data Tag
                        if (DataLenOk(15))
                            sDataOut = FormatR4500C_RDP;
                        if (sDataOut != "")
                            sDataOut += "," + sPrefix;
                        break;
                    case (int)eFormatTypes.RDP_R4500C_DataTag:     // Begin RDP R4500C - Data Tag
                        if (DataLenOk(15))
                            sDataOut = FormatR4500C_RDP_DataTag;
                        if (sDataOut != "")
                            sDataOut += "," + sPrefix;
                        break;
                    case (int)eFormatTypes.RDP_R4500S:    // Begin RDP R4500S
                        if (DataLenOk(15))
                            sDataOut = FormatR4500S_RDP;
                        if (sDataOut != "")
                            sDataOut += "," + sPrefix;
                        break;
                    // Binary datagrams use a fixed 25-byte buffer, so no length check is made.
                    case (int)eFormatTypes.RDP_RUDICS_R4500C:    // Begin RUDICS R4500C
                        sDataOut = sPrefix + ",";
                        sDataOut += FormatR4500C_RUDICS;
                        break;
                    case (int)eFormatTypes.RDP_RUDICS_R4500S_FixedPerioMatching:    // Begin RUDICS R4500S
                        sDataOut = sPrefix + ",";
                        sDataOut += FormatR4500S_RUDICS_FixedPeriodMatching;
                        break;
                    // These types write only the prefix and a separator; no fields are decoded.
                    case (int)eFormatTypes.RDP_RUDICS_R4500S_Altitude:
                    case (int)eFormatTypes.RDP_RUDICS_R4500S_Depth:
                    case (int)eFormatTypes.RDP_RUDICS_R4500S_Period:
                        sDataOut = sPrefix + ",";
                        break;
                    case (int)eFormatTypes.RDP_RUDICS_R4500S_Tmp_1:
                    case (int)eFormatTypes.RDP_RUDICS_R4500S_Tmp_2:
                    case (int)eFormatTypes.RDP_RUDICS_R4500S_Tmp_3:
                        sDataOut = sPrefix + ",";
                        break;
                    case (int)eFormatTypes.RDP_RUDICS_R4500S_Tmp_4:
                        sDataOut = sPrefix + ",";
                        break;
                }
                return sDataOut;
            }

            private string FormatR4500C_GOES
            {
                get
                {
                    /* From R4500CMatchingPeriod.pdf:
                        - Byte 0 bits 0-5 are freq bits 9-14
                        - Byte 1 bits 0-5 are freq bits 3-8
                        - Byte 2 bits 0-3 is frequency bits 0-2 followed by:
                        - Byte 2 bits 4-5 - spare bits
                        - Byte 2 bit 6 & Byte 3 bit 0 - DCP transmission code
                        - Byte 3 bits 1-5, satellite ID code
                        - Byte 4 bits 0-4, signal level
                        - Byte 5 bits 0-4 signal level
                        - Byte 5 bits 5-6 - spare bits
                        - Byte 5 bit 7 and Byte 6 bit 0 are # of matches
                        - Byte 6 bits 1-5 are # of matches
                        - Byte 7 bits 0-4 are the hour of the day
                        - Byte 7 bits 5-6 are spare bits
                        - Byte 8 bits 0-5 are the minutes of the day
                    */

                    sByte = sDataIn.Substring(0, 1);
                    // Each character carries a 6-bit value in its ASCII code, and % 64 keeps those
                    // bits. Characters outside ASCII come out as '?' (63).
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iFreq = (iByte % 64) * 256;
                    sByte = sDataIn.Substring(1, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iFreq += (iByte % 64) * 4;
                    sByte = sDataIn.Substring(2, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    // Frequency = (c0 % 64) * 256 + (c1 % 64) * 4 + (c2 % 64) / 16, plus sLowFreq
                    // thousands. Low six bits 1, 2, 48 with sLowFreq "150" give 256 + 8 + 3 +
                    // 150000 = 150267.
                    iFreq += iByte % 64 / 16;
                    iAnt = (iByte % 16 / 4);
                    iCode = (iByte % 4) * 64;
                    // Int32.Parse throws on a null or non-numeric sLowFreq, and the caller's catch
                    // turns that into Status.
                    iFreq += Int32.Parse(sLowFreq) * 1000;
                    sByte = sDataIn.Substring(3, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iCode += (iByte % 64);
                    sByte = sDataIn.Substring(4, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    // Signal = (c4 % 32) * 8 + bits 3-5 of c5.
                    iSignal = (iByte % 32) * 8;
                    sByte = sDataIn.Substring(5, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iSignal += (iByte / 8) % 8;
                    // Matches = bits 0-1 of c5 * 64 + (c6 % 64).
                    iNumMatch = (iByte % 4) * 64;
                    sByte = sDataIn.Substring(6, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iNumMatch += (iByte % 64);
                    sByte = sDataIn.Substring(7, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iHr = iByte % 32;
                    sByte = sDataIn.Substring(8, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iMinute = iByte % 64;

                    // The order is frequency, code, antenna, signal, hour:minute, matches. Minutes
                    // are not padded, so 7:05 prints as 7:5.
                    sDataOut = String.Format("{0},{1},{2},{3},{4}:{5},{6}",
                        iFreq, iCode, iAnt, iSignal, iHr, iMinute, iNumMatch);

                    return sDataOut;
                }
            }

            private string FormatR4500C_RUDICS
            {
                get
                {
                    // Several bytes carry marker bits that must hold. The first failed check
                    // returns what has been decoded so far, '*' for the rest, and a stage number
                    // (1, 2, 3, 5 or 7) as the last field.
                    iLowFreq = Convert.ToInt32(sLowFreq); iLowFreq *= 1000;
                    iByte = bDataBuf[0];
                    int iFuture = iByte / 128;
                    // First byte of a datagram is always > 128
                    if (iFuture != 1)
                    {
                        sDataOut = String.Format("{0}***,**,*,***,**:**,***,1", sLowFreq);

                        return sDataOut;
                    }
                    // Frequency = (b0 % 128) * 64 + b1 / 4 + sLowFreq * 1000, where b1 % 4 must be
                    // 1. For example, 0x85, 0x29 and "150" give 320 + 10 + 150000 = 150330.
                    iFreq = (iByte % 128) * 64;
                    iByte = bDataBuf[1] % 4;
                    // Not always present
                    if (iByte != 1)
                    {
                        iFreq += iLowFreq;  // Don't know what upper frequency is
                        sDataOut = String.Format("{0},**,*,***,**:**,***,2", iFreq);

                        return sDataOut;
                    }
                    iByte = bDataBuf[1] / 4;
                    iFreq += iByte;
                    iFreq += iLowFreq;

                    iByte = bDataBuf[2];
                    iFuture = iByte / 128;
                    // Needed 3rd byte is always > 128
                    if (iFuture != 1)
                    {
                        sDataOut = String.Format("{0},**,**,***,**:**,***,3", iFreq);

                        return sDataOut;
                    }
                    iCode = iByte % 128;
                    
                    // The whole byte is the signal level, 0-255.
                    iSignal = bDataBuf[3];

                    iHr = bDataBuf[4] % 32;
                    // The antenna is the top three bits and must be 1-7; it is printed one lower,
                    // as 0-6. The hour is the low five bits and must be 0-23.
                    iAnt = bDataBuf[4] / 32;
                    // iAnt should always be greater than 0
                    if (iAnt == 0 || iHr > 23)
                    {
                        sDataOut = String.Format("{0},{1},*,{2},**:**,***,5", iFreq, iCode, iSignal);

                        return sDataOut;
                    }
                    iAnt--;
                    iNumMatch = bDataBuf[5];
                    iMinute = bDataBuf[6] % 64;
                    // Mort is the top two bits: 1 gives "no", 2 gives "?" and 3 gives "yes". A
                    // value of 0 rejects the datagram.
                    iMort = bDataBuf[6] / 64;
                    // iMort is always greater than 0
                    String sMinute = iMinute.ToString("D2");
                    // A datagram is also rejected when the minute is above 59, or when it is more
                    // than ten below the last accepted minute in the same hour, such as 05 after
                    // 20.
                    if (iMort == 0 || iMinute > 59 || (iHr == iPrevHr && iMinute < iPrevMin - 10))
                    {
                        sDataOut = String.Format("{0},{1},{2},{3},{4}:**,{5},7", 
                            iFreq, iCode, iAnt, iSignal, iHr, iNumMatch);

                        return sDataOut;
                    }
                    // Only accepted datagrams update the previous time.
                    iPrevMin = iMinute;
                    iPrevHr = iHr;
                    if (iMort == 1)
                        sMort = "no";
                    else if (iMort == 2)
                        sMort = "?";
                    else if (iMort == 3)
                        sMort = "yes";
                    else
                        sMort = "err";
                        
                    // Unlike the other layouts, the minute here is zero-padded, so 7 prints as
                    // "07".
                    sDataOut = String.Format("{0},{1},{2},{3},{4}:{5},{6},{7}",
                        iFreq, iCode, iAnt, iSignal, iHr, sMinute, iNumMatch, sMort);

                    return sDataOut;
                }
            }

            private string FormatR4500C_RDP
            {
                get
                {
                    /* From R4500CNonMatchingPeriod.pdf:
                        - Byte 0 are bits 0-2 & 3-5 are freq bits 9-11
                        - Byte 1 bits 0-5 are freq bits 5-10
                        - Byte 2 bits 0 and 1 are freq bits 3-4, followed by:
                        - Byte 2 bit 2 - spare
                        - Byte 2 bit 3 - 4500C flag: only reporting 8th byte, not 9th
                        - Byte 2 bits 4 & 5 are freq bit 2 & DOT (DCP Output Transmission code)
                        - Byte 3 bits 0-5 are DOT & freq bit 1
                        - Byte 4 bits 0-5 are signal level
                        - Byte 5 bit 0-3 are signal level
                        - Byte 5 bits 4-5 are # of matches
                        - Byte 6 bits 0-2 & 3-5 are remaining bits of # of matches
                        - Byte 7 bits 0 & 3-5 are day of year
                        - Byte 7 bits 1-2 are bits 5-6 of age cutoff
                        - Byte 8 bits 0 and 3-5 are month
                        - Byte 8 bits 1-2 are bits 7-8 of age cutoff
                        - Byte 9 bits 0-2 are day
                        - Byte 9 bit 3-5 are last 4 bits of age cutoff
                        - Byte 10 bits 0 & 3-5 are bits 2-4 of year
                        - Byte 10 bits 1-2 are bits 11-12 of age cutoff
                        - Byte 11 bits 0-2 are bits 0-1 of age cutoff, followed by:
                        - Byte 11 bit 3-5 are tens of year
                        - Byte 12 bit 0 are reserved
                        - Byte 12 bit 1 is 0 for S or 1 for C 
                        - Byte 12 bit 2 is 0 for 300 baud or 1 for 100 baud
                        - Byte 13 bit 2-5 are Antenna
                        - Byte 13 bit 0-1 assembled with 14 bits 0-5
                        - Byte 14 bit 0-5 are # of matches
                    */

                    // Decryption reference:
                    // http://hydrology.nws.noaa.gov/pub/at2/at2man/Duplex_tech.txt

                    sByte = sDataIn.Substring(0, 1);
                    // Bits 3-5 of the first character are the day type tested at the end.
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    int iDayType = iByte / 8;
                    iDayType %= 8;
                    // Frequency = (c0 % 8) * 1024 + (c1 % 64) * 16 + (c2 % 64) / 4, plus sLowFreq
                    // thousands. Low bits 2, 5, 12 give 2048 + 80 + 3 = 2131.
                    iFreq = (iByte % 8) * 1024;
                    sByte = sDataIn.Substring(1, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iFreq += (iByte % 64) * 16;
                    sByte = sDataIn.Substring(2, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iFreq += (iByte % 64) / 4;
                    int iFmt = (iByte % 4) / 2;
                    iCode = (iByte % 2) * 64;
                    iFreq += Int32.Parse(sLowFreq) * 1000;
                    sByte = sDataIn.Substring(3, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iCode += (iByte % 64);
                    sByte = sDataIn.Substring(4, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    // Signal = (c4 % 64) * 4 + bits 4-5 of c5.
                    iSignal = (iByte % 64) * 4;
                    sByte = sDataIn.Substring(5, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iSignal += (iByte / 16) % 4;
                    int iCutOff = (iByte % 4) * 64;
                    sByte = sDataIn.Substring(6, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iCutOff += (iByte % 64) / 8;
                    int iDay = (iByte % 8) * 64;
                    sByte = sDataIn.Substring(7, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iDay += (iByte % 64);
                    sByte = sDataIn.Substring(8, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    int iType = (iByte % 64) / 16;      // NEW CODE - 11/19/10
                    int iMonth = (iByte % 8) * 4;
                    sByte = sDataIn.Substring(9, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iMonth += (iByte / 16) % 4;
                    int iYearTen = (iByte % 16 / 4) * 4;
                    int iQuarterDay = (iByte % 4) * 16;
                    sByte = sDataIn.Substring(10, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iQuarterDay += (iByte % 64) / 4;
                    int iYear = (iByte % 4) * 64;
                    iYearTen += (iByte % 4) * 64;
                    sByte = sDataIn.Substring(11, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iYearTen += (iByte % 64);
                    iYear += (iByte % 64);
                    sByte = sDataIn.Substring(12, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    int iTest = (iByte / 4) % 2;
                    int iRate = (iByte / 8) % 2;
                    sByte = sDataIn.Substring(13, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iAnt = (iByte % 64) / 4;
                    iNumMatch = (iByte % 4) * 64;
                    sByte = sDataIn.Substring(14, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iNumMatch += (iByte % 64);

                    // Day type 4 returns an empty string. Otherwise nine values fill the first
                    // nine RDP_C columns in order, and Format appends the voltage under Volts.
                    if (iDayType == 4) // NEW CODE - 11/19/10
                        sDataOut = "";      // This must be a min/max temp logger
                    else
                        sDataOut = String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8}",
                            iDay, iMonth, iQuarterDay, iAnt, iFreq, iCode, iSignal, iNumMatch, iYear);

                    return sDataOut;
                }
            }
            private string FormatR4500C_RDP_DataTag
            {
                get
                {
                    /* From R4500CDataTag.pdf:
                        - Byte 0 are bits 0-2 & 3-5 are freq bits 9-11
                        - Byte 1 bits 0-5 are freq bits 5-10
                        - Byte 2 bits 0 and 1 are freq bits 3-4, followed by:
                        - Byte 2 bit 2 - spare
                        - Byte 2 bit 3 - 4500C flag: only reporting 8th byte, not 9th
                        - Byte 2 bits 4 & 5 are freq bit 2 & DOT (DCP Output Transmission code)
                        - Byte 3 bits 0-5 are DOT & freq bit 1
                        - Byte 4 bits 0-5 are signal level
                        - Byte 5 bit 0-3 are signal level
                        - Byte 5 bits 4-5 are # of matches
                        - Byte 6 bits 0-2 & 3-5 are remaining bits of # of matches
                        - Byte 7 bits 0 & 3-5 are day of year
                        - Byte 7 bits 1-2 are bits 5-6 of age cutoff
                        - Byte 8 bits 0 and 3-5 are month
                        - Byte 8 bits 1-2 are bits 7-8 of age cutoff
                        - Byte 9 bits 0-2 are day
                        - Byte 9 bit 3-5 are last 4 bits of age cutoff
                        - Byte 10 bits 0 & 3-5 are bits 2-4 of year
                        - Byte 10 bits 1-2 are bits 11-12 of age cutoff
                        - Byte 11 bits 0-2 are bits 0-1 of age cutoff, followed by:
                        - Byte 11 bit 3-5 are tens of year
                        - Byte 12 bit 0 are reserved
                        - Byte 12 bit 1 is 0 for S or 1 for C 
                        - Byte 12 bit 2 is 0 for 300 baud or 1 for 100 baud
                        - Byte 13 bit 3 is 0 for Data Tag 1 or 1 for Data Tag 2
                        - Byte 13 bit 4-5 are first 2 bits of Antenna
                        - Byte 13 bit 2-5 are Antenna (along w/prev)
                        - Byte 13 bit 0-1 assembled with 14 bits 0-5
                        - Byte 14 bit 0-5 are the last 2 bits of antenna,
                          followed by # of matches
                    */

                    // Decryption reference:
                    // http://hydrology.nws.noaa.gov/pub/at2/at2man/Duplex_tech.txt

                    sByte = sDataIn.Substring(0, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    int iDayType = iByte / 8;
                    iDayType %= 8;
                    iFreq = (iByte % 8) * 1024;
                    sByte = sDataIn.Substring(1, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iFreq += (iByte % 64) * 16;
                    sByte = sDataIn.Substring(2, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iFreq += (iByte % 64) / 4;
                    int iFmt = (iByte % 4) / 2;
                    iCode = (iByte % 2) * 64;
                    iFreq += Int32.Parse(sLowFreq) * 1000;
                    sByte = sDataIn.Substring(3, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iCode += (iByte % 64);
                    sByte = sDataIn.Substring(4, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iSignal = (iByte % 64) * 4;
                    sByte = sDataIn.Substring(5, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iSignal += (iByte / 16) % 4;
                    int iCutOff = (iByte % 4) * 64;
                    sByte = sDataIn.Substring(6, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iCutOff += (iByte % 64) / 8;
                    int iDay = (iByte % 8) * 64;
                    sByte = sDataIn.Substring(7, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iDay += (iByte % 64);
                    sByte = sDataIn.Substring(8, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    int iType = (iByte % 64) / 16;      // NEW CODE - 11/19/10
                    int iMonth = (iByte % 8) * 4;
                    sByte = sDataIn.Substring(9, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iMonth += (iByte / 16) % 4;
                    int iYearTen = (iByte % 16 / 4) * 4;
                    int iQuarterDay = (iByte % 4) * 16;
                    sByte = sDataIn.Substring(10, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iQuarterDay += (iByte % 64) / 4;
                    int iYear = (iByte % 4) * 64;           // 3rd Year bit
                    sByte = sDataIn.Substring(11, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iYear += (iByte % 64);
                    sByte = sDataIn.Substring(12, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    int iTest = (iByte / 4) % 2;
                    int iRate = (iByte / 8) % 2;
                    sByte = sDataIn.Substring(13, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iAnt += (iByte % 64) / 16;
                    iNumMatch = (iByte % 16) * 16;
                    sByte = sDataIn.Substring(14, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iNumMatch += (iByte % 64) / 4;

                    // iFmt is bit 1 of character 2. When it is set, the day type plus one fills
                    // Data Type; otherwise an empty trailing field keeps ten values ahead of the
                    // voltage.
                    if (iDayType == 4) // NEW CODE - 11/19/10
                        sDataOut = "";      // This must be a min/max temp logger
                    else if (iFmt == 1)
                        sDataOut = String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}",
                            iDay, iMonth, iQuarterDay, iAnt, iFreq, iCode, iSignal, iNumMatch, iYear, (iDayType + 1));
                    else
                        sDataOut = String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},",   // Note: Extra comma
                            iDay, iMonth, iQuarterDay, iAnt, iFreq, iCode, iSignal, iNumMatch, iYear);

                    return sDataOut;
                }
            }

            private string FormatR4500S_RDP
            {
                get
                {
                    /* From R4500SNonMatchingPeriod.pdf:
                        - Byte 0 are bits 0-2 & 3-5 are freq bits 9-11
                        - Byte 1 bits 0-5 are freq bits 5-10
                        - Byte 2 bits 0-1 are freq bits 3-4 followed by
                        - Byte 2 bit 2 spare bit
                        - Byte 2 bit 3 is 0 or 'S' flag indicating 8 or 9 byte transmission
                        - Byte 2 bits 4-5 are freq bit 2 & DCP output transmission code bit 0
                        - Byte 3 bits 0-5 are DCP output transmission code bits 1-6
                        - Byte 4 bits 0-5 are 1/100's noise level
                        - Byte 5 bits 0-1 are remaining 1/100's noise level bits
                        - Byte 5 bits 2-5 are data value bits 14-11
                        - Byte 6 bits 0-2 & 3-5 are data value bits 10-5
                        - Byte 7 bit 0 spare
                        - Byte 7 bits 1-5 are data value bits 4-0
                        - Byte 8 bits 0-3 are transmission time in seconds
                        - Byte 8 bits 4-5 is data value bits 19-18
                        - Byte 9 bits 0-3 are data value bits 17-14
                        - Byte 9 bits 4-5 are age cutoff hours
                        - Byte 10 bit 0 are age cutoff hours (1 bit), followed by: 
                        - Byte 10 bit 1-5 are age cutoff hours and tenths of hours
                        - Byte 11 bit 0-1 are age cutoff hours, followed by: 
                        - Byte 11 bits 2-5 are day of year
                        - Byte 12 bits 0-2 are age cutoff min & tenths portion, followed by:
                        - Byte 12 bit 3-5 are unit IDs
                        - Byte 13 is the Antenna ID (1-10)
                          *Byte 13 bits 14-15 are bits 2-3 of the Frequency
                        
                        Note: we are currently ignoring fractional bits, 13-15 of the frequency,
                              spare bits (2), and number of pulses (there are none)
                    */

                    // Decryption reference:
                    // http://hydrology.nws.noaa.gov/pub/at2/at2man/Duplex_tech.txt

                    sByte = sDataIn.Substring(0, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    int iDayType = iByte / 8;
                    iDayType %= 8;
                    iFreq = (iByte % 8) * 1024;
                    sByte = sDataIn.Substring(1, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iFreq += (iByte % 64) * 16;
                    sByte = sDataIn.Substring(2, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iFreq += (iByte % 64) / 4;
                    iSignal = (iByte % 4) * 64;
                    iFreq += Int32.Parse(sLowFreq) * 1000;
                    sByte = sDataIn.Substring(3, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iSignal += (iByte % 64);
                    sByte = sDataIn.Substring(4, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    // Noise = bit 5 of c4 * 256 + (c5 % 16) * 16 + (c6 % 64) / 4.
                    int iNoise = ((iByte % 64) / 32) * 256;
                    int iData = iByte % 32;
                    sByte = sDataIn.Substring(5, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iNoise += (iByte % 16) * 16;
                    sByte = sDataIn.Substring(6, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iData = (iByte % 4);
                    iNoise += (iByte % 64) / 4;
                    sByte = sDataIn.Substring(7, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    int iYear = (iByte % 32);
                    sByte = sDataIn.Substring(8, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    int iAgeCutoff = (iByte % 64);
                    sByte = sDataIn.Substring(9, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    sByte = sDataIn.Substring(10, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iAnt = (iByte % 64) / 4;
                    int iPulses = (iByte % 4) * 64;
                    sByte = sDataIn.Substring(11, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iPulses += (iByte % 64);
                    sByte = sDataIn.Substring(12, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    int iPulseRate = (iByte % 64) * 4;
                    sByte = sDataIn.Substring(13, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iPulseRate += (iByte % 64) / 16;
                    int iMatches = (iByte % 16) * 16;
                    sByte = sDataIn.Substring(14, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iMatches += (iByte % 16);

                    // "NA" fills Converted Data, and the voltage from Format makes eleven fields,
                    // matching the RDP_S definitions.
                    sDataOut = String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},NA",
                        iNoise, iYear, iAgeCutoff, iAnt, iFreq, iSignal, iPulses, iPulseRate, iMatches);

                    return sDataOut;
                }
            }

            private string FormatR4500S_GOES_FixedPeriodMatching
            {
                get
                {
                    /* From R4500SMatchingPeriod.pdf:
                        - Byte 0 are bits 0-2 & 3-5 are freq bits 9-11
                        - Byte 1 bits 0-5 are freq bits 5-10
                        - Byte 2 bits 0-1 are freq bits 3-4 followed by:
                        - Byte 2 bit 2 spares
                        - Byte 2 bits 3-5 are dcp transmission code bits 1-3
                        - Byte 3 bits 0-3 are dcp transmission codes bits 4-7 followed by:
                        - Byte 3 bit 4 & 5 are 4500S flag
                        - Byte 4 bit 0-5 are Antenna followed by:
                        - Byte 5 bits 0-5 are signal level followed by:
                        - Byte 6 bits 0-3 are signal level followed by:
                        - Byte 6 bit 4 is data bad flag
                        - Byte 6 bit 5 is dcp transmission code bit 8
                        - Byte 7 bit 0 is data bad flag followed by:
                        - Byte 7 bits 1-5 are data value bits 5-1
                        - Byte 8 bits 0-5 are data value bits 0-6
                    */

                    // Decryption reference:
                    // http://hydrology.nws.noaa.gov/pub/at2/at2man/Duplex_tech.txt

                    sByte = sDataIn.Substring(0, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    // This uses the same frequency packing as FormatR4500C_GOES.
                    iFreq = (iByte % 64) * 256;
                    sByte = sDataIn.Substring(1, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iFreq += (iByte % 64) * 4;
                    sByte = sDataIn.Substring(2, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iFreq += iByte % 64 / 16;
                    // The antenna is bits 1-3 of c2, giving 0-7.
                    iAnt = (iByte % 16 / 2);
                    iCode = (iByte % 2) * 128;
                    iFreq += Int32.Parse(sLowFreq) * 1000;
                    sByte = sDataIn.Substring(3, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iCode += (iByte % 64) * 2;
                    sByte = sDataIn.Substring(4, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iCode += (iByte % 64) / 32;
                    iSignal = (iByte % 32) * 4;
                    sByte = sDataIn.Substring(5, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    // The signal level is raised by 40. Bits 10 (from c4) and 2 (from c5) give 40
                    // + 2 + 40 = 82.
                    iSignal += (iByte / 16) % 4 + 40;
                    iNumMatch = (iByte % 16) * 16;
                    sByte = sDataIn.Substring(6, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iNumMatch += (iByte % 64) / 4;
                    // Bits 0-1 of c6 and bit 5 of c7 form a 0-7 value that is printed under Noise
                    // Ind.
                    int iTemperature = (iByte % 4) * 2;      // Temperature bad flag
                    sByte = sDataIn.Substring(7, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iTemperature += (iByte % 64) / 32;
                    iHr = iByte % 32;
                    sByte = sDataIn.Substring(8, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iMinute = iByte % 64;

                    // Seven values follow the three prefix fields and fill the fixed-period
                    // columns; the code lands under Pulse Rate.
                    sDataOut = String.Format("{0},{1},{2},{3},{4},{5},{6}:{7}",
                        iFreq, iCode, iAnt, iSignal, iNumMatch, iTemperature, iHr, iMinute);

                    return sDataOut;
                }
            }

            private string FormatR4500S_GOES_VariableRateNonTemperature
            {
                get
                {
                    /* From R4500SMatchingPeriod.pdf:
                        - Byte 0 are bits 0-2 & 3-5 are freq bits 9-11
                        - Byte 1 bits 0-5 are freq bits 5-10
                        - Byte 2 bits 0-1 are freq bits 3-4 followed by:
                        - Byte 2 bit 2 spares
                        - Byte 2 bits 3-5 are dcp transmission code bits 1-3
                        - Byte 3 bits 0-3 are dcp transmission codes bits 4-7 followed by:
                        - Byte 3 bit 4 is the 8/9 flag
                        - Byte 3 bit 5 is dcp transmission code bit 8
                        - Byte 4 bit 0-5 are Antenna followed by:
                        - Byte 5 bits 0-5 are signal level followed by:
                        - Byte 6 bits 0-3 are signal level followed by:
                        - Byte 6 bit 4 is data bad flag
                        - Byte 6 bit 5 is dcp transmission code bit 8
                        - Byte 7 bit 0 is data bad flag followed by:
                        - Byte 7 bits 1-5 are data value bits 5-1
                        - Byte 8 bits 0 is data value bit 0 followed by:
                        - Byte 8 bits 1-3 spare
                        - Byte 8 bit 3-5 are age cutoff hours
                        - Byte 9 bits 0-5 are age cutoff minutes
                    */

                    // Decryption reference:
                    // http://hydrology.nws.noaa.gov/pub/at2/at2man/Duplex_tech.txt

                    sByte = sDataIn.Substring(0, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iFreq = (iByte % 64) * 256;
                    sByte = sDataIn.Substring(1, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iFreq += (iByte % 64) * 4;
                    sByte = sDataIn.Substring(2, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iFreq += iByte % 64 / 16;
                    iAnt = (iByte % 16 / 2);
                    iCode = (iByte % 2) * 128;
                    iFreq += Int32.Parse(sLowFreq) * 1000;
                    sByte = sDataIn.Substring(3, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iCode += (iByte % 64) * 2;
                    sByte = sDataIn.Substring(4, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iCode += (iByte % 64) * 8;
                    sByte = sDataIn.Substring(5, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iCode += (iByte % 64) / 8;
                    iSignal = (iByte % 8) * 16;
                    sByte = sDataIn.Substring(6, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    // The signal is raised by 40, as in the fixed-period layout.
                    iSignal += (iByte / 4) % 16 + 40;
                    iNumMatch = (iByte % 4) * 64;
                    sByte = sDataIn.Substring(7, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iNumMatch += (iByte % 64);
                    sByte = sDataIn.Substring(8, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iHr = iByte % 32;
                    sByte = sDataIn.Substring(9, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iMinute = iByte % 64;

                    // There is no noise field here; the hour and minute follow the match count
                    // directly.
                    sDataOut = String.Format("{0},{1},{2},{3},{4},{5}:{6}",
                        iFreq, iCode, iAnt, iSignal, iNumMatch, iHr, iMinute);

                    return sDataOut;
                }
            }

            private string FormatR4500S_GOES_Temp9Char
            {
                get
                {
                    /* From R4500STemperature.pdf:
                        - Byte 0 are bits 0-2 & 3-5 are freq bits 9-11
                        - Byte 1 bits 0-5 are freq bits 5-10
                        - Byte 2 bits 0-1 are freq bits 3-4 followed by:
                        - Byte 2 bit 2 spares
                        - Byte 2 bits 3-5 are dcp transmission code bits 1-3
                        - Byte 3 bits 0-3 are dcp transmission codes bits 4-7 followed by:
                        - Byte 3 bit 4 & 5 are 4500S flag
                        - Byte 4 bit 0-5 are Antenna followed by:
                        - Byte 5 bits 0-5 are signal level followed by:
                        - Byte 6 bits 0-3 are signal level followed by:
                        - Byte 6 bit 4 is data bad flag
                        - Byte 6 bit 5 is dcp transmission code bit 8
                        - Byte 7 bit 0 is data bad flag followed by:
                        - Byte 7 bits 1-5 are data value bits 5-1
                        - Byte 8 bits 0-5 are data value bits 0-6
                    */

                    // Decryption reference:
                    // http://hydrology.nws.noaa.gov/pub/at2/at2man/Duplex_tech.txt

                    sByte = sDataIn.Substring(0, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iFreq = (iByte % 64) * 256;
                    sByte = sDataIn.Substring(1, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iFreq += (iByte % 64) * 4;
                    sByte = sDataIn.Substring(2, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iFreq += iByte % 64 / 16;
                    iAnt = (iByte % 16 / 2);
                    // The low bit of c2 sets the sign, which is applied after all the bits are
                    // gathered.
                    iCode = iByte % 2;
                    if (iCode != 0)
                        iSign = -1;
                    else
                        iSign = 1;
                    iFreq += Int32.Parse(sLowFreq) * 1000;
                    sByte = sDataIn.Substring(3, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iCode += (iByte % 64) * 16;
                    sByte = sDataIn.Substring(4, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iCode += (iByte % 64) / 4;
                    iSignal = (iByte % 4) * 32;
                    sByte = sDataIn.Substring(5, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iSignal += (iByte % 64) / 2 + 40;
                    iNumMatch = (iByte % 2) * 128;
                    sByte = sDataIn.Substring(6, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iNumMatch += (iByte % 64) * 2;
                    sByte = sDataIn.Substring(7, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iNumMatch += (iByte % 64) / 32;
                    iHr = iByte % 32;
                    sByte = sDataIn.Substring(8, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iMinute = iByte % 64;

                    iCode *= iSign;
                    float tmpTemperature;
                    string sTemperature = "";
                    // Tmp_1 adds the header's fTemperature as an offset in hundredths, Tmp_2
                    // prints the raw value, and Tmp_3 prints tenths. For example, Tmp_1 with
                    // iCode -250 and fTemperature 20.00 gives (-250 + 2000) / 100 = 17.5, and
                    // Tmp_3 with 123 prints 12.3.
                    switch (iFormatType)
                    {
                        case (int)eFormatTypes.GOES_R4500S_Tmp_1:
                            tmpTemperature = (iCode + fTemperature * 100.0f) / 100.0f;
                            // The '#' placeholders drop insignificant zeros, so 0 prints as an
                            // empty field and 0.5 as ".5". The separator follows the current
                            // culture.
                            sTemperature = String.Format("{0:##.##}",tmpTemperature);
                            break;
                        case (int)eFormatTypes.GOES_R4500S_Tmp_2:
                            sTemperature = String.Format("{0}", iCode);
                            break;
                        case (int)eFormatTypes.GOES_R4500S_Tmp_3:
                            sTemperature = String.Format("{0:##.#}", iCode / 10.0f);
                            break;
                    }
                    sDataOut = String.Format("{0},{1},{2},{3},{4},{5}:{6}",
                        iFreq, sTemperature, iAnt, iSignal, iNumMatch, iHr, iMinute);

                    return sDataOut;
                }
            }

            private string FormatR4500S_GOES_Temp10Char
            {
                get
                {
                    /* From R4500STemperature.pdf:
                        - Byte 0 are bits 0-2 & 3-5 are freq bits 9-11
                        - Byte 1 bits 0-5 are freq bits 5-10
                        - Byte 2 bits 0-1 are freq bits 3-4 followed by:
                        - Byte 2 bit 2 spares
                        - Byte 2 bits 3-5 are dcp transmission code bits 1-3
                        - Byte 3 bits 0-3 are dcp transmission codes bits 4-7 followed by:
                        - Byte 3 bit 4 & 5 are 4500S flag
                        - Byte 4 bit 0-5 are Antenna followed by:
                        - Byte 5 bits 0-5 are signal level followed by:
                        - Byte 6 bits 0-3 are signal level followed by:
                        - Byte 6 bit 4 is data bad flag
                        - Byte 6 bit 5 is dcp transmission code bit 8
                        - Byte 7 bit 0 is data bad flag followed by:
                        - Byte 7 bits 1-5 are data value bits 5-1
                        - Byte 8 bits 0-5 are data value bits 0-6
                    */

                    // Decryption reference:
                    // http://hydrology.nws.noaa.gov/pub/at2/at2man/Duplex_tech.txt

                    sByte = sDataIn.Substring(0, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iFreq = (iByte % 64) * 256;
                    sByte = sDataIn.Substring(1, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iFreq += (iByte % 64) * 4;
                    sByte = sDataIn.Substring(2, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iFreq += iByte % 64 / 16;
                    iAnt = (iByte % 16 / 2);
                    iCode = iByte % 2;
                    if (iCode != 0)
                        iSign = -1;
                    else
                        iSign = 1;
                    iFreq += Int32.Parse(sLowFreq) * 1000;
                    sByte = sDataIn.Substring(3, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iCode += (iByte % 64) * 512;
                    sByte = sDataIn.Substring(4, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iCode += (iByte % 64) * 8;
                    sByte = sDataIn.Substring(5, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iCode += (iByte % 64) / 8;
                    iSignal = (iByte % 4) * 16;
                    sByte = sDataIn.Substring(6, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iSignal += (iByte / 4) % 16 + 40;
                    iNumMatch = (iByte % 4) * 16;
                    sByte = sDataIn.Substring(7, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iNumMatch += iByte % 64;
                    sByte = sDataIn.Substring(8, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iHr = iByte % 32;
                    sByte = sDataIn.Substring(9, 1);
                    bAsc = ascii.GetBytes(sByte);
                    iByte = bAsc[0];
                    iMinute = iByte % 64;

                    iCode *= iSign;
                    // The value is in hundredths and "###.#" keeps one decimal, so 1234 prints as
                    // 12.3 and 0 as an empty field.
                    sDataOut = String.Format("{0},{1:###.#},{2},{3},{4},{5}:{6}",
                        iFreq, iCode / 100.0f, iAnt, iSignal, iNumMatch, iHr, iMinute);

                    return sDataOut;
                }
            }

            private string FormatR4500S_RUDICS_FixedPeriodMatching
            {
                get
                {
                    /* From R4500SRUDICS.pdf:
                        - Byte 0 bits 0-6 are freq bits 6-12
                        - Byte 1 bits 0-1 are freq bits 0-2 (bit 1 aint initialized)
                        *(Rudics) Byte 1 bits 2-3 are a spare
                        - Byte 2 bits 0-4 are BPS & ANT ID (-1 for antenna)
                        - Byte 2 bit 5 is rate test bit
                        - Byte 3 bits 0-2 are DCP Output Transmission Code bits 5-7
                        - Byte 3 bits 3-5 are DCP code bits 0-2
                        - Byte 4 bits 0-3 are DCP code bits 3-6
                        - Byte 4 bits 4-5 are bits 0-1 of FIXED noise level
                        - Byte 5 bits 0-3 are bits 6-9 of FIXED noise level
                        - Byte 5 bits 4-5 are # of matches bits 4-5
                        - Byte 6 bits 0-1 are FIXED noise level bits 2-5
                        - Byte 6 bits 2-5 are # of matches bits 0-3
                        - Byte 7 bit 0 is spare
                        - Byte 7 bit 1 is flag bit, may need masking
                        - Byte 7 bits 2-5 are Hour of day (unaligned)
                        - Byte 8 bit 0-1 are hours remaining, followed by:
                        - Byte 8 bit 2 spare
                        - Byte 8 bit 3-5 are minutes of hour (unalligned)
                    */

                    // Decryption reference:
                    // http://hydrology.nws.noaa.gov/pub/at2/at2man/Duplex_tech.txt

                    iLowFreq = Convert.ToInt32(sLowFreq);
                    iLowFreq *= 1000;
                    // Every early return carries '*' and a stage number (1, 2, 4, 5, 7 or 8) in
                    // its last field. ProcessBinary looks for that '*'.
                    iByte = bDataBuf[0];
                    int iFuture = iByte / 128;  // Bit 0 should always be 1
                    if (iFuture != 1)
                    {
                        sDataOut = String.Format("{0}***,***,*,***,***,***,**:**,1", sLowFreq);

                        return sDataOut;
                    }
                    // Frequency = (b0 % 128) * 32 + b1 / 4 + sLowFreq * 1000, where b1 % 4 must be
                    // 1. For example, 0x83, 0x15 and "150" give 96 + 5 + 150000 = 150101.
                    iFreq = (iByte % 128) * 32;
                    iByte = bDataBuf[1] % 4;  // Bits 2 & 3 should always = 1
                    if (iByte != 1)
                    {
                        iFreq += iLowFreq;
                        sDataOut = String.Format("{0},***,*,***,***,***,**:**,2", iFreq);

                        return sDataOut;
                    }
                    iByte = bDataBuf[1] / 4;
                    iFreq += iByte;
                    iFreq += iLowFreq;

                    iByte = bDataBuf[2];
                    // The antenna is the top three bits minus one. The code is the low five bits
                    // times 8, plus bits 4-6 of b3.
                    iAnt = (iByte / 32) - 1;    // Antenna, should not be 0
                    iCode = (iByte % 32) * 8;
                    iByte = bDataBuf[3];
                    iFuture = iByte / 128;      // Bit 0 should always be 1
                    if (iFuture != 1)
                    {
                        sDataOut = String.Format("{0},***,{1},***,***,***,**:**,4", iFreq, iAnt);

                        return sDataOut;
                    }
                    iByte %= 128;
                    iCode += iByte / 16;
                    // Signal = low nibble of b3 * 16 + low nibble of b4. Bits 4-6 of b4 are a 0-7
                    // value printed under Noise Ind.
                    iSignal = (iByte % 16) * 16;
                    iByte = bDataBuf[4];
                    iFuture = iByte / 128;      // Bit 0 should always be 1
                    if (iFuture != 1)
                    {
                        sDataOut = String.Format("{0},{1},{2},***,***,***,**:**,5", iFreq, iCode, iAnt);

                        return sDataOut;
                    }
                    iByte %= 128;
                    iSignal += iByte % 16;
                    int iTemperature = iByte / 16;
                    iNumMatch = bDataBuf[5];
                    iByte = bDataBuf[6];
                    // b6 must have 010 in its top three bits; its low five bits are the hour.
                    iFuture = iByte / 32;       // Bits 0 & 1 should always be 2
                    if (iFuture != 2)
                    {
                        sDataOut = String.Format("{0},{1},{2},{3},{4},{5},**:**,7",
                            iFreq, iCode, iAnt, iSignal, iNumMatch, iTemperature);

                        return sDataOut;
                    }
                    iHr = iByte % 32;
                    iByte = bDataBuf[7];
                    // b7 must have 01 in its top two bits; its low six bits are the minute.
                    iFuture = iByte / 64;       // Bit 0 should always be 1
                    if (iFuture != 1)
                    {
                        sDataOut = String.Format("{0},{1},{2},{3},{4},{5},{6}:**,8", 
                            iFreq, iCode, iAnt, iSignal, iNumMatch, iTemperature, iHr);

                        return sDataOut;
                    }
                    iMinute = iByte % 64;

                    // "##" prints a minute of 0 as an empty field and leaves 5 unpadded.
                    sDataOut = String.Format("{0},{1},{2},{3},{4},{5},{6}:{7:##}",
                        iFreq, iCode, iAnt, iSignal, iNumMatch, iTemperature, iHr, iMinute);

                    return sDataOut;
                }
            }

            public bool IsEnd
            {
                get
                {
                    bool bIsEnd = false;
                    // This matches "END" anywhere in the line and is case-sensitive.
                    if (sDataIn.Contains("END"))
                        bIsEnd = true;
                    return bIsEnd;
                }
            }
        }

        /// <summary>
        /// Parses one header line into the output prefix, the column-definition line and the format
        /// indicator that tExtData.Format uses for the data lines that follow.
        /// </summary>
        protected class tExtHeader
        {
            // ProcessBinary looks in iFormatIndicator and uses
            // preset sPrefix.
            public int iFormatIndicator;

            private string sHeaderIn;
            public string sPrefix;

            public string sColDefinitions;
            public int iNoiseMultiplier;

            public tExtHeader(string sHdrLine)
            {
                sHeaderIn = sHdrLine;
            }

            public bool IsHeader
            {
                get
                {
                    bool bIsHead = false;
                    // A header has '/' at index 3, as in "330/7:00 ...", and is at most 40
                    // characters long. The length test runs first so Substring stays in range.
                    if (sHeaderIn.Length > 4 && sHeaderIn.Substring(3, 1) == "/")
                        bIsHead = true;
                    if (sHeaderIn.Length > 40)
                        bIsHead = false;
                    return bIsHead;
                }
            }

            /// <summary>
            /// The tests run in a fixed order. A 13-character line or any lowercase 'c' wins first.
            /// Next comes RUDICS with 's', then "RDP_C", then "RDP_S", and otherwise the GOES-S/R
            /// layout. Reordering them changes which branch a line lands in.
            /// </summary>
            public void Format()
            {
                byte[] bAsc;
                int iTemp, iTemperatureSign;
                string sByte = "";
                Encoding ascii = Encoding.ASCII;

                // These nine conditions will satisfy GOES-C headers:
                // YYY HH:MM StationID X
                if ((sHeaderIn.Length == 13) ||
                    sHeaderIn.Contains("c"))
                {
                    if (sHeaderIn.Contains("RUDICS"))
                    {
                        iFormatIndicator = (int)eFormatTypes.RDP_RUDICS_R4500C;
                        sPrefix = sHeaderIn.Substring(0, 9);
                        sPrefix += "," + sHeaderIn.Substring(10, 4);
                        // Substring(22, 3) needs 25 characters; shorter lines leave sLowFreq
                        // unchanged.
                        if (sHeaderIn.Length > 24)
                           sLowFreq = sHeaderIn.Substring(22, 3);
                        sColDefinitions = "Day/Hr:Min,Volts,Freq,Code,Ant#,Signal,Hr:Min";
                        sColDefinitions += ",#Matches,Mort";
                        return;
                    }
                    iFormatIndicator = (int)eFormatTypes.GOES_R4500C;
                    // The prefix is the nine-character stamp followed by characters 10-12 as a
                    // voltage, so "125" becomes ",12.5".
                    sPrefix = sHeaderIn.Substring(0, 9);
                    sPrefix += "," + sHeaderIn.Substring(10, 2);
                    sPrefix += "." + sHeaderIn.Substring(12, 1);
                    sColDefinitions = "Day/Hr:Min,Volts,Freq,Code,Ant#,Signal,Hr:Min";
                    sColDefinitions += ",#Matches";
                    return;
                }

                // These origin conditions will satisfy GOES-S/R RUDICS headers:
                // YYY>HH:MM STID R 7842-7842-14

                if (sHeaderIn.Contains("RUDICS") && sHeaderIn.Contains("s"))
                {
                    sPrefix = sHeaderIn.Substring(0, 9);
                    // The day/hour stamp varies in length. When it fills all nine leading
                    // characters, the voltage starts after the space at index 10; otherwise it
                    // starts at 9.
                    if (sHeaderIn.Substring(8, 1) != " ")
                    {
                        sPrefix += " ";
                        sPrefix += "," + sHeaderIn.Substring(10, 4);
                    }
                    else
                        sPrefix += "," + sHeaderIn.Substring(9, 4);
                    sByte = sHeaderIn.Substring(13, 1);
                    bAsc = ascii.GetBytes(sByte);
                    byte bType = bAsc[0];
                    // iFormatIndicator is not taken from the line here; the caller sets it first.
                    // ProcessBinary uses 13 plus the segment type.
                    switch (iFormatIndicator)
                    {
                        case (int)eFormatTypes.RDP_RUDICS_R4500S_FixedPerioMatching:    // Freq, code, ant#, signal level
                                                                                        // Noise ind, # detections, hr:min
                            // Get Noise Multiplier
                            sByte = sHeaderIn.Substring(32, 1);
                            // Characters '0'-'7' at index 32 map to 1, 2, 5, 10, 20, 25, 30 and
                            // 35. Any other character leaves iNoiseMultiplier unchanged, which is
                            // 0 on a new header. A line shorter than 33 characters throws here.
                            switch (sByte)
                            {
                                case "0":
                                    iNoiseMultiplier = 1;
                                    break;
                                case "1":
                                    iNoiseMultiplier = 2;
                                    break;
                                case "2":
                                    iNoiseMultiplier = 5;
                                    break;
                                case "3":
                                    iNoiseMultiplier = 10;
                                    break;
                                case "4":
                                    iNoiseMultiplier = 20;
                                    break;
                                case "5":
                                    iNoiseMultiplier = 25;
                                    break;
                                case "6":
                                    iNoiseMultiplier = 30;
                                    break;
                                case "7":
                                    iNoiseMultiplier = 35;
                                    break;
                            }
                            // Add noise multiplier to prefix
                            sPrefix += ",Fixed-";
                            sPrefix += String.Format("{0}",iNoiseMultiplier);
                            // Add new column definitions
                            sColDefinitions = "Day/Hr:Min,Volts,Log Type,Freq,";
                            sColDefinitions += "Pulse Rate,Ant#,Signal,#Matches,";
                            sColDefinitions += "Noise Ind.,Hr:Min";
                            break;
                        case (int)eFormatTypes.RDP_RUDICS_R4500S_Altitude:      // Altitude
                            sPrefix += ",Altitude";
                            sColDefinitions = "Day/Hr:Min,Volts,Log Type,Freq,";
                            sColDefinitions += "Altitude,Ant#,Signal,#Matches,";
                            sColDefinitions += "Noise Ind.,Hr:Min";
                            break;
                        case (int)eFormatTypes.RDP_RUDICS_R4500S_Depth:         // Depth
                            sPrefix += ",Depth";
                            sColDefinitions = "Day/Hr:Min,Volts,Log Type,Freq,";
                            sColDefinitions += "Depth,Ant#,Signal,#Matches,";
                            sColDefinitions += "Noise Ind.,Hr:Min";
                            break;
                        case (int)eFormatTypes.RDP_RUDICS_R4500S_Period:        // Period
                            sPrefix += ",Period";
                            sColDefinitions = "Day/Hr:Min,Volts,Log Type,Freq,";
                            sColDefinitions += "Period(ms),Ant#,Signal,#Matches,";
                            sColDefinitions += "Noise Ind.,Hr:Min";
                            break;
                        case (int)eFormatTypes.RDP_RUDICS_R4500S_Tmp_1:         // Temperature w/1 (9 Char) decimal
                                                                                // Freq, code, ant#, signal level
                                                                                // Noise ind, # detections, hr:min
                            if ((bType % 2) > 0)
                                iTemperatureSign = -1;
                            else
                                iTemperatureSign = 1;
                            // The sign comes from the low bit of character 13. Characters 14-16
                            // give a base-64 magnitude in hundredths: low six bits 0, 3, 16 give 3
                            // * 64 + 16 = 208, so 2.08 or -2.08.
                            sByte = sHeaderIn.Substring(14, 1);
                            bAsc = ascii.GetBytes(sByte);
                            iTemp = (bAsc[0] % 64) * 4096;
                            sByte = sHeaderIn.Substring(15, 1);
                            bAsc = ascii.GetBytes(sByte);
                            iTemp += (bAsc[0] % 64) * 64;
                            sByte = sHeaderIn.Substring(16, 1);
                            bAsc = ascii.GetBytes(sByte);
                            iTemp += bAsc[0] % 64;
                            // fTemperature is static. This offset applies to every later
                            // GOES_R4500S_Tmp_1 temperature until another Tmp_1 header replaces it.
                            fTemperature = iTemp * iTemperatureSign / 100.0f;
                            sPrefix += ",Temperature-";
                            // This is the indicator minus three: 14 for RDP_RUDICS_R4500S_Tmp_1
                            // (ordinal 17), and 1 for GOES_R4500S_Tmp_1 (ordinal 4) below.
                            sPrefix += String.Format("{0}", iFormatIndicator - 3);
                            // "{0:F}" uses the current culture, so the decimal separator follows
                            // the machine's regional settings.
                            sPrefix += " " + String.Format("{0:F}", fTemperature);
                            sColDefinitions = "Day/Hr:Min,Volts,Log Type,Freq,";
                            sColDefinitions += "Temperature,Ant#,Signal,#Matches,";
                            sColDefinitions += "Noise Ind.,Hr:Min";
                            break;
                        case (int)eFormatTypes.RDP_RUDICS_R4500S_Tmp_2:
                        case (int)eFormatTypes.RDP_RUDICS_R4500S_Tmp_3:
                        case (int)eFormatTypes.RDP_RUDICS_R4500S_Tmp_4:
                            sPrefix += ",Temperature";
                            sColDefinitions = "Day/Hr:Min,Volts,Log Type,Freq,";
                            sColDefinitions += "Temperature,Ant#,Signal,#Matches,";
                            sColDefinitions += "Noise Ind.,Hr:Min";
                            break;
                    }
                    return;
                }

                // RDP C & S examples look like:
                // N0000000 YYY STID                            Data parameters
                // 433 09:53 (Data Tag Type 1)

                if (sHeaderIn.Contains("RDP_C"))
                {
                    // RDP prefixes hold only the voltage, so "125" gives "12.5". tExtData appends
                    // it as the last field, under Volts.
                    sPrefix = sHeaderIn.Substring(10, 2);
                    sPrefix += "." + sHeaderIn.Substring(12, 1);
                    // Dig around on the parameter line & decide which format to use
                    if (sHeaderIn.Contains("(Data Tag Type"))
                    {
                        // Data Tag records have eleven columns: ten decoded values plus the
                        // voltage.
                        iFormatIndicator = (int)eFormatTypes.RDP_R4500C_DataTag;
                        sColDefinitions = "Day,Hour,Minute,Antenna,Frequency,Code,";
                        sColDefinitions += "Sig.Level,# Det,Data,Data Type,Volts";
                    }
                    else
                    {
                        iFormatIndicator = (int)eFormatTypes.RDP_R4500C;
                        sColDefinitions = "Day,Hour,Minute,Antenna,Frequency,Code,";
                        sColDefinitions += "Sig.Level,# Det,# Mort,Volts";
                    }
                    return;
                }

                if (sHeaderIn.Contains("RDP_S"))
                {
                    iFormatIndicator = (int)eFormatTypes.RDP_R4500S;
                    sPrefix = sHeaderIn.Substring(10, 2);
                    sPrefix += "." + sHeaderIn.Substring(12, 1);
                    sColDefinitions = "Day,Hour,Minute,Antenna,Frequency,Sig.Level,";
                    sColDefinitions += "# Pulses,Pulse rate,# Matches,Converted Data,Volts";
                    return;
                }

                // These conditions will satisfy GOES-S/R headers:
                // YYY>HH:MM STID R_7826_! 7842-7842
                sPrefix = sHeaderIn.Substring(0, 9);
                sPrefix += "," + sHeaderIn.Substring(10, 2);
                sPrefix += "." + sHeaderIn.Substring(12, 1);
                sByte = sHeaderIn.Substring(13, 1);
                bAsc = ascii.GetBytes(sByte);
                byte bSignType = bAsc[0];
                // For headers read by ProcessStream and ProcessString nothing sets
                // iFormatIndicator before Format, so it is still 0 and the fixed-period matching
                // case applies.
                switch (iFormatIndicator)
                {
                    case (int)eFormatTypes.GOES_R4500S_FixedPeriodMatching:     // Freq, code, ant#, signal level
                                                                                // Noise ind, # detections, hr:min
                        switch (bSignType % 8)     // Get "!" character
                        {
                            // The low three bits of character 13 pick the multiplier. '!' (0x21)
                            // gives 1, so the multiplier is 2.
                            case 0:
                                iNoiseMultiplier = 1;
                                break;
                            case 1:
                                iNoiseMultiplier = 2;
                                break;
                            case 2:
                                iNoiseMultiplier = 5;
                                break;
                            case 3:
                                iNoiseMultiplier = 10;
                                break;
                            case 4:
                                iNoiseMultiplier = 20;
                                break;
                            case 5:
                                iNoiseMultiplier = 25;
                                break;
                            case 6:
                                iNoiseMultiplier = 30;
                                break;
                            case 7:
                                iNoiseMultiplier = 35;
                                break;
                        }
                        sPrefix += ",Fixed-";
                        sPrefix += String.Format("{0}",iNoiseMultiplier);
                        sColDefinitions = "Day/Hr:Min,Volts,Log Type,Freq,";
                        sColDefinitions += "Pulse Rate,Ant#,Signal,#Matches,";
                        sColDefinitions += "Noise Ind.,Hr:Min";
                        break;
                    case (int)eFormatTypes.GOES_R4500S_Altitude:
                        sPrefix += ",Altitude";
                        sColDefinitions = "Day/Hr:Min,Volts,Log Type,Freq,";
                        sColDefinitions += "Altitude,Ant#,Signal,#Matches,";
                        sColDefinitions += "Noise Ind.,Hr:Min";
                        break;
                    case (int)eFormatTypes.GOES_R4500S_Depth:
                        sPrefix += ",Depth";
                        sColDefinitions = "Day/Hr:Min,Volts,Log Type,Freq,";
                        sColDefinitions += "Depth,Ant#,Signal,#Matches,";
                        sColDefinitions += "Noise Ind.,Hr:Min";
                        break;
                    case (int)eFormatTypes.GOES_R4500S_Period:
                        sPrefix += ",Period";
                        sColDefinitions = "Day/Hr:Min,Volts,Log Type,Freq,";
                        sColDefinitions += "Period(ms),Ant#,Signal,#Matches,";
                        sColDefinitions += "Noise Ind.,Hr:Min";
                        break;
                    case (int)eFormatTypes.GOES_R4500S_Tmp_1:     // Freq, code, ant#, signal level
                                                                // Noise ind, # detections, hr:min
                        if ((bSignType % 2) > 0)
                            iTemperatureSign = -1;
                        else
                            iTemperatureSign = 1;
                        // This is the same base-64 hundredths decoding as the RUDICS temperature
                        // branch.
                        sByte = sHeaderIn.Substring(14, 1);
                        bAsc = ascii.GetBytes(sByte);
                        iTemp = (bAsc[0] % 64) * 4096;
                        sByte = sHeaderIn.Substring(15, 1);
                        bAsc = ascii.GetBytes(sByte);
                        iTemp += (bAsc[0] % 64) * 64;
                        sByte = sHeaderIn.Substring(16, 1);
                        bAsc = ascii.GetBytes(sByte);
                        iTemp += bAsc[0] % 64;
                        fTemperature = iTemp * iTemperatureSign / 100.0f;
                        sPrefix += ",Temperature-";
                        sPrefix += String.Format("{0}", iFormatIndicator - 3);
                        sPrefix += " " + String.Format("{0:F}", fTemperature);
                        sColDefinitions = "Day/Hr:Min,Volts,Log Type,Freq,";
                        sColDefinitions += "Temperature,Ant#,Signal,#Matches,";
                        sColDefinitions += "Noise Ind.,Hr:Min";
                        break;
                    case (int)eFormatTypes.GOES_R4500S_Tmp_2:
                    case (int)eFormatTypes.GOES_R4500S_Tmp_3:
                    case (int)eFormatTypes.GOES_R4500S_Tmp_4:
                        sPrefix += ",Temperature";
                        sColDefinitions = "Day/Hr:Min,Volts,Log Type,Freq,";
                        sColDefinitions += "Temperature,Ant#,Signal,#Matches,";
                        sColDefinitions += "Noise Ind.,Hr:Min";
                        break;
                } // End of switch (iFormatInidicator)
            } // End of method Format
        } // End of class tExtHeader
        #endregion Class declarations

        public enum eBinSegType { Header, Data, None };
        /// <summary>
        /// The ordinals matter. tExtData.Format switches on them as the plain numbers 0-20,
        /// ProcessBinary computes 13 plus a segment type, and the Tmp_1 prefix prints the ordinal
        /// minus three. Add new members only at the end.
        /// </summary>
        public enum eFormatTypes {
            GOES_R4500S_FixedPeriodMatching,
            GOES_R4500S_Altitude,
            GOES_R4500S_Depth,
            GOES_R4500S_Period,
            GOES_R4500S_Tmp_1,
            GOES_R4500S_Tmp_2,
            GOES_R4500S_Tmp_3,
            GOES_R4500S_Tmp_4,
            GOES_R4500C,
            RDP_R4500C,
            RDP_R4500S,
            RDP_R4500C_DataTag,
            RDP_RUDICS_R4500C,
            RDP_RUDICS_R4500S_FixedPerioMatching,
            RDP_RUDICS_R4500S_Altitude,
            RDP_RUDICS_R4500S_Depth,
            RDP_RUDICS_R4500S_Period,
            RDP_RUDICS_R4500S_Tmp_1,
            RDP_RUDICS_R4500S_Tmp_2,
            RDP_RUDICS_R4500S_Tmp_3,
            RDP_RUDICS_R4500S_Tmp_4
        }
        #endregion regexes

        #region Vars
        // Public statics

        public static string sLowFreq;
        /// <summary>
        /// Both statics are shared by every instance. sLowFreq, in thousands, is added to every
        /// decoded frequency; the constructors, C-RUDICS headers and 's' headers all set it.
        /// fTemperature is the Tmp_1 offset set by header parsing and read by
        /// FormatR4500S_GOES_Temp9Char.
        /// </summary>
        public static float fTemperature;
        
        // Public vars
        
        public int iError;
        
        // Private vars
        
        private bool fRudics;

        private byte[] bInBuf;

        private int iBufSz;

        private string sDropboxFile;
        private string sInData;
        private string sOutputFile;

        public string sOutputString;
        public string Status;

        private FileStream fsInData;
        private FileStream fsOutData;

        private StreamReader srData;
        private StreamWriter swData;
        private StreamWriter wLogFile;
        private StringReader stringrData;
        #endregion

        #region Constructors
        /// <summary>
        /// The whole file is translated inside the constructor. The outcome is left in Status,
        /// either "Done" or an error text.
        /// </summary>
        public tExtTranslate(string _InputFile, string _OutputFile, string _LowFreq)
        {
            sLowFreq = _LowFreq;
            CrunchFileData(_InputFile, _OutputFile);
        }

        public tExtTranslate(string _InputFile, string _OutputFile)
        {
            sLowFreq = "0";
            CrunchFileData(_InputFile, _OutputFile);
        }

        /// <summary>
        /// This only stores its arguments; CrunchBufData does the work and writes errors to the log
        /// writer.
        /// </summary>
        public tExtTranslate(string _InData, string _OutputFile, string _DropboxFile,
                                StreamWriter _LogFile)
        {
            sInData = _InData;
            sOutputFile = _OutputFile;
            sDropboxFile = _DropboxFile;
            sLowFreq = "0";
            wLogFile = _LogFile;
            fRudics = false;
            iBufSz = 0;
            Status = "Ok";
            sOutputString = "";
        }

        public tExtTranslate(byte[] _InBuf, string _OutputFile, string _DropboxFile,
                                StreamWriter _LogFile, int _Size)
        {
            bInBuf = new byte[_Size];   // C#'s max default buffer size is ~5K,
                                        // but reader assigns 32K (default buffer size),
                                        // and crashes stepping through buffer.
                                        // NB!! Problem resolved with local constructor.
            bInBuf = _InBuf;
            sOutputFile = _OutputFile;
            sDropboxFile = _DropboxFile;
            wLogFile = _LogFile;
            fRudics = true;
            iBufSz = _Size;
            Status = "Ok";
            sOutputString = "";
        }
        #endregion

        #region Deconstructor

        /// <summary>
        /// Child method called by Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // App-specific code and event delete calls
            // Finally, call base class
        }

        /// <summary>
        /// Method called by C# runtime to close class.
        /// See Microsoft.net help topic #248253 for changes from C++/CLI.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        #region Methods

        private bool IsRudics(string _InputFile)
        {
            bool Rudics = false;

            // The text can appear anywhere in the path, so a folder name containing ".bin" also
            // selects the binary reader.
            if (_InputFile.Contains(".hex") || _InputFile.Contains(".bin"))
            { Rudics = true; }
            else
            { Rudics = false; }

            return Rudics;
        }

        public string OpenFiles(string _InputFile, string _OutputFile)
        {
            // The result is "Ok" or an error text, and CrunchFileData proceeds only when it
            // contains "Ok".
            string OpenFilesStatus = "Ok";

            try
            {
                fsInData = new FileStream(_InputFile, FileMode.Open);
            }
            catch (Exception e)
            {
                OpenFilesStatus = "***Error ExtData 15010: Problems opening the input file. " +
                    e.Message;
                return OpenFilesStatus;
            }

            try
            {
                // FileMode.Create replaces any existing output file.
                fsOutData = new FileStream(_OutputFile, FileMode.Create);
                swData = new StreamWriter(fsOutData);
            }
            catch (Exception e)
            {
                OpenFilesStatus = "***Error ExtData 15020: Problems opening the output file. " +
                    e.Message;
                fsInData.Close();
                return OpenFilesStatus;
            }

            return OpenFilesStatus;
        }

        /// <summary>
        /// Translates the data given to a buffer constructor, appends it to sOutputFile and copies
        /// that file to sDropboxFile. Failures are reported through Status and the log writer
        /// rather than thrown.
        /// </summary>
        public void CrunchBufData()
        {
            // --- Crunch Input Streams -------------------------------------
            // LogBuilder outputs (for Rudics) a string buffer which is easier
            // to deal with than a reader or a memory stream.
            if (!fRudics)
            {
                try
                {
                    stringrData = new StringReader(sInData);
                }
                catch (Exception e)
                {
                    Status = "***Error tExtXlate CrunchBufData 53210: " +
                        "Problem opening input string. " + e.Message;
                    wLogFile.WriteLine("***Error tExtXlate CrunchBufData 53210: Problem opening input string. ");
                    wLogFile.WriteLine(e.Message);
                    return;
                }
            }

            // Outputs to same dats file every time.  Opens with Append
            // so CrunchFileData won't crash looking for the same file,
            // which is good to help detect multiple day runs, etc.
            try
            {
                fsOutData = new FileStream(sOutputFile, FileMode.Append);
                swData = new StreamWriter(fsOutData);
            }
            catch (Exception e)
            {
                Status = "***Error tExtXlate CrunchBufData 53220: Problem opening the output file. " + e.Message;
                wLogFile.WriteLine("***Error tExtXlate CrunchBufData 53220: Problem opening the output file. ");
                wLogFile.WriteLine(e.Message);
                return;
            }

            // --- Crunch Input Streams -------------------------------------
            try
            {
                // ProcessBinary catches its own exceptions and reports them in Status, so a
                // decoding failure there still reaches the copy below. Exceptions from
                // ProcessString land in this catch instead.
                if (fRudics)
                    ProcessBinary(bInBuf, swData, bInBuf.Length);
                else
                    ProcessString();
                
                // The writer is closed before File.Copy so its buffered text is on disk when the
                // file is copied. The shared-folder copy is overwritten every run.
                swData.Close();
                // Drop .dat file off in the public folder for galvefen2000 db insertion
                File.Copy(sOutputFile, sDropboxFile, true);
            }
            catch (Exception e)
            {
                Status = "***Error tExtXlate CrunchBufData 53230: Problems translating data. " +
                    e.Message;
                wLogFile.WriteLine("***Error tExtXlate CrunchBufData 53230: Problems translating data. ");
                wLogFile.WriteLine(e.Message);
                swData.Close();
                fsOutData.Close();
            }
        }

        /// <summary>
        /// Binary dumps are cut into segments at end markers, and each segment is passed to
        /// ProcessBinary. Text files go to ProcessStream.
        /// </summary>
        public void CrunchFileData(string _InputFile, string _OutputFile)
        {
            // --- Open Input & Output Files --------------------------------
            bool GotEOL = false;
            byte InputByte;
            byte[] ByteArray;

            int iByte = 0;
            // Miles records the last step reached and is quoted in Status when an exception is
            // caught.
            string Miles = "100";

            Status = OpenFiles(_InputFile, _OutputFile);

            if (Status.Contains("Ok"))
            {
                // --- Crunch Input Streams -------------------------------------
                try
                {
                    // A path containing ".hex" or ".bin" is read as a binary RUDICS dump; anything
                    // else is read as text lines.
                    if (IsRudics(_InputFile))
                    {
                        // Rudics input files are binary
                        BinaryReader brData = new BinaryReader(fsInData);
                        Miles = "1000";

                        // The array is sized to the whole file. iByte restarts at 0 for each
                        // segment, and bytes beyond it keep values from earlier segments.
                        ByteArray = new byte[brData.BaseStream.Length];

                        // while fsBase is open and datapoints are left
                        while (brData.BaseStream.Position + 1 < brData.BaseStream.Length)
                        {
                            // Each outer pass collects one segment. The loop test Position + 1 <
                            // Length leaves a final single byte unread.
                            GotEOL = false;
                            Miles = "1100";
                            // read through file until an end sentence is read
                            // Eureka, we have this event in both 8 and 20 byte datagrams: 33 [33 | ##] [## | #] [# | 0] [EOL | ...]

                            while (!GotEOL && brData.BaseStream.Position != brData.BaseStream.Length)
                            {
                                Miles = "1200";
                                InputByte = brData.ReadByte();
                                ByteArray[iByte++] = InputByte;
                                
                                // Look for the 3-char indication of the END of a sentence [33 | ##] [## | #] [# | 0]
                                // and deal with doubly terminated lines
                                // e.g. 33###0..3 or 33##0..3 or 33#0..3. 

                                if (iByte > 20)    // We've got enough data
                                {
                                    // End tests start only after 21 bytes, so the look-backs of up
                                    // to four bytes stay inside this segment.
                                    Miles = "1300";
                                    // Everything else being normal, check
                                    // tail end of sentence for 333# | 33## | 33## sequence
                                    if (ByteArray[iByte-3] == 0x21)
                                    {
                                        // The byte three back is '!' (0x21). The middle byte must
                                        // be '!' or an ASCII digit, and the last may be '!', '#',
                                        // 0 or a digit.
                                        if (ByteArray[iByte-2] == 0x21 ||
                                            (ByteArray[iByte-2] >= 0x30 && ByteArray[iByte-2] <= 0x39))
                                        {
                                            Miles = "1400";
                                            if (ByteArray[iByte-1] == 0x21 || ByteArray[iByte-1] == 0x23 ||
                                                ByteArray[iByte-1] == 0x00 ||
                                                (ByteArray[iByte-1] >= 0x30 && ByteArray[iByte-1] <= 0x39))
                                            {
                                                Miles = "1500";
                                                GotEOL = true;
                                                // A final '#' belongs to the next segment, so the
                                                // stream steps back one byte. A digit in the middle
                                                // byte steps back two, so '!', '7', '!' rewinds to
                                                // the '7'. The rewound bytes also stay in this
                                                // segment.
                                                if (ByteArray[iByte-1] == 0x23)
                                                {
                                                    brData.BaseStream.Position--;
                                                    Miles = "1600";
                                                }
                                                else if (ByteArray[iByte-2] >= 0x30 && ByteArray[iByte-2] <= 0x39)
                                                {
                                                    brData.BaseStream.Position--;
                                                    brData.BaseStream.Position--;
                                                    Miles = "1650";
                                                }
                                            }
                                        }
                                    }

                                    Miles = "1700";
                                    //20 BYTE DATA only

                                    if (ByteArray[iByte-1] == ':' && ByteArray[iByte-4] == '/')
                                    {
                                        // A ':' with a '/' three bytes before it means the
                                        // "ddd/hh:" stamp of the next header has started inside
                                        // this segment. For "330/17:" the seven bytes are handed
                                        // back to the stream, and three '!' (33) bytes replace
                                        // them so ProcessBinary sees an end marker; the segment
                                        // ends four bytes shorter.
                                        Miles = "1800";

                                        GotEOL = true;
                                        for (int i = 0; i < 7; ++i)
                                            brData.BaseStream.Position--;
                                        iByte -= 7;
                                        ByteArray[iByte++] = 33;
                                        ByteArray[iByte++] = 33;
                                        ByteArray[iByte++] = 33;
                                    }
                                }
                            }

                            // NICE Instead of using a temp stream to reporocess
                            // adjacent segments, run the segment through the conversion
                            // code right here.  Sweet performance upgrade.

                            Miles = "1900";
                            // iByte is the segment length, and ProcessBinary's loop conditions use
                            // this count rather than the array length.
                            ProcessBinary(ByteArray, swData, iByte);

                            // Try again, St. Jude.  Reset indexer to zero
                            // for next segment.
                            iByte = 0;
                        }

                        // close open streams
                        swData.Close();
                        fsOutData.Close();
                        brData.Close();
                    }
                    else
                    {
                        // Not a Rudics file.  Must be GOES.
                        srData = new StreamReader(fsInData);
                        Miles = "2000";
                        // ProcessStream closes both srData and swData.
                        ProcessStream(srData, swData);
                    }
                }
                catch (Exception e)
                {
                    Status = "***Error tExtXlate CrunchFileData 53610: Problems translating data. Miles = " +
                        Miles + ". " +
                        e.Message;
                    return;
                }
                // ProcessBinary and ProcessStream report their errors in Status; those stay.
                if (Status == "Ok")
                    Status = "Done";
            }
        }

        /// <summary>
        /// Decodes one binary segment: an optional label, then repeated groups of header, datagrams
        /// and trailer. Every line goes both to _wData and to sOutputString, and exceptions are
        /// reported only through Status.
        /// </summary>
        private void ProcessBinary(byte[] _InBuf, StreamWriter _wData, int _BufSz)
        {
            bool IsDone = false, DidEnd = false, IsEnd = false;

            byte SignByte;
            byte[] DataSegment;       // An array to hold incoming data
            int i, j, CharCount, ib;
            int iSegSize = 0;
            // This starts at 7, the number of bytes FormatR4500C_RUDICS reads (bytes 0-6). Only
            // the 's' header path changes it, so a header ended by 0x0d keeps the last value set.
            int iDataSize = 7;
            int iDay, iHour;
            string TempLine, TempData;
            string Miles = "0100";

            // A placeholder so thValues is never null before a header is parsed. Its indicator is
            // 0 and its prefix is null.
            tExtHeader thValues = new tExtHeader("330/7:00 Dummy");
            DataSegment = new byte[25];
            ib = 0;

            try
            {
                // Skip to the first ASCII digit or 's' (0x73). A buffer with neither runs off the
                // end, and the catch below reports that in Status.
                while ((_InBuf[ib] < 0x30 || _InBuf[ib] > 0x39) && _InBuf[ib] != 0x73) { ib++; }
                Miles = "0110";

                // Ignore spurious data
                if (_InBuf[ib + 3] != 0x2f && _InBuf[ib] != 0x73)
                {
                    // 1. Get the Header format    
                    TempLine = System.Convert.ToString(_InBuf[ib++] - 0x30);
                    TempLine += System.Convert.ToString(_InBuf[ib++] - 0x30);
                    TempLine += System.Convert.ToString(_InBuf[ib++] - 0x30);
                    TempLine += System.Convert.ToString(_InBuf[ib++] - 0x30);
                    TempLine += System.Convert.ToString(_InBuf[ib++] - 0x30);
                    //Advance past the 5 numbers
                    SignByte = _InBuf[ib];

                    // Five digit bytes are written as their values plus a space, so "12345" writes
                    // "12345 ". This is skipped when a '/' sits three bytes on, marking a day/hour
                    // stamp, or when the byte is 's'.
                    _wData.Write(TempLine + " ");
                    sOutputString += TempLine + " ";
                    Miles = "0120";
                }
                // Each pass reads one header and then its datagrams, until a trailer or the
                // segment end.
                while (ib + 1 < _BufSz)
                {
                    // CONTINUE processing time records until EOF
                    Miles = "0130";
                    IsEnd = false;
                    CharCount = 0;
                    DataSegment = new byte[25];

                    while (!IsEnd && ib + 1 < _BufSz)
                    {
                        Miles = "0140";
                        // CharCount is compared with 0x0d as a number. A carriage return arriving
                        // as the fourteenth byte closes a 13-byte header held in
                        // DataSegment[0..12].
                        if (_InBuf[ib] == 0x0d && CharCount == 0x0d)
                        {
                            Miles = "0150";
                            //2. Obtain the RUDICS header as a set of characters
                            TempLine = System.Text.Encoding.ASCII.GetString(DataSegment, 0, 9);
                            TempLine += " ";
                            // Bytes 0-8 are the stamp text. Bytes 9 and 10 are ASCII digits
                            // printed as "d.d", so '1', '2' gives "1.2". Byte 11 is printed as its
                            // decimal value, and byte 12 is kept as a character.
                            TempLine += System.Convert.ToString(DataSegment[9] - 0x30);
                            TempLine += ".";
                            TempLine += System.Convert.ToString(DataSegment[10] - 0x30);
                            TempLine += " RUDICS ";
                            TempLine += System.Convert.ToString(DataSegment[11]);
                            TempLine += System.Text.Encoding.ASCII.GetString(DataSegment, 12, 1);
                            thValues = new tExtHeader(TempLine);
                            _wData.WriteLine(TempLine);
                            sOutputString += TempLine + "\r\n";
                            thValues.Format();
                            _wData.WriteLine(thValues.sColDefinitions);
                            sOutputString += thValues.sColDefinitions + "\r\n";
                            IsEnd = true;
                        }
                        else if (_InBuf[ib] == 0x73 && CharCount == 0)
                        {
                            // An 's' at the start of a header introduces the R4500S RUDICS header,
                            // whose fields are raw bytes.
                            Miles = "0170";
                            DidEnd = false;
                            ib++;
                            iDay = _InBuf[ib++];
                            // The day of year is (low 4 bits of the first byte) * 32 + (low 5 bits
                            // of the second), and the hour is the low 6 bits of the third. For
                            // example, 0x0A, 0x0A, 0x07 give "330/7:00".
                            j = iDay % 16 * 0x20;
                            iDay = _InBuf[ib++];
                            iDay = iDay % 0x20;
                            j += iDay;
                            iDay = _InBuf[ib++];
                            iHour = iDay % 0x40;
                            //2. Obtain the RUDICS header as a set of characters
                            TempLine = String.Format("{0}/{1}:00", j, iHour);
                            TempLine += " ";
                            // "{00:00}" pads the first voltage digit to two places, so '1', '2'
                            // produce "01.2".
                            TempLine += String.Format("{00:00}", _InBuf[ib++] - 0x30);
                            TempLine += ".";
                            TempLine += System.Convert.ToString(_InBuf[ib++] - 0x30);
                            TempLine += " RUDICS ";
                            // sLowFreq is static, so this raw byte becomes the thousands part of
                            // every frequency decoded after this header. A byte of 150 makes the
                            // decoders add 150000.
                            sLowFreq = System.Convert.ToString(_InBuf[ib++]);
                            TempLine += sLowFreq;
                            TempLine += "s";
                            TempLine += " ";
                            // The high nibble minus one selects segment type 0-7: 0x10 gives 0
                            // (fixed) and 0x80 gives 7. A high nibble of 0 becomes 255 after the
                            // byte cast and matches no case, so iSegSize and iDataSize keep their
                            // previous values.
                            SignByte = (byte)(_InBuf[ib++] / 0x10 - 0x01) ;
                            switch (SignByte)
                            {
                                case 0x00:
                                    TempLine += "Fixed:";
                                    // The fixed type carries two more raw bytes, printed as
                                    // "Fixed:a-b", followed by one byte that is skipped.
                                    TempLine += System.Convert.ToString(_InBuf[ib++]);
                                    TempLine += "-";
                                    TempLine += System.Convert.ToString(_InBuf[ib++]);
                                    ib++;
                                    iSegSize = 13;
                                    iDataSize = 8;
                                    break;
                                case 0x01:
                                    iSegSize = 14;
                                    iDataSize = 9;
                                    break;
                                case 0x02:
                                    iSegSize = 15;
                                    iDataSize = 9;
                                    break;
                                case 0x03:
                                    iSegSize = 16;
                                    iDataSize = 9;
                                    break;
                                case 0x04:
                                    iSegSize = 17;
                                    iDataSize = 8;
                                    break;
                                case 0x05:
                                    iSegSize = 18;
                                    iDataSize = 8;
                                    break;
                                case 0x06:
                                    iSegSize = 19;
                                    iDataSize = 8;
                                    break;
                                case 0x07:
                                    iSegSize = 20;
                                    iDataSize = 9;
                                    break;
                            }
                            thValues = new tExtHeader(TempLine);
                            _wData.WriteLine(TempLine);
                            sOutputString += TempLine + "\r\n";
                            // This must be set before Format, which switches on iFormatIndicator
                            // for 's' headers. 13 plus the type lands on the RDP_RUDICS_R4500S_*
                            // ordinals 13-20.
                            thValues.iFormatIndicator = iSegSize;
                            thValues.Format();
                            _wData.WriteLine(thValues.sColDefinitions);
                            sOutputString += thValues.sColDefinitions + "\r\n";
                            IsEnd = true;
                        }
                        else
                        {
                            DataSegment[CharCount] = _InBuf[ib];
                        }
                        CharCount++;
                        ib++;
                    }

                    // Read & process the data
                    IsEnd = false;
                    IsDone = false;
                    Miles = "0300";

                    while (!IsDone && ib + 1 < _BufSz)
                    {
                        Miles = "0310";
                        CharCount = 0;
                        DataSegment = new byte[25];

                        IsEnd = false;
                        // CONTINUE processing time records until EOF
                        while (!IsEnd && ib + 1 < _BufSz)
                        {
                            Miles = "0320";
                            if (CharCount == iDataSize)
                            {
                                IsEnd = true;
                            }
                            else
                            {
                                DataSegment[CharCount++] = _InBuf[ib++];
                            }
                        }

                        // Fewer than iDataSize bytes were left. A '!' in the leftover bytes writes
                        // an END line. If a '+' sits two places before the '!', the decimal value
                        // of the byte between them is added: '+', 5, '!' writes "END 5". The
                        // method then returns, so nothing later in this buffer is read.
                        if (CharCount < iDataSize)
                        {
                            for (i = 0; i < CharCount; ++i)
                            {
                                if (DataSegment[i] == 33 && !DidEnd)
                                {
                                    _wData.Write("END ");
                                    sOutputString += "END ";
                                    if (i > 1 && DataSegment[i-2] == '+')
                                    {
                                        TempData = System.Convert.ToString(DataSegment[i-1]);
                                        sOutputString += TempData;
                                        _wData.Write(TempData);
                                    }
                                    sOutputString += "\r\n\r\n";
                                    _wData.WriteLine();
                                    DidEnd = true;
                                }
                            }
                            return;
                        }
                        
                        //3. Create and write datum
                        tExtData tT = new tExtData(DataSegment);
                        Miles = "0400";
                        TempData = tT.Format(thValues.iFormatIndicator, thValues.sPrefix);
                        if (TempData != "")
                        {
                            Miles = "0410";
                            // In this path a '*' comes from a failed marker-bit check in one of
                            // the RUDICS decoders, which means the datagram is out of step with
                            // the byte stream. The partial record is written with two trailing
                            // separators and no line end, and the code below then looks for a
                            // window that decodes without '*'.
                            if (TempData.Contains("*"))
                            {
                                // >255 parameter noise bug fix.  Check forward for frequency
                                // fix data, and check back for END.

                                _wData.Write(TempData + ",,");
                                sOutputString += TempData + ",,";
                                Miles = "0420";
                                j = 0;
                                // This copies the nine bytes that end at ib. That is the window
                                // just decoded, plus the one or two bytes before it when iDataSize
                                // is 8 or 7.
                                int iFwd = ib - 9;

                                // Archive the current data segment.  If event ends in a null bytes
                                // or partial beginning event data), the fix-up loop below will degrade.
                                string sNull = "*";
                                IsEnd = false;
                                CharCount = 0;
                                while (!IsEnd)
                                {
                                    Miles = "0320";
                                    if (CharCount == 9)
                                    {
                                        IsEnd = true;
                                    }
                                    else
                                    {
                                        DataSegment[CharCount++] = _InBuf[iFwd];
                                        if (_InBuf[iFwd] == 0x21)
                                            Miles = "0325";
                                        iFwd++;
                                    }
                                }

                                iFwd = ib - CharCount;  // Reset forward pointer to prev data

                                // Each pass retries Format on the rewritten DataSegment. The loop
                                // stops at the first result without '*', or once iFwd has reached
                                // ib.
                                while (sNull.Contains("*") && iFwd < ib)
                                {
                                    // Fix the status bytes (that we now know are there)
                                    for (i = 0; i < 10; i++)
                                    {
                                        if (j == i + 2)
                                        {
                                            switch (j)
                                            {
                                                case 0:
                                                    DataSegment[0] = 0x80;
                                                    break;
                                                case 1:
                                                    DataSegment[1] = 0x01;
                                                    break;
                                                case 2:
                                                    DataSegment[2] = 0x80;
                                                    break;
                                                case 3:
                                                    DataSegment[3] = 0xff;
                                                    break;
                                                case 4:
                                                    DataSegment[4] = 0x20;
                                                    break;
                                                case 5:
                                                    DataSegment[5] = 0xff;
                                                    break;
                                                case 6:
                                                    DataSegment[6] = 0x40;
                                                    if (_InBuf[iFwd - iDataSize] % 0x40 < 59)
                                                        DataSegment[6] = _InBuf[iFwd - iDataSize];
                                                    break;
                                            }
                                            continue;   // Leave good data alone
                                        }
                                        DataSegment[i] = _InBuf[iFwd++];
                                    }
                                    // Go forward at least (i + 9) & at most 2 time
                                    if (++j < 3)
                                        iFwd = ib - CharCount + j;
                                    sNull = tT.Format(thValues.iFormatIndicator, thValues.sPrefix);
                                }
                                //3. Create and write datum
                                if (!sNull.Contains("*"))
                                {
                                    _wData.WriteLine(sNull);
                                    sOutputString += sNull + "\r\n";
                                    // The next datagram is read starting one byte before where the
                                    // failed window ended.
                                    ib -= 1;
                                }
                                else
                                {
                                    // Advance & check incoming datagrams for proper formatting.
                                    // If a null byte replaces a formatting marker, replace
                                    // from prev data segment if poss.
                                    int iSnarfFwd = ib - 8;
                                    // This slides an iDataSize window one byte at a time over the
                                    // start positions ib-8 through ib+8, which is seventeen tries,
                                    // and keeps the first that decodes without '*'.
                                    sNull = "*";
                                    while (sNull.Contains("*") && iSnarfFwd < ib + 9)
                                    {
                                        iFwd = iSnarfFwd++;
                                        for (i = 0; i < iDataSize; i++)
                                        {
                                            DataSegment[i] = _InBuf[iFwd++];
                                        }
                                        sNull = tT.Format(thValues.iFormatIndicator, thValues.sPrefix);
                                    }
                                    if (sNull.Contains("*"))
                                    {
                                        // No window decoded cleanly. The blank line only closes
                                        // the partial record already written with ",,".
                                        _wData.WriteLine();
                                        sOutputString += "\r\n";
                                    }
                                    else
                                    {
                                        // iFwd now points just past the matching window, so
                                        // reading resumes with the datagram after it.
                                        ib = iFwd;
                                        _wData.WriteLine(sNull);
                                        sOutputString += sNull + "\r\n";
                                    }
                                }
                            }
                            else
                            {
                                _wData.WriteLine(TempData);
                                sOutputString += TempData + "\r\n";
                            }
                        }
                        
                        // Check for temperature logger trailer skip and break
                        if (_InBuf[ib + 1] == 33
                            || _InBuf[ib] == '*'
                            || _InBuf[ib] == '+'
                            || _InBuf[ib] == '0')
                        {
                            // These are the trailer tests after each datagram. A recognised
                            // trailer sets IsDone, skips its three bytes and lets the outer loop
                            // read the next header. DidEnd keeps a second END line from being
                            // written until an 's' header resets it. "**!" writes "END >255".
                            if (_InBuf[ib] == '*' && _InBuf[ib + 1] == '*' &&
                                    _InBuf[ib + 2] == '!')
                            {
                                Miles = "0430";
                                // Init End state variable
                                IsDone = true;

                                if (!DidEnd)
                                {
                                    TempData = "END >255";
                                    _wData.WriteLine(TempData);
                                    _wData.WriteLine();
                                    sOutputString += TempData + "\r\n";
                                    DidEnd = true;
                                }

                                ib += 3;
                            }
                            else if (_InBuf[ib] == '0' && _InBuf[ib + 1] == '0' &&
                                    _InBuf[ib + 2] == '!')
                            {
                                Miles = "0435";
                                // Init End state variable
                                IsDone = true;

                                if (!DidEnd)
                                {
                                    TempData = "END 0";
                                    _wData.WriteLine(TempData);
                                    _wData.WriteLine();
                                    sOutputString += TempData + "\r\n";
                                    DidEnd = true;
                                }

                                ib += 3;
                            }
                            else if (_InBuf[ib] == '+' && _InBuf[ib+2] == '!')
                            {
                                // A '+' followed by one count byte and '!' writes that byte's
                                // decimal value. For example, '+', 12, '!' gives "END 12".
                                Miles = "0438";
                                IsDone = true;
                                if (!DidEnd)
                                {
                                    TempData = "END ";
                                    TempData += System.Convert.ToString(_InBuf[ib+1]);
                                    _wData.WriteLine(TempData);
                                    _wData.WriteLine();
                                    sOutputString += TempData + "\r\n";
                                    DidEnd = true;
                                }

                                ib += 3;
                            }
                            else if (_InBuf[ib + 2] == '!'
                                || _InBuf[ib + 2] == 0
                                || (_InBuf[ib + 2] >= 48 && _InBuf[ib + 2] <= 57) )
                            {
                                // Two bytes ahead was '!', 0 or a digit. This is confirmed by '!',
                                // 0 or '#' three bytes ahead, or by that digit together with '/'
                                // or 0 five bytes ahead.
                                if (_InBuf[ib + 3] == '!'
                                    || _InBuf[ib + 3] == 0
                                    || _InBuf[ib + 3] == '#'
                                    || ((_InBuf[ib + 2] >= 48 && _InBuf[ib + 2] <= 57)
                                        && (_InBuf[ib + 5] == '/'
                                            || _InBuf[ib + 5] == 0)))
                                {
                                    Miles = "0450";
                                    // Init End state variable
                                    IsDone = true;

                                    if (!DidEnd)
                                    {
                                        TempData = "END";
                                        _wData.WriteLine(TempData);
                                        _wData.WriteLine();
                                        sOutputString += TempData + "\r\n";
                                        DidEnd = true;
                                    }

                                    ib += 3;
                                }
                                else
                                {
                                    // This is not a trailer. The loop goes on to read the next
                                    // datagram from ib.
                                    Miles = "0455";
                                }
                            }
                        }
                    } // end while (not end of file & record)
                }

                CharCount = 0;
                sOutputString += "\r\n";

            } // end of try 
            catch (Exception e)
            {
                Status = "*** Error ProcessBinary 6010: Problems translating data. Miles = " + Miles + ". " +
                    e.Message;
            } // end of catch
        } // end of ProcessBinary

        private void ProcessStream(StreamReader _rData, StreamWriter _wData)
        {
            string sSentence;
            string sOut;

            try
            {
                // The first line is read before the loop, and each pass leaves sSentence holding
                // the next unprocessed line.
                sSentence = _rData.ReadLine();

                while (sSentence != null)     // Read through infile until end of file
                {
                    // Check for doubly terminated data string.
                    if (sSentence.Length > 54)
                        if (sSentence.Substring(42, 1) == "/")
                        {
                            // A header is glued to the tail of a data line. Its '/' sits at index
                            // 42, which is index 3 of a header starting at 39. A blank line is
                            // written, and the 16 characters from index 39 become the header line.
                            _wData.WriteLine();
                            sSentence = sSentence.Substring(39, 16);
                        }

                    tExtHeader thValues = new tExtHeader(sSentence);

                    // Lines that are not headers are copied to the output unchanged.
                    if (!thValues.IsHeader)
                    {
                        _wData.WriteLine(sSentence);
                        sSentence = _rData.ReadLine();
                        continue;
                    }

                    // Format the source-specific header
                    thValues.Format();

                    // The column definitions are written once per header, before its data lines.
                    _wData.WriteLine(thValues.sColDefinitions);
                    sSentence = _rData.ReadLine();  // Read through data in the current file

                    while (sSentence != null)
                    {
                        tExtData tT = new tExtData(sSentence);
                        // The break leaves sSentence on the END line. Back in the outer loop that
                        // line is copied through unchanged unless it passes IsHeader.
                        if (tT.IsEnd)
                            break;
                        sOut = tT.Format(thValues.iFormatIndicator, thValues.sPrefix);
                        // Empty results, such as RDP day type 4, are dropped.
                        if (sOut != "")
                            _wData.WriteLine(sOut);

                        sSentence = _rData.ReadLine();
                    }
                }   // end of main while loop

            }       // end of try

            catch (Exception e)
            {
                Status = "*** Error ProcessString 6210: Problems translating data. " +
                    e.Message;
            }       // end of catch
            finally
            {
                // This closes both streams, so CrunchFileData does not close them on the text
                // path.
                _wData.Close();
                _rData.Close();
            }

        }

        /// <summary>
        /// Same loop as ProcessStream, over the in-memory text; it ends when ReadLine returns null.
        /// swData stays open for CrunchBufData to close.
        /// </summary>
        private void ProcessString()
        {
            string sSentence;
            string sOut;

            sSentence = stringrData.ReadLine();

            while (sSentence != null)     // Read through infile until end of file
            {
                // Check for doubly terminated data string
                if (sSentence.Length > 54)
                    if (sSentence.Substring(42, 1) == "/")
                    {
                        swData.WriteLine();
                        sSentence = sSentence.Substring(39, 16);
                    }

                tExtHeader thValues = new tExtHeader(sSentence);

                if (!thValues.IsHeader)
                {
                    swData.WriteLine(sSentence);
                    sSentence = stringrData.ReadLine();
                    continue;
                }

                // Format the source-specific header
                thValues.Format();

                swData.WriteLine(thValues.sColDefinitions);
                sSentence = stringrData.ReadLine();

                while (sSentence != null)
                {
                    tExtData tT = new tExtData(sSentence);
                    if (tT.IsEnd)
                        break;
                    sOut = tT.Format(thValues.iFormatIndicator, thValues.sPrefix);
                    if (sOut != "")
                        swData.WriteLine(sOut);

                    sSentence = stringrData.ReadLine();
                }
            }   // end of main while loop

            stringrData.Close();
        }
        #endregion
    }
}
