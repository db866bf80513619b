/*
 * Splits one comma-separated detection line into named text fields by reading from the right end
 * leftward, so the file name on the left may itself contain commas. The constructor finds the last
 * non-blank field, takes it as the threshold and walks left through the sensor readings to a tag
 * code. When that field holds no "G72", it switches to a fixed short layout. Line() writes the
 * fields back out in a fixed order, with the optional TimeSinceLastDet column first.
 */
using System;
using System.Linq;

namespace GALVEFEN.RDP
{
    class tCsvDataIn
    {
        public String FileName { get; set; }
        public String SiteName1 { get; set; }
        public String SiteName2 { get; set; }
        public String SiteName3 { get; set; }
        public String DateTime { get; set; }
        public String TagCode { get; set; }
        public String Tilt { get; set; }
        public String VBatt { get; set; }
        public String Temperature { get; set; }
        public String Pressure { get; set; }
        public String SigStr { get; set; }
        public String BitPeriod { get; set; }
        public String Threshold { get; set; }
        public String TimeSinceLastDet { get; set; }

        /// <summary>
        /// Signal strength as a number; -99 when SigStr does not parse as a 16-bit integer or the
        /// short layout is used.
        /// </summary>
        public int iSigStr;

        String[] sLnData = new string[30];
        int iLnPtr;
        String sMiles;

        /// <summary>
        /// _Extra marks lines that carry one more field at the front, read into TimeSinceLastDet.
        /// Worked example with _Extra false: "f,a,b,c,dt,G72x,t,v,tp,p,s,bp,th," splits into 14
        /// fields. Reading starts at index 12 (th) and steps down to the tag code at 5, the date at
        /// 4, the site parts at 3 to 1 and the file name at 0.
        /// </summary>
        public tCsvDataIn(String _Line, bool _Extra)
        {
            sMiles = "900 + " + sLnData;

            sLnData = _Line.Split(',');

            if (_Extra == true)
            {
                sMiles = "6";
            }
            
            // Starts at the second-to-last field, because a trailing comma leaves an empty last
            // field; any blank or single-space fields before it are skipped by the loop below.
            iLnPtr = sLnData.Count()-2;

            sMiles = "1000";
            Threshold = sLnData[iLnPtr];
            while (Threshold == " " || Threshold == "")
            {
                iLnPtr--;
                Threshold = sLnData[iLnPtr];
            }

            iLnPtr--;

            sMiles = "1050";
            BitPeriod = sLnData.ElementAtOrDefault(iLnPtr);

            iLnPtr--;

            SigStr = sLnData.ElementAtOrDefault(iLnPtr);
            try
            {
                iSigStr = Convert.ToInt16(SigStr);
            }
            catch (Exception e)
            {
                iSigStr = -99;
            }

            iLnPtr--;

            Pressure = sLnData.ElementAtOrDefault(iLnPtr);

            iLnPtr--;

            Temperature = sLnData.ElementAtOrDefault(iLnPtr);

            iLnPtr--;

            VBatt = sLnData.ElementAtOrDefault(iLnPtr);

            iLnPtr--;

            Tilt = sLnData.ElementAtOrDefault(iLnPtr);

            iLnPtr--;

            // On a short line the index can pass field 0 here; the missing fields read as null and
            // the tag code as empty, so the short-line fallback below takes over.
            TagCode = sLnData.ElementAtOrDefault(iLnPtr) ?? "";

            // No "G72" in the expected tag position means the sensor columns are absent. The tag
            // code is then taken from field 5, so the date, site parts and file name fall at
            // fields 4 down to 0, and the readings get placeholder values.
            if (!(TagCode.Contains("G72")))
            {
                iLnPtr = 5;
                TagCode = sLnData[iLnPtr];
                Pressure = "na";
                Temperature = "na";
                VBatt = "na";
                Tilt = "na";
                SigStr = "-99";
                iSigStr = -99;
                BitPeriod = "0";
                Threshold = "0";
            }

            iLnPtr--;

            DateTime = sLnData[iLnPtr];

            // If the line runs out before field 0, the index goes below zero and the read throws;
            // the file name becomes field 0, and site parts not yet reached stay null.
            try
            {
                iLnPtr--;
                SiteName3 = sLnData[iLnPtr];
                iLnPtr--;
                SiteName2 = sLnData[iLnPtr];
                iLnPtr--;
                SiteName1 = sLnData[iLnPtr];
                iLnPtr--;
                FileName = sLnData[iLnPtr];
                iLnPtr--;
            }
            catch (Exception e)
            {
                FileName = sLnData[0];
            }

            // Fields left of the file name are joined back with commas. With _Extra the loop stops
            // before field 0, which is read as TimeSinceLastDet.
            while (iLnPtr > 0 || (iLnPtr == 0 && !_Extra))
            {
                FileName = sLnData[iLnPtr] + "," + FileName;
                iLnPtr--;
            }

            // Added in for unique SVP2

            if (_Extra == true)
            {
                TimeSinceLastDet = sLnData[0];
            }

        }

        /// <summary>
        /// Joins the fields with a comma after each one, including the last, which matches the
        /// parser's habit of starting at the second-to-last field. Null fields come out as empty
        /// text.
        /// </summary>
        public String Line()
        {
            String sReturnLine = "";

            sReturnLine = sReturnLine + TimeSinceLastDet + ",";
            sReturnLine = sReturnLine + FileName + ",";
            sReturnLine = sReturnLine + SiteName1 + ",";
            sReturnLine = sReturnLine + SiteName2 + ",";
            sReturnLine = sReturnLine + SiteName3 + ",";
            sReturnLine = sReturnLine + DateTime + ",";
            sReturnLine = sReturnLine + TagCode + ",";
            sReturnLine = sReturnLine + Tilt + ",";
            sReturnLine = sReturnLine + VBatt + ",";
            sReturnLine = sReturnLine + Temperature + ",";
            sReturnLine = sReturnLine + Pressure + ",";
            sReturnLine = sReturnLine + SigStr + ",";
            sReturnLine = sReturnLine + BitPeriod + ",";
            sReturnLine = sReturnLine + Threshold + ",";
            return (sReturnLine);
        }
    }
}
