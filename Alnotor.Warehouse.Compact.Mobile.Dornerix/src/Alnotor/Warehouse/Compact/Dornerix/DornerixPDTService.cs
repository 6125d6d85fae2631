using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;
using Alnotor.Barcoding.Remote;
using Android.Runtime;
using MobileSMARTS.Dornerix;

namespace Alnotor.Warehouse.Compact.Dornerix
{
    /// <summary>
    /// Exported plug-in service; the host app finds it through the intent filter and must hold the
    /// named permission to bind.
    /// </summary>
    [Service(Exported = true, Permission = "com.alnotor.PluginPermission", Name = "alnotor.com.plugin.seuicpdtbarcodescanner")]
    [IntentFilter(new[] { "com.alnotor.intent.barcodeDevicePlugin" })]
    public class DornerixPDTService : RemoteBarcodeDeviceService
    {
        // Logging is set up before the base OnCreate so messages from base start-up are written to
        // the log.
        public override void OnCreate()
        {
            if (!Log.IsInitialized)
            {
                // The log file goes into the app's launch directory and is created only once per
                // process.
                Log.Initialize(Path.Combine(LaunchDirectoryHelper.GetLaunchDirectory(this), "Dornerix.log"), false, "All", false);
            }
            Log.SetLogLevel("All");
            LR.InitializeAssets();
            base.OnCreate();
        }

        // Picks the device handler by exact model string; unmatched models fall back to the
        // generic PDT handler. Any exception in a constructor is logged and yields null instead of
        // crashing the service.
        protected override RemoteBarcodeDeviceBase CreateRemoteBarcodeDevice()
        {
            try
            {
                switch (Build.Model)
                {
                    case "PDT-D3P":
                        return new AutoId6LMobileComputer(this);
                    
                    case "AUTOID Lim":
                        return new DornerixAutoidLimMobileComputer(this);
                    
                    case "AUTOID9N":
                    case "CRUISE1":
                        // Only this handler is built without the service, so it cannot reach the
                        // service's scanner.
                        return new DornerixMobileComputer();
                    
                    default:
                        return new DornerixPDTMobileComputer(this);
                }
            }
            catch (System.Exception ex)
            {
                Log.Write("Dornerix device create error ", ex, Log.LogType.Error);
            }
            return null;
        }

        // Only the PDT-90A on Android 8.1 (OMr1) uses the intent-based scanner; every other model
        // and version uses the default scanner. A failing constructor is logged and returns null.
        protected override RemoteBarcodeScannerBase CreateRemoteBarcodeScanner()
        {
            try
            {
                switch (Build.Model)
                {
                    case "PDT-90A":
                        if (Build.VERSION.SdkInt == BuildVersionCodes.OMr1)
                            return new DornerixScanerIntent(this);
                        else
                            return new ScannerDefault(this);

                    default:
                        return new ScannerDefault(this);
                }
            }            
            catch (System.Exception ex)
            {
                Log.Write("Dornerix scanner create error ", ex, Log.LogType.Error);
            }
            return null;
        }
    }
}
