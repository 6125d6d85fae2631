// Stand-in for the handheld itself: its settings, which the tests and the example set (the Build
// values are settings of Android.OS.Build), what Android keeps for the whole device, the barcode
// held in front of its scan engine, and its scan key.
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using StandIn.Firmware;

namespace StandIn
{
    public static class Device
    {
        static Device()
        {
            SetUp();
        }

        /// <summary>The serial that the vendor's Misc service gives; null where that service fails.</summary>
        public static string Serial { get; set; }

        /// <summary>The ANDROID_ID of Android's secure settings.</summary>
        public static string AndroidId { get; set; }

        /// <summary>The key code of the scan key, as the scan-key service reports it.</summary>
        public static int ScanKeyCode { get; set; }

        /// <summary>The app's files directory.</summary>
        public static string FilesDirectory { get; set; }

        /// <summary>The packages installed beside the app, such as the vendor's settings app.</summary>
        public static HashSet<string> InstalledPackages { get; } = new HashSet<string>();

        /// <summary>The other apps that the app started, by package.</summary>
        public static List<string> StartedPackages { get; } = new List<string>();

        /// <summary>The app's running activities, the one in front last.</summary>
        public static List<Activity> Activities { get; } = new List<Activity>();

        /// <summary>The views of the activity in front; null where none is running.</summary>
        public static View Screen => Activities.Count == 0 ? null : Activities[Activities.Count - 1].ContentView;

        public static int SoundsPlayed { get; internal set; }

        /// <summary>Media players that hold a sound and are not released.</summary>
        public static int OpenPlayers { get; internal set; }

        public static string HeldBarcode { get; private set; }

        public static string HeldBarcodeType { get; private set; }

        public static Scanner Engine { get; private set; }

        public static ScanService ScanService { get; private set; }

        internal static ScanKeyService ScanKeys { get; private set; }

        internal static List<(BroadcastReceiver Receiver, IntentFilter Filter)> Receivers { get; } = new List<(BroadcastReceiver, IntentFilter)>();

        internal static Dictionary<string, ISharedPreferences> Preferences { get; } = new Dictionary<string, ISharedPreferences>();

        internal static Dictionary<IServiceConnection, Service> Services { get; } = new Dictionary<IServiceConnection, Service>();

        /// <summary>A device as it leaves the factory, with the app freshly installed.</summary>
        public static void Reset()
        {
            Build.Model = "";
            Build.Display = "";
            Build.Manufacturer = "";
            Build.Serial = null;
            Build.VERSION.SdkInt = BuildVersionCodes.Q;
            SetUp();
        }

        /// <summary>All but the Build values, which Android.OS.Build holds.</summary>
        static void SetUp()
        {
            Serial = null;
            AndroidId = Guid.NewGuid().ToString("N").Substring(0, 16);
            ScanKeyCode = 249;
            FilesDirectory = Path.Combine(Path.GetTempPath(), "android-stand-in", "files");
            InstalledPackages.Clear();
            StartedPackages.Clear();
            Activities.Clear();
            SoundsPlayed = 0;
            OpenPlayers = 0;
            HeldBarcode = null;
            HeldBarcodeType = null;
            Engine = new Scanner();
            ScanKeys = new ScanKeyService();
            Receivers.Clear();
            Preferences.Clear();
            Services.Clear();
            ScanService = new ScanService();
            ScanService.Register();
        }

        /// <summary>Holds a barcode in front of the engine: its text and the engine's name of its type, such as EAN-13.</summary>
        public static void Hold(string text, string engineType)
        {
            HeldBarcode = text;
            HeldBarcodeType = engineType;
        }

        /// <summary>
        /// Presses (down) or releases the scan key. Callbacks registered with the scan-key service
        /// for its key code get it, else the vendor's scan service while it is enabled; it returns
        /// false where nothing on the device took it, and the key then goes to the app in front.
        /// </summary>
        public static bool ScanKey(bool down)
        {
            if (ScanKeys.Press(ScanKeyCode, down))
                return true;
            if (!ScanService.Enabled)
                return false;
            if (down)
                ScanService.Scan();
            return true;
        }
    }
}
