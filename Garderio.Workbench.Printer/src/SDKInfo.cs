using System;
using System.IO;
using Garderio.PrinterSDK;

namespace Garderio.Workbench.Printer
{
    /// <summary>
    /// What the printer reports about itself, read through the SDK on every access. Supply and sensor codes
    /// become this library's texts through PrinterEnums and Sensor: the enum member names are the resource keys.
    /// </summary>
    public class SDKInfo
    {
        private string strPrinterName;

        public SDKInfo(string printerName)
        {
            strPrinterName = printerName;
        }

        private PrinterInfo Info
        {
            get { return new PrinterInfo(strPrinterName); }
        }

        /// <summary>
        /// The resource text of a code name; a name without a text is shown as it is.
        /// </summary>
        private static string Text(string name)
        {
            return Properties.Resources.ResourceManager.GetString(name, Properties.Resources.Culture) ?? name;
        }

        public bool isPrinterPresent()
        {
            return Info.IsOnline;
        }

        public string SerialNumber { get { return Info.SerialNumber; } }

        public string FWVersion { get { return Info.FirmwareVersion; } }

        public string CardCount { get { return Info.CardCount.ToString(); } }

        public string SecureMark
        {
            get { return new Security(strPrinterName).OEMSecurityEnabled ? Properties.Resources.Yes : Properties.Resources.No; }
        }

        public bool HasMag { get { return Info.HasEncoder("Magnetic"); } }
        public bool HasMifareEncoder { get { return Info.HasEncoder("Mifare"); } }
        public bool HasIClassEncoder { get { return Info.HasEncoder("iClass"); } }
        public bool HasSmartCard { get { return Info.HasEncoder("SmartCard"); } }
        public bool HasProxEncoder { get { return Info.HasEncoder("Prox"); } }
        public bool HasFlipper { get { return Info.HasFlipper; } }
        public bool HasLaminator { get { return Info.HasLaminator; } }
        public bool PasswordStatus { get { return Info.PasswordEnabled; } }

        public string RibbonType
        {
            get
            {
                int type = Info.Ribbon.Type;
                return Enum.IsDefined(typeof(RibbonTypes), type) ? Text(((RibbonTypes)type).ToString()) : Properties.Resources.RBNUNKNOWN;
            }
        }

        public string RibbonPN { get { return Info.Ribbon.PartNumber; } }
        public string RibbonOEMPN { get { return Info.Ribbon.OEMPartNumber; } }
        public int RibbonRemaining { get { return Info.Ribbon.Remaining; } }

        public string FilmType
        {
            get
            {
                int type = Info.Film.Type;
                return Enum.IsDefined(typeof(FilmTypes), type) ? Text(((FilmTypes)type).ToString()) : Properties.Resources.Unknown;
            }
        }

        public string FilmPN { get { return Info.Film.PartNumber; } }
        public string FilmOEMPN { get { return Info.Film.OEMPartNumber; } }
        public int FilmRemaining { get { return Info.Film.Remaining; } }

        /// <summary>
        /// Laminator 0 or 1. Codes 0x06 to 0x09 other than the hologram film are regular film.
        /// </summary>
        public string get_LaminationType(int index)
        {
            int type = Info.Lamination(index).Type;
            if (type == 8 || type == 9)
                type = (int)LamTypes.eLAM_REG_FILM;
            return Enum.IsDefined(typeof(LamTypes), type) ? Text(((LamTypes)type).ToString()) : Properties.Resources.Unknown;
        }

        public string get_LamPN(int index)
        {
            return Info.Lamination(index).PartNumber;
        }

        public int get_LamRemaining(int index)
        {
            return Info.Lamination(index).Remaining;
        }

        public SensorsCollection SensorStatus
        {
            get
            {
                SensorsCollection sensors = new SensorsCollection();
                foreach (SensorReading reading in Info.Sensors)
                {
                    Sensor sensor = new Sensor();
                    sensor.strLabel = reading.Label;
                    sensor.iValue = reading.Value;
                    sensor.strValue = Text(sensor.lookupDescription(reading.Code, reading.Value));
                    sensors.Add(sensor);
                }
                return sensors;
            }
        }

        /// <summary>
        /// The EEPROM settings: current values (true) or factory defaults (false).
        /// </summary>
        public EECollection get_EESettings(bool current)
        {
            EECollection settings = new EECollection();
            foreach (EESetting s in Info.EESettings(current))
            {
                settings.Add(new EESettings { StrLabel = s.Label, IValue = s.Value, IMin = s.Min, IMax = s.Max, ILevel = s.Level });
            }
            return settings;
        }

        public Stream LCDImageData
        {
            get { return new MemoryStream(Info.LCDImage); }
        }

        public void PushLeftButton()
        {
            Info.SimulateButtonPress(SimulateButtonPress.eButtonLeft);
        }

        public void PushRightButton()
        {
            Info.SimulateButtonPress(SimulateButtonPress.eButtonRight);
        }

        /// <summary>
        /// Reads the three tracks of a card through the magnetic encoder.
        /// </summary>
        public void get_MagData(ref string track1, ref string track2, ref string track3)
        {
            new MagneticCard(strPrinterName).ReadTracks(out track1, out track2, out track3);
        }

        /// <summary>
        /// Sends the firmware file to the printer as the print job "Firmware Update".
        /// </summary>
        public void upgradePrinterFW(string firmwareFile)
        {
            Info.UpgradeFirmware(firmwareFile);
        }
    }

    /// <summary>
    /// The printer's sensors with their state texts.
    /// </summary>
    public class SensorsCollection : System.Collections.CollectionBase
    {
        public int Add(Sensor sensor)
        {
            return List.Add(sensor);
        }

        public Sensor this[int index]
        {
            get { return (Sensor)List[index]; }
        }
    }

    /// <summary>
    /// The printer's password and the path of its settings file (shared with SDK_Security.ConfigFile).
    /// </summary>
    public class SDK_Password
    {
        private string strPrinterName;

        public SDK_Password(string printerName)
        {
            strPrinterName = printerName;
        }

        /// <summary>
        /// Turns the printer password on or off; returns whether it is on afterwards.
        /// </summary>
        public bool ChangePasswordStatus(string password, bool enable)
        {
            return new Password(strPrinterName).ChangeStatus(password, enable);
        }

        /// <summary>
        /// Changes the printer's password; returns whether it was changed (the current one must be right).
        /// </summary>
        public bool ChangePassword(string currentPassword, string newPassword)
        {
            return new Password(strPrinterName).Change(currentPassword, newPassword);
        }

        /// <summary>
        /// Releases printing held by the password; returns whether printing is still held.
        /// </summary>
        public bool enablePrint(string password)
        {
            return new Password(strPrinterName).EnablePrint(password);
        }

        public string getConfigurationFile()
        {
            return new Security(strPrinterName).ConfigurationFile;
        }

        public void setConfigurationFile(string path)
        {
            new Security(strPrinterName).ConfigurationFile = path;
        }
    }
}
