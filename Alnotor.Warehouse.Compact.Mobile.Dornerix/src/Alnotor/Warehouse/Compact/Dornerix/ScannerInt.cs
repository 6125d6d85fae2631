/*
 * Drives a built-in barcode engine through the vendor Scanner library and hands decoded barcodes
 * to RemoteBarcodeScannerBase. Initialize creates the beep player and calls Connect. Connect
 * builds the scanner in InitScanner from parameters saved in the "ScannerSettings" preferences (or
 * a default set), opens it, pushes those parameters and snapshots each symbology's on/off state
 * into defsettings. Pressing F12 starts a scan and releasing it stops the scan; OnDecodeComplete
 * then turns triggering off, beeps and forwards the code. ShowSettings opens the vendor settings
 * app and flags Reinit to read the changed parameters back.
 */
using Android.Media;
using Android.Util;
using Android.Views;
using Alnotor.Barcoding;
using Alnotor.Barcoding.Remote;
using Alnotor.Warehouse.Compact.Mobile.Dornerix.Resources;
using Com.Dornerix.Scanner;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Alnotor.Warehouse.Compact.Dornerix
{
    /// <summary>
    /// Кейбординг отправляется через PowerBroadcastService
    /// </summary>
    public class ScannerInt : RemoteBarcodeScannerBase, IDecodeInfoCallBack
    {

        /// <summary>
        /// Symbologies walked by Connect, EnableBarcodeType and BackupSymbologySettings. Each is
        /// turned into a native parameter id by BarcodeTypeToNative. GS1_DATABAR has no case there,
        /// so it maps to -1 and the setter methods skip it.
        /// </summary>
        private static readonly BarcodeType[] SupportedBarcodeTypes = new BarcodeType[]{
            BarcodeType.UPCA,
            BarcodeType.UPCE,
            BarcodeType.UPCE1,
            BarcodeType.EAN8,
            BarcodeType.EAN13,
            BarcodeType.BOOKLAND_EAN,
            BarcodeType.CODE128,
            BarcodeType.GS1128_EAN128,
            BarcodeType.ISBT_128,
            BarcodeType.CODE39,
            BarcodeType.TRIOPTIC,
            BarcodeType.CODE93,
            BarcodeType.CODE11,
            BarcodeType.INTERLEAVED_25,
            BarcodeType.DISCRETE_2_OF_5,
            BarcodeType.MATRIX_25,
            BarcodeType.CODABAR,
            BarcodeType.MSI,
            BarcodeType.GS1_DATABAR_RSS14,
            BarcodeType.GS1_DATABAR_EXPANDED,
            BarcodeType.GS1_DATABAR_LIMITED,
            BarcodeType.GS1_DATABAR,
            BarcodeType.QR,
            BarcodeType.MICRO_QR,
            BarcodeType.DATAMATRIX,
            BarcodeType.CHINA_POST,
            BarcodeType.POSTNET,
            BarcodeType.PLANET,
            BarcodeType.BRITISH_POST,
            BarcodeType.JAPAN_POST,
            BarcodeType.AUSTRALIA_POST,
            BarcodeType.UPU_FICS_POSTAL,
            BarcodeType.USPS_4CB,
            BarcodeType.NETHERLANDS_KIX,
            BarcodeType.KEYPAD_EAN,
            BarcodeType.COMPOSITE,
            BarcodeType.COMPOSITE_AB,
            BarcodeType.COMPOSITE_C,
            BarcodeType.COMPOSITE_TLC_39,
            BarcodeType.PDF417,
            BarcodeType.MICRO_PDF417,
            BarcodeType.MAXICODE,
            BarcodeType.AZTEC,
            BarcodeType.CODEBLOCK_F,
            BarcodeType.TELEPEN
        };

        /// <summary>
        /// Set by TurnOn, and cleared by TurnOff and after every decode. OnGlobalKeyDown starts a
        /// scan only while it is true.
        /// </summary>
        private bool isEnabled;
        /// <summary>
        /// True from a successful Open in Connect until Disconnect or a forced reconnect. The
        /// symbology methods do nothing while it is false.
        /// </summary>
        private bool isOpened;
        /// <summary>
        /// Raised when ShowSettings launches the external settings activity. Reinit rebuilds the
        /// scanner only while this flag is set.
        /// </summary>
        private bool isNewSettings;
        /// <summary>
        /// Created by InitScanner through ScannerFactory. Reinit, ConnectToDecoder and Dispose set
        /// it to null so that the next Connect builds a new one.
        /// </summary>
        protected Scanner _scanner;

        /// <summary>
		/// Объект для воспроизведения звука при срабатывании сканера
		/// </summary>
		private ServiceBeepManager _beep;

        /// <summary>
        /// Runs after the settings activity. It reads every engine parameter into Settings and the
        /// preferences, then rebuilds and reopens the scanner. Connect applies the Settings that
        /// InitScanner reloads from those just-written preferences, and the final SetSettings
        /// writes the same map once more.
        /// </summary>
        internal void Reinit()
        {
            Log.Write("Reinit");
            try
            {
                if (isNewSettings)
                {

                    // Must run before _scanner is cleared, because the values are read from the
                    // old handle.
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

        /// <summary>
        /// Guards the isEnabled changes in TurnOn and TurnOff, and the teardown in Dispose.
        /// </summary>
        private object _lock = new object();
        /// <summary>
        /// Maps native parameter id to value. It is loaded from preferences in InitScanner,
        /// refreshed from the engine in Reinit, and written to the engine by SetSettings.
        /// </summary>
        private Dictionary<int, int> Settings = new Dictionary<int, int>();
        /// <summary>
        /// Список типов которые нужно восстанавливать. По умолчанию 1 штрих-кодов.
        /// </summary>
        Dictionary<BarcodeType, bool> defsettings = new Dictionary<BarcodeType, bool>();

        /// <summary>
        /// Список типов которые нужно восстанавливать. Временное хранилище.
        /// </summary>
        Dictionary<BarcodeType, bool> settings = new Dictionary<BarcodeType, bool>();


        public ScannerInt(Android.Content.Context context) : base(context)
        {
        }

        /// <summary>
        /// Exceptions from base setup, the beep player or Connect are logged and swallowed. A
        /// failed start therefore leaves the scanner unopened instead of failing the caller.
        /// </summary>
        public override void Initialize()
        {
            try
            {
                base.Initialize();
                _beep = new ServiceBeepManager(context);
                Connect();
            }
            catch (System.Exception e)
            {
                Log.Write("Dornerix Scanner catch", e);
            }
        }

        /// <summary>
        /// Rebuilds Settings from preferences whose keys and values are stored as decimal strings,
        /// falls back to InitSettings when none parse, then obtains a scanner and registers this
        /// object for decode callbacks.
        /// </summary>
        private void InitScanner()
        {

            try
            {
                Settings = new Dictionary<int, int>();

                var prefs = context.GetSharedPreferences("ScannerSettings", Android.Content.FileCreationMode.Private);
                foreach (var entry in prefs.All)
                {
                    try
                    {
                        // A null value becomes an empty string, which fails int.Parse. That entry,
                        // like any other unparsable one, is dropped by the empty catch.
                        Settings.Add(int.Parse(entry.Key), int.Parse((entry.Value ?? "").ToString()));
                    }
                    catch { }
                }

                if (Settings.Count == 0)
                {
                    InitSettings();
                }

                _scanner = ScannerFactory.GetScanner(context);
                // Registers this object to receive OnDecodeComplete; Reinit reaches here again
                // after ShowSettings cleared the callback.
                _scanner.SetDecodeInfoCallBack(this);
            }
            catch (System.Exception e)
            {
                Log.Write("Dornerix Scanner InitScanner ", e);
            }
        }

        /// <summary>
        /// Writes each pair to the engine in dictionary order. If one write throws, the remaining
        /// pairs are not written and the exception reaches the caller.
        /// </summary>
        private void SetSettings(Scanner scanner, Dictionary<int, int> settings)
        {
            foreach (var n in settings)
            {
                scanner.SetParams(n.Key, n.Value);
            }
        }

        /// <summary>
        /// Reads the current value of every parameter the engine lists and stores each one in
        /// "ScannerSettings" as a pair of decimal strings. It returns the same pairs. Commit writes
        /// them synchronously, so the InitScanner that Reinit triggers next reads them back.
        /// </summary>
        private Dictionary<int, int> GetAllSettings(Scanner scanner)
        {
            var settings = new Dictionary<int, int>();
            var prefs = context.GetSharedPreferences("ScannerSettings", Android.Content.FileCreationMode.Private);
            var editor = prefs.Edit();
            SparseIntArray allparams = scanner.AllParams;
            for (int i = 0; i < allparams.Size(); i++)
            {
                int paramKey = allparams.KeyAt(i);
                int paramVal = scanner.GetParams(paramKey);
                editor.PutString(paramKey + "", paramVal + "");
                settings.Add(paramKey, paramVal);
            }
            editor.Commit();
            return settings;

        }

        public override bool IsSettingsAvailable { get { return true; } }

        /// <summary>
        /// Launches the engine's own settings app when a launch intent exists for it; without one,
        /// nothing changes. The decode callback is cleared first, so scans made in that app are not
        /// delivered here. isNewSettings lets the next Reinit capture whatever was changed there.
        /// </summary>
        public override void ShowSettings()
        {
            var manager = this.context.PackageManager;
            try
            {
                Android.Content.Intent i = manager.GetLaunchIntentForPackage("com.dornerix.scanner.activity");
                if (i != null)
                {
                    _scanner.SetDecodeInfoCallBack(null);
                    i.AddCategory(Android.Content.Intent.CategoryLauncher);
                    this.context.StartActivity(i);

                    isNewSettings = true;
                }
            }
            catch (Android.Content.PM.PackageManager.NameNotFoundException)
            {

            }
        }

        /// <summary>
        /// Builds the scanner if needed, opens it, applies Settings and marks it open. It then
        /// records into defsettings whether each supported type reads back as 1, for later use by
        /// EnableDefaultBarcodeTypes. An open failure is logged and returns false, but a failure
        /// only in the snapshot still returns true.
        /// </summary>
        public bool Connect()
        {
            ///Запускаем сканер
            try
            {

                if (_scanner == null)
                {
                    InitScanner();
                }
                _scanner.Open();

                SetSettings(_scanner, Settings);
                isOpened = true;
                // Cleared on every connect so that Add does not throw on keys left from an earlier
                // snapshot.
                defsettings.Clear();
                try
                {
                    if (_scanner != null && isOpened)
                    {
                        foreach (var t in SupportedBarcodeTypes)
                        {
                            var v = BarcodeTypeToNative(t);
                            defsettings.Add(t, _scanner.GetParams(v) == 1);
                        }
                    }
                }
                catch (System.Exception)
                {
                }

                return true;
            }
            catch (System.Exception e)
            {
                Log.Write("Dornerix Scanner connect", e);
            }
            return false;
        }

        /// <summary>
        /// Default parameter set used when no preferences are stored, with every listed parameter
        /// set to 1. Add throws on a repeated key, so each id may appear only once.
        /// </summary>
        private void InitSettings()
        {
            Settings.Add(DornerixParametersHelper.EAN8, 1);
            Settings.Add(DornerixParametersHelper.EAN13, 1);
            Settings.Add(DornerixParametersHelper.EAN13_CHK_SEND, 1);
            Settings.Add(DornerixParametersHelper.EAN8_CHK_SEND, 1);
            Settings.Add(DornerixParametersHelper.EAN13_2, 1);
            Settings.Add(DornerixParametersHelper.EAN13_5, 1);
            Settings.Add(DornerixParametersHelper.UPCA, 1);
            Settings.Add(DornerixParametersHelper.UPCE, 1);
            Settings.Add(DornerixParametersHelper.UPCE1, 1);
            Settings.Add(DornerixParametersHelper.PDF417, 1);
            Settings.Add(DornerixParametersHelper.DM, 1);
            Settings.Add(DornerixParametersHelper.CODE93, 1);
            Settings.Add(DornerixParametersHelper.CODE39, 1);
            Settings.Add(DornerixParametersHelper.CODE128, 1);
            Settings.Add(DornerixParametersHelper.GS1128, 1);
            Settings.Add(DornerixParametersHelper.CODE11, 1);
            Settings.Add(DornerixParametersHelper.BOOKLAND, 1);
        }
        /// <summary>
        /// Stops any scan, detaches the callback and closes the engine, but keeps _scanner so that
        /// a later Connect reopens the same handle. isOpened is cleared first, so the key handlers
        /// stop using the engine even if Close throws. The result is always false and is ignored by
        /// its callers here.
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
            catch (System.Exception e)
            {
                Log.Write("Dornerix DisconnectFromDecoder ", e);
            }
            return false;
        }

        public override bool IsTurnedOn { get { return isEnabled; } }

        /// <summary>
        /// Only blocks new scans started by key-down. A scan already running continues until key-up
        /// or a decode.
        /// </summary>
        public override void TurnOff()
        {
            lock (_lock)
            {
                isEnabled = false;
            }
        }

        /// <summary>
        /// Does nothing if already enabled. Otherwise it reconnects a closed engine and sets
        /// isEnabled even if that reconnect fails; in that case OnGlobalKeyDown still returns early
        /// because isOpened stays false.
        /// </summary>
        public override void TurnOn()
        {
            lock (_lock)
            {
                if (isEnabled)
                {
                    return;
                }
                if (!isOpened)
                {
                    Connect();
                }
                isEnabled = true;
            }
        }

        /// <summary>
        /// Only the first F12 press starts a scan, because auto-repeat events are ignored, and only
        /// when the engine is open and enabled. The event is marked handled before StartScan, so
        /// the key is consumed even if the call throws.
        /// </summary>
        protected override void OnGlobalKeyDown(View.KeyEventArgs e)
        {
            if (e.Event.RepeatCount > 0)
            {
                return;
            }
            if (!isOpened || !isEnabled || _scanner == null)
            {
                return;
            }

            Keycode keyCode = e.KeyCode;
            if (keyCode == Keycode.F12)
            {
                try
                {
                    e.Handled = true;
                    _scanner.StartScan();
                }
                catch (System.Exception ex)
                {
                    Log.Write("Dornerix Scanner startscan", ex);
                }
            }
        }

        /// <summary>
        /// Unlike key-down, this does not check isEnabled. Releasing F12 therefore still stops the
        /// scan after a decode has turned triggering off.
        /// </summary>
        protected override void OnGlobalKeyUp(View.KeyEventArgs e)
        {
            if (e.Event.RepeatCount > 0)
            {
                return;
            }
            if (!isOpened || _scanner == null)
            {
                return;
            }

            Keycode keyCode = e.KeyCode;
            if (keyCode == Keycode.F12)
            {
                try
                {
                    e.Handled = true;
                    _scanner.StopScan();
                }
                catch (System.Exception ex)
                {
                    Log.Write("Dornerix Scanner stopscan", ex);
                }
            }
        }

        /// <summary>
        /// Runs for each decoded barcode. It disables triggering so that one trigger press yields
        /// one delivery, stops the scan, beeps, pauses, then passes the text and mapped type to
        /// OnScan. TurnOn must be called again before F12 can start the next scan.
        /// </summary>
        public void OnDecodeComplete(DecodeInfo decodeInfo)
        {
            Log.Write("OnDecode Complete: barcode " + decodeInfo.Barcode + " codetype " + decodeInfo.Codetype);
            String barCode = decodeInfo.Barcode; //код для передачи в приложение
            TurnOff();
            try
            {
                _scanner.StopScan();//SCANNER A - стопим сканер             
            }
            catch (System.Exception ex)
            {
                Log.Write("Dornerix Scanner stopscan", ex);
            }

            // PlayBeepSoundAndVibrate already sleeps 50 ms, so together with the pause below the
            // callback waits about 150 ms before OnScan.
            _beep.PlayBeepSoundAndVibrate();
            Java.Lang.Thread.Sleep(100); //подождать 100 мс чтобы проигрался звук 
            // A type name not listed in NativeToBarcodeType reaches OnScan as BarcodeType.None.
            base.OnScan(barCode, NativeToBarcodeType(decodeInfo.Codetype));


        }

        /// <summary>
        /// Releases the beep player, closes the engine and disposes the handle under _lock. Every
        /// exception is swallowed, so this method never throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                lock (_lock)
                {
                    if (_beep != null)
                    {
                        _beep.Close();
                    }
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

        public override bool ConnectToDecoder()
        {
            Log.Write("Connect To Decoder");
            try
            {
                // Drops the old handle without closing it and forces InitScanner to build a new
                // one with fresh preferences. Connect never throws; a failed connection returns
                // false.
                _scanner = null;
                // Clearing isOpened keeps the key and symbology handlers idle until Connect
                // reopens the new handle.
                isOpened = false;
                if (!Connect())
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                Log.Write("Connect To Decoder end");
            }
            return true;
        }

        /// <summary>
        /// Wraps Disconnect with logging and reports true once it returns. The handle is kept, so
        /// TurnOn can reopen it, while ConnectToDecoder replaces it.
        /// </summary>
        public override bool DisconnectFromDecoder()
        {
            Log.Write("Disconnect From Decoder");
            try
            {
                Disconnect();
            }
            catch
            {
                return false;
            }
            finally
            {
                Log.Write("Disconnect From Decoder end");
            }
            return true;
        }

        #region обновление поддержки символик 13.05.2020



        /// <summary>
        /// Maps the decoder's type name to a BarcodeType.
        /// </summary>
        private BarcodeType NativeToBarcodeType(string nativeType)
        {
            // Matching is exact and case-sensitive. "Code128/ISBT128" is reported as CODE128, so
            // ISBT_128 is never reported, and any unlisted name gives None.
            switch (nativeType)
            {
                case "GS1-128":
                    return BarcodeType.GS1128_EAN128;
                case "Code128/ISBT128":
                    return BarcodeType.CODE128;
                case "EAN-8":
                    return BarcodeType.EAN8;
                case "EAN-13":
                    return BarcodeType.EAN13;
                case "PDF417":
                    return BarcodeType.PDF417;
                case "DataMatrix":
                    return BarcodeType.DATAMATRIX;
                case "QR":
                    return BarcodeType.QR;

            }
            return BarcodeType.None;
        }

        /// <summary>
        /// Returns the native parameter id that switches a symbology on or off, or -1 for a type
        /// with no case, such as GS1_DATABAR or None. TLC39 and COMPOSITE_TLC_39 share one id, so
        /// changing either changes both.
        /// </summary>
        private int BarcodeTypeToNative(BarcodeType type)
        {
            int value = -1;
            switch (type)
            {
                case BarcodeType.AUSTRALIA_POST:
                    value = DornerixParametersHelper.AUSPOST;
                    break;

                case BarcodeType.AZTEC:
                    value = DornerixParametersHelper.AZTECCODE;
                    break;
                case BarcodeType.BOOKLAND_EAN:
                    value = DornerixParametersHelper.BOOKLAND;
                    break;

                case BarcodeType.CHINA_POST:
                    value = DornerixParametersHelper.CHINAPOST;
                    break;
                case BarcodeType.CODABAR:
                    value = DornerixParametersHelper.CODEBAR;
                    break;

                case BarcodeType.CODEBLOCK_F:
                    value = DornerixParametersHelper.CODEBLOCKF;
                    break;
                case BarcodeType.CODE11:
                    value = DornerixParametersHelper.CODE11;
                    break;
                case BarcodeType.CODE128:
                    value = DornerixParametersHelper.CODE128;
                    break;

                case BarcodeType.CODE39:
                    value = DornerixParametersHelper.CODE39;
                    break;

                case BarcodeType.CODE93:
                    value = DornerixParametersHelper.CODE93;
                    break;

                case BarcodeType.COMPOSITE_AB:
                    value = DornerixParametersHelper.COMPOSITE_CC_AB;
                    break;

                case BarcodeType.COMPOSITE_C:
                    value = DornerixParametersHelper.COMPOSITE_CC_C;
                    break;

                case BarcodeType.COMPOSITE_TLC_39:
                    value = DornerixParametersHelper.COMPOSITE_TLC_39;
                    break;

                case BarcodeType.COMPOSITE:
                    value = DornerixParametersHelper.COMPOSITE;
                    break;

                case BarcodeType.DATAMATRIX:
                    value = DornerixParametersHelper.DM;
                    break;

                case BarcodeType.DISCRETE_2_OF_5:
                    value = DornerixParametersHelper.D25;
                    break;


                case BarcodeType.GS1128_EAN128:
                    value = DornerixParametersHelper.GS1128;
                    break;
                case BarcodeType.EAN13:
                    value = DornerixParametersHelper.EAN13;
                    break;
                case BarcodeType.EAN8:
                    value = DornerixParametersHelper.EAN8;
                    break;

                case BarcodeType.GS1_DATABAR_EXPANDED:
                    value = DornerixParametersHelper.RSS_EXPANDED;
                    break;

                case BarcodeType.GS1_DATABAR_LIMITED:
                    value = DornerixParametersHelper.RSS_LIMIT;
                    break;

                case BarcodeType.GS1_DATABAR_RSS14:
                    value = DornerixParametersHelper.RSS14;
                    break;
                case BarcodeType.INTERLEAVED_25:
                    value = DornerixParametersHelper.I25;
                    break;
                case BarcodeType.ISBT_128:
                    value = DornerixParametersHelper.ISBT128;
                    break;

                case BarcodeType.JAPAN_POST:
                    value = DornerixParametersHelper.JAPPOST;
                    break;

                case BarcodeType.KEYPAD_EAN:
                    value = DornerixParametersHelper.K35;
                    break;

                case BarcodeType.MATRIX_25:
                    value = DornerixParametersHelper.M25;
                    break;

                case BarcodeType.MAXICODE:
                    value = DornerixParametersHelper.MAXICODE;
                    break;

                case BarcodeType.MICRO_PDF417:
                    value = DornerixParametersHelper.MICROPDF417;
                    break;

                case BarcodeType.MICRO_QR:
                    value = DornerixParametersHelper.MICROQR;
                    break;

                case BarcodeType.MSI:
                    value = DornerixParametersHelper.MSI;
                    break;

                case BarcodeType.NETHERLANDS_KIX:
                    value = DornerixParametersHelper.NETHERLANDS_KIX_CODE;
                    break;

                case BarcodeType.PDF417:
                    value = DornerixParametersHelper.PDF417;
                    break;

                case BarcodeType.PLANET:
                    value = DornerixParametersHelper.PLANET;
                    break;

                case BarcodeType.POSTNET:
                    value = DornerixParametersHelper.POSTNET;
                    break;

                case BarcodeType.QR:
                    value = DornerixParametersHelper.QRCODE;
                    break;

                case BarcodeType.TELEPEN:
                    value = DornerixParametersHelper.TELEPEN;
                    break;

                case BarcodeType.TLC39:
                    value = DornerixParametersHelper.COMPOSITE_TLC_39;
                    break;

                case BarcodeType.TRIOPTIC:
                    value = DornerixParametersHelper.TRIC39;
                    break;

                case BarcodeType.BRITISH_POST:
                    value = DornerixParametersHelper.BRITISHPOST;
                    break;
                case BarcodeType.UPCA:
                    value = DornerixParametersHelper.UPCA;
                    break;

                case BarcodeType.UPCE:
                    value = DornerixParametersHelper.UPCE;
                    break;

                case BarcodeType.UPCE1:
                    value = DornerixParametersHelper.UPCE1;
                    break;

                case BarcodeType.UPU_FICS_POSTAL:
                    value = DornerixParametersHelper.UPU_FICS_POSTAL;
                    break;

                case BarcodeType.USPS_4CB:
                    value = DornerixParametersHelper.USPS_4CB;
                    break;
            }
            return value;
        }

        /// <summary>
        /// With enableOnlyThis, it first writes 0 for every other listed type that has an id, then
        /// writes 1 for the requested type. For example, EnableBarcodeType(QR, true) writes 0 for
        /// the 43 other mapped types, then 1 for QR. Without the flag, the other types keep their
        /// state. Nothing happens while the engine is closed, and a failing write silently abandons
        /// the writes that remain.
        /// </summary>
        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            try
            {
                if (_scanner != null && isOpened)
                {
                    if (enableOnlyThis)
                    {
                        foreach (var t in SupportedBarcodeTypes)
                        {
                            if (t != type)
                            {
                                var v = BarcodeTypeToNative(t);
                                if (v != -1)
                                {
                                    _scanner.SetParams(v, 0);
                                }
                            }

                        }
                    }

                    var val = BarcodeTypeToNative(type);
                    if (val != -1)
                    {
                        _scanner.SetParams(val, 1);
                    }
                }
            }
            catch (System.Exception)
            {


            }
        }

        /// <summary>
        /// Writes 0 for the type's id. Unmapped types and a closed engine are ignored, and errors
        /// are swallowed.
        /// </summary>
        public override void DisableBarcodeType(BarcodeType type)
        {
            try
            {
                if (_scanner != null && isOpened)
                {
                    var val = BarcodeTypeToNative(type);
                    if (val != -1)
                    {
                        _scanner.SetParams(val, 0);
                    }
                }
            }
            catch (System.Exception)
            {


            }
        }

        /// <summary>
        /// Writes back the 1/0 state captured by the last Connect. The if governs the whole try, so
        /// an empty snapshot, as left by a failed open, leaves the engine unchanged.
        /// </summary>
        public override void EnableDefaultBarcodeTypes()
        {
            if (defsettings.Count > 0)

                try
                {

                    if (_scanner != null && isOpened)
                    {
                        foreach (var t in defsettings)
                        {
                            var v = BarcodeTypeToNative(t.Key);
                            if (v != -1)
                            {
                                _scanner.SetParams(v, t.Value ? 1 : 0);

                            }
                        }

                    }
                }
                catch (System.Exception)
                {
                }

        }

        /// <summary>
        /// Captures the current on/off state of every supported type for RestoreSymbologySettings.
        /// The store is cleared first, so a closed engine leaves nothing to restore, and an
        /// exception partway leaves a partial snapshot.
        /// </summary>
        public override void BackupSymbologySettings()
        {
            settings.Clear();
            try
            {

                if (_scanner != null && isOpened)
                {
                    foreach (var t in SupportedBarcodeTypes)
                    {
                        var v = BarcodeTypeToNative(t);
                        settings.Add(t, _scanner.GetParams(v) == 1);

                    }

                }
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Writes back the last backup without clearing it, so the same snapshot can be restored
        /// more than once.
        /// </summary>
        public override void RestoreSymbologySettings()
        {
            if (settings.Count > 0)
                try
                {

                    if (_scanner != null && isOpened)
                    {
                        foreach (var t in settings)
                        {
                            var v = BarcodeTypeToNative(t.Key);
                            if (v != -1)
                            {
                                _scanner.SetParams(v, t.Value ? 1 : 0);

                            }
                        }

                    }
                }
                catch (System.Exception)
                {
                }

        }





        #endregion обновление поддержки символик 13.05.2020

    }

    /// <summary>
    /// Holds one prepared MediaPlayer loaded with the raw beep resource at full volume and replays
    /// it on demand. The completion callback rewinds the player, and an error other than ServerDied
    /// rebuilds it.
    /// </summary>
    public class ServiceBeepManager : Java.Lang.Object, MediaPlayer.IOnCompletionListener, MediaPlayer.IOnErrorListener, Java.IO.ICloseable
    {
        private Android.Content.Context context;
        private MediaPlayer mediaPlayer;

        public ServiceBeepManager(Android.Content.Context context)
        {
            this.context = context;
            this.mediaPlayer = this.BuildMediaPlayer(this.context);
        }

        /// <summary>
        /// Serialised by a static lock, so beeps from all instances play one at a time. It plays
        /// only the sound. With no player, because a build failed or Close was called, it returns
        /// silently.
        /// </summary>
        public void PlayBeepSoundAndVibrate()
        {
            lock (lockobject)
            {
                

                    if (this.mediaPlayer != null)
                    {
                        mediaPlayer.Start();
                        // Holding the lock for 50 ms after Start spaces out back-to-back beeps.
                        System.Threading.Thread.Sleep(50);
                    }

                
            }
        }

        /// <summary>
        /// Returns a prepared player, or null if opening, loading or preparing the raw resource
        /// throws a Java exception; on that path the unfinished player is released. The descriptor
        /// is closed once SetDataSource has taken it.
        /// </summary>
        private MediaPlayer BuildMediaPlayer(Android.Content.Context context)
        {
            var mediaPlayer = new MediaPlayer();
            mediaPlayer.SetAudioStreamType(Android.Media.Stream.Music);
            mediaPlayer.SetOnCompletionListener(this);
            mediaPlayer.SetOnErrorListener(this);
            try
            {
                Android.Content.Res.AssetFileDescriptor file = context.Resources.OpenRawResourceFd(Resource.Raw.beep);
                mediaPlayer.SetDataSource(file.FileDescriptor, file.StartOffset, file.Length);
                file.Close();
                mediaPlayer.SetVolume(BEEP_VOLUME_MAX, BEEP_VOLUME_MAX);
                mediaPlayer.Prepare();
                return mediaPlayer;
            }
            catch (Java.Lang.Exception)
            {
                mediaPlayer.Release();
                return null;
            }
        }

        /// <summary>
        /// Rewinding here lets the next Start replay the clip without preparing it again.
        /// </summary>
        public void OnCompletion(MediaPlayer mp)
        {
            mp.SeekTo(0);
        }

        /// <summary>
        /// Returning true marks the error as handled, so MediaPlayer does not follow it with a
        /// completion callback. For ServerDied, the current player is kept as is.
        /// </summary>
        public bool OnError(MediaPlayer mp, MediaError what, int extra)
        {
            if (what != MediaError.ServerDied)
            {
                mp.Release();
                this.mediaPlayer = BuildMediaPlayer(context);
            }
            return true;
        }

        /// <summary>
        /// Nulling the field makes a second call a no-op and makes PlayBeepSoundAndVibrate silent
        /// afterwards.
        /// </summary>
        public void Close()
        {
            if (mediaPlayer != null)
            {
                mediaPlayer.Release();
                mediaPlayer = null;
            }
        }
        /// <summary>
        /// Static, so this lock is shared by every ServiceBeepManager instance.
        /// </summary>
        private static Object lockobject = new object();

        private const float BEEP_VOLUME_MIN = 0.0f;
        /// <summary>
        /// Full volume on both channels, at the top of SetVolume's 0.0 to 1.0 range.
        /// </summary>
        private const float BEEP_VOLUME_MAX = 1.0f;
    }
}
