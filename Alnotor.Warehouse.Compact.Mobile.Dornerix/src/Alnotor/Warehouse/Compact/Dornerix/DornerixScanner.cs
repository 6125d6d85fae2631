/*
 * Connects a vendor hardware barcode scanner to the app's RemoteBarcodeScannerBase contract.
 * Initialize calls ConnectToDecoder, which opens the device, registers this object as the decode
 * callback, copies the device's current parameters into settings, and on the first run overrides
 * some of them. It then switches off the scanner's appended end character and leaves the scanner
 * disabled. Holding F12 enables the scanner and starts a scan, releasing F12 stops it, and each
 * decoded result reaches OnScan through OnDecodeComplete. The isOpened, isTurnOn and ScanStarted
 * flags decide which of these steps may run.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Com.Dornerix.Scanner;
using AndroidX.Preference;
using System;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact.Dornerix
{
    /// <summary>
    /// Serves as its own decode callback; the base class supplies context, OnScan and the global
    /// key hooks overridden here.
    /// </summary>
    public class DornerixScanner : Alnotor.Barcoding.Remote.RemoteBarcodeScannerBase, IDecodeInfoCallBack
    {
        /// <summary>
        /// Tag passed to every Log.LogCat call in this class.
        /// </summary>
        private const string tag = "DORNERIX";
        /// <summary>
        /// Static, so every instance shares one lock; TurnOn and TurnOff take it only while writing
        /// isTurnOn.
        /// </summary>
        private static readonly object locker = new object();
        /// <summary>
        /// Set right after scanner.Open succeeds and cleared before Close; the key handlers and
        /// every barcode-type method do nothing while it is false.
        /// </summary>
        private bool isOpened = false;
        /// <summary>
        /// True from an F12 key-down that started a scan until the matching key-up, so a second
        /// key-down cannot restart a running scan.
        /// </summary>
        private bool ScanStarted = false;
        /// <summary>
        /// Only the key-down handler checks this; key-up ignores it, so a scan started before
        /// TurnOff can still be stopped.
        /// </summary>
        private bool isTurnOn = false;
        /// <summary>
        /// Maps native parameter ids to values: filled from the device on each connect, partly
        /// overwritten on the first run, and written back by EnableDefaultBarcodeTypes.
        /// </summary>
        private readonly Dictionary<int, int> settings = new Dictionary<int, int>();
        /// <summary>
        /// Created lazily in ConnectToDecoder and reused across reconnects until Dispose releases
        /// it.
        /// </summary>
        private Scanner scanner;

        public DornerixScanner(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// Disconnects first so the decode callback is cleared and the device closed before the
        /// native object is released; behaves the same whatever disposing is.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            DisconnectFromDecoder();
            if (scanner != null)
            {
                scanner.Dispose();
                scanner = null;
            }
        }

        public override bool IsSettingsAvailable
        {
            get { return false; }
        }

        public override bool IsTurnedOn
        {
            get
            {
                return this.isTurnOn;
            }
        }

        /// <summary>
        /// Only sets the flag and touches no hardware; it takes effect at the next F12 key-down.
        /// </summary>
        public override void TurnOn()
        {
            lock (locker)
            {
                this.isTurnOn = true;
            }
        }
        public override void TurnOff()
        {
            lock (locker)
            {
                this.isTurnOn = false;
            }
        }

        /// <summary>
        /// Any exception is logged and swallowed, and the bool returned by ConnectToDecoder is not
        /// checked here.
        /// </summary>
        public override void Initialize()
        {
            try
            {
                base.Initialize();
                ConnectToDecoder();
            }
            catch (Exception error)
            {
                Log.LogCat($"Initialize: {error.Message}", tag);
            }
        }

        /// <summary>
        /// Open must come before the callback registration and the parameter reads, and the
        /// snapshot must come before the first-run overrides so that they replace only their own
        /// keys. Returns false when any step throws.
        /// </summary>
        public override bool ConnectToDecoder()
        {
            try
            {
                if (scanner == null)
                    scanner = ScannerFactory.GetScanner(context);

                scanner.Open();
                isOpened = true;
                scanner.SetDecodeInfoCallBack(this);
                SetSettingsFromScanTool();

                // The first-run flag lives in default shared preferences, so the overrides apply
                // once per stored preferences, not once per connect. They change only the
                // dictionary; nothing reaches the device until EnableDefaultBarcodeTypes runs.
                if (IsFirstRun())
                {
                    SetFirstRun();
                    InitFirstRunSettings();
                }

                // Sent on every connect, not only the first; Disable then keeps the scanner idle
                // until an F12 key-down enables it.
                DisableBarcodeEndCharInScanTool();
                scanner.Disable();
            }
            catch (Exception error)
            {
                Log.LogCat($"ConnectToDecoder: {error.Message}", tag);
                return false;
            }

            return true;
        }

        public override bool DisconnectFromDecoder()
        {
            try
            {
                if (isOpened && scanner != null)
                {
                    isOpened = false;
                    scanner.SetDecodeInfoCallBack(null);
                    scanner.Close();
                }
            }
            catch (Exception error)
            {
                Log.LogCat($"DisconnectFromDecoder: {error.Message}", tag);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The vendor's code type name is mapped to the app's type; names not in
        /// NativeToBarcodeType arrive as the cast value -1.
        /// </summary>
        public void OnDecodeComplete(DecodeInfo decodeInfo)
        {
            OnScan(decodeInfo.Barcode, NativeToBarcodeType(decodeInfo.Codetype));
        }

        /// <summary>
        /// Skipping repeats makes holding F12 start one scan: the first key-down (RepeatCount 0)
        /// starts it, later repeats (1, 2, …) return early, and the key-up stops it.
        /// </summary>
        protected override void OnGlobalKeyDown(Android.Views.View.KeyEventArgs e)
        {
            if (e.Event.RepeatCount > 0 || !isOpened || !isTurnOn || scanner == null)
                return;

            var keyCode = e.KeyCode;

            if (keyCode == Keycode.F12 && !ScanStarted)
            {
                try
                {
                    // Handled and ScanStarted are set before the hardware calls, so if Enable or
                    // StartScan throws, the key is still consumed and ScanStarted stays true until
                    // the key-up handler runs.
                    e.Handled = true;
                    ScanStarted = true;
                    scanner.Enable();
                    scanner.StartScan();
                }
                catch (Exception error)
                {
                    Log.LogCat($"OnGlobalKeyDown: {error.Message}", tag);
                }
            }
        }

        /// <summary>
        /// Unlike key-down, this does not check isTurnOn, so turning off mid-scan does not strand
        /// the scanner in a started state.
        /// </summary>
        protected override void OnGlobalKeyUp(Android.Views.View.KeyEventArgs e)
        {
            if (e.Event.RepeatCount > 0 || !isOpened || scanner == null) return;

            var keyCode = e.KeyCode;

            if (keyCode == Keycode.F12 && ScanStarted)
            {
                try
                {
                    e.Handled = true;
                    // Disables before stopping, reversing the enable-then-start order used on
                    // key-down.
                    scanner.Disable();
                    scanner.StopScan();
                    ScanStarted = false;
                }
                catch (Exception error)
                {
                    Log.LogCat($"OnGlobalKeyUp: {error.Message}", tag);
                }
            }
        }

        /// <summary>
        /// A missing key defaults to "true", so a fresh install counts as the first run; the flag
        /// is stored as a string, not a bool.
        /// </summary>
        private bool IsFirstRun()
        {
            var pref = PreferenceManager.GetDefaultSharedPreferences(context);
            return pref.GetString("firstrun", "true") == "true";
        }

        /// <summary>
        /// Commit writes synchronously, so the flag is saved before InitFirstRunSettings changes
        /// the dictionary.
        /// </summary>
        private void SetFirstRun()
        {
            var pref = PreferenceManager.GetDefaultSharedPreferences(context);
            var edit = pref.Edit();
            edit.PutString("firstrun", "false");
            edit.Commit();
        }

        /// <summary>
        /// A broadcast to the scanner's settings service with endchar set to NONE; no reply is
        /// awaited and send errors surface as exceptions in ConnectToDecoder.
        /// </summary>
        private void DisableBarcodeEndCharInScanTool()
        {
            var intent = new Intent("com.android.scanner.service_settings");
            intent.PutExtra("endchar", "NONE");
            context.SendBroadcast(intent);
        }

        /// <summary>
        /// AllParams is used only for its keys; each value is read again through GetParams. Indexer
        /// assignment overwrites existing entries, so repeated connects do not throw on duplicate
        /// keys.
        /// </summary>
        private void SetSettingsFromScanTool()
        {
            SparseIntArray ParamsArray = scanner.AllParams;

            for (int i = 0; i < ParamsArray.Size(); i++)
            {
                int key = ParamsArray.KeyAt(i);
                var value = scanner.GetParams(key);
                settings[key] = value;
            }
        }

        /// <summary>
        /// Sets 18 native parameter ids to 1, covering EAN/UPC and their check-digit and add-on
        /// options, plus PDF417, DataMatrix, Code 93, Code 39, Code 128, GS1-128, Code 11, Bookland
        /// and QR. Other snapshot entries keep their device values.
        /// </summary>
        private void InitFirstRunSettings()
        {
            settings[DornerixParametersHelper.EAN8] = 1;
            settings[DornerixParametersHelper.EAN13] = 1;
            settings[DornerixParametersHelper.EAN13_CHK_SEND] = 1;
            settings[DornerixParametersHelper.EAN8_CHK_SEND] = 1;
            settings[DornerixParametersHelper.EAN13_2] = 1;
            settings[DornerixParametersHelper.EAN13_5] = 1;
            settings[DornerixParametersHelper.UPCA] = 1;
            settings[DornerixParametersHelper.UPCE] = 1;
            settings[DornerixParametersHelper.UPCE1] = 1;
            settings[DornerixParametersHelper.PDF417] = 1;
            settings[DornerixParametersHelper.DM] = 1;
            settings[DornerixParametersHelper.CODE93] = 1;
            settings[DornerixParametersHelper.CODE39] = 1;
            settings[DornerixParametersHelper.CODE128] = 1;
            settings[DornerixParametersHelper.GS1128] = 1;
            settings[DornerixParametersHelper.CODE11] = 1;
            settings[DornerixParametersHelper.BOOKLAND] = 1;
            settings[DornerixParametersHelper.QRCODE] = 1;
        }

        /// <summary>
        /// Exact, case-sensitive name match for seven names; "Code128/ISBT128" always becomes
        /// CODE128, never ISBT128. Any other name yields (BarcodeType)(-1).
        /// </summary>
        private Alnotor.Barcoding.BarcodeType NativeToBarcodeType(string nativeType)
        {
            switch (nativeType)
            {
                case "GS1-128": return Alnotor.Barcoding.BarcodeType.GS1128;
                case "Code128/ISBT128": return Alnotor.Barcoding.BarcodeType.CODE128;
                case "EAN-8": return Alnotor.Barcoding.BarcodeType.EAN8;
                case "EAN-13": return Alnotor.Barcoding.BarcodeType.EAN13;
                case "PDF417": return Alnotor.Barcoding.BarcodeType.PDF417;
                case "DataMatrix": return Alnotor.Barcoding.BarcodeType.DM;
                case "QR": return Alnotor.Barcoding.BarcodeType.QRCODE;

                default: return (Alnotor.Barcoding.BarcodeType)(-1);
            }
        }

        /// <summary>
        /// Gives the native parameter id used with SetParams, or -1, which callers skip. TRIOPTIC
        /// and COMPOSITE_TLC_39 share one id, so changing either one changes both.
        /// </summary>
        private int BarcodeTypeToNative(Alnotor.Barcoding.BarcodeType barcodeType)
        {
            switch (barcodeType)
            {
                case Alnotor.Barcoding.BarcodeType.AUSPOST: return DornerixParametersHelper.AUSPOST;
                case Alnotor.Barcoding.BarcodeType.AZTECCODE: return DornerixParametersHelper.AZTECCODE;
                case Alnotor.Barcoding.BarcodeType.BOOKLAND: return DornerixParametersHelper.BOOKLAND;
                case Alnotor.Barcoding.BarcodeType.CHINAPOST: return DornerixParametersHelper.CHINAPOST;
                case Alnotor.Barcoding.BarcodeType.CODEBAR: return DornerixParametersHelper.CODEBAR;
                case Alnotor.Barcoding.BarcodeType.CODEBLOCKF: return DornerixParametersHelper.CODEBLOCKF;
                case Alnotor.Barcoding.BarcodeType.CODE11: return DornerixParametersHelper.CODE11;
                case Alnotor.Barcoding.BarcodeType.CODE128: return DornerixParametersHelper.CODE128;
                case Alnotor.Barcoding.BarcodeType.CODE39: return DornerixParametersHelper.CODE39;
                case Alnotor.Barcoding.BarcodeType.CODE93: return DornerixParametersHelper.CODE93;
                case Alnotor.Barcoding.BarcodeType.COMPOSITE_CC_AB: return DornerixParametersHelper.COMPOSITE_CC_AB;
                case Alnotor.Barcoding.BarcodeType.COMPOSITE_CC_C: return DornerixParametersHelper.COMPOSITE_CC_C;
                case Alnotor.Barcoding.BarcodeType.COMPOSITE_TLC_39: return DornerixParametersHelper.COMPOSITE_TLC_39;
                case Alnotor.Barcoding.BarcodeType.COMPOSITE: return DornerixParametersHelper.COMPOSITE;
                case Alnotor.Barcoding.BarcodeType.DM: return DornerixParametersHelper.DM;
                case Alnotor.Barcoding.BarcodeType.D25: return DornerixParametersHelper.D25;
                case Alnotor.Barcoding.BarcodeType.GS1128: return DornerixParametersHelper.GS1128;
                case Alnotor.Barcoding.BarcodeType.EAN13: return DornerixParametersHelper.EAN13;
                case Alnotor.Barcoding.BarcodeType.EAN8: return DornerixParametersHelper.EAN8;
                case Alnotor.Barcoding.BarcodeType.RSS_EXPANDED: return DornerixParametersHelper.RSS_EXPANDED;
                case Alnotor.Barcoding.BarcodeType.RSS_LIMIT: return DornerixParametersHelper.RSS_LIMIT;
                case Alnotor.Barcoding.BarcodeType.RSS14: return DornerixParametersHelper.RSS14;
                case Alnotor.Barcoding.BarcodeType.I25: return DornerixParametersHelper.I25;
                case Alnotor.Barcoding.BarcodeType.ISBT128: return DornerixParametersHelper.ISBT128;
                case Alnotor.Barcoding.BarcodeType.JAPPOST: return DornerixParametersHelper.JAPPOST;
                case Alnotor.Barcoding.BarcodeType.K35: return DornerixParametersHelper.K35;
                case Alnotor.Barcoding.BarcodeType.M25: return DornerixParametersHelper.M25;
                case Alnotor.Barcoding.BarcodeType.MAXICODE: return DornerixParametersHelper.MAXICODE;
                case Alnotor.Barcoding.BarcodeType.MICROPDF417: return DornerixParametersHelper.MICROPDF417;
                case Alnotor.Barcoding.BarcodeType.MICROQR: return DornerixParametersHelper.MICROQR;
                case Alnotor.Barcoding.BarcodeType.MSI: return DornerixParametersHelper.MSI;
                case Alnotor.Barcoding.BarcodeType.NETHERLANDS_KIX_CODE: return DornerixParametersHelper.NETHERLANDS_KIX_CODE;
                case Alnotor.Barcoding.BarcodeType.PDF417: return DornerixParametersHelper.PDF417;
                case Alnotor.Barcoding.BarcodeType.PLANET: return DornerixParametersHelper.PLANET;
                case Alnotor.Barcoding.BarcodeType.POSTNET: return DornerixParametersHelper.POSTNET;
                case Alnotor.Barcoding.BarcodeType.QRCODE: return DornerixParametersHelper.QRCODE;
                case Alnotor.Barcoding.BarcodeType.TELEPEN: return DornerixParametersHelper.TELEPEN;
                case Alnotor.Barcoding.BarcodeType.TRIOPTIC: return DornerixParametersHelper.COMPOSITE_TLC_39;
                case Alnotor.Barcoding.BarcodeType.TRIC39: return DornerixParametersHelper.TRIC39;
                case Alnotor.Barcoding.BarcodeType.BRITISHPOST: return DornerixParametersHelper.BRITISHPOST;
                case Alnotor.Barcoding.BarcodeType.UPCA: return DornerixParametersHelper.UPCA;
                case Alnotor.Barcoding.BarcodeType.UPCE: return DornerixParametersHelper.UPCE;
                case Alnotor.Barcoding.BarcodeType.UPCE1: return DornerixParametersHelper.UPCE1;
                case Alnotor.Barcoding.BarcodeType.UPU_FICS_POSTAL: return DornerixParametersHelper.UPU_FICS_POSTAL;
                case Alnotor.Barcoding.BarcodeType.USPS_4CB: return DornerixParametersHelper.USPS_4CB;

                // RSS_LIMIT_CC is in SupportedBarcodeTypes but has no case here, so it always maps
                // to -1 and is skipped.
                default: return -1;
            }
        }

        /// <summary>
        /// Writes only to the device; settings is not updated, so a later EnableDefaultBarcodeTypes
        /// puts back the connect-time values. Does nothing unless the scanner is open.
        /// </summary>
        public override void EnableBarcodeType(Alnotor.Barcoding.BarcodeType type, bool enableOnlyThis)
        {
            try
            {
                if (scanner != null && isOpened)
                {
                    var param = -1;

                    // With enableOnlyThis set, every other type in SupportedBarcodeTypes is turned
                    // off first. If the requested type maps to -1, every mapped type ends up off and
                    // none is turned on.
                    if (enableOnlyThis)
                        foreach (var barcodeType in SupportedBarcodeTypes)
                        {
                            // The requested type is left out of the switch-off pass. For
                            // EnableBarcodeType(EAN13, true), every other mapped type in the list
                            // gets SetParams(id, 0), then EAN13 gets SetParams(id, 1).
                            if (barcodeType != type)
                            {
                                param = BarcodeTypeToNative(barcodeType);
                                if (param != -1)
                                    scanner.SetParams(param, 0);
                            }
                        }

                    // Runs after the loop, so the enable wins when the loop switched off a shared
                    // id. For TRIOPTIC with enableOnlyThis, the loop sets COMPOSITE_TLC_39's id to
                    // 0, and this sets it back to 1.
                    param = BarcodeTypeToNative(type);

                    if (param != -1)
                        scanner.SetParams(param, 1);
                }
            }
            catch (Exception error)
            {
                Log.LogCat($"EnableBarcodeType: {error.Message}", tag);
            }
        }

        /// <summary>
        /// Writes 0 for the mapped id; unmapped types and a closed scanner make it a no-op, and
        /// exceptions are only logged.
        /// </summary>
        public override void DisableBarcodeType(Alnotor.Barcoding.BarcodeType type)
        {
            try
            {
                if (scanner != null && isOpened)
                {
                    var param = BarcodeTypeToNative(type);
                    if (param != -1)
                        scanner.SetParams(param, 0);
                }
            }
            catch (Exception error)
            {
                Log.LogCat($"DisableBarcodeType: {error.Message}", tag);
            }
        }

        /// <summary>
        /// Replays every dictionary entry, including non-symbology parameters copied from the
        /// device, in dictionary enumeration order. If one SetParams throws, the loop stops there
        /// and the writes already made remain on the device.
        /// </summary>
        public override void EnableDefaultBarcodeTypes()
        {
            try
            {
                if (scanner != null && isOpened)
                {
                    foreach (var item in settings)
                    {
                        scanner.SetParams(item.Key, item.Value);
                    }
                }
            }
            catch (Exception error)
            {
                Log.LogCat($"EnableDefaultBarcodeTypes: {error.Message}", tag);
            }
        }

        /// <summary>
        /// The list used to switch others off in EnableBarcodeType: linear, postal and 2D symbologies.
        /// </summary>
        private static readonly Alnotor.Barcoding.BarcodeType[] SupportedBarcodeTypes = new Alnotor.Barcoding.BarcodeType[]
        {
            Alnotor.Barcoding.BarcodeType.UPCA,
            Alnotor.Barcoding.BarcodeType.UPCE,
            Alnotor.Barcoding.BarcodeType.UPCE1,
            Alnotor.Barcoding.BarcodeType.EAN8,
            Alnotor.Barcoding.BarcodeType.EAN13,
            Alnotor.Barcoding.BarcodeType.BOOKLAND,
            Alnotor.Barcoding.BarcodeType.CODE128,
            Alnotor.Barcoding.BarcodeType.GS1128,
            Alnotor.Barcoding.BarcodeType.ISBT128,
            Alnotor.Barcoding.BarcodeType.CODE39,
            Alnotor.Barcoding.BarcodeType.TRIC39,
            Alnotor.Barcoding.BarcodeType.CODE93,
            Alnotor.Barcoding.BarcodeType.CODE11,
            Alnotor.Barcoding.BarcodeType.I25,
            Alnotor.Barcoding.BarcodeType.D25,
            Alnotor.Barcoding.BarcodeType.M25,
            Alnotor.Barcoding.BarcodeType.CODEBAR,
            Alnotor.Barcoding.BarcodeType.MSI,
            Alnotor.Barcoding.BarcodeType.RSS14,
            Alnotor.Barcoding.BarcodeType.RSS_EXPANDED,
            Alnotor.Barcoding.BarcodeType.RSS_LIMIT,
            Alnotor.Barcoding.BarcodeType.RSS_LIMIT_CC,
            Alnotor.Barcoding.BarcodeType.QRCODE,
            Alnotor.Barcoding.BarcodeType.MICROQR,
            Alnotor.Barcoding.BarcodeType.DM,
            Alnotor.Barcoding.BarcodeType.CHINAPOST,
            Alnotor.Barcoding.BarcodeType.POSTNET,
            Alnotor.Barcoding.BarcodeType.PLANET,
            Alnotor.Barcoding.BarcodeType.BRITISHPOST,
            Alnotor.Barcoding.BarcodeType.JAPPOST,
            Alnotor.Barcoding.BarcodeType.AUSPOST,
            Alnotor.Barcoding.BarcodeType.UPU_FICS_POSTAL,
            Alnotor.Barcoding.BarcodeType.USPS_4CB,
            Alnotor.Barcoding.BarcodeType.NETHERLANDS_KIX_CODE,
            Alnotor.Barcoding.BarcodeType.K35,
            Alnotor.Barcoding.BarcodeType.COMPOSITE,
            Alnotor.Barcoding.BarcodeType.COMPOSITE_CC_AB,
            Alnotor.Barcoding.BarcodeType.COMPOSITE_CC_C,
            Alnotor.Barcoding.BarcodeType.COMPOSITE_TLC_39,
            Alnotor.Barcoding.BarcodeType.PDF417,
            Alnotor.Barcoding.BarcodeType.MICROPDF417,
            Alnotor.Barcoding.BarcodeType.MAXICODE,
            Alnotor.Barcoding.BarcodeType.AZTECCODE,
            Alnotor.Barcoding.BarcodeType.CODEBLOCKF,
            Alnotor.Barcoding.BarcodeType.TELEPEN
        };
    }
}
