/*
 * Finds a printer's model by looking for each model's key inside the driver name, then answers
 * from that model's lists: supported applets and features, information pages, LCD style and
 * newline, and the mechanical and self tests. The model is looked up again on every query, so each
 * query reads the driver name afresh. Encoding applets also need the SDK to report the matching
 * encoder. GetMechTests or GetSelfTests fills TestList, and Runtest then sends one test from that
 * list by index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Garderio.PrinterSDK;

namespace Garderio.Workbench.Printer
{
    /// <summary>
    /// What a printer model offers: the applets and feature keys it supports, the information it reports,
    /// its LCD and its diagnostic tests. The model is found from the printer's driver name.
    /// </summary>
    public class Printers
    {
        /// <summary>
        /// Text is also what LCDStyle returns for a printer of no known model.
        /// </summary>
        public enum LCDType { Text, CText }

        /// <summary>
        /// Option and info names are matched exactly. Each test name is both the command text and
        /// the resource key of the test's display name.
        /// </summary>
        private class Model
        {
            public string Key;
            public string[] Options;
            public string[] Infos;
            public LCDType LCD;
            public string Newline;
            public string[] MechTests;
            public string[] SelfTests;
        }

        /// <summary>
        /// Every model in Models includes these options, ahead of its own extras and the encoder
        /// applets.
        /// </summary>
        private static readonly string[] CommonOptions = { "Card_Samples", "Run_Tests", "Spooler", "InhibitLayout", "Printer_Information", "Secure_Imaging" };

        // Applets that need an encoder, and the encoder they need.
        private static readonly Dictionary<string, Func<SDKInfo, bool>> EncoderOptions = new Dictionary<string, Func<SDKInfo, bool>>
        {
            { "Magnetic_Encoding", i => i.HasMag },
            { "Contact_Smart_Card", i => i.HasSmartCard },
            { "iClass", i => i.HasIClassEncoder },
            { "Prox", i => i.HasProxEncoder },
            { "Mifare", i => i.HasMifareEncoder }
        };

        /// <summary>
        /// FirstOrDefault takes the first match in table order, so a driver name containing both
        /// keys resolves to the first model.
        /// </summary>
        private static readonly Model[] Models =
        {
            new Model
            {
                Key = "CX310",
                Options = CommonOptions.Concat(new[] { "CardEraser", "Secure_Imaging_Greyscale" }).Concat(EncoderOptions.Keys).ToArray(),
                Infos = new[] { "RibbonInfo", "Sensors", "PrinterInfo", "EESettings", "LCDInfo" },
                LCD = LCDType.Text,
                Newline = "\r",
                MechTests = new[] { "tstCleanPrinter", "tstRestartPrinter", "tstInitRibbon", "tstRibbonSensorCalibration", "tstRunRibbonSupplyMotor",
                    "tstRunRibbonTakeupMotor", "tstReverseRibbonDriveMotor", "tstCyclePrintHead", "tstRunPrintheadLiftMotor", "tstCycleCardInputRoller",
                    "tstAdvanceStepperMotor", "tstReverseStepper", "tstHomeFlipper", "tstAdvanceFlipperStepperMotor", "tstMoveFlippertoMag",
                    "tstMagTOFCalibrateLoco", "tstMagTOFCalibrateHico", "tstToggleCardHopperPosition" },
                SelfTests = new[] { "stColorBars", "stYMCK", "stResin", "stGray", "stBlue", "stAlignment", "stDeviceSettings", "stMagnetic", "stMagCal",
                    "stRewritable", "stErase", "stStandard", "stPhoto" }
            },
            new Model
            {
                Key = "LX520",
                Options = CommonOptions.Concat(new[] { "EnableSecureMark", "Password_Control", "Secure_Imaging_FrontBack" }).Concat(EncoderOptions.Keys).ToArray(),
                Infos = new[] { "RibbonInfo", "Sensors", "PrinterInfo", "EESettings", "FilmInfo", "GraphicLCD", "LamInfo", "SecureMarkCapable" },
                LCD = LCDType.CText,
                Newline = "\r",
                MechTests = new[] { "tstCleanPrinter", "tstRestartPrinter", "tstInitRibbon", "tstInitFilm", "tstCalibrateFilm", "tstRunFilmSupplyMotor",
                    "tstRunFilmTakeupMotor", "tstCycleTransferHeadLift", "tstRaiseThePrintHead", "tstLowerThePrinthead", "tstRaiseTheHopper",
                    "tstLowerTheHopper", "tstChangetoHopper2" },
                SelfTests = new[] { "stColorBars", "stYMCK", "stResin", "stAlignment", "stDeviceSettings", "stLaminator", "stResAngleAdjustment",
                    "stStandard", "stPhoto" }
            }
        };

        private string strPrinterName;
        /// <summary>
        /// The list starts empty, so Runtest does nothing until a Get...Tests call has filled it.
        /// </summary>
        private Tests tests = new Tests();

        public Printers(string printerName)
        {
            strPrinterName = printerName;
        }

        /// <summary>
        /// The model whose key is in the printer's driver name; null for a printer of no known model.
        /// </summary>
        private Model PrinterModel
        {
            get
            {
                // A null printer name gives an empty driver string. No key occurs in an empty
                // string, so the model is null.
                string driver = strPrinterName == null ? string.Empty : new DriverInfo(strPrinterName).DriverName;
                // The key may appear anywhere in the driver name, in any case: "abc cx310 xyz"
                // matches the first model.
                return Models.FirstOrDefault(m => driver.IndexOf(m.Key, StringComparison.OrdinalIgnoreCase) >= 0);
            }
        }

        /// <summary>
        /// True when the model offers the applet or feature; an encoding applet also needs that encoder in the printer.
        /// </summary>
        public bool SupportsOption(string option)
        {
            Model model = PrinterModel;
            // With no known model, every option is unsupported.
            if (model == null || !model.Options.Contains(option))
                return false;
            Func<SDKInfo, bool> encoder;
            // An option that is not an encoder applet is supported once listed. For an encoder
            // applet, the result is the SDK's answer. For example, "Prox" on the second model
            // returns HasProxEncoder for this printer.
            return !EncoderOptions.TryGetValue(option, out encoder) || encoder(new SDKInfo(strPrinterName));
        }

        public bool SupportsInfo(string info)
        {
            Model model = PrinterModel;
            return model != null && model.Infos.Contains(info);
        }

        public LCDType LCDStyle
        {
            get
            {
                Model model = PrinterModel;
                return model == null ? LCDType.Text : model.LCD;
            }
        }

        public string LCDNewline
        {
            get
            {
                Model model = PrinterModel;
                return model == null ? "\r" : model.Newline;
            }
        }

        public Tests TestList
        {
            get { return tests; }
        }

        public void GetMechTests()
        {
            FillTests(m => m.MechTests);
        }

        public void GetSelfTests()
        {
            FillTests(m => m.SelfTests);
        }

        /// <summary>
        /// A test's command is ESC, the test's name and CR, sent as hex digits.
        /// </summary>
        private void FillTests(Func<Model, string[]> list)
        {
            // Each fill replaces the previous list, so indexes always refer to the latest fill. An
            // unknown model leaves the list empty.
            tests = new Tests();
            Model model = PrinterModel;
            if (model == null)
                return;
            string[] names = list(model);
            for (int i = 0; i < names.Length; i++)
            {
                // For "stYMCK" the bytes are 1B 73 59 4D 43 4B 0D. BitConverter gives
                // "1B-73-59-4D-43-4B-0D", and removing the dashes leaves "1B73594D434B0D".
                string command = BitConverter.ToString(Encoding.ASCII.GetBytes("\x1B" + names[i] + "\r")).Replace("-", "");
                // The test's index is its position in the list, which is the index Runtest is
                // given. Its display text comes from this library's resources under the test's
                // name.
                tests.Add(new Test(i, Properties.Resources.ResourceManager.GetString(names[i], Properties.Resources.Culture), command, new List<string> { command }));
            }
        }

        /// <summary>
        /// Sends the command of the test at that index of TestList to the printer; -1 (nothing selected) does nothing.
        /// </summary>
        public void Runtest(int index)
        {
            // An index out of range, including -1 from an empty selection, is ignored rather than
            // throwing.
            if (index < 0 || index >= tests.Count)
                return;
            // Each run opens a new PrinterInfo for the stored printer name and sends the test's
            // command bytes through it.
            new PrinterInfo(strPrinterName).SendCommand(tests[index].getCommandasBytes());
        }
    }
}
