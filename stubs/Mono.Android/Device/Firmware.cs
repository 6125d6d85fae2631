// Stand-in for the device's vendor firmware, as the Java classes that the bindings reach:
// com.dornerix.misc.Misc, the scan engine (com.dornerix.scanner) and the scan-key service
// (com.dornerix.scankey). Their methods keep the Java names, which is how the stand-in VM finds them.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Util;

namespace StandIn.Firmware
{
    public class Misc : JavaObject
    {
        public string getSN()
        {
            return Device.Serial ?? throw new Java.Lang.RuntimeException("The serial number service is not available");
        }
    }

    public class ScannerFactory : JavaObject
    {
        public static Scanner getScanner(JavaObject context)
        {
            return Device.Engine;
        }
    }

    public class DecodeInfo : JavaObject
    {
        public DecodeInfo(string barcode, string codetype)
        {
            this.barcode = barcode;
            this.codetype = codetype;
        }

        public string barcode;
        public string codetype;
    }

    /// <summary>
    /// The scan engine: a parameter table with its factory values, and while it scans, the decode of
    /// the barcode held in front of it where the parameter of that barcode's symbology is not 0.
    /// </summary>
    public class Scanner : JavaObject
    {
        /// <summary>The engine's symbologies: its name of each, and the parameter that switches it.</summary>
        static readonly Dictionary<string, int> symbologies = new Dictionary<string, int>
        {
            { "EAN-8", 260 },
            { "EAN-13", 261 },
            { "Code128/ISBT128", 289 },
            { "GS1-128", 293 },
            { "QR", 545 },
            { "DataMatrix", 561 },
            { "PDF417", 705 },
        };

        readonly Dictionary<int, int> parameters = symbologies.Values.ToDictionary(id => id, id => 1);
        JavaObject callback;

        public bool IsOpen { get; private set; }
        public bool IsEnabled { get; private set; } = true;
        public bool IsScanning { get; private set; }

        public bool open()
        {
            IsOpen = true;
            return true;
        }

        public void close()
        {
            IsOpen = false;
            IsScanning = false;
        }

        public void enable()
        {
            IsEnabled = true;
        }

        public void disable()
        {
            IsEnabled = false;
        }

        public void startScan()
        {
            if (!IsOpen || !IsEnabled)
                return;
            IsScanning = true;
            if (callback != null && CanDecode(Device.HeldBarcodeType))
            {
                IsScanning = false;
                var info = new DecodeInfo(Device.HeldBarcode, Device.HeldBarcodeType);
                JavaVM.Call(callback.Handle, "onDecodeComplete.(Lcom/dornerix/scanner/DecodeInfo;)V", new object[] { info.Handle });
            }
        }

        public void stopScan()
        {
            IsScanning = false;
        }

        public bool setParams(int id, int value)
        {
            parameters[id] = value;
            return true;
        }

        public int getParams(int id)
        {
            return parameters.TryGetValue(id, out var value) ? value : 0;
        }

        public SparseIntArray getAllParams()
        {
            var all = new SparseIntArray();
            foreach (var parameter in parameters)
                all.Put(parameter.Key, parameter.Value);
            return all;
        }

        public void setDecodeInfoCallBack(JavaObject callback)
        {
            this.callback = callback;
        }

        /// <summary>Whether a barcode of this engine type is in front and its symbology is on.</summary>
        internal bool CanDecode(string type)
        {
            return type != null && symbologies.TryGetValue(type, out var id) && getParams(id) != 0;
        }
    }

    /// <summary>
    /// Calls back the callbacks registered for a key: the cookie lists the key codes that a callback
    /// takes, separated by commas.
    /// </summary>
    public class ScanKeyService : JavaObject
    {
        readonly List<(JavaObject Callback, string[] Keys)> callbacks = new List<(JavaObject, string[])>();

        public static ScanKeyService getInstance()
        {
            return Device.ScanKeys;
        }

        public void registerCallback(JavaObject callback, string cookie)
        {
            callbacks.Add((callback, cookie.Split(',')));
        }

        public void unregisterCallback(JavaObject callback)
        {
            callbacks.RemoveAll(c => c.Callback == callback);
        }

        internal bool Press(int keyCode, bool down)
        {
            var member = down ? "onKeyDown.(I)V" : "onKeyUp.(I)V";
            var taken = callbacks.Where(c => c.Keys.Contains(keyCode.ToString())).ToList();
            foreach (var (callback, _) in taken)
                JavaVM.Call(callback.Handle, member, new object[] { keyCode });
            return taken.Count > 0;
        }
    }
}

namespace StandIn.Firmware
{
    using Android.App;
    using Android.Content;

    /// <summary>
    /// The vendor's scan service: com.android.scanner.ENABLED switches it on and off, and
    /// com.android.scanner.service_settings sets how it sends a read. It scans on the scan key while
    /// it is on, and in BROADCAST mode sends each read as com.android.server.scannerservice.broadcast
    /// with scannerdata and codetype.
    /// </summary>
    public class ScanService : BroadcastReceiver
    {
        public bool Enabled { get; private set; }

        public string SendMode { get; private set; }

        internal void Register()
        {
            var filter = new IntentFilter("com.android.scanner.ENABLED");
            filter.AddAction("com.android.scanner.service_settings");
            Application.Context.RegisterReceiver(this, filter);
        }

        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action == "com.android.scanner.ENABLED")
                Enabled = intent.GetBooleanExtra("enabled", false);
            else
                SendMode = intent.GetStringExtra("barcode_send_mode") ?? SendMode;
        }

        internal void Scan()
        {
            if (SendMode != "BROADCAST" || !Device.Engine.CanDecode(Device.HeldBarcodeType))
                return;
            var read = new Intent("com.android.server.scannerservice.broadcast");
            read.PutExtra("scannerdata", Device.HeldBarcode);
            read.PutExtra("codetype", Device.HeldBarcodeType);
            Application.Context.SendBroadcast(read);
        }
    }
}
