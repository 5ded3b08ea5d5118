using System.Data;

namespace Garderio.Workbench
{
    /// <summary>
    /// What the Printer Information workers last read from the printer; the applet's tabs show it.
    /// </summary>
    internal static class PrinterInformation
    {
        // Printer tab
        public static string strSerialNumber;
        public static string strSecureMark;
        public static string strFirmwareVersion;
        public static string strCardCount;
        public static bool bHasSCEncoder;
        public static bool bHasProx;
        public static bool bHasMifare;
        public static bool bHasMag;
        public static bool bHasLam;
        public static bool bHasIClass;
        public static bool bHasFlipper;
        public static bool bHasPassword;

        // Ribbon tab
        public static string strRibbonName;
        public static string strRibbonPN;
        public static string strRibbonOEMPN;
        public static int iRibbonRemaining;

        // Film tab
        public static string strFilmName;
        public static string strFilmPN;
        public static string strFilmOEMPN;
        public static int iFilmRemaining;

        // Lamination tab: laminate 1 and 2
        public static string strLam1Name;
        public static string strLam1PN;
        public static int iLam1Remaining;
        public static string strLam2Name;
        public static string strLam2PN;
        public static int iLam2Remaining;

        // Sensors and advanced settings tabs
        public static DataTable dtSensors;
        public static DataTable dtAdvancedSettings;
    }
}
