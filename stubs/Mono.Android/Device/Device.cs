// Stand-in for the handheld itself: its settings, which the tests and the example set (the Build
// values are settings of Android.OS.Build), the barcode held in front of its scan engine, and its
// scan key.
using StandIn.Firmware;

namespace StandIn
{
    public static class Device
    {
        static Device()
        {
            Reset();
        }

        /// <summary>The serial that the vendor's Misc service gives; null where that service fails.</summary>
        public static string Serial { get; set; }

        /// <summary>The key code of the scan key, as the scan-key service reports it.</summary>
        public static int ScanKeyCode { get; set; }

        public static string HeldBarcode { get; private set; }

        public static string HeldBarcodeType { get; private set; }

        public static Scanner Engine { get; private set; }

        internal static ScanKeyService ScanKeys { get; private set; }

        /// <summary>A device as it leaves the factory.</summary>
        public static void Reset()
        {
            Serial = null;
            ScanKeyCode = 249;
            HeldBarcode = null;
            HeldBarcodeType = null;
            Engine = new Scanner();
            ScanKeys = new ScanKeyService();
        }

        /// <summary>Holds a barcode in front of the engine: its text and the engine's name of its type, such as EAN-13.</summary>
        public static void Hold(string text, string engineType)
        {
            HeldBarcode = text;
            HeldBarcodeType = engineType;
        }

        /// <summary>
        /// Presses (down) or releases the scan key. Callbacks registered with the scan-key service
        /// for its key code get it; it returns false where nothing on the device took it, and the
        /// key then goes to the app in front.
        /// </summary>
        public static bool ScanKey(bool down)
        {
            return ScanKeys.Press(ScanKeyCode, down);
        }
    }
}
