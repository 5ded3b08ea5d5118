/*
 * Runs diagnostic tests on smart cards in PC/SC readers and reports each step as text through
 * ECardTestEvent. PerformReadTest reads a card's ATR and picks a card-specific routine from its
 * bytes. It passes its open encoder to that routine, which writes two patterns to one block and
 * reads each back. Most output goes through UpdateStatusText, which raises the event and then
 * pauses. Each reader attribute query and getReaderList opens and releases its own context. The
 * file also holds a typed list of command tests, a wrapper that builds a new Security object for
 * every printer call, and a Sensor helper that turns raw readings into display text.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using PC_SC_Lib;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using Microsoft.Win32;
using Garderio.PrinterSDK;

namespace Garderio.Workbench.Printer
{
	/// <summary>
	/// Tests cards through PC/SC and reports progress as event text. The strPrinterName set in the
	/// constructor belongs to ECardBase, and no method in this class reads it.
	/// </summary>
	public class PC_SC_Contact_Card : ECardBase
	{
		// Declare a delegate and sent/notification event
        public event ECardTestEventHandler ECardTestEvent;

	    /// <summary>
	    /// Raises ECardTestEvent one subscriber at a time instead of through a single multicast
	    /// call, so each listener can be marshalled or isolated on its own.
	    /// </summary>
	    protected virtual void OnECardTestEvent(ECardTestEventArgs e) {
	        // Copying the delegate to a local first means a listener that unsubscribes on another
	        // thread between the null check and the loop cannot cause a call through null.
	        var handler = ECardTestEvent;
            if (handler != null) {
                foreach (var @delegate in handler.GetInvocationList()) {
                    var eh = (ECardTestEventHandler)@delegate;
                    // A subscriber whose target implements ISynchronizeInvoke and reports
                    // InvokeRequired is called through Invoke, which blocks until that target's
                    // own thread has run the handler. A Windows Forms control is one such target.
                    // Any other subscriber runs directly on the calling thread.
                    var syncer = eh.Target as ISynchronizeInvoke;
                    // An exception thrown by one listener is discarded, so later listeners in the
                    // invocation list still get the message and the test keeps running.
                    try {
                        if (syncer != null && syncer.InvokeRequired) {
                            syncer.Invoke(eh, new object[] { e });
                        }
                        else {
                            eh(e);
                        }
                    }
                    catch { }
                }
            }
        }

		private string _readerName;

		public string ReaderName
		{
			get	{ return _readerName; }
			set	{ _readerName = value; }
		}

        private System.Resources.ResourceManager rm;

		/// <summary>
		/// Only records the printer name. No reader is opened until a query or test method is
		/// called with a reader name.
		/// </summary>
		public PC_SC_Contact_Card(string strPrinterName)
		{
            this.strPrinterName = strPrinterName;
        }
		/// <summary>
		/// Each GetReader method follows one pattern: open a fresh encoder on the named reader,
		/// read one attribute, close the encoder, and post the value through a resource format
		/// string. Nothing stays open between calls, so they can be called in any order and none
		/// depends on another.
		/// </summary>
		public void GetReaderVendorName(string strReader)
		{
			var objContactEncoder = new PCSCContactEncoder();
			objContactEncoder.Initialize(strReader);
			string strText = objContactEncoder.GetReaderCapabilitiesString(SCardReaderCapability.SCARD_ATTR_VENDOR_NAME);
			objContactEncoder.Close();
			UpdateStatusText(string.Format(Properties.Resources.SC_VendorName, strText));
        }

		public void GetReaderIFDSerialNo(string strReader)
		{
			var objContactEncoder = new PCSCContactEncoder();
			objContactEncoder.Initialize(strReader);
            // The serial number is fetched with the byte-to-string variant of the attribute call,
            // not the string variant used for the vendor name.
            var text = objContactEncoder.GetReaderCapabilitiesByteToString(SCardReaderCapability.SCARD_ATTR_VENDOR_IFD_SERIAL_NO);
			objContactEncoder.Close();
			UpdateStatusText(string.Format(Properties.Resources.SC_VendorIFDSerialNo, text));
		}

		public void GetReaderIFDVersion(string strReader)
		{
			var objContactEncoder = new PCSCContactEncoder();
			objContactEncoder.Initialize(strReader);
			// The version comes from a dedicated encoder method rather than from a capability id
			// passed to a generic getter.
			string strText = objContactEncoder.getVendorIFDVersion();
			objContactEncoder.Close();
			UpdateStatusText(string.Format(Properties.Resources.SC_VendorIFDVersion, strText));
		}

		public void GetReaderIFDType(string strReader)
		{
			var objContactEncoder = new PCSCContactEncoder();
			objContactEncoder.Initialize(strReader);
			string strText = objContactEncoder.GetReaderCapabilitiesString(SCardReaderCapability.SCARD_ATTR_VENDOR_IFD_TYPE);
			objContactEncoder.Close();
			UpdateStatusText(string.Format(Properties.Resources.SC_VendorIFDType, strText));
		}

		public void GetReaderSystemName(string strReader)
		{
			var objContactEncoder = new PCSCContactEncoder();
			objContactEncoder.Initialize(strReader);
			string strText = objContactEncoder.GetReaderCapabilitiesString(SCardReaderCapability.SCARD_ATTR_DEVICE_SYSTEM_NAME_A);
			objContactEncoder.Close();
			UpdateStatusText(string.Format(Properties.Resources.SC_DeviceSystemName, strText));
		}
		
		public void GetReaderFriendlyName(string strReader)
		{
			var objContactEncoder = new PCSCContactEncoder();
			objContactEncoder.Initialize(strReader);
			var strText = objContactEncoder.GetReaderCapabilitiesString(SCardReaderCapability.SCARD_ATTR_DEVICE_FRIENDLY_NAME_A);
			objContactEncoder.Close();
			UpdateStatusText(string.Format(Properties.Resources.SC_DeviceFriendlyName, strText));
		}

		public void GetReaderMaxDataRate(string strReader)
		{
			var objContactEncoder = new PCSCContactEncoder();
			objContactEncoder.Initialize(strReader);
			// The maximum data rate is an integer attribute, which the encoder turns into text
			// before it is posted.
			string strText = objContactEncoder.GetReaderCapabilitiesIntToString(SCardReaderCapability.SCARD_ATTR_MAX_DATA_RATE);
			objContactEncoder.Close();
			UpdateStatusText(string.Format(Properties.Resources.SC_ReaderMaxDataRate, strText));
		}
		/// <summary>
		/// Tries each known format against the ATR in a fixed order and stops at the first match,
		/// posting that format's facility code and card number. formatName gets the matched rule's
		/// name, or stays "Unknown" with a false result when no rule accepts the ATR. The registry
		/// value is set to 254 for the duration and then reset to whatever setRegKey returned.
		/// </summary>
		private bool ParseProxATR(byte[] atr, out string formatName) 
		{
			var formatFound = false;
            // setRegKey returns the value it replaced; it is kept here so the call after the loop
            // can put it back.
            var oldSetting = setRegKey(254); //setup for testing
            formatName = "Unknown";
			string fc = String.Empty, cn = String.Empty;

			// Sample ATRs: 3B 06 01 19 BD, 
			var h10301 = new ProxFormat("H10301", new byte[] { 0x3B, 0x06, 0x01 }, 2, 3);
						
			// AID1       SS RID HLen Prefix TC Fmt     PAC      ParityMask CheckMask
			// 3B 07 02 0F 00 D4 20 02 A1 AA 60 22 06    123,8471 FE0DEC     FFFF
			// 3B 07 02 19 01 22 AA 60 22 C2 BD B3 4B 6B 123,991  1E01241   FFFF
			// 3B 07 02 11 00 D4 80 02 A2 AA E9 04 AA E0 12,34567 000000    03FF
			var h10302 = new ProxFormat("H10302", new byte[] { 0x3B, 0x07, 0x02 }, 0, 6);

			// 3B 05 14 02 00 D8 5B 8A E1 A3
			var h10320 = new ProxFormat("H10320", new byte[] { 0x3B, 0x05, 0x14 }, 0, 4);		

			// 3B 07 64 03 00 90 3B 82 45 82 D0 CD FA A7 CA 82 68
			var corp1k = new ProxFormat("Corp1K", new byte[] { 0x3B, 0x07, 0x64 }, 2, 4);
			// Order matters: the first rule whose TryParse succeeds wins. A rule placed earlier
			// therefore shadows any later rule that would also accept the same ATR.
			var formats = new[] { h10301, h10302, h10320, corp1k };
			foreach (var rule in formats)
			{
				// fc and cn are posted only when TryParse returns true, so a failed rule leaves no
				// output.
				if (rule.TryParse(atr, out fc, out cn))
				{
					formatName = rule.Name;
					UpdateStatusText(string.Format(Properties.Resources.FacilityCode, fc));
					UpdateStatusText(string.Format(Properties.Resources.CardNumber, cn));
					formatFound = true;
					// Leaving the loop with break rather than return keeps the registry restore
					// below on the success path as well.
					break;
				}
			}
			// set back to original value
			setRegKey(oldSetting);
            return formatFound;
		}
		// Get and Set the parity bit setting
		// use this to support parsing "Prox" Cards
		private int setRegKey(int iValue) {
			// Get the CardMan key value from the Local Service\CurrentControlSet
			// set the value, then reset it back once done
			int iOldValue = 0;
			// Swaps the ProxFormat value under the control key in HKEY_LOCAL_MACHINE. It reads the
			// current value, writes iValue and returns the old value so the caller can restore it.
			// Windows refuses writes to that hive for callers without the needed permissions. The
			// two catches turn such a refusal into a posted error and a return of 0.
			RegistryKey cardMan = Microsoft.Win32.Registry.LocalMachine;
			try {
				var cardmanKey = cardMan.OpenSubKey(@"System\CurrentControlSet\Control\CardMan", true);
                // GetValue's second argument is the fallback for a missing value, so a key without
                // ProxFormat reads as 0. SetValue on the next line then creates the value.
                var currentValue = (int)cardmanKey.GetValue("ProxFormat", 0);
				cardmanKey.SetValue("ProxFormat", iValue);
				cardmanKey.Close();
				// iOldValue is set only after the write and close have succeeded, so any caught
				// failure leaves it at 0.
				iOldValue = currentValue;
			}
            catch (System.Security.SecurityException) {
				UpdateStatusText("ERROR: Unable to set Registry Key");
			} catch (UnauthorizedAccessException) {
				UpdateStatusText("ERROR: Unable to set Registry Key");
			}
			return iOldValue;
		}
		
		/// <summary>
		/// Lists reader names in a system-scope resource-manager context. If ListReaders throws
		/// InvalidOperationException, the caller just gets an empty list. The context is disposed
		/// before returning; later tests open readers by name, so they do not need it.
		/// </summary>
		public System.Collections.ArrayList getReaderList()
		{
			var arrReaders = new System.Collections.ArrayList();
            var contextMgr = new SCResMgr();
			contextMgr.EstablishContext(SCardContextScope.SCARD_SCOPE_SYSTEM);
			try {
				contextMgr.ListReaders(arrReaders);
			}
			catch (InvalidOperationException ) {
				// nothing, empty list
			}
			contextMgr.Dispose();

            return arrReaders;
        }

		/// <summary>
		/// Main entry for testing the card in the named reader. It reads the ATR and dispatches to
		/// at most one card-specific routine, passing on the encoder it opened. Those routines
		/// never close the encoder; this method closes it at the end of the try block and in each
		/// catch.
		/// </summary>
		public void PerformReadTest(string strReader)
		{
            var strAuditDetails = String.Empty;
            var objContactEncoder = new PCSCContactEncoder();
			// Initialize returns the manager used for the status query below. The encoder object
			// itself is what the card routines receive.
			var objSCManager = objContactEncoder.Initialize(strReader);

			// Both states are UNAWARE. Under PC/SC this asks GetStatusChange for the reader's
			// present state, ATR included, rather than waiting for a change from a known state.
			var objSCState = new SCStateInfo {
				sReaderName = strReader,
				nCurrentState = SCStates.SCARD_STATE_UNAWARE,
				nEventState = SCStates.SCARD_STATE_UNAWARE
			};

		    try {
				objSCManager.GetStatusChange(1000, ref objSCState);

				// An ATR shorter than four bytes gets no classification and no message; the
				// encoder is simply closed.
				if (objSCState.vbATR.Length >= 4) {
					// Checks run in order: the three-byte prefix at offset 0 first, then a 20-byte
					// ATR carrying the five-byte RID at offset 7, then the prox formats. For
					// example, an ATR starting 3B 02 53 takes the first branch whatever its
					// length.
					var bytGemClubMemo = new byte[] {0x3B, 0x02, 0x53};
					// A0 00 00 03 06 for Contactless cards
					var bytContactlessRID = new byte[] { 0xA0, 0x00, 0x00, 0x03, 0x06 };
					if (verifyPattern(objSCState.vbATR, bytGemClubMemo, 0)) {
						PerformGemClubMemoTest(objContactEncoder);
					}
					else if (objSCState.vbATR.Length == 20 && verifyPattern(objSCState.vbATR, bytContactlessRID, 7)) {
						PerformContactlessTest(objSCState.vbATR, objContactEncoder);
					}
					else if (!ParseProxATR(objSCState.vbATR, out strAuditDetails)) {
						UpdateStatusText(Properties.Resources.SC_UnknownCardType);
						DumpHexString(objSCState.vbATR);
						UpdateStatusText(Properties.Resources.SC_CardSpecificTestNotPerformed);
					}
				}
				objContactEncoder.Close();
			}
			catch (InvalidOperationException ) {
				// Raised directly rather than through UpdateStatusText, so this message is not
				// followed by the 100 ms pause.
				OnECardTestEvent(new ECardTestEventArgs(Properties.Resources.SC_NoCardDetected));
				objContactEncoder.Close();
            }
            catch (SCardException ) {
                OnECardTestEvent(new ECardTestEventArgs(Properties.Resources.SC_NoCardDetected));
                objContactEncoder.Close();
            }
			catch (Exception e) {
				// Any other exception goes only to the console, so event listeners get no message
				// for it.
				Console.WriteLine("{0} {1}", e.InnerException, e.Message);
				objContactEncoder.Close();
			}
		}

        /// <summary>
        /// Returns true when bytTest, from index nStart on, begins with bytPattern. Bytes after the
        /// pattern are ignored, and an empty pattern matches. Example: bytTest 3B 02 53 08 with
        /// pattern 3B 02 53 and nStart 0 gives true. A bytTest shorter than bytPattern returns
        /// false without any comparison.
        /// </summary>
        private bool verifyPattern(byte[] bytTest, byte[] bytPattern, int nStart)
		{
			var blResult = false;
			if (bytTest.Length >= bytPattern.Length) {
				blResult = true;
				// The loop stops at the first mismatching byte, because blResult turning false
				// ends the loop condition.
				for (int i=0; i<bytPattern.Length && blResult != false; i++) {
					if (bytTest[i + nStart] != bytPattern[i])
						blResult = false;
				}
			}
			return blResult;
		}

		/// <summary>
		/// Posts the buffer as one line of 0xNN tokens, each followed by a space. For {0x3B, 0x06}
		/// the text is "0x3B 0x06 ", and an empty buffer posts an empty line.
		/// </summary>
		public void DumpHexString(byte[] bytBuf)
		{
			var strText = "";
			for (int i=0; i<bytBuf.Length; i++) {
				strText = strText + string.Format("0x{0:X2} ", bytBuf[i]);
			}
			UpdateStatusText(strText);
		}

		/// <summary>
		/// Builds the same hex text as DumpHexString, then two spaces and an ASCII column. Bytes
		/// 0x20 to 0x7E print as characters and all others as dots. Example: {0x41, 0x0A} gives
		/// "0x41 0x0A   A.", where the three spaces are the hex token's own space plus the two
		/// separators.
		/// </summary>
		public void DumpHexAsciiString(byte[] bytBuf)
		{
			var strText = "";
			for (int i = 0; i < bytBuf.Length; i++) {
				strText = strText + string.Format("0x{0:X2} ", bytBuf[i]);
			}
			strText = strText + "  ";
			for (int i = 0; i < bytBuf.Length; i++) {
				if (bytBuf[i] >= 0x20 && bytBuf[i] <= 0x7E)
                    strText = strText + string.Format("{0}", (Char)bytBuf[i]);
				else
					strText = strText + ".";
            }

			UpdateStatusText(strText);
		}

		/// <summary>
		/// Listeners run first, synchronously as OnECardTestEvent does it, then the calling thread
		/// sleeps 100 ms. A test that posts 20 lines therefore takes at least two seconds on top of
		/// its card I/O.
		/// </summary>
		public void UpdateStatusText(string strStatus)
		{
		    OnECardTestEvent(new ECardTestEventArgs(strStatus));
		    Thread.Sleep(100);
		}
		
		/// <summary>
		/// Write-and-read-back test on block 0x11. It presents the secret code, writes pattern 1,
		/// reads it back and compares, then does the same with pattern 2. Each step runs only if
		/// the one before succeeded. The first failure skips the rest and falls through to the
		/// failure report with the encoder's last command status.
		/// </summary>
		public bool PerformGemClubMemoTest(ContactEncoder objContactEncoder)
		{
			var blTestResult = false;
			var objGemClubCard = new GemClubMemoCard();
			objGemClubCard.InitializeContactEncoder(objContactEncoder);
			var bytSecretCode = new byte[] {0xAA, 0xAA, 0xAA, 0xAA};
			var bytPattern1 = new byte[] { 0x11, 0x22, 0x33, 0x44 };
			// Pattern 2 is pattern 1 reversed, so the second read-back passes only if the second
			// write really changed the block.
			var bytPattern2 = new byte[] {0x44, 0x33, 0x22, 0x11}; 
			byte[] bytPattern;
	
			var strYes = Properties.Resources.SC_Succeeded;
			UpdateStatusText(Properties.Resources.SC_AbouttoVerifySecretCode);
			var strVerifyingPattern = Properties.Resources.SC_VerifyingPattern;
            var strReadBlock = Properties.Resources.SC_AttemptingtoReadBlock;
            var strWritePattern = Properties.Resources.SC_AttemptingToWritePattern;
			var nBlock = 0x11;
			if (objGemClubCard.Verify(GemClubMemoCard.CardSecretCode.CardSecretCode0, bytSecretCode)) {
				UpdateStatusText(strYes);
				// strWritePattern takes six arguments: the pattern number, the block, and the four
				// pattern bytes.
				UpdateStatusText(string.Format(strWritePattern, 1, nBlock, bytPattern1[0],
				                                          bytPattern1[1], bytPattern1[2], bytPattern1[3]));
				if (objGemClubCard.Update(nBlock, bytPattern1)) {
					UpdateStatusText(strYes);
					UpdateStatusText(string.Format(strReadBlock, nBlock));
					if (objGemClubCard.Read(nBlock, out bytPattern)) {
						UpdateStatusText(strYes);
						UpdateStatusText(strVerifyingPattern);
						// verifyPattern compares only the first four bytes of what Read returned,
						// so a longer read still passes when those bytes match.
						if (verifyPattern(bytPattern, bytPattern1, 0)) {
							UpdateStatusText(strYes);
                            UpdateStatusText(string.Format(strWritePattern, 2, nBlock, bytPattern2[0],
															   bytPattern2[1], bytPattern2[2], bytPattern2[3]));
							if (objGemClubCard.Update(nBlock, bytPattern2)) {
								UpdateStatusText(strYes);
                                UpdateStatusText(string.Format(strReadBlock, nBlock));
								if (objGemClubCard.Read(nBlock, out bytPattern)) {
									UpdateStatusText(strYes);
									UpdateStatusText(strVerifyingPattern);
									if (verifyPattern(bytPattern, bytPattern2, 0)) {
										UpdateStatusText(strYes);
										UpdateStatusText(Properties.Resources.SC_OverallTestSucceeded);
										blTestResult = true;
									}
								}
							}
						}
					}
				}
            }
            // Runs after any failed step; a successful run posts nothing further.
            if (blTestResult == false) {
                UpdateStatusText(Properties.Resources.SC_Failed);
                UpdateStatusText(objContactEncoder.GetLastCommandStatusString());
            }
            return blTestResult;
		}

        /// <summary>
        /// Decodes a 20-byte ATR that passed the RID check in PerformReadTest: byte 12 names the
        /// standard and bytes 13 and 14 the card type. The caller's length check guarantees these
        /// indexes exist. The type decides which write/read test, if any, runs on the shared
        /// encoder.
        /// </summary>
        public bool PerformContactlessTest(byte[] bytATR, ContactEncoder objContactEncoder)
        {
            bool blTestResult = true;
            string strOutputText;

            UpdateStatusText(Properties.Resources.ContactlessStorageCardDetected);
            DumpHexString(bytATR);
            string strFormatISO14443 = "ISO 14443 {0}, part {1}";
            string strFormatISO15693 = "ISO 15693, part {0}";
            string strFormatISO7816_10 = "Contact (7816-10) {0}";
            
            // Byte 12 is posted raw before it is decoded, so an unlisted value still shows in the
            // output next to the RFU line.
            UpdateStatusText(string.Format(Properties.Resources.SC_StandardByte, bytATR[12]));

            // Values without a case (0x00, 0x04, 0x08 and anything above 0x10) fall through to the
            // RFU message.
            switch (bytATR[12])
            {
                case 0x01:
                    UpdateStatusText(string.Format(strFormatISO14443, "A", "1"));
                    break;
                case 0x02:
                    UpdateStatusText(string.Format(strFormatISO14443, "A", "2"));
                    break;
                case 0x03:
                    UpdateStatusText(string.Format(strFormatISO14443, "A", "3"));
                    break;
                case 0x05:
                    UpdateStatusText(string.Format(strFormatISO14443, "B", "1"));
                    break;
                case 0x06:
                    UpdateStatusText(string.Format(strFormatISO14443, "B", "2"));
                    break;
                case 0x07:
                    UpdateStatusText(string.Format(strFormatISO14443, "B", "3"));
                    break;
                case 0x09:
                    UpdateStatusText(string.Format(strFormatISO15693, "1"));
                    break;
                case 0x0A:
                    UpdateStatusText(string.Format(strFormatISO15693, "2"));
                    break;
                case 0x0B:
                    UpdateStatusText(string.Format(strFormatISO15693, "3"));
                    break;
                case 0x0C:
                    UpdateStatusText(string.Format(strFormatISO15693, "4"));
                    break;
                case 0x0D:
                    UpdateStatusText(string.Format(strFormatISO7816_10, "I2C"));
                    break;
                case 0x0E:
                    UpdateStatusText(string.Format(strFormatISO7816_10, "Extended I2C"));
                    break;
                case 0x0F:
                    UpdateStatusText(string.Format(strFormatISO7816_10, "2WBP"));
                    break;
                case 0x10:
                    UpdateStatusText(string.Format(strFormatISO7816_10, "3WBP"));
                    break;
                default:
                    UpdateStatusText("RFU(Reserved for Future Use)");
                    break;

            }
            strOutputText = string.Format(Properties.Resources.SC_CardNameIdentifier, bytATR[13], bytATR[14]);

            UpdateStatusText(strOutputText);
            // Bytes 13 and 14 form a big-endian 16-bit type code: bytes 00 01 give 0x0001, and
            // bytes 00 17 give 0x0017.
            int nTypeInformation = (bytATR[13] << 8) + bytATR[14];
            bool blMIFARE_DETECTED = false;
            bool blPICOPASS_DETECTED = false;

            // Only codes 0x0001 to 0x0003 and the ten codes 0x0017 to 0x0020 lead to a write/read
            // test. Every other code posts its name, or Unknown, followed by the not-performed
            // message.
            switch (nTypeInformation)
            {
                case 0x0001:
                    UpdateStatusText("Mifare Standard 1K");
                    blMIFARE_DETECTED = true;
                    break;
                case 0x0002:
                    UpdateStatusText("Mifare Standard 4K");
                    blMIFARE_DETECTED = true;
                    break;
                case 0x0003:
                    UpdateStatusText("Mifare Ultra light");
                    blMIFARE_DETECTED = true;
                    break;
                case 0x0004:
                    UpdateStatusText("SLE55R_XXXX");
                    break;
                case 0x0006:
                    UpdateStatusText("SR176");
                    break;
                case 0x0007:
                    UpdateStatusText("SRI X4K");
                    break;
                case 0x0008:
                    UpdateStatusText("AT88RF020");
                    break;
                case 0x0009:
                    UpdateStatusText("AT88SC0204CRF");
                    break;
                case 0x000A:
                    UpdateStatusText("AT88SC0808CRF");
                    break;
                case 0x000B:
                    UpdateStatusText("AT88SC1616CRF");
                    break;
                case 0x000C:
                    UpdateStatusText("AT88SC3216CRF");
                    break;
                case 0x000D:
                    UpdateStatusText("AT88SC6416CRF");
                    break;
                case 0x000E:
                    UpdateStatusText("SRF55V10P");
                    break;
                case 0x000F:
                    UpdateStatusText("SRF55V02P");
                    break;
                case 0x0010:
                    UpdateStatusText("SRF55V10S");
                    break;
                case 0x0011:
                    UpdateStatusText("SRF55V10S");
                    break;
                case 0x0012:
                    UpdateStatusText("TAG_IT");
                    break;
                case 0x0013:
                    UpdateStatusText("LRI512");
                    break;
                case 0x0014:
                    UpdateStatusText("ICODESLI");
                    break;
                case 0x0015:
                    UpdateStatusText("TEMPSENS");
                    break;
                case 0x0016:
                    UpdateStatusText("I.CODE1");
                    // Code 0x0016 gets a UID read and dump and a ReadBinary(1, 8) call through the
                    // MIFARE1430Card wrapper, but no write test. The final else therefore still
                    // reports that no card-specific test ran.
                    var objICode1 = new MIFARE1430Card();
                    objICode1.InitializeEncoder(objContactEncoder);
                    var strText = "About to Get the UID of I.CODE1";
                    
                    UpdateStatusText(strText);
                    objICode1.GetUID(out var bytUID);
                    DumpHexString(bytUID);
                    objICode1.ReadBinary(1, 8, out bytUID);
                    break;
                case 0x0017:
                    UpdateStatusText("(iClass)PicoPass 2K");
                    blPICOPASS_DETECTED = true;
                    break;
                case 0x0018:
                    UpdateStatusText("(iClass)PicoPass 2KS");
                    blPICOPASS_DETECTED = true;
                    break;
                case 0x0019:
                    UpdateStatusText("(iClass)PicoPass 16K");
                    blPICOPASS_DETECTED = true;
                    break;
                case 0x001A:
                    UpdateStatusText("(iClass)PicoPass 16Ks");
                    blPICOPASS_DETECTED = true;
                    break;
                case 0x001B:
                    UpdateStatusText("(iClass)PicoPass 16K(8x2)");
                    blPICOPASS_DETECTED = true;
                    break;
                case 0x001C:
                    UpdateStatusText("(iClass)PicoPass 16KS(8x2)");
                    blPICOPASS_DETECTED = true;
                    break;
                case 0x001D:
                    UpdateStatusText("(iClass)PicoPass 32KS(16+16)");
                    blPICOPASS_DETECTED = true;
                    break;
                case 0x001E:
                    UpdateStatusText("(iClass)PicoPass 32KS(16+8x2)");
                    blPICOPASS_DETECTED = true;
                    break;
                case 0x001F:
                    UpdateStatusText("(iClass)PicoPass 32KS(8x2+16)");
                    blPICOPASS_DETECTED = true;
                    break;
                case 0x0020:
                    UpdateStatusText("(iClass)PicoPass 32KS(8x2+8x2)");
                    blPICOPASS_DETECTED = true;
                    break;
                default:
                    UpdateStatusText(Properties.Resources.Unknown);
                    break;

            }
            // A code sets at most one of the two flags, so at most one card-specific test runs.
            if (blMIFARE_DETECTED)
            {
                PerformMIFARETest(objContactEncoder);
            }
            else if (blPICOPASS_DETECTED)
            {
                PerformiClassTest(objContactEncoder);
            }
            else
            {
                UpdateStatusText(Properties.Resources.SC_CardSpecificTestNotPerformed);
            }
            return blTestResult;
        }
        /// <summary>
        /// Reads and dumps the UID and authenticates. It then writes 8-byte patterns to block 0x06
        /// twice, reading each back, with the same gating and failure report as
        /// PerformGemClubMemoTest.
        /// </summary>
        public bool PerformiClassTest(ContactEncoder objContactEncoder)
        {
            var objCardClass = new iClassCard();
            objCardClass.InitializeEncoder(objContactEncoder);
            var bSuccess = false;
            var bytPattern1 = new byte[] {0x00, 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77 };
            var bytPattern2 = new byte[] {0x77, 0x66, 0x55, 0x44, 0x33, 0x22, 0x11, 0x00 };
            byte[] bytUID;
            var strText = Properties.Resources.AboutToGetUID;
            
            UpdateStatusText(strText);
            objCardClass.GetUID(out bytUID);
            DumpHexString(bytUID);
            strText = Properties.Resources.AboutToAuthenticate;
            UpdateStatusText(strText);
            objCardClass.Authenticate( false,0x33);
            strText = Properties.Resources.AboutToWritePattern1;
            UpdateStatusText(strText);
            int nBlock = 0x06;
            if (objCardClass.UpdateBinary(nBlock, bytPattern1))
            {
                strText = Properties.Resources.AboutToReadPattern1;
                UpdateStatusText(strText);
                // Eight bytes are requested to match the pattern length, and verifyPattern
                // compares exactly those eight.
                if (objCardClass.ReadBinary(nBlock, 8, out var bytPattern))
                {
                    strText = Properties.Resources.AboutToVerifyPattern1;
                    UpdateStatusText(strText);
                    if (verifyPattern(bytPattern, bytPattern1, 0))
                    {
                        strText = Properties.Resources.AboutToWritePattern2;
                        UpdateStatusText(strText);
                        if (objCardClass.UpdateBinary(nBlock, bytPattern2))
                        {
                            strText = Properties.Resources.AboutToReadPattern2;
                            UpdateStatusText(strText);
                            if (objCardClass.ReadBinary(nBlock, 8, out bytPattern))
                            {
                                strText = Properties.Resources.AboutToVerifyPattern2;
                                UpdateStatusText(strText);
                                if (verifyPattern(bytPattern, bytPattern2, 0))
                                {
                                    strText = Properties.Resources.Succeeded;
                                    UpdateStatusText(strText);
                                    strText = Properties.Resources.TestComplete;
                                    UpdateStatusText(strText);
                                    bSuccess = true;
                                }
                            }
                        }
                    }
                }
            }
            if (bSuccess == false)
            {
                UpdateStatusText(Properties.Resources.SC_Failed);
                UpdateStatusText(objContactEncoder.GetLastCommandStatusString());
            }
            return bSuccess;
        }

		/// <summary>
		/// Needs a successful UID read, then access to block 0x01 with one of two keys. Only then
		/// does it run the write-twice, read-back check with 16-byte patterns. Any failed step ends
		/// the run and posts the failure report with the encoder's last command status.
		/// </summary>
		public bool PerformMIFARETest(ContactEncoder objContactEncoder)
		{
			var bTestSuccessful = false;
			var objMIFAREClass = new MIFARE1430Card();
			objMIFAREClass.InitializeEncoder(objContactEncoder);
			byte[] bytUID;

			var bytTestPattern1 = new byte[] { 0x00, 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77,
											   0x88, 0x99, 0xAA, 0xBB, 0xCC, 0xDD, 0xEE, 0xFF };

			var bytTestPattern2 = new byte[] { 0xFF, 0xEE, 0xDD, 0xCC, 0xBB, 0xAA, 0x99, 0x88,
											   0x77, 0x66, 0x55, 0x44, 0x33, 0x22, 0x11, 0x00 };

			string strText = Properties.Resources.AboutToGetUID;
			UpdateStatusText(strText);

			if (objMIFAREClass.GetUID(out bytUID)) {
				UpdateStatusText(Properties.Resources.MifareUID);
				DumpHexString(bytUID);

				var bytKey1 = new byte[] {0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF};
				var bytKey2 = new byte[] {0xA0, 0xA1, 0xA2, 0xA3, 0xA4, 0xA5};

				strText = Properties.Resources.LoadDefaultKey1;
				UpdateStatusText(strText);
				// Becomes true only after Authenticate succeeds with one of the two keys; loading
				// a key alone is not enough.
				var bKeyLoaded = false;
				if (objMIFAREClass.LoadKeys(true, true, false, 0, 0, bytKey1)) {
					strText = Properties.Resources.AuthenticateDefaultKey1;
					UpdateStatusText(strText);
					if (objMIFAREClass.Authenticate(0x01, true, 0)) { // 0x01 is the block number of the card, key 0
						bKeyLoaded = true;
					}
					else {
						// The second key is tried only when the first key loaded but did not
						// authenticate. If loading the first key fails, there is no second
						// attempt.
						strText = Properties.Resources.LoadDefaultKey2;
						UpdateStatusText(strText);
						if (objMIFAREClass.LoadKeys(true, true, true, 0, 0, bytKey2)) {
							strText = Properties.Resources.AuthenticateDefaultKey2;
							UpdateStatusText(strText);
							if (objMIFAREClass.Authenticate(0x01, true, 0))
								bKeyLoaded = true;
						}
					}
				}
				if (bKeyLoaded) {
					strText = Properties.Resources.AboutToWritePattern1;
					UpdateStatusText(strText);
					if (objMIFAREClass.UpdateBinary(0x01, bytTestPattern1)) {
						strText = Properties.Resources.AboutToReadPattern1;
						UpdateStatusText(strText);
						// Sixteen bytes are read to match the pattern length that verifyPattern
						// compares.
						if (objMIFAREClass.ReadBinary(0x01, 16, out var bytPattern)) {
							strText = Properties.Resources.AboutToVerifyPattern1;
							UpdateStatusText(strText);
							if (verifyPattern(bytPattern, bytTestPattern1, 0)) {
								strText = Properties.Resources.AboutToWritePattern2;
								UpdateStatusText(strText);
								if (objMIFAREClass.UpdateBinary(0x01, bytTestPattern2)) {
									strText = Properties.Resources.AboutToReadPattern2;
									UpdateStatusText(strText);
									if (objMIFAREClass.ReadBinary(0x01, 16, out bytPattern)) {
										strText = Properties.Resources.AboutToVerifyPattern2;
										UpdateStatusText(strText);
										if (verifyPattern(bytPattern, bytTestPattern2, 0)) {
											strText = Properties.Resources.Succeeded;
											UpdateStatusText(strText);
											strText = Properties.Resources.TestComplete;
											UpdateStatusText(strText);
											bTestSuccessful = true;
										}
									}
								}
							}
						}
					}
				}
			}
			if (bTestSuccessful == false) {
				UpdateStatusText(Properties.Resources.SC_Failed);
				UpdateStatusText(objContactEncoder.GetLastCommandStatusString());
			}
			return bTestSuccessful;
		}
		
		
	}
	
	/// <summary>
	/// Plain record of one command test: a description, one command as a hex string, and a list of
	/// commands. Each is returned exactly as passed to the constructor.
	/// </summary>
	public class Test {
		private int ID;
		private string strDescription;
		private string strCommand;
		private List<string> strCommands;

		public Test(int ID, string Description, string Command, List<string> Commands) {
			this.ID = ID;
			strCommand = Command;
			strDescription = Description;
			strCommands = Commands;
		}

		public string getDescription() {
		    return strDescription;
		}

		public string getCommand() {
			return strCommand;
		}
		public List<string> getCommands() {
			return strCommands;
		}

		/// <summary>
		/// Parses strCommand as hexadecimal text, two digits per byte; for example, "0A1B" becomes
		/// {0x0A, 0x1B}.
		/// </summary>
		public byte[] getCommandasBytes() {
			return System.Runtime.Remoting.Metadata.W3cXsd2001.SoapHexBinary.Parse(strCommand).Value;
		}

		/// <summary>
		/// Returns the same description as getDescription.
		/// </summary>
		public string Text => strDescription;
	}
	/// <summary>
	/// Typed wrapper over CollectionBase, so callers add, find and index Test objects without
	/// casting. Add returns the index at which the item was stored.
	/// </summary>
	public class Tests : System.Collections.CollectionBase {
		public int Add(Test test) {
			return List.Add(test);
		}

		public void Remove(Test test) {
			List.Remove(test);
		}

		public Test this[int index] {
			// The cast holds because every member of this class puts only Test values into List.
			get { return (Test)List[index]; }
			set { List[index] = value; }
		}

		public bool Contains(Test test)	{
			return List.Contains(test);
		}

		public void Insert(int index, Test test)	{
			List.Insert(index, test);
		}
	}
	/// <summary>
	/// Holds only the printer name. Each property access and method call builds a new Security
	/// object for that printer, so nothing is cached between calls.
	/// </summary>
	public class SDK_Security {
        private string strPrinterName = String.Empty;
        public SDK_Security(string printerName) {
            strPrinterName = printerName;
        }

        public string ConfigFile {
            get {
                var security = new Security(strPrinterName);
                return security.ConfigurationFile;
            }
            set {
                var security = new Security(strPrinterName);
                security.ConfigurationFile = value;
            }
        }

		public string ImageFileFront {
			get {
                var security = new Security(strPrinterName);
                return security.ImageFile;
			}
			set {
                var security = new Security(strPrinterName);
                security.ImageFile = value;
			}
		}

		public string ImageFileBack {
			get {
                var security = new Security(strPrinterName);
                return security.ImageFileBack;
			}
			set {
                var security = new Security(strPrinterName);
                security.ImageFileBack = value;
			}
		}
		public string InhibitFileFront {
			get {
                var security = new Security(strPrinterName);
                return security.InhibitImageFileFront;
			}
			set {
                var security = new Security(strPrinterName);
                security.InhibitImageFileFront = value;
			}
		}

		public string InhibitFileBack {
			get {
                var security = new Security(strPrinterName);
                return security.InhibitImageFileBack;
			}
			set {
                var security = new Security(strPrinterName);
                security.InhibitImageFileBack = value;
			}
		}

        /// <summary>
        /// The decoded serial number and time come from DecodeSecurityID's out parameters, and
        /// extraData is dropped. The result is true whenever decoding does not throw.
        /// </summary>
        public bool DecryptSecureID(string SecureID, ref string PrinterSN, ref DateTime TimeEncoded) {
            var security = new Security(strPrinterName);
            var extraData = string.Empty;
            security.DecodeSecurityID(SecureID, out PrinterSN, out TimeEncoded, out extraData);
            return true;
        }

        /// <summary>
        /// Returns true only when OEM security was off and a second read after EnableOEMSecurity
        /// finds it on. If it was already on, the method returns false without calling
        /// EnableOEMSecurity. A PortErrorException also gives false, while other exceptions
        /// propagate.
        /// </summary>
        public bool EnableSecureMark() {
            var bReturnCode = false;
		    var security = new Security(strPrinterName);
		    try
		    {
		        var oemEnabled = get_OEMSecurityEnabled();
                if (!oemEnabled)
                {
	                bReturnCode = security.EnableOEMSecurity();
	                // The outcome rests on reading the state again; this comparison replaces
	                // whatever EnableOEMSecurity returned.
	                if (oemEnabled != get_OEMSecurityEnabled())
	                    bReturnCode = true;
	                else
	                    bReturnCode = false;
                }
                else
                {
                    bReturnCode = false;
                }

		    }
		    catch (PortErrorException ) {
		        bReturnCode = false;
		    }
		    return bReturnCode;
        }

        public bool get_OEMSecurityEnabled() {
            var security = new Security(strPrinterName);
            return security.OEMSecurityEnabled;
        }
    }

    /// <summary>
    /// Carries one sensor reading as a label, a raw value and a text value, and turns a sensor code
    /// plus a raw value into display text.
    /// </summary>
    public class Sensor
    {
        public string strLabel;
        public int iValue;
        public string strValue;
        private System.Resources.ResourceManager rm;

        /// <summary>
        /// Creates the resource manager that lookupDescription reads; the three-argument
        /// constructor runs this one first.
        /// </summary>
        public Sensor()
        {
            rm = new System.Resources.ResourceManager("Garderio.Workbench.Printer.Properties.Resources", GetType().Assembly);
        }
        public Sensor(string label, int ivalue, string value)
            : this()
        {
            iValue = ivalue;
            strLabel = label;
            strValue = value;
        }

        /// <summary>
        /// Member names are the display text: lookupDescription returns a name through
        /// Convert.ToString, so renaming a member changes what users see.
        /// </summary>
        private enum FlipperPosition
        {
            eIDLESTATE = 0,
            eFLIP_HOMESTATE = 1,
            eLEVELSTATE = 2,
            eMAGSTATE = 3,
            eCONTACTSTATE = 4,
            eCONTACTLESSSTATE = 5,
            eFLIPPEDSTATE = 6,
            eBACKFEEDSTATE = 7,
            eVERTICAL_STATE = 8,
            eANGLESTATE = 9,
            eERROR_STATE = 10,
            eFLIP_IN_PROCESS = 11,
            eNULLSTATE = 12,
        }
        private enum HopperPosition
        {
            eHOPPER_ERROR = -1,
            eHOPPER_STATE_UNKNOWN = 0,
            eHOPPER_IS_GOING_UP = 1,
            eHOPPER_IS_GOING_DOWN = 2,
            eHOPPER_IS_GOING_LEFT = 3,
            eHOPPER_IS_GOING_RIGHT = 4,
            eHOPPER_IS_GOING_RIGHT_A_LITTLE = 5,
            eHOPPER_IS_UP = 6,
            eHOPPER_IS_DOWN = 7,
            eHOPPER_IS_LEFT = 8,
            eHOPPER_IS_RIGHT = 9,
            eHOPPER_SENSOR_NOT_CALIBRATED = 10,
            eCALIBRATING_SENSOR = 11,
        }
        private enum PrintHeadPosition
        {
            eUP = 0,
            eGOING_UP = 1,
            eDOWN = 2,
            eGOING_DOWN = 3,
            ePOS_UNDEF = 4,
            eINITING = 5,
        }

        /// <summary>
        /// FLP, HHP/HVP and PHP/TLP return the matching enum member's name: ("FLP", 6) gives
        /// "eFLIPPEDSTATE" and ("HHP", -1) gives "eHOPPER_ERROR". A value outside the enum gives
        /// its digits, so ("PHP", 9) gives "9". RIB returns the number as text. Any other code
        /// reads 0 as Open, 1 as Closed and anything else as Unknown, all from the resources.
        /// </summary>
        public string lookupDescription(string sensor, int value)
        {
            // The Unknown text is loaded first, so if the switch throws, the catch still leaves a
            // result to return.
            string strTemp = rm.GetString("Unknown");
            try
            {
                switch (sensor)
                {
                    case "FLP":
                        strTemp = Convert.ToString((FlipperPosition)value); // FlipperPosition
                        break;
                    case "HHP":
                    case "HVP":
                        strTemp = Convert.ToString((HopperPosition)value);  // HopperPosition
                        break;
                    case "PHP":
                    case "TLP":
                        strTemp = Convert.ToString((PrintHeadPosition)value); // PrintHeadPosition
                        break;
                    case "RIB":
                         strTemp = value.ToString(); //return ribbon life value
                         break;
                    default:
                        if (value == 0)
                        {
                            strTemp = rm.GetString("Open");
                        }
                        else 
                        {
                            if (value == 1)
                            {
                                strTemp = rm.GetString("Closed");
                            }
                            else
                            {
                                strTemp = rm.GetString("Unknown");
                            }
                        }
                        break;
                }
            }
            catch (Exception)
            {
                Console.WriteLine("Error determining state");

            }
            return strTemp;
        }
    }
}
