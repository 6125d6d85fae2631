/*
 * Drives a hardware barcode scanner through the Scanner SDK object and passes each decoded barcode
 * to the base class's OnScan. Connect opens the scanner and, if no symbology flags are loaded yet,
 * seeds them from the device, or pushes the flags stored in the "ScannerSettings" shared
 * preferences. Flags are edited through ShowSettings and flow back through SettingsReceiver, which
 * saves them, reapplies them and reconnects. A scan runs from trigger key down to key up, but only
 * while TurnOn is in effect, and the first decode ends it and calls TurnOff. _lock guards the on
 * and scanning flags, and _scanKeyLock serializes trigger handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Preference;
using Alnotor.Barcoding.Perference;
using Alnotor.Barcoding.Perference.BarcodePreferenceActivity;
using Alnotor.Barcoding.Preference;
using Alnotor.Barcoding.Remote;
using Alnotor.Warehouse.Compact.Dornerix;
using Com.Dornerix.Misc;
using Com.Dornerix.Scankey;
using Com.Dornerix.Scanner;
using static Android.Provider.Telephony;

namespace MobileSMARTS.Dornerix
{
    public class ScannerDefault : RemoteBarcodeScannerBase, IDecodeInfoCallBack
    {
        /// <summary>
        /// Hardware key treated as the scan trigger by IsValidScanKeyEventArgs; down starts and up
        /// stops a scan.
        /// </summary>
        private const Keycode SCAN_KEY_CODE = Keycode.F12;
        private const string SCAN_KEY_BINDER_COOKIE = "248,249,250";

        /// <summary>
        /// Guards _isOn and _isScanning, which are touched from key handlers, the decode callback
        /// and TurnOn/TurnOff; Dispose also holds it for the whole teardown.
        /// </summary>
        private readonly object _lock;
        /// <summary>
        /// Serializes OnScanKeyDown and OnScanKeyUp so a start and a stop never overlap;
        /// OnScanKeyDown takes _lock inside it (through IsTurnedOn), so this lock is always taken
        /// first.
        /// </summary>
        private readonly object _scanKeyLock;
        
        /// <summary>
        /// _isOn gates whether a key press may start a scan, _isOpen records that Open succeeded,
        /// and _isScanning tells OnDecodeComplete whether a result is wanted.
        /// </summary>
        private bool _isOn;
        private bool _isOpen;
        private bool _isScanning;

        protected Scanner _scanner;
        private ServiceBeepManager _beep;

        private bool _isNewSettings;

        /// <summary>
        /// Per-type enable flags mirrored to the "ScannerSettings" preferences; this is what
        /// EnableDefaultBarcodeTypes pushes to the scanner and what ShowSettings displays.
        /// </summary>
        private Dictionary<Alnotor.Barcoding.BarcodeType, bool> _defsettings;
        /// <summary>
        /// Snapshot taken by BackupSymbologySettings and replayed by RestoreSymbologySettings; it
        /// never touches the preferences.
        /// </summary>
        private Dictionary<Alnotor.Barcoding.BarcodeType, bool> _settings;
        /// <summary>
        /// Raw native parameter id to value pairs, filled by InitSettings and written as-is by
        /// SetSettings, bypassing the bool conversion.
        /// </summary>
        private Dictionary<int, int> _settingsInIntCodes;


        /// <summary>
        /// Decided once in Initialize; when true, every Connect registers and every Disconnect
        /// unregisters the ScanKeyService callback.
        /// </summary>
        private bool _useScanKeyBinder;

        private const string UPCA_PREFIXING_KEY = "UPCA_Prefixing";

        /// <summary>
        /// Written to the scanner as the UPCA_PREAM parameter and stored in preferences as an int
        /// under UPCA_PREFIXING_KEY; unparsable or undefined stored values fall back to DoNotAdd.
        /// </summary>
        private DornerixScannerUPCAPrefixing _upcaPrefixingSetting;

        private bool _isQ9C;

        /// <summary>
        /// Device serial, read once in Initialize; only its "Q9C" prefix is used, by
        /// IsScanKeyBinderCallbackRequired.
        /// </summary>
        private string _serial;
        private string _model;
        private string _build;

        private ScanKeyService _scanKeyService = ScanKeyService.Instance;
        private ScanKeyBinder _callBackKeyBinder;
        private SettingsReceiver _settingsReceiver;

        #region Scanner run types
        /// <summary>
        /// Types read from and toggled on the scanner by the loops below; a type with no case in
        /// BarcodeTypeToNative maps to -1 and is skipped by the loops that check for it.
        /// </summary>
        static Alnotor.Barcoding.BarcodeType[] _supportedBarcodeTypes = new[]
        {
            Alnotor.Barcoding.BarcodeType.UPCA,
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
            Alnotor.Barcoding.BarcodeType.RSS_EXPANDED_STACKED,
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
            Alnotor.Barcoding.BarcodeType.TELEPEN,
            Alnotor.Barcoding.BarcodeType.UPCE,
            Alnotor.Barcoding.BarcodeType.UPCE_CHK,
            Alnotor.Barcoding.BarcodeType.UPCE1_CHK,
            Alnotor.Barcoding.BarcodeType.UPCA_CHK
        };
        #endregion

        /// <summary>
        /// Display labels for the settings screen; types absent here are shown with the
        /// two-argument SwitchTypeScannerSetting constructor.
        /// </summary>
        private Dictionary<Alnotor.Barcoding.BarcodeType, string> TypeToAlias = new Dictionary<Alnotor.Barcoding.BarcodeType, string>() {
                { Alnotor.Barcoding.BarcodeType.UPCE_CHK,"Transfer UPC-E Identifying code" },
                { Alnotor.Barcoding.BarcodeType.UPCA_CHK, "Transfer UPC-A Identifying code" },
                { Alnotor.Barcoding.BarcodeType.UPCE, "UPC-E" },
                { Alnotor.Barcoding.BarcodeType.UPCE1_CHK, "Transfer UPC-E1 Identifying code" },
            };

        IKeyEventCallback _ScanKeyClass;

        /// <summary>
        /// Only allocates state; nothing touches the device until Initialize.
        /// </summary>
        public ScannerDefault(Context context) : base(context)
        {
            _lock = new object();
            _scanKeyLock = new object();
            _defsettings = new Dictionary<Alnotor.Barcoding.BarcodeType, bool>();
            _settings = new Dictionary<Alnotor.Barcoding.BarcodeType, bool>();
            _settingsInIntCodes = new Dictionary<int, int>();
            _serial = string.Empty;
            _model = string.Empty;
            _build = string.Empty;
        }

        /// <summary>
        /// Order matters: device identity first (needed by IsScanKeyBinderCallbackRequired), then
        /// the settings receiver, then base initialization, then Connect. Any exception is logged
        /// and stops the remaining steps, so _beep may stay null.
        /// </summary>
        public override void Initialize()
        {
            try
            {

                // Misc is created only to read the serial and is disposed at once; a serial
                // already set is kept across repeated calls.
                if (string.IsNullOrEmpty(_serial))
                {
                    Misc misc = new Misc();
                    _serial = misc.SN;
                    misc.Dispose();
                }

                // Lower-cased so the trailing digits parsed in IsScanKeyBinderCallbackRequired are
                // compared without regard to case.
                _build = Build.Display.ToLowerInvariant();

                _model = Build.Model.ToLowerInvariant();

                // Must run after _model, _build and _serial are filled, since all three feed the
                // decision.
                _useScanKeyBinder = IsScanKeyBinderCallbackRequired();

                // On these two models a terminate broadcast goes out before the scanner is opened
                // below.
                if (_model.Equals("AUTOID9N", StringComparison.InvariantCultureIgnoreCase) || _model.Equals("PDT-90A", StringComparison.InvariantCultureIgnoreCase))
                {
                    KillScanToolIntent();
                }

                // чтобы потом в файл зиписать ключи
                _settingsReceiver = new SettingsReceiver();
                _settingsReceiver.SettingsReceiverEvent += ChangeDefSettingsFromShared;
                // Registered before GetDefSettingIntent sends its request, so a settings broadcast
                // arriving right after that request is not missed.
                context.RegisterReceiver(_settingsReceiver, new IntentFilter("com.alnotor.SCANNER_SET_SETTINGS"));
                // Fire-and-forget broadcast with no extras.
                GetDefSettingIntent();
                base.Initialize();
                // Return value is ignored; Connect logs its own failures.
                Connect();

                _beep = new Alnotor.Warehouse.Compact.Dornerix.ServiceBeepManager(context);

                
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write("Dornerix Scanner catch", ex, Alnotor.Log.LogType.Error);
            }
        }

        /// <summary>
        /// Does anything only when _isNewSettings is true; it drops the scanner reference so
        /// Connect builds a new one, reapplies stored flags, then writes the raw codes from
        /// _settingsInIntCodes, which stay empty unless InitSettings ran in this instance.
        /// </summary>
        internal void Reinit()
        {
            if (_isNewSettings)
            {
                _scanner = null;
                _isOpen = false;
                Connect();
                EnableDefaultBarcodeTypes();
                SetSettings(_scanner, _settingsInIntCodes);

                if (_useScanKeyBinder)
                {
                    RegisterScanKeyBinderCallback();
                }
            }
        }

        /// <summary>
        /// Gets a scanner from ScannerFactory and hooks this object as its decode callback.
        /// Failures are logged, leaving _scanner null, and Connect's following Open then throws
        /// into Connect's own catch.
        /// </summary>
        private void InitScanner()
        {
            try
            {
                _scanner = ScannerFactory.GetScanner(context);
                _scanner.SetDecodeInfoCallBack(this);
                // Every caller reaches this with _isOpen false, so EnableDefaultBarcodeTypes only
                // loads the stored flags into _defsettings and pushes nothing; that load is what
                // lets Connect see a non-empty _defsettings when preferences exist.
                EnableDefaultBarcodeTypes();
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write("Dornerix Scanner InitScanner ", ex, Alnotor.Log.LogType.Error);
            }
        }

        /// <summary>
        /// True for the "AUTOID 3" model, or for a serial starting with "Q9C" whose build number is
        /// at least 73.
        /// </summary>
        private bool IsScanKeyBinderCallbackRequired()
        {
            if (_model.Equals("AUTOID 3", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            // Takes the last three characters of the build string and drops dots and underscores.
            // Example: "build_1.7.3" gives "7.3", then "73", so 73 passes; "x.6_9" gives "6_9",
            // then "69", which fails. Builds of three characters or fewer, or non-numeric tails,
            // count as 0.
            int iBuild = ((_build.Length > 3) && int.TryParse(_build.Substring(_build.Length - 3).Replace(".", "").Replace("_", ""), out int parsedBuild) ? parsedBuild : 0);
            return _serial.StartsWith("Q9C", StringComparison.Ordinal) && iBuild >= 73;
        }

        /// <summary>
        /// A new ScanKeyBinder is created on each call and replaces the one
        /// UnregisterScanKeyBinderCallback will remove.
        /// </summary>
        private void RegisterScanKeyBinderCallback()
        {
            _callBackKeyBinder = new ScanKeyBinder(this);
            _scanKeyService.RegisterCallback(_callBackKeyBinder, SCAN_KEY_BINDER_COOKIE);
        }

        private void UnregisterScanKeyBinderCallback()
        {
            _scanKeyService.UnregisterCallback(_callBackKeyBinder);
        }

        /// <summary>
        /// Runs its body once per install, keyed by a "FirstRun" flag in its own preferences file,
        /// so the keys of the "ScannerSettings" file are not mixed with it.
        /// </summary>
        private void FirstRun(Scanner scanner)
        {
            var prefs = context.GetSharedPreferences("FirstRun", FileCreationMode.Private);
            ISharedPreferencesEditor edit = prefs.Edit();//редактор именно этого префа

            // A missing flag reads as true, which is what makes a fresh install take this branch.
            if (prefs.GetBoolean("FirstRun", true))
            {
                InitSettings();
                edit.PutBoolean("FirstRun", false).Commit();//запись одного значения
                edit.Commit();
                // Writes the raw native codes from InitSettings to the device, then persists
                // _defsettings, which at this point holds the values read from the scanner with
                // DM, EAN8 and EAN13 forced on.
                SetSettings(_scanner, _settingsInIntCodes);
                System.Threading.Thread.Sleep(30);
                DefSettingsSaveToShared();
            }
        }

        /// <summary>
        /// Writes each pair straight to the scanner in dictionary order; an empty dictionary writes
        /// nothing.
        /// </summary>
        private void SetSettings(Scanner scanner, Dictionary<int, int> settings)
        {
            foreach (KeyValuePair<int, int> setting in settings)
            {
                scanner.SetParams(setting.Key, setting.Value);
            }
        }

        public override bool IsSettingsAvailable => true;
        #region defSettings

        /// <summary>
        /// Merges stored values into _defsettings; keys missing from the file keep their current
        /// value and values that fail to parse are skipped. Returns false when the file is empty or
        /// unavailable, which callers ignore.
        /// </summary>
        private bool DefSettingsGetFromShared()
        {
            //возвращает из префа1 с типами кодов для дефолтных типов
            var prefs = context.GetSharedPreferences("ScannerSettings", FileCreationMode.Private);
            var dictprefs = prefs.All;
            // A fresh install has an empty file, so _defsettings stays as it is and the caller
            // falls through to its Count check.
            if (dictprefs is null || dictprefs.Count == 0)
            {
                return false;
            }
            else
            {
                foreach (var item in dictprefs)
                {
                    // The prefixing entry shares the file with the type flags, so it is matched
                    // first; it is stored as an int by DefSettingsSaveToShared and parsed back
                    // from its text form.
                    if (item.Key == UPCA_PREFIXING_KEY)
                    {
                        if (int.TryParse(item.Value?.ToString(), out var ind) && Enum.IsDefined(typeof(DornerixScannerUPCAPrefixing), ind))
                        {
                            _upcaPrefixingSetting = (DornerixScannerUPCAPrefixing)ind;
                        }
                        else
                        {
                            _upcaPrefixingSetting = DornerixScannerUPCAPrefixing.DoNotAdd;
                        }                        
                    }                        
                    else if (Enum.TryParse(item.Key, out Alnotor.Barcoding.BarcodeType barcode))
                    {
                        // Values are stored with PutBoolean, so their text form is "true" or
                        // "false", which bool.TryParse accepts in any letter case.
                        if (bool.TryParse(item.Value?.ToString(), out bool result))
                        {
                            _defsettings[barcode] = result;
                        }
                    }                        
                }

                return true;
            }
        }

        /// <summary>
        /// One key per barcode type, named by the enum name, so DefSettingsGetFromShared can map it
        /// back with Enum.TryParse; each put is committed on its own.
        /// </summary>
        private void DefSettingsSaveToShared()
        {
            var prefs = context.GetSharedPreferences("ScannerSettings", FileCreationMode.Private);
            var edit = prefs.Edit();//редактор именно этого префа
            foreach (var item in _defsettings)
            {
                // сохраняет в префы1 с именами типов кодов и их значениями
                edit.PutBoolean(item.Key.ToString(), item.Value).Commit();
            }

            // The prefixing mode goes in as an int, matching the int parse on read.
            edit.PutInt(UPCA_PREFIXING_KEY, (int)_upcaPrefixingSetting).Commit();
        }

        /// <summary>
        /// Handler for SettingsReceiver: merges the incoming switches and the prefixing choice into
        /// the in-memory state, persists it, pushes it and reopens the scanner. Keys that name no
        /// BarcodeType and combo boxes other than UPCA_PREFIXING_KEY are ignored.
        /// </summary>
        private void ChangeDefSettingsFromShared(object sender, ScannerSettings settings)
        {
            // A null or empty payload skips the merge but still runs the save, push and reconnect
            // below.
            if (settings != null && settings.Count > 0)
            {
                foreach (var setting in settings)
                {
                    if (setting is Alnotor.Barcoding.Preference.SwitchTypeScannerSetting simpleSetting)
                    {
                        if (Enum.TryParse(simpleSetting.Key, out Alnotor.Barcoding.BarcodeType barcode)) 
                        {
                            _defsettings[barcode] = simpleSetting.Value;
                        }
                    }
                    else if (setting is Alnotor.Barcoding.Preference.ComboBoxTypeScannerSetting complexSetting)
                    {
                        if (complexSetting.Key == UPCA_PREFIXING_KEY)
                        {
                            if (int.TryParse(complexSetting.Value, out var ind) && Enum.IsDefined(typeof(DornerixScannerUPCAPrefixing), ind))
                            {
                                _upcaPrefixingSetting = (DornerixScannerUPCAPrefixing)ind;
                            }
                            else
                            {
                                _upcaPrefixingSetting = DornerixScannerUPCAPrefixing.DoNotAdd;
                            }
                        }
                    }
                }
            }

            // Saved first because EnableDefaultBarcodeTypes reloads _defsettings from these
            // preferences before pushing.
            DefSettingsSaveToShared();

            // Pushes only if the scanner is currently open; Disconnect just below then clears
            // _isOpen.
            EnableDefaultBarcodeTypes();

            // The Disconnect and Connect pair reopens the existing scanner object; since
            // _defsettings is not empty, Connect pushes the stored flags again.
            Disconnect();
            if (_scanner != null)
            {
                Connect();
            }
        }

        private void GetDefSettingIntent()
        {
            // без ответа в модуле
            Intent intent = new Intent("com.alnotor.SCANNER_GET_SETTINGS_FROMFORM");
            context.SendBroadcast(intent);
        }

        /// <summary>
        /// Builds the settings model from _defsettings and the prefixing mode, serializes it to XML
        /// and opens SettingsActivity with it. The receiver registered in Initialize is the only
        /// shown path that applies edits back.
        /// </summary>
        public override void ShowSettings()
        {
            try
            {
                var scannerSettings = new ScannerSettings();

                // One switch per known type, so an empty _defsettings shows only the prefixing
                // choice.
                foreach (var item in _defsettings)
                {
                    // создгется соттинг из префов1, где ключ - имя типа, значение - off или on, для каждого типа
                    if (TypeToAlias.ContainsKey(item.Key))
                    {
                        scannerSettings.Add(new SwitchTypeScannerSetting(item.Key.ToString(), item.Value, TypeToAlias[item.Key]));
                        continue;
                    }
                    scannerSettings.Add(new SwitchTypeScannerSetting(item.Key.ToString(), item.Value));
                }

                // Each entry's value is the enum's int as text, the same form the receiver and
                // DefSettingsGetFromShared parse back.
                scannerSettings.Add(new ComboBoxTypeScannerSetting(UPCA_PREFIXING_KEY,
                    new List<ComboBoxTypeScannerSettingEntry>()
                    {
                        new ComboBoxTypeScannerSettingEntry() { Name = Alnotor.LR.Get("Do not add"), Value = ((int)DornerixScannerUPCAPrefixing.DoNotAdd).ToString() },
                        new ComboBoxTypeScannerSettingEntry() { Name = Alnotor.LR.Get("Only add the system character"), Value = ((int)DornerixScannerUPCAPrefixing.AddSystemCharacterOnly).ToString() },
                        new ComboBoxTypeScannerSettingEntry() { Name = Alnotor.LR.Get("Add the country code and the system character"), Value = ((int)DornerixScannerUPCAPrefixing.AddCountryCodeAndSystemCharacter).ToString() }
                    },
                    ((int)_upcaPrefixingSetting).ToString(), Alnotor.LR.Get("UPC-A prefixing")));

                // передается в одном из процессов мобильсмартс
                string xml = ScannerSettingsSerializer.Serialize(scannerSettings);
                // вызывается активити с этими настройками на экран
                Intent intent = new Intent(context, typeof(SettingsActivity));
                intent.PutExtra("xml", xml);
                intent.SetFlags(ActivityFlags.PreviousIsTop);
                // NewTask is needed because the context may not be an Activity, and Android
                // refuses to start an activity from such a context without it.
                intent.AddFlags(ActivityFlags.NewTask);
                context.StartActivity(intent);
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write("Show settings error ", ex, Alnotor.Log.LogType.Error);
            }

        }

        /// <summary>
        /// Reads one type's native parameter and records it as a bool via
        /// ConvertFromScannerSettingsValue. Only NullReferenceException is handled here, so other
        /// exceptions reach the caller.
        /// </summary>
        private void GetParams(Alnotor.Barcoding.BarcodeType barcode)
        {
            try
            {
                int codenative = BarcodeTypeToNative(barcode);
                if (codenative != -1)
                {
                    int paramvalue = _scanner.GetParams(codenative);
                    // Add requires the key to be absent; this runs only after Connect has found
                    // _defsettings empty.
                    _defsettings.Add(barcode, ConvertFromScannerSettingsValue(barcode, paramvalue));
                }
            }
            catch (NullReferenceException nex)
            {
                Alnotor.Log.Write("EnableDefaultBarcodeTypes fail by NullReferenceException, no such parameter " + nex.Message, Alnotor.Log.LogType.Error);
            }
        }

        /// <summary>
        /// Seeds _defsettings from the device's current state for every mapped supported type, then
        /// reads the prefixing mode; used only by Connect when nothing is stored.
        /// </summary>
        private void GetCurrentSettingsFromScannerAndSetTo_defsettings()
        {

            try
            {
                if ((_scanner != null) & _isOpen)
                {
                    foreach (Alnotor.Barcoding.BarcodeType barcode in _supportedBarcodeTypes)
                    {
                        GetParams(barcode);
                    }
                }
            
                _upcaPrefixingSetting = (DornerixScannerUPCAPrefixing) _scanner.GetParams(DornerixParametersHelper.UPCA_PREAM);
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write("Connect fail error ", ex, Alnotor.Log.LogType.Error);
            }
        }

        /// <summary>
        /// Dropping the reference and clearing _isOpen makes Connect take a fresh scanner from
        /// ScannerFactory and open it.
        /// </summary>
        public override bool ConnectToDecoder()
        {
            try
            {
                _scanner = null;
                _isOpen = false;
                Connect();
            }
            catch (Exception EX)
            {
                Alnotor.Log.Write("ConnectToDecoder fail error ", EX, Alnotor.Log.LogType.Error);
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Opens the scanner, creating it if needed, then chooses between seeding flags from the
        /// device on first use and pushing the stored flags. Returns true on success; any exception
        /// is logged and gives false.
        /// </summary>
        private bool Connect()
        {
            try
            {
                if (_scanner == null)
                {
                    InitScanner();
                }

                _scanner.Open();
                _scanner.SetDecodeInfoCallBack(this);
                _isOpen = true;

                //устанока всех параметров на основании префов if 

                // если настроек нет, получаем текущие в файл
                if (_defsettings.Count == 0)
                {
                    // Empty here means no stored preferences were loaded, because InitScanner and
                    // EnableDefaultBarcodeTypes fill _defsettings whenever the "ScannerSettings"
                    // file has entries.
                    _defsettings.Clear();
                    GetCurrentSettingsFromScannerAndSetTo_defsettings();
                    FirstRun(_scanner);
                }
                else// иначе - ставим на основе префов
                {
                    // Reloads the preferences and pushes every flag plus the prefixing mode to the
                    // now-open scanner.
                    EnableDefaultBarcodeTypes();
                }

                // Registered after Open so binder key events find the scanner ready.
                if (_useScanKeyBinder)
                {
                    RegisterScanKeyBinderCallback();
                }

                return true;
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write("Dornerix Scanner connect", ex, Alnotor.Log.LogType.Error);
            }

            return false;
        }

        /// <summary>
        /// The argument is not used.
        /// </summary>
        private void Close(object callback)
        {
            _scanner.Close();
        }

        /// <summary>
        /// Stops any scan and detaches the decode callback without closing the device, so Connect
        /// can reopen the same object. Exceptions, including a null _scanner, are logged. The
        /// result is false in every path.
        /// </summary>
        public bool Disconnect()
        {
            try
            {
                // Cleared first so IsScannerReady and the symbology methods treat the scanner as
                // unavailable even if a later step throws.
                _isOpen = false;
                _scanner.StopScan();
                _scanner.SetDecodeInfoCallBack(null);

                if (_useScanKeyBinder)
                {
                    UnregisterScanKeyBinderCallback();
                }
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write("Dornerix DisconnectFromDecoder ", ex, Alnotor.Log.LogType.Error);
            }

            return false;
        }

        /// <summary>
        /// Read under _lock because the decode callback calls TurnOff from another thread.
        /// </summary>
        public override bool IsTurnedOn
        {
            get
            {
                lock (_lock)
                    return _isOn;
            }
        }

        /// <summary>
        /// Idempotent: a second call returns at once. Connects if needed, but marks the scanner on
        /// even when Connect fails.
        /// </summary>
        public override void TurnOn()
        {
            lock (_lock)
            {
                if (_isOn)
                {
                    return;
                }

                // Connect runs while _lock is held, so key handlers checking IsTurnedOn wait until
                // it finishes.
                if (!_isOpen)
                {
                    Connect();
                }

                _isOn = true;
            }
        }

        /// <summary>
        /// Only blocks new scans; a scan already running continues until the key is released or a
        /// decode arrives.
        /// </summary>
        public override void TurnOff()
        {
            lock (_lock)
            {
                _isOn = false;
            }
        }
        #region scanking
        /// <summary>
        /// Hooked into global key events by the base class; only the trigger key's first press is
        /// acted on.
        /// </summary>
        protected override void OnGlobalKeyDown(View.KeyEventArgs e)
        {
            if ((e != null) && IsValidScanKeyEventArgs(e))
            {
                // Marked handled so the trigger press is not also delivered as an ordinary key
                // event.
                e.Handled = true;

                OnScanKeyDown();
            }
        }

        protected override void OnGlobalKeyUp(View.KeyEventArgs e)
        {
            if ((e != null) && IsValidScanKeyEventArgs(e))
            {
                e.Handled = true;

                OnScanKeyUp();
            }
        }

        /// <summary>
        /// A scan starts only when the scanner is open and TurnOn is in effect; otherwise the press
        /// does nothing.
        /// </summary>
        public void OnScanKeyDown()
        {
            lock (_scanKeyLock)
            {
                // IsTurnedOn takes _lock inside _scanKeyLock, the lock order used throughout.
                if (IsScannerReady() && IsTurnedOn)
                {
                    StartScanning();
                }
            }
        }

        /// <summary>
        /// Stops regardless of _isOn, so releasing the key always ends a scan, even after TurnOff.
        /// </summary>
        public void OnScanKeyUp()
        {
            lock (_scanKeyLock)
            {
                if (IsScannerReady())
                {
                    StopScanning();
                }
            }
        }

        /// <summary>
        /// RepeatCount 0 keeps auto-repeat from a held key from restarting the scan on every
        /// repeat.
        /// </summary>
        private bool IsValidScanKeyEventArgs(View.KeyEventArgs e)
        {
            return (e.KeyCode == SCAN_KEY_CODE) && (e.Event.RepeatCount == 0);
        }

        private bool IsScannerReady()
        {
            return _scanner is not null && _isOpen;
        }

        /// <summary>
        /// The flag is set before StartScan so a decode delivered at once is not dropped by
        /// OnDecodeComplete.
        /// </summary>
        private void StartScanning()
        {
            try
            {
                // Exceptions from StartScan are logged, leaving _isScanning true until the key is
                // released.
                lock (_lock)
                {
                    _isScanning = true;
                }

                _scanner.StartScan();
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write("Dornerix Scanner StartScanning", ex, Alnotor.Log.LogType.Error);
            }
        }

        private void StopScanning()
        {
            try
            {

                lock (_lock)
                {
                    _isScanning = false;
                }
                _scanner.StopScan();
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write("Dornerix Scanner StopScanning", ex, Alnotor.Log.LogType.Error);
            }
        }
        #endregion
        /// <summary>
        /// Decode callback from the scanner. Results outside a key-driven scan are dropped; a kept
        /// result turns the scanner off, stops the beam, beeps and is handed to OnScan with its
        /// type mapped from the scanner's name.
        /// </summary>
        public void OnDecodeComplete(DecodeInfo decodeInfo)
        {
            lock (_lock)
            {
                // Drops results arriving after key up, or when no scan was started from this
                // class.
                if (!_isScanning)
                {
                    return;
                }
            }

            Alnotor.Log.Write("OnDecode Complete: barcode " + decodeInfo.Barcode + " codetype " + decodeInfo.Codetype, Alnotor.Log.LogType.Info);

            string scanCode = decodeInfo.Barcode;

            // Turning off here means the next key press scans only after TurnOn is called again,
            // giving one barcode per TurnOn.
            TurnOff();
            // шлется команда на последующее отключение

            try
            {
                _scanner.StopScan();
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write("Dornerix Scanner stopscan", ex, Alnotor.Log.LogType.Error);
            }
            // вызывается при нажатии сканкода, здесь вызывается звук, потом вызывается OnScan
            try
            {
                // Beep failures are swallowed so feedback problems never block the scan result;
                // after it comes a fixed 40 ms pause before OnScan.
                _beep.PlayBeepSoundAndVibrate();
            }
            catch { }
            // найдено, ждем и запускаем во всех конфигурациях OnScan
            System.Threading.Thread.Sleep(40);

            // вызов обработки полученных данных
            base.OnScan(scanCode, NativeToBarcodeType(decodeInfo.Codetype));
        }

        /// <summary>
        /// Tears down in order: settings receiver, beep manager, callbacks and scanning, then
        /// closing and disposing the scanner. All of it runs under _lock, and the first exception
        /// is logged and ends the teardown.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                lock (_lock)
                {
                    if (_settingsReceiver != null)
                    {
                        context.UnregisterReceiver(_settingsReceiver);
                    }
                    if (_beep != null)
                    {
                        _beep.Close();
                    }
                    if (Build.Model != "AUTOID9N") // for AUTOID9N hangs Actuate
                    {
                        Disconnect();
                    }


                    _isOpen = false;
                    _scanner.StopScan();
                    _scanner.SetDecodeInfoCallBack(null);
                    Close(null);


                    if (_scanner != null)
                    {
                        _scanner.Dispose();
                        _scanner = null;
                    }

                }
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write("Dispose fail error ", ex, Alnotor.Log.LogType.Error);
            }
        }

        /// <summary>
        /// Used only for the two models listed in Initialize.
        /// </summary>
        protected void KillScanToolIntent()
        {
            context.SendBroadcast(new Intent("com.android.scanner.TERMINATE"));
        }

        #region native looks like not use
        /// <summary>
        /// Disconnect catches and logs its own exceptions, so this normally returns true.
        /// </summary>
        public override bool DisconnectFromDecoder()
        {
            try
            {
                Disconnect();
            }
            catch (Exception EX)
            {
                Alnotor.Log.Write("DisconnectFromDecoder fail error ", EX, Alnotor.Log.LogType.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Starts with DM, EAN8 and EAN13 enabled in the persisted flags, and records raw native
        /// values for the same types plus the EAN13 add-on, PDF417 and illumination parameters. Add
        /// throws on a repeat, so this is meant for the single run guarded by FirstRun.
        /// </summary>
        private void InitSettings()
        {
            // в начале задается "по умолчанию"
            _defsettings[Alnotor.Barcoding.BarcodeType.DM] = true;
            _defsettings[Alnotor.Barcoding.BarcodeType.EAN8] = true;
            _defsettings[Alnotor.Barcoding.BarcodeType.EAN13] = true;
            #region configuration code_native

            // Value 1 switches a type on, matching ConvertToScannerSettingsValue; DM uses 3, as
            // the next lines show.
            _settingsInIntCodes.Add(DornerixParametersHelper.EAN8, 1);
            _settingsInIntCodes.Add(DornerixParametersHelper.EAN13, 1);
            _settingsInIntCodes.Add(DornerixParametersHelper.EAN13_2, 1);
            _settingsInIntCodes.Add(DornerixParametersHelper.EAN13_5, 1);
            _settingsInIntCodes.Add(DornerixParametersHelper.DM, 3); // all inverse barcodes
            _settingsInIntCodes.Add(DornerixParametersHelper.PDF417, 1);
            _settingsInIntCodes.Add(DornerixParametersHelper.ILLUMINATION, 1);
            #endregion
        }

        /// <summary>
        /// Matches the exact type name string reported in DecodeInfo; any other name, including a
        /// different letter case, yields UNKNOWN.
        /// </summary>
        private Alnotor.Barcoding.BarcodeType NativeToBarcodeType(string nativeType)
        {
            switch (nativeType)
            {
                case "GS1-128":
                    return Alnotor.Barcoding.BarcodeType.GS1128;
                // The scanner reports Code128 and ISBT128 under one name, so both map to CODE128.
                case "Code128/ISBT128":
                    return Alnotor.Barcoding.BarcodeType.CODE128;
                case "EAN-8":
                    return Alnotor.Barcoding.BarcodeType.EAN8;
                case "EAN-13":
                    return Alnotor.Barcoding.BarcodeType.EAN13;
                case "PDF417":
                    return Alnotor.Barcoding.BarcodeType.PDF417;
                case ("DataMatrix"):
                    return Alnotor.Barcoding.BarcodeType.DM;
                case ("QR"):
                    return Alnotor.Barcoding.BarcodeType.QRCODE;

                default:
                    return Alnotor.Barcoding.BarcodeType.UNKNOWN;
            }
        }

        /// <summary>
        /// Maps a type to its native parameter id for GetParams and SetParams, or -1 when no case
        /// matches; every caller except BackupSymbologySettings checks for -1 first.
        /// </summary>
        private int BarcodeTypeToNative(Alnotor.Barcoding.BarcodeType type)
        {
            // Default for types without a case, such as RSS_EXPANDED_STACKED from the supported
            // list.
            int result = -1;

            switch (type)
            {
                case Alnotor.Barcoding.BarcodeType.AUSPOST:
                    result = DornerixParametersHelper.AUSPOST;
                    break;
                case Alnotor.Barcoding.BarcodeType.AZTECCODE:
                    result = DornerixParametersHelper.AZTECCODE;
                    break;
                case Alnotor.Barcoding.BarcodeType.BOOKLAND:
                    result = DornerixParametersHelper.BOOKLAND;
                    break;
                case Alnotor.Barcoding.BarcodeType.CHINAPOST:
                    result = DornerixParametersHelper.CHINAPOST;
                    break;
                case Alnotor.Barcoding.BarcodeType.CODEBAR:
                    result = DornerixParametersHelper.CODEBAR;
                    break;
                case Alnotor.Barcoding.BarcodeType.CODEBLOCKF:
                    result = DornerixParametersHelper.CODEBLOCKF;
                    break;
                case Alnotor.Barcoding.BarcodeType.CODE11:
                    result = DornerixParametersHelper.CODE11;
                    break;
                case Alnotor.Barcoding.BarcodeType.CODE128:
                    result = DornerixParametersHelper.CODE128;
                    break;
                case Alnotor.Barcoding.BarcodeType.CODE39:
                    result = DornerixParametersHelper.CODE39;
                    break;
                case Alnotor.Barcoding.BarcodeType.CODE93:
                    result = DornerixParametersHelper.CODE93;
                    break;
                case Alnotor.Barcoding.BarcodeType.COMPOSITE_CC_AB:
                    result = DornerixParametersHelper.COMPOSITE_CC_AB;
                    break;
                case Alnotor.Barcoding.BarcodeType.COMPOSITE_CC_C:
                    result = DornerixParametersHelper.COMPOSITE_CC_C;
                    break;
                case Alnotor.Barcoding.BarcodeType.COMPOSITE_TLC_39:
                    result = DornerixParametersHelper.COMPOSITE_TLC_39;
                    break;
                case Alnotor.Barcoding.BarcodeType.COMPOSITE:
                    result = DornerixParametersHelper.COMPOSITE;
                    break;
                case Alnotor.Barcoding.BarcodeType.DM:
                    result = DornerixParametersHelper.DM;
                    break;
                case Alnotor.Barcoding.BarcodeType.D25:
                    result = DornerixParametersHelper.D25;
                    break;
                case Alnotor.Barcoding.BarcodeType.GS1128:
                    result = DornerixParametersHelper.GS1128;
                    break;
                case Alnotor.Barcoding.BarcodeType.EAN13:
                    result = DornerixParametersHelper.EAN13;
                    break;
                case Alnotor.Barcoding.BarcodeType.EAN13_2:
                    result = DornerixParametersHelper.EAN13_2;
                    break;
                case Alnotor.Barcoding.BarcodeType.EAN13_5:
                    result = DornerixParametersHelper.EAN13_5;
                    break;
                case Alnotor.Barcoding.BarcodeType.EAN8:
                    result = DornerixParametersHelper.EAN8;
                    break;
                case Alnotor.Barcoding.BarcodeType.RSS_EXPANDED:
                    result = DornerixParametersHelper.RSS_EXPANDED;
                    break;
                case Alnotor.Barcoding.BarcodeType.RSS_LIMIT:
                    result = DornerixParametersHelper.RSS_LIMIT;
                    break;
                case Alnotor.Barcoding.BarcodeType.RSS14:
                    result = DornerixParametersHelper.RSS14;
                    break;
                case Alnotor.Barcoding.BarcodeType.I25:
                    result = DornerixParametersHelper.I25;
                    break;
                case Alnotor.Barcoding.BarcodeType.ISBT128:
                    result = DornerixParametersHelper.ISBT128;
                    break;
                case Alnotor.Barcoding.BarcodeType.JAPPOST:
                    result = DornerixParametersHelper.JAPPOST;
                    break;
                case Alnotor.Barcoding.BarcodeType.K35:
                    result = DornerixParametersHelper.K35;
                    break;
                case Alnotor.Barcoding.BarcodeType.M25:
                    result = DornerixParametersHelper.M25;
                    break;
                case Alnotor.Barcoding.BarcodeType.MAXICODE:
                    result = DornerixParametersHelper.MAXICODE;
                    break;
                case Alnotor.Barcoding.BarcodeType.MICROPDF417:
                    result = DornerixParametersHelper.MICROPDF417;
                    break;
                case Alnotor.Barcoding.BarcodeType.MICROQR:
                    result = DornerixParametersHelper.MICROQR;
                    break;
                case Alnotor.Barcoding.BarcodeType.MSI:
                    result = DornerixParametersHelper.MSI;
                    break;
                case Alnotor.Barcoding.BarcodeType.NETHERLANDS_KIX_CODE:
                    result = DornerixParametersHelper.NETHERLANDS_KIX_CODE;
                    break;
                case Alnotor.Barcoding.BarcodeType.PDF417:
                    result = DornerixParametersHelper.PDF417;
                    break;
                case Alnotor.Barcoding.BarcodeType.PLANET:
                    result = DornerixParametersHelper.PLANET;
                    break;
                case Alnotor.Barcoding.BarcodeType.POSTNET:
                    result = DornerixParametersHelper.POSTNET;
                    break;
                case Alnotor.Barcoding.BarcodeType.QRCODE:
                    result = DornerixParametersHelper.QRCODE;
                    break;
                case Alnotor.Barcoding.BarcodeType.TELEPEN:
                    result = DornerixParametersHelper.TELEPEN;
                    break;
                // TLC39 and COMPOSITE_TLC_39 share one native parameter.
                case Alnotor.Barcoding.BarcodeType.TLC39:
                    result = DornerixParametersHelper.COMPOSITE_TLC_39;
                    break;
                case Alnotor.Barcoding.BarcodeType.TRIC39:
                    result = DornerixParametersHelper.TRIC39;
                    break;
                case Alnotor.Barcoding.BarcodeType.BRITISHPOST:
                    result = DornerixParametersHelper.BRITISHPOST;
                    break;
                case Alnotor.Barcoding.BarcodeType.UPCA:
                    result = DornerixParametersHelper.UPCA;
                    break;
                case Alnotor.Barcoding.BarcodeType.UPCE:
                    result = DornerixParametersHelper.UPCE;
                    break;
                case Alnotor.Barcoding.BarcodeType.UPCE1:
                    result = DornerixParametersHelper.UPCE1;
                    break;
                case Alnotor.Barcoding.BarcodeType.UPU_FICS_POSTAL:
                    result = DornerixParametersHelper.UPU_FICS_POSTAL;
                    break;
                case Alnotor.Barcoding.BarcodeType.USPS_4CB:
                    result = DornerixParametersHelper.USPS_4CB;
                    break;

                case Alnotor.Barcoding.BarcodeType.UPCE_CHK:
                    result = DornerixParametersHelper.UPCE_CHK;
                    break;

                case Alnotor.Barcoding.BarcodeType.UPCE1_CHK:
                    result = DornerixParametersHelper.UPCE1_CHK;
                    break;

                case Alnotor.Barcoding.BarcodeType.UPCA_CHK:
                    result = DornerixParametersHelper.UPCA_CHK;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Enables a type and, on request, first disables every other mapped supported type.
        /// Nothing runs unless the scanner is open, and _defsettings is left untouched, so the
        /// change is not persisted.
        /// </summary>
        public override void EnableBarcodeType(Alnotor.Barcoding.BarcodeType type, bool enableOnlyThis)
        {
            try
            {
                if (_scanner != null && _isOpen)
                {
                    // Example: EnableBarcodeType(QRCODE, true) writes 0 to every other mapped
                    // supported type, then 1 to the QR parameter.
                    if (enableOnlyThis)
                    {
                        //	Enable type only 											
                        foreach (Alnotor.Barcoding.BarcodeType barcode in _supportedBarcodeTypes)
                        {
                            if (barcode != type)
                            {
                                int codenative = BarcodeTypeToNative(barcode);
                                if (codenative != -1)
                                {
                                    _scanner.SetParams(codenative, 0);
                                }
                            }
                        }
                    }

                    // Goes through ConvertToScannerSettingsValue, so DM is written as 3, not 1.
                    SetParams(type, true);
                }
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write("EnableBarcodeType fail error ", ex, Alnotor.Log.LogType.Error);
            }
        }

        /// <summary>
        /// Writes 0, which means off for every type, DM included.
        /// </summary>
        public override void DisableBarcodeType(Alnotor.Barcoding.BarcodeType type)
        {
            try
            {
                if (_scanner != null && _isOpen)
                {
                    int codenative = BarcodeTypeToNative(type);

                    if (codenative != -1)
                    {
                        _scanner.SetParams(codenative, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write("DisableBarcodeType fail error ", ex, Alnotor.Log.LogType.Error);
            }
        }

        /// <summary>
        /// Reloads flags from preferences, then, if the scanner is open, writes each flag and the
        /// prefixing mode. If the scanner is closed the reload still updates _defsettings.
        /// </summary>
        public override void EnableDefaultBarcodeTypes()
        {
            // Because of this reload, preferences win over any in-memory change that was not saved
            // first.
            DefSettingsGetFromShared();
            if (_defsettings.Count > 0)
            {
                try
                {
                    if (_scanner != null && _isOpen)
                    {
                        foreach (var setting in _defsettings)
                        {
                            SetParams(setting.Key, setting.Value);
                        }

                        // Written even when the stored mode fell back to DoNotAdd.
                        _scanner.SetParams(DornerixParametersHelper.UPCA_PREAM, (int)_upcaPrefixingSetting);
                    }
                }
                catch (Exception ex)
                {
                    Alnotor.Log.Write("EnableDefaultBarcodeTypes fail error " + ex.Message, Alnotor.Log.LogType.Error);
                }
            }
        }

        /// <summary>
        /// Replaces the previous snapshot; if the scanner is not open the snapshot stays empty and
        /// RestoreSymbologySettings will do nothing.
        /// </summary>
        public override void BackupSymbologySettings()
        {
            _settings.Clear();

            try
            {
                if (_scanner != null && _isOpen)
                {
                    foreach (Alnotor.Barcoding.BarcodeType barcode in _supportedBarcodeTypes)
                    {
                        int codenative = BarcodeTypeToNative(barcode);
                        _settings[barcode] = ConvertFromScannerSettingsValue(barcode, _scanner.GetParams(codenative));
                    }
                }
            }
            catch (Exception EX)
            {
                Alnotor.Log.Write("BackupSymbologySettings fail error " + EX.Message, Alnotor.Log.LogType.Error);
            }
        }

        /// <summary>
        /// Writes one type's bool as a native value; unmapped types are skipped. Only
        /// NullReferenceException is caught here, so other failures go to the caller's handler.
        /// </summary>
        private void SetParams(Alnotor.Barcoding.BarcodeType barcode, bool value)
        {
            try
            {
                int codenative = BarcodeTypeToNative(barcode);
                if (codenative != -1)
                {
                    _scanner.SetParams(codenative, ConvertToScannerSettingsValue(barcode, value));
                }
            }
            catch (NullReferenceException nex)
            {
                Alnotor.Log.Write("EnableDefaultBarcodeTypes fail by NullReferenceException, no such parameter " + nex.Message, Alnotor.Log.LogType.Error);
            }
        }

        /// <summary>
        /// Replays the snapshot from BackupSymbologySettings onto an open scanner; the snapshot is
        /// kept, so it can be restored again.
        /// </summary>
        public override void RestoreSymbologySettings()
        {
            if (_settings.Count > 0)
            {
                try
                {
                    if (_scanner != null && _isOpen)
                    {
                        foreach (var setting in _settings)
                        {
                            SetParams(setting.Key, setting.Value);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Alnotor.Log.Write("RestoreSymbologySettings fail error " + ex.Message, Alnotor.Log.LogType.Error);
                }
            }
        }

        /// <summary>
        /// Listens for the settings broadcast registered in Initialize and turns its "xml" extra
        /// into a ScannerSettings for ChangeDefSettingsFromShared.
        /// </summary>
        public class SettingsReceiver : BroadcastReceiver
        {
            public override void OnReceive(Context context, Intent intent)
            {
                string xml = intent.GetStringExtra("xml");
                //Gets the last activated Scanner Settings as XML string
                var scannerSettings = ScannerSettingsSerializer.Deserialize(xml);
                // With no subscriber the deserialized settings are discarded.
                SettingsReceiverEvent?.Invoke(this, scannerSettings);
            }

            public event EventHandler<ScannerSettings> SettingsReceiverEvent;
        }
        #endregion

        /// <summary>
        /// DM counts as on only for native value 3, every other type only for 1. Example: DM with 1
        /// reads false, EAN13 with 1 reads true, and any other value reads false.
        /// </summary>
        private static bool ConvertFromScannerSettingsValue(Alnotor.Barcoding.BarcodeType barcode, int value)
        {
            if (barcode == Alnotor.Barcoding.BarcodeType.DM)
            {
                //All inverse barcodes
                return value == 3;
            }

            return value == 1;
        }

        /// <summary>
        /// Inverse of ConvertFromScannerSettingsValue: true gives 3 for DM and 1 for the rest, and
        /// false always gives 0.
        /// </summary>
        private static int ConvertToScannerSettingsValue(Alnotor.Barcoding.BarcodeType barcode, bool value)
        {
            if (barcode == Alnotor.Barcoding.BarcodeType.DM)
            {
                //All inverse barcodes
                return value ? 3 : 0;
            }

            return value ? 1 : 0;
        }
    }
}
