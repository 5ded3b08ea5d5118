/*
 * Looks up a printer's driver name through WMI. The stored printer name is escaped into a
 * Win32_Printer query, and the first matching object supplies its DriverName. An empty string
 * comes back when nothing matches. Every read of DriverName runs a fresh query and disposes its
 * WMI objects afterwards.
 */
using System;
using System.Management; 
namespace Garderio.Workbench.Printer
{
    public class DriverInfo
    {
        private string strPrinterName;

        public DriverInfo(string printerName)
        {
            strPrinterName = printerName;
        }

        public string DriverName
        {
            get
            {
                return GetDriverName();
            }
        }

        private string GetDriverName()
        {
            string NameFromManagementObject =string.Empty;
            string sQueryName = strPrinterName;

            //Logic to handle the printer device with '\\' and '''.
            if (sQueryName.Contains("\\"))
            {
                // Backslashes are doubled before quotes are escaped, so the backslash added before
                // each quote below is not doubled again. For example, \\srv\P becomes \\\\srv\\P
                // inside the WQL string literal.
                sQueryName = sQueryName.Replace("\\", "\\\\");
            }
            if (sQueryName.Contains("'"))
            {
                sQueryName = sQueryName.Replace("'", "\\'");
            }
            
            string sQuery = string.Format("Select * FROM Win32_Printer Where Name = '{0}'",sQueryName);
            ManagementObjectSearcher searcherObject = new ManagementObjectSearcher(sQuery);
            ManagementObjectCollection managementObjectList = searcherObject.Get();
            foreach (ManagementObject deviceObject in managementObjectList)
            {
                NameFromManagementObject = deviceObject.Properties["DriverName"].Value.ToString();
                deviceObject.Dispose();
                // Only the first match is read.
                break;
            }
            managementObjectList.Dispose();
            searcherObject.Dispose();
            
            return NameFromManagementObject; 
        }
    }
}
