/*
 * Holds up to 16 target periods, each with an acceptance window, and checks measured values
 * against them. LoadPeriod appends a period and its limits. PeriodOk and AssignedPeriod then test
 * a measured value against only the iTargetPrdNum entries loaded so far, while WindowOk works from
 * its arguments alone.
 */
using System;

namespace GALVEFEN.RDP
{
    public class tFilter
    {
        public const double dError = 0.15;
        public int iMinSigStr;

        public struct tTargetPeriods
        {
            public double dPeriod;   //  Period value when loaded in
            public double dUpperLim; //  calculated high limit for target period
            public double dLowerLim; //  calculated low limit for target periodv
            public String sPeriod;  //  Period text value when loaded in
        }
        
        public enum eFilterSpecs    //  Tells filter what it is controlling
        {
            SVP,
            MinMode
        }

        public tTargetPeriods[] tpPrds = new tTargetPeriods[16];

        public int iTargetPrdNum;   // Number of target periods

        //  Constructor
        public tFilter()
        {
            iTargetPrdNum = 0;
        }
        
        /// <summary>
        /// Parses _Period, stores both its text and its value, and appends the entry; a 17th call
        /// overruns the 16-slot array and throws. SVP windows are ±15%, so period 10 gives 8.5 to
        /// 11.5. Any other owner gets 0.651 to 1.3 times the period, so 10 gives 6.51 to 13.0.
        /// </summary>
        public void LoadPeriod(String _Period, eFilterSpecs _FilterOwner)
        {
            tpPrds[iTargetPrdNum].sPeriod = _Period;
            tpPrds[iTargetPrdNum].dPeriod = Convert.ToDouble(_Period);
            double r = Convert.ToDouble(_Period);

            if (_FilterOwner == eFilterSpecs.SVP)
            {
                tpPrds[iTargetPrdNum].dLowerLim = r - r * dError;
            }
            else
            {
                tpPrds[iTargetPrdNum].dLowerLim = r * .651;
            }
            if (_FilterOwner == eFilterSpecs.SVP)
            {
                tpPrds[iTargetPrdNum].dUpperLim = r + r * dError;
            }
            else
            {
                tpPrds[iTargetPrdNum].dUpperLim = r * 1.300;
            }
            iTargetPrdNum++;
        }

        /// <summary>
        /// True when _Prd lies strictly inside any loaded window; false when none is loaded.
        /// </summary>
        public Boolean PeriodOk(double _Prd)
        {
            Boolean bOk = false;

            for (int i = 0; i < iTargetPrdNum; i++)
            {
                if (_Prd > tpPrds[i].dLowerLim && _Prd < tpPrds[i].dUpperLim)
                {
                    bOk = true;
                }
            }
            return (bOk);
        }

        /// <summary>
        /// Accepts a window that spans _hitNum intervals of _estPRI, with a margin of 5% of _estPRI
        /// per interval plus one more 5%. Example: _estPRI 2 and _hitNum 3 give 6 ± 0.4, so 5.6 to
        /// 6.4 inclusive.
        /// </summary>
        public Boolean WindowOk(double _estPRI, int _hitNum, double _Window)
        {
            Boolean bOk = false;
            double dMinLim;
            double dMaxLim;
            double dPRITol;

            dPRITol = _estPRI * .05;
            double dWindowErr = dPRITol;

            dMaxLim = (_hitNum) * _estPRI + (dPRITol + (_hitNum) * dWindowErr);
            dMinLim = (_hitNum) * _estPRI - (dPRITol + (_hitNum) * dWindowErr);

            if (_Window >= dMinLim && _Window <= dMaxLim)
            {
                bOk = true;
            }
            return (bOk);
        }

        /// <summary>
        /// Returns the text of the last loaded period whose window, widened by 0.2 on each side,
        /// contains _Prd. If none does, the last loaded period is returned anyway; with none
        /// loaded, the index -1 throws.
        /// </summary>
        public String AssignedPeriod(double _Prd)
        {
            String sRpd = "";

            sRpd = tpPrds[iTargetPrdNum - 1].sPeriod;

            for (int i = 0; i < iTargetPrdNum; i++)
            {
                if (_Prd > tpPrds[i].dLowerLim - .200 && _Prd < tpPrds[i].dUpperLim + .200) //  Added .200mS to upper and lower limits
                {
                    sRpd = tpPrds[i].sPeriod;
                }
            }
 
            return (sRpd);
        }
            
    }
}
