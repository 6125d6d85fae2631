/*
 * Runs the scanner through broadcast intents instead of a native API: a registered receiver turns
 * each scan broadcast into OnScan, and enable and disable requests go out as broadcasts. The
 * on/off state is kept in isTurnOn, and onResume lets TurnOff skip one disable after
 * ConnectToDecoder has re-enabled the scanner, all under lockObj. On the first run it also sends
 * default service settings and records that run in shared preferences.
 */
using Android.Content;
using Android.Content.PM;
using Alnotor.Barcoding;
using Alnotor.Barcoding.Remote;
using Alnotor.Warehouse.Compact.Dornerix;
using System;
using System.Threading;
using Environment = Android.OS.Environment;

namespace MobileSMARTS.Dornerix
{
    public class DornerixScanerIntent : RemoteBarcodeScannerBase
    {
        private readonly DornerixScanerIntent scannerAPI;
        private BroadcastReceiverDornerixScanerIntent broadcastReceiverDornerixScanerIntent;
        private bool isTurnOn;
        private bool onResume;

        private object lockObj = new object();

        /// <summary>
        /// isTurnOn is set true only so that the following TurnOff really sends the disable
        /// broadcast; the object starts with the scanner off.
        /// </summary>
        public DornerixScanerIntent(Context context) : base(context)
        {
            RegisterScaner();
            isTurnOn = true;
            TurnOff();
            if (IsFirstRun())
            {
                SetFirstRun();
                SetFirstScanSettings();
            }
        }
        /// <summary>
        /// If ConnectToDecoder set onResume, this call sends nothing and only clears the flag:
        /// ConnectToDecoder then TurnOff leaves the scanner enabled, and a second TurnOff disables
        /// it. A real disable blocks about 300 ms while holding the lock, 200 in ToggleButtonScaner
        /// plus 100 here.
        /// </summary>
        public override void TurnOff()
        {
            lock (lockObj)
            {
                if (!onResume && isTurnOn)
                {
                    ToggleButtonScaner(false);
                    isTurnOn = false;
                    Thread.Sleep(100);
                }
                if (onResume)
                {
                    onResume = false;
                }
            }
        }

        /// <summary>
        /// Does nothing while onResume is pending, because isTurnOn is already true in that state.
        /// </summary>
        public override void TurnOn()
        {
            lock (lockObj)
            {
                if (!onResume && !isTurnOn)
                {
                    ToggleButtonScaner(true);
                    isTurnOn = true;
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// The receiver is created once and reused if registration runs again; it hands each scan
        /// to OnScanCallback.
        /// </summary>
        private void RegisterScaner()
        {
            IntentFilter intentFilter = new IntentFilter(DornerixParametersHelper.SCANACTION);
            context.RegisterReceiver(broadcastReceiverDornerixScanerIntent ?? (broadcastReceiverDornerixScanerIntent = new BroadcastReceiverDornerixScanerIntent(scannerAPI, OnScanCallback)), intentFilter);
        }

        /// <summary>
        /// No reply is awaited; the 200 ms sleep is the only pause before the caller goes on.
        /// </summary>
        private void ToggleButtonScaner(bool enable)
        {
            Intent intent = new Intent(DornerixParametersHelper.ScannerENABLED);
            intent.PutExtra("enabled", enable);
            context.SendBroadcast(intent);
            Thread.Sleep(200);
        }

        private void OnScanCallback(string barcode, string codetype)
        {
            BarcodeType barcodeType = ConvertIntentToBarcodeType(codetype);
            OnScan(barcode, barcodeType);
        }

        /// <summary>
        /// A missing key counts as a first run; the flag is stored as the string "false", not as a
        /// boolean.
        /// </summary>
        private bool IsFirstRun()
        {
            var sh = AndroidX.Preference.PreferenceManager.GetDefaultSharedPreferences(context);
            return sh.GetString("firstrun", "true") == "true";
        }

        private void SetFirstRun()
        {
            var sh = AndroidX.Preference.PreferenceManager.GetDefaultSharedPreferences(context);
            var editor = sh.Edit();
            editor.PutString("firstrun", "false");
            editor.Commit();
        }

        /// <summary>
        /// Sends the scanner service its starting options: sound on, empty prefix and suffix, no
        /// end character, and scans sent as broadcasts.
        /// </summary>
        private void SetFirstScanSettings()
        {
            Intent intent = new Intent("com.android.scanner.service_settings");
            intent.PutExtra("sound_play", true);
            intent.PutExtra("prefix", "");
            intent.PutExtra("suffix", "");
            intent.PutExtra("endchar", "NONE");
            intent.PutExtra("barcode_send_mode", "BROADCAST");
            context.SendBroadcast(intent);
        }

        public override bool IsSettingsAvailable
        {
            get { return true; }
        }

        public override void ShowSettings()
        {
            var packageManager = context.PackageManager;
            try
            {
                Intent intent = packageManager.GetLaunchIntentForPackage("com.dornerix.scanner.activity");
                if (intent != null)
                {
                    intent.AddCategory(Intent.CategoryLauncher);
                    context.StartActivity(intent);
                }
            }
            catch (PackageManager.NameNotFoundException)
            {
            }
        }

        /// <summary>
        /// Re-enables only when the scanner is logically on, and marks onResume so the next TurnOff
        /// does not switch it off again; returns false only if this throws.
        /// </summary>
        public override bool ConnectToDecoder()
        {
            try
            {
                lock (lockObj)
                {
                    if (isTurnOn)
                    {
                        ToggleButtonScaner(true);
                        onResume = true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Disables the hardware without changing isTurnOn, so a later ConnectToDecoder turns it
        /// back on if it was on.
        /// </summary>
        public override bool DisconnectFromDecoder()
        {
            try
            {
                lock (lockObj)
                {
                    ToggleButtonScaner(false);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            context.UnregisterReceiver(broadcastReceiverDornerixScanerIntent);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Maps the code type text from the scan broadcast; any other text, null included, gives
        /// Unknown.
        /// </summary>
        private BarcodeType ConvertIntentToBarcodeType(string value)
        {
            switch (value)
            {
                case "Code128/ISBT128":
                    return BarcodeType.Code128;
                case "GS1-128":
                    return BarcodeType.GS1_128;
                case "EAN-13":
                    return BarcodeType.EAN13;
                case "PDF417":
                    return BarcodeType.PDF417;
                case "DataMatrix":
                    return BarcodeType.DataMatrix;
                case "EAN-8":
                    return BarcodeType.EAN8;
                case "QR":
                    return BarcodeType.QRCode;
                default:
                    return BarcodeType.Unknown;
            }
        }
    }

    class BroadcastReceiverDornerixScanerIntent : BroadcastReceiver
    {
        private DornerixScanerIntent dornerixScaner;
        private readonly Action<string, string> onScanCallback;

        private string scanResult = "";
        private string type = "";

        public BroadcastReceiverDornerixScanerIntent(DornerixScanerIntent dornerixScaner, Action<string, string> onScanCallback)
        {
            this.dornerixScaner = dornerixScaner;
            this.onScanCallback = onScanCallback;
        }

        /// <summary>
        /// For the scan action, it reads the data and code type extras, which are null if missing,
        /// and passes them to the callback.
        /// </summary>
        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action == Alnotor.Warehouse.Compact.Dornerix.DornerixParametersHelper.SCANACTION)
            {
                scanResult = intent.GetStringExtra(DornerixParametersHelper.ScannerData);
                type = intent.GetStringExtra(DornerixParametersHelper.CodeType);
            }

            onScanCallback(scanResult, type);
        }
    }
}
