/*
 * Compile-time string constants for the application's name and its folder and file paths, all
 * under one home directory. Each path splices cApplication into the same fixed prefix, so renaming
 * the application moves every path.
 */
using System;

namespace GALVEFEN.RDP
{
    public static class tRdpInfo
    {
        public const String cModel          = "1000";
        public const String cApplication    = "GALVEFEN RDP1000";
        public const String csAppName       = "RDP1000";
        public const String cRoot           = @"c:";
        /// <summary>
        /// This path has no trailing backslash, unlike the folder constants below, whose trailing
        /// backslash lets a file name be appended directly.
        /// </summary>
        public const String cHomeDir        = @"c:\Contoso Labs\" + tRdpInfo.cApplication;
        public const String csLogFolder     = @"c:\Contoso Labs\" + tRdpInfo.cApplication + @"\Log\";
        public const String csXmlFolder     = @"c:\Contoso Labs\" + tRdpInfo.cApplication + @"\Xml\";
        public const String csDataFolder    = @"c:\Contoso Labs\" + tRdpInfo.cApplication + @"\Data\";
        public const String csHelpFile      = @"c:\Contoso Labs\" + tRdpInfo.cApplication + @"\Help\GALVEFEN1000Help.chm";
        public const String csRawDataFolder = @"c:\Contoso Labs\" + tRdpInfo.cApplication + @"\Backup\RawData\";
        public const String csStatusBox     = tRdpInfo.cApplication + " Status Box";
    }
}
