/*
 * Adapts a Dornerix handheld to the barcode layer in two classes: the device class builds a cached
 * device key from the hardware serial and reports fixed keyboard features, while the scanner class
 * drives the vendor scanner API directly. The scanner opens through Connect, which creates the
 * native scanner on first use, applies integer parameters kept in the ScannerSettings preferences,
 * and records which symbologies are on. The F12 key starts and stops a scan, and each decode
 * switches the scanner off until TurnOn is called again. After ShowSettings opens the vendor
 * settings app, Reinit copies the changed parameters back to preferences and rebuilds the scanner.
 */
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using AndroidX.Preference;
using Alnotor.Barcoding;
using Alnotor.Barcoding.Remote;
using Com.Dornerix.Misc;
using Com.Dornerix.Scanner;
using System;
using System.Collections.Generic;
using Environment = Android.OS.Environment;

namespace Alnotor.Warehouse.Compact.Dornerix
{
    /// <summary>
    /// Device description for this model: the key comes from GetModelAndCode, and all three
    /// keyboard flags are constant true.
    /// </summary>
    public class AutoId6LMobileComputer : RemoteBarcodeDeviceBase
    {
        /// <summary>
        /// Used only to reach the active scanner in Reinitialize; Dispose clears it, after which
        /// Reinitialize runs only the base step.
        /// </summary>
        private RemoteBarcodeDeviceService service;
        public AutoId6LMobileComputer(RemoteBarcodeDeviceService service)
        {
            this.service = service;
        }

        public override void Reinitialize()
        {
            base.Reinitialize();

            // The scanner is told to reload only when the service is set and its scanner is a
            // ScannerDefault; any other scanner type is left as it is.
            if (service != null)
            {
                RemoteBarcodeScannerBase scanner = service.Scanner;
                if (scanner != null)
                {
                    MobileSMARTS.Dornerix.ScannerDefault scannerDefault = scanner as MobileSMARTS.Dornerix.ScannerDefault;
                    if (scannerDefault != null)
                        scannerDefault.Reinit();
                }
            }
        }


        /// <summary>
        /// Cached result of GetModelAndCode; once built, later calls return it without touching the
        /// hardware again.
        /// </summary>
        string deviceId = null;
        public override string GetModelAndCode()
        {
            if (deviceId == null)
            {
                string id = string.Empty;
                // Reading the serial through the vendor Misc object can throw; the failure is
                // swallowed and leaves id empty, so the Android serial is used instead.
                try
                {
                    Misc misc = new Com.Dornerix.Misc.Misc();
                    id = misc.SN;
                    misc.Dispose();
                }
                catch (Exception)
                {
                }

                if (string.IsNullOrEmpty(id)) { id = Android.OS.Build.Serial; }
                else
                {
                    // Only the part before the first comma is kept, so a serial of "AB 12,XY"
                    // becomes "AB 12".
                    if (id.Contains(","))
                    {
                        var parts = id.Split(',');
                        id = parts[0];
                    }
                }

                // Prefix, trim and strip spaces: "AB 12" gives "PDT-AB12"; an empty or null serial
                // gives "PDT-", which Trim('-') cuts to "PDT".
                string mcKey = "PDT-" + id;
                mcKey = mcKey.Trim();
                mcKey = mcKey.Trim('-');
                mcKey = mcKey.Replace(" ", "");
                deviceId = mcKey;
            }
            return deviceId;
        }


        public override string GetManufacturer()
        {
            return "Dornerix";
        }
        public override bool HasArrows
        {
            get
            {
                return true;
            }
        }
        public override bool HasKeyboard
        {
            get
            {
                return true;
            }
        }
        public override bool HasNumericKeyboard
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Drops the service reference before the base cleanup, so a later Reinitialize no longer
        /// reaches the scanner.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            service = null;
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Drives the vendor scanner through its API and receives decodes through IDecodeInfoCallBack.
    /// isOpened tracks whether the native scanner is open and isEnabled whether the trigger key may
    /// start a scan; the two are set separately, so the scanner can be open but off.
    /// </summary>
    public class AutoId6LScannerInt : RemoteBarcodeScannerBase, IDecodeInfoCallBack
    {
        private bool isEnabled;
        private bool isOpened;

        /// <summary>
        /// Set by ShowSettings when the vendor settings app is launched; Reinit acts only while it
        /// is true and then clears it.
        /// </summary>
        private bool isNewSettings = false;
        internal void Reinit()
        {
            Log.Write("Reinit");
            try
            {
                // The order matters: parameters are read from the old scanner before its reference
                // is dropped, and with _scanner null, Connect goes through InitScanner, which
                // reloads Settings from the preferences GetAllSettings just wrote, creates a new
                // scanner and registers the decode callback again. The last SetSettings writes the
                // same values once more. Exceptions are not caught here; the finally block only
                // logs the end.
                if (isNewSettings)
                {
                    Settings = GetAllSettings(_scanner);
                    _scanner = null;
                    isOpened = false;
                    Connect();
                    isNewSettings = false;
                    SetSettings(_scanner, Settings);
                }
            }
            finally
            {
                Log.Write("Reinit end");
            }
        }

        public AutoId6LScannerInt(Android.Content.Context context) : base(context)
        {
        }
        /// <summary>
        /// Native scanner; null until InitScanner succeeds, and null again after Reinit or Dispose
        /// drops it.
        /// </summary>
        protected Com.Dornerix.Scanner.Scanner _scanner;
        /// <summary>
        /// Serializes TurnOn, TurnOff and Dispose; the key handlers and the decode callback read
        /// the flags without it.
        /// </summary>
        object _lock = new object();
        private ServiceBeepManager _beep;
        /// <summary>
        /// Maps a native parameter id to its value, loaded from preferences or filled by
        /// InitSettings, and written to the scanner on every Connect.
        /// </summary>
        Dictionary<int, int> Settings = new Dictionary<int, int>();
        /// <summary>
        /// Errors from the base setup or the beep manager are logged and swallowed, so a failed
        /// start leaves the object with no open scanner instead of throwing.
        /// </summary>
        public override void Initialize()
        {
            try
            {
                base.Initialize();
                _beep = new ServiceBeepManager(context);
                Connect();
            }
            catch (Exception ex)
            {
                Log.Write("Dornerix Scanner catch", ex);
            }
        }
        /// <summary>
        /// Each preference is stored as a string pair and parsed as two integers; an entry that
        /// fails to parse is skipped on its own. If no entry parses, the default set from
        /// InitSettings is used. Settings are only loaded here; Connect applies them after Open.
        /// </summary>
        private void InitScanner()
        {
            try
            {
                Settings = new Dictionary<int, int>();
                // This is the same preferences file GetAllSettings writes, so parameters copied
                // from the vendor app are loaded again on the next start.
                var settingsProvider = context.GetSharedPreferences("ScannerSettings", FileCreationMode.Private);
                foreach (var entry in settingsProvider.All)
                {
                    try
                    {
                        Settings.Add(int.Parse(entry.Key), int.Parse((entry.Value ?? "").ToString()));
                    }
                    catch
                    {

                    }
                }

                if (Settings.Count == 0)
                {
                    InitSettings();
                }

                _scanner = ScannerFactory.GetScanner(context);
                // Registering this object routes decodes to OnDecodeComplete; after ShowSettings
                // clears the callback, it is set again only when Reinit rebuilds the scanner
                // through here.
                _scanner.SetDecodeInfoCallBack(this);
            }
            catch (Exception ex)
            {
                Log.Write("Dornerix Scanner InitScanner ", ex);
            }
        }
        /// <summary>
        /// Writes each pair in dictionary order; an exception from SetParams stops the loop and
        /// passes to the caller.
        /// </summary>
        private void SetSettings(Com.Dornerix.Scanner.Scanner scanner, Dictionary<int, int> settings)
        {
            foreach (var item in settings)
            {
                scanner.SetParams(item.Key, item.Value);
            }
        }

        /// <summary>
        /// Reads every parameter the scanner lists, stores each as a string pair in the
        /// ScannerSettings preferences and returns them as a dictionary. Keys already stored but
        /// missing from the scanner's list stay, since the editor only puts values. Commit writes
        /// synchronously, so InitScanner can read the values straight after.
        /// </summary>
        private Dictionary<int, int> GetAllSettings(Com.Dornerix.Scanner.Scanner scanner)
        {
            Dictionary<int, int> settings = new Dictionary<int, int>();
            var settingsProvider = context.GetSharedPreferences("ScannerSettings", FileCreationMode.Private);
            var settingsEditor = settingsProvider.Edit();

            Android.Util.SparseIntArray res = scanner.AllParams;
            for (int i = 0; i < res.Size(); i++)
            {
                int key = res.KeyAt(i);
                int value = scanner.GetParams(key);
                settingsEditor.PutString(key.ToString(), value.ToString());
                settings.Add(key, value);
            }
            settingsEditor.Commit();

            return settings;
        }
        public override bool IsSettingsAvailable
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Launches the vendor scanner app and first detaches the decode callback, so scans made
        /// there do not reach this object; the flag makes the next Reinit pull in the new
        /// parameters. If the package has no launch intent, nothing changes.
        /// </summary>
        public override void ShowSettings()
        {
            var packageManager = context.PackageManager;
            try
            {
                Android.Content.Intent intent = packageManager.GetLaunchIntentForPackage("com.dornerix.scanner.activity");
                if (intent != null)
                {
                    _scanner.SetDecodeInfoCallBack(null);
                    intent.AddCategory(Android.Content.Intent.CategoryLauncher);
                    context.StartActivity(intent);
                    isNewSettings = true;
                }
            }
            catch (PackageManager.NameNotFoundException)
            {
            }
        }
        /// <summary>
        /// Creates the scanner if needed, opens it, applies Settings, and records in defsettings
        /// whether each supported type is on (parameter value 1), so EnableDefaultBarcodeTypes can
        /// return to this state. If InitScanner left _scanner null, Open throws, and Connect logs
        /// it and returns false with isOpened unchanged. A failure while taking the snapshot is
        /// ignored and leaves defsettings partial.
        /// </summary>
        public bool Connect()
        {
            try
            {
                if (_scanner == null)
                {
                    InitScanner();
                }
                _scanner.Open();


                SetSettings(_scanner, Settings);
                isOpened = true;
                // Cleared first so that a reconnect does not add duplicate keys, which Add would
                // reject.
                defsettings.Clear();
                try
                {
                    if (_scanner != null && isOpened)
                        foreach (BarcodeType supportedType in SupportedBarcodeTypes)
                        {
                            int params_type = BarcodeTypeToNative(supportedType);
                            defsettings.Add(supportedType, _scanner.GetParams(params_type) == 1);
                        }
                }
                catch (Exception ex)
                {
                }

                return true;
            }
            catch (Exception ex)
            {
                Log.Write("Dornerix Scanner connect", ex);
            }

            return false;
        }
        /// <summary>
        /// Default set: each listed parameter is set to 1. It applies only when the preferences
        /// held no parsable entry.
        /// </summary>
        private void InitSettings()
        {
            Settings.Add(DornerixParametersHelper.EAN8, 1);
            Settings.Add(DornerixParametersHelper.EAN13, 1);
            Settings.Add(DornerixParametersHelper.EAN13_CHK_SEND, 1);
            Settings.Add(DornerixParametersHelper.EAN8_CHK_SEND, 1);
            Settings.Add(DornerixParametersHelper.UPCA, 1);
            Settings.Add(DornerixParametersHelper.UPCE, 1);
            Settings.Add(DornerixParametersHelper.UPCE1, 1);
            Settings.Add(DornerixParametersHelper.PDF417, 1);
            Settings.Add(DornerixParametersHelper.DM, 1);
            Settings.Add(DornerixParametersHelper.CODE93, 1);
            Settings.Add(DornerixParametersHelper.CODE39, 1);
            Settings.Add(DornerixParametersHelper.CODE128, 1);
            Settings.Add(DornerixParametersHelper.CODE11, 1);
            Settings.Add(DornerixParametersHelper.BOOKLAND, 1);
        }
        /// <summary>
        /// isOpened is cleared before the native calls, so the flags read closed even if StopScan
        /// or Close throws. This is also where the decode callback is detached.
        /// </summary>
        public bool Disconnect()
        {
            try
            {
                if (isOpened && _scanner != null)
                {
                    isOpened = false;
                    _scanner.StopScan();
                    _scanner.SetDecodeInfoCallBack(null);
                    _scanner.Close();
                }
            }
            catch (Exception ex)
            {
                Log.Write("Dornerix DisconnectFromDecoder ", ex);
            }
            return false;
        }
        public override bool IsTurnedOn
        {
            get
            {
                return isEnabled;
            }
        }
        /// <summary>
        /// Only blocks the trigger: the native scanner stays open, and a scan already running goes
        /// on until the key is released or a decode arrives. Has no effect while the scanner is
        /// closed.
        /// </summary>
        public override void TurnOff()
        {
            lock (_lock)
            {
                if (!isOpened || _scanner == null) return;
                isEnabled = false;
            }
        }
        /// <summary>
        /// Reopens the scanner if Disconnect closed it; with no native scanner at all it returns
        /// early, so isEnabled stays false. isEnabled is set even when Connect returns false.
        /// </summary>
        public override void TurnOn()
        {
            lock (_lock)
            {
                if (_scanner == null) return;
                if (isEnabled) return;
                if (!isOpened)
                {
                    Connect();
                }
                isEnabled = true;
            }
        }
        protected override void OnGlobalKeyDown(View.KeyEventArgs e)
        {
            // Key repeats are ignored, so holding F12 starts only one scan.
            if (e.Event.RepeatCount > 0) return;
            if (!isOpened || !isEnabled || _scanner == null) return;     // сканер не включен
            Keycode keyCode = e.KeyCode;
            if (keyCode == Keycode.F12)  // толкание кнопки -- запускается сканер
            {
                try
                {
                    _scanner.StartScan();
                }
                catch (Exception ex)
                {
                    Log.Write("Dornerix Scanner startscan", ex);
                }
            }
        }
        protected override void OnGlobalKeyUp(View.KeyEventArgs e)
        {
            if (e.Event.RepeatCount > 0) return;
            // Unlike key down, release does not check isEnabled, so letting go of F12 stops the
            // beam even after a decode has turned the scanner off.
            if (!isOpened || _scanner == null) return;     // сканер не включен
            Keycode keyCode = e.KeyCode;
            if (keyCode == Keycode.F12)
            {
                try
                {
                    _scanner.StopScan();
                }
                catch (Exception ex)
                {
                    Log.Write("Dornerix Scanner stopscan", ex);
                }
            }
        }

        /// <summary>
        /// Each decode disables the trigger through TurnOff, so the consumer must call TurnOn
        /// before the next scan. The vendor code type is only logged, and the barcode is reported
        /// with type Unknown.
        /// </summary>
        public void OnDecodeComplete(DecodeInfo decodeInfo)
        {
            Log.Write("OnDecode Complete: barcode " + decodeInfo.Barcode + " codetype " + decodeInfo.Codetype);
            string barCode = decodeInfo.Barcode;

            TurnOff();
            try { _scanner.StopScan(); }
            catch (Exception ex) { Log.Write("Dornerix Scanner stopscan", ex); }

            _beep.PlayBeepSoundAndVibrate();
            OnScan(barCode, BarcodeType.Unknown);
        }
        #region Dispose

        /// <summary>
        /// Runs under the lock, so it cannot interleave with TurnOn or TurnOff: the beep manager is
        /// closed, the scanner is stopped and closed, then disposed and dropped. All exceptions are
        /// swallowed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                lock (_lock)
                {
                    if (_beep != null) _beep.Close();
                    Disconnect();

                    if (_scanner != null)
                    {
                        _scanner.Dispose();
                        _scanner = null;
                    }
                }
            }
            catch { }
        }
        #endregion


        BarcodeType NativeToBarcodeType(int parameter)
        {
            return BarcodeType.Unknown;
        }
        /// <summary>
        /// Returns the vendor parameter id that switches a symbology on or off, or -1 for a type
        /// with no case; callers that write parameters skip -1. TLC39 and TCIF_Linked_Code39 share
        /// one parameter, and RSSExpandedStacked from the supported list has no case, so it yields
        /// -1.
        /// </summary>
        int BarcodeTypeToNative(BarcodeType type)
        {
            int tp = -1;
            switch (type)
            {
                case BarcodeType.AustralianPost:
                    tp = DornerixParametersHelper.AUSPOST;
                    break;
                case BarcodeType.Aztec:
                    tp = DornerixParametersHelper.AZTECCODE;
                    break;
                case BarcodeType.Bookland:
                    tp = DornerixParametersHelper.BOOKLAND;
                    break;
                case BarcodeType.China25:
                    tp = DornerixParametersHelper.CHINAPOST;
                    break;
                case BarcodeType.Codabar:
                    tp = DornerixParametersHelper.CODEBAR;
                    break;
                case BarcodeType.CodeBlockF:
                    tp = DornerixParametersHelper.CODEBLOCKF;
                    break;
                case BarcodeType.Code11:
                    tp = DornerixParametersHelper.CODE11;
                    break;
                case BarcodeType.Code128:
                    tp = DornerixParametersHelper.CODE128;
                    break;
                case BarcodeType.Code39:
                    tp = DornerixParametersHelper.CODE39;
                    break;
                case BarcodeType.Code93:
                    tp = DornerixParametersHelper.CODE93;
                    break;
                case BarcodeType.CCAB:
                    tp = DornerixParametersHelper.COMPOSITE_CC_AB;
                    break;
                case BarcodeType.CCC:
                    tp = DornerixParametersHelper.COMPOSITE_CC_C;
                    break;
                case BarcodeType.TLC39:
                    tp = DornerixParametersHelper.COMPOSITE_TLC_39;
                    break;
                case BarcodeType.Composite:
                    tp = DornerixParametersHelper.COMPOSITE;
                    break;
                case BarcodeType.DataMatrix:
                    tp = DornerixParametersHelper.DM;
                    break;
                case BarcodeType.Discrete2of5:
                    tp = DornerixParametersHelper.D25;
                    break;
                case BarcodeType.GS1_128:
                    tp = DornerixParametersHelper.GS1128;
                    break;
                case BarcodeType.EAN13:
                    tp = DornerixParametersHelper.EAN13;
                    break;
                case BarcodeType.EAN8:
                    tp = DornerixParametersHelper.EAN8;
                    break;
                case BarcodeType.RSSExpanded:
                    tp = DornerixParametersHelper.RSS_EXPANDED;
                    break;
                case BarcodeType.RSSLimited:
                    tp = DornerixParametersHelper.RSS_LIMIT;
                    break;
                case BarcodeType.RSS14:
                    tp = DornerixParametersHelper.RSS14;
                    break;
                case BarcodeType.Interleaved25:
                    tp = DornerixParametersHelper.I25;
                    break;
                case BarcodeType.ISBT128:
                    tp = DornerixParametersHelper.ISBT128;
                    break;
                case BarcodeType.Japan_Postal:
                    tp = DornerixParametersHelper.JAPPOST;
                    break;
                case BarcodeType.Korea3of5:
                    tp = DornerixParametersHelper.K35;
                    break;
                case BarcodeType.Matrix2of5:
                    tp = DornerixParametersHelper.M25;
                    break;
                case BarcodeType.MaxiCode:
                    tp = DornerixParametersHelper.MAXICODE;
                    break;
                case BarcodeType.MicroPDF417:
                    tp = DornerixParametersHelper.MICROPDF417;
                    break;
                case BarcodeType.MicroQR:
                    tp = DornerixParametersHelper.MICROQR;
                    break;
                case BarcodeType.MSI:
                    tp = DornerixParametersHelper.MSI;
                    break;
                case BarcodeType.Netherlands_KIX_Code:
                    tp = DornerixParametersHelper.NETHERLANDS_KIX_CODE;
                    break;
                case BarcodeType.PDF417:
                    tp = DornerixParametersHelper.PDF417;
                    break;
                case BarcodeType.Planet:
                    tp = DornerixParametersHelper.PLANET;
                    break;
                case BarcodeType.Postnet:
                    tp = DornerixParametersHelper.POSTNET;
                    break;
                case BarcodeType.QRCode:
                    tp = DornerixParametersHelper.QRCODE;
                    break;
                case BarcodeType.Telepen:
                    tp = DornerixParametersHelper.TELEPEN;
                    break;
                case BarcodeType.TCIF_Linked_Code39:
                    tp = DornerixParametersHelper.COMPOSITE_TLC_39;
                    break;
                case BarcodeType.TriOptic39:
                    tp = DornerixParametersHelper.TRIC39;
                    break;
                case BarcodeType.UK_Plessey:
                    tp = DornerixParametersHelper.BRITISHPOST;
                    break;
                case BarcodeType.UPCA:
                    tp = DornerixParametersHelper.UPCA;
                    break;
                case BarcodeType.UPCE:
                    tp = DornerixParametersHelper.UPCE;
                    break;
                case BarcodeType.UPCE1:
                    tp = DornerixParametersHelper.UPCE1;
                    break;
                case BarcodeType.UPU_FICS_Postal:
                    tp = DornerixParametersHelper.UPU_FICS_POSTAL;
                    break;
                case BarcodeType.USPS_4CB:
                    tp = DornerixParametersHelper.USPS_4CB;
                    break;
            }
            return tp;
        }



        /// <summary>
        /// Types that Connect and BackupSymbologySettings read, and that EnableBarcodeType switches
        /// off when a single type is enabled.
        /// </summary>
        static BarcodeType[] SupportedBarcodeTypes = {
                BarcodeType.UPCA, BarcodeType.UPCE, BarcodeType.UPCE1,
                BarcodeType.EAN8, BarcodeType.EAN13, BarcodeType.Bookland,
                BarcodeType.Code128, BarcodeType.GS1_128, BarcodeType.ISBT128,
                BarcodeType.Code39, BarcodeType.TriOptic39, BarcodeType.Code93, BarcodeType.Code11,
                BarcodeType.Interleaved25, BarcodeType.Discrete2of5, BarcodeType.Matrix2of5, BarcodeType.Codabar,
                BarcodeType.MSI,  BarcodeType.RSS14, BarcodeType.RSSExpanded, BarcodeType.RSSLimited, BarcodeType.RSSExpandedStacked,
                BarcodeType.QRCode, BarcodeType.MicroQR, BarcodeType.DataMatrix, BarcodeType.China25, BarcodeType.Postnet, BarcodeType.Planet, BarcodeType.UK_Plessey, BarcodeType.Japan_Postal, BarcodeType.AustralianPost, BarcodeType.UPU_FICS_Postal, BarcodeType.USPS_4CB, BarcodeType.Netherlands_KIX_Code, BarcodeType.Korea3of5, BarcodeType.Composite, BarcodeType.CCAB, BarcodeType.CCC, BarcodeType.TLC39, BarcodeType.PDF417, BarcodeType.MicroPDF417, BarcodeType.MaxiCode, BarcodeType.Aztec, BarcodeType.CodeBlockF, BarcodeType.Telepen
            };
        /// <summary>
        /// With enableOnlyThis, every other supported type is first set to 0 and then the requested
        /// one to 1; for QRCode this turns all the rest off and leaves QR on. Nothing happens while
        /// the scanner is closed, and a failure midway is swallowed, keeping the parameters already
        /// written.
        /// </summary>
        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            try
            {
                if (_scanner != null && isOpened)
                {
                    if (enableOnlyThis)
                    {
                        foreach (BarcodeType defaultType in SupportedBarcodeTypes)
                        {
                            if (defaultType != type)
                            {
                                int sn_type = BarcodeTypeToNative(defaultType);
                                if (sn_type != -1)
                                {
                                    _scanner.SetParams(sn_type, 0);
                                }
                            }
                        }
                    }
                    int params_type = BarcodeTypeToNative(type);
                    if (params_type != -1)
                    {
                        _scanner.SetParams(params_type, 1);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Writes 0 to the type's parameter; unmapped types and a closed scanner are ignored
        /// without error.
        /// </summary>
        public override void DisableBarcodeType(BarcodeType type)
        {
            try
            {
                if (_scanner != null && isOpened)
                {
                    int params_type = BarcodeTypeToNative(type);
                    if (params_type != -1)
                    {
                        _scanner.SetParams(params_type, 0);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Writes back the on/off state captured by the last Connect; if no snapshot exists,
        /// nothing is written.
        /// </summary>
        public override void EnableDefaultBarcodeTypes()
        {
            if (defsettings.Count > 0)
            {
                try
                {
                    if (_scanner != null && isOpened)
                    {
                        foreach (KeyValuePair<BarcodeType, bool> defaultType in defsettings)
                        {
                            int params_type = BarcodeTypeToNative(defaultType.Key);
                            if (params_type != -1)
                            {
                                _scanner.SetParams(params_type, defaultType.Value ? 1 : 0);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// On/off snapshot taken at Connect and used by EnableDefaultBarcodeTypes.
        /// </summary>
        Dictionary<BarcodeType, bool> defsettings = new Dictionary<BarcodeType, bool>();
        /// <summary>
        /// Snapshot taken by BackupSymbologySettings for RestoreSymbologySettings; it is separate
        /// from the integer Settings map.
        /// </summary>
        Dictionary<BarcodeType, bool> settings = new Dictionary<BarcodeType, bool>();
        public override void BackupSymbologySettings()
        {
            // Cleared before reading, so a backup taken while the scanner is closed leaves nothing
            // to restore.
            settings.Clear();
            try
            {
                if (_scanner != null && isOpened)
                    foreach (BarcodeType supportedType in SupportedBarcodeTypes)
                    {
                        int params_type = BarcodeTypeToNative(supportedType);
                        settings.Add(supportedType, _scanner.GetParams(params_type) == 1);
                    }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Writes the saved on/off states back; with an empty backup nothing changes.
        /// </summary>
        public override void RestoreSymbologySettings()
        {
            if (settings.Count > 0)
            {
                try
                {
                    if (_scanner != null && isOpened)
                    {
                        foreach (KeyValuePair<BarcodeType, bool> defaultType in settings)
                        {
                            int params_type = BarcodeTypeToNative(defaultType.Key);
                            if (params_type != -1)
                            {
                                _scanner.SetParams(params_type, defaultType.Value ? 1 : 0);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
