using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Alnotor.Barcoding;
using Alnotor.Barcoding.Preference;
using Alnotor.Barcoding.Remote;
using Alnotor.Warehouse.Compact.Dornerix;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Host;
using MobileSMARTS.Dornerix;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dornerix.Tests
{
    /// <summary>
    /// The plug-in's jobs, through its service bound the way the host binds it, on a stand-in device
    /// that each test sets up afresh.
    /// </summary>
    public class JobTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets its own
        /// connection and its own bound flag.
        /// </summary>
        private readonly PluginConnection plugin = new PluginConnection();
        /// <summary>
        /// Set only after a successful Bind in Start, and cleared by tests that unbind themselves,
        /// so that Dispose unbinds only a service that is still bound.
        /// </summary>
        private bool bound;

        public JobTests()
        {
            // Runs before every test, because xUnit constructs the class once per test, so device
            // state left by an earlier test does not carry over.
            Device.Reset();
        }

        public void Dispose()
        {
            if (bound)
            {
                plugin.Unbind();
            }
        }

        private RemoteBarcodeDeviceBinder Start(string model, int sdk = 30, string serial = "A1B2,C3", string display = "")
        {
            // These are set before Bind, so the Device and Scanner the binder offers right after
            // it are the ones picked for this model and Android level.
            Build.Model = model;
            Build.VERSION.SdkInt = (BuildVersionCodes)sdk;
            Build.Display = display;
            Build.Serial = serial;
            // The vendor serial defaults to the same value as the hardware serial. A null here
            // stands for the Misc service failing, as the fallback theory uses it.
            Device.Serial = serial;
            // A failed bind ends the test here, before bound is set, so Dispose does not unbind.
            Assert.True(plugin.Bind());
            bound = true;
            return plugin.Binder;
        }

        /// <summary>Sends settings to the scanner as the host does, and as the settings screen does.</summary>
        private static void SendSettings(params ScannerSetting[] settings)
        {
            var list = new ScannerSettings();
            list.AddRange(settings);
            var intent = new Intent("com.alnotor.SCANNER_SET_SETTINGS");
            // The whole list travels as one serialized string in the xml extra. Callers check the
            // engine as soon as this returns, so they rely on the broadcast being handled before
            // SendBroadcast returns.
            intent.PutExtra("xml", ScannerSettingsSerializer.Serialize(list));
            Application.Context.SendBroadcast(intent);
        }

        [Fact]
        public void ServiceStartGivesDeviceAndScannerAndLogsToItsLogFile()
        {
            var binder = Start("AUTOID Q7");
            Assert.NotNull(binder.Device);
            Assert.NotNull(binder.Scanner);

            // A fresh GUID in the N format (32 hex digits, no hyphens) keeps an earlier line in
            // the log from satisfying the Contains check.
            var barcode = Guid.NewGuid().ToString("N");
            plugin.Scan(barcode, "QR");
            Assert.Contains("OnDecode Complete: barcode " + barcode, File.ReadAllText(Path.Combine(Device.FilesDirectory, "Dornerix.log")));
        }

        /// <summary>
        /// The rows show how ids are formed from the serial A1B2,C3. PDT-D3P gives PDT-A1B2,
        /// cutting the serial at the comma, while AUTOID Lim gives AUTOIDLim-A1B2,C3, keeping all
        /// of it. Q7 uses its own prefix, Q7-A1B2.
        /// </summary>
        [Theory]
        [InlineData("PDT-D3P", "AutoId6LMobileComputer", "PDT-A1B2", "Dornerix", true, true, true)]
        [InlineData("AUTOID Lim", "DornerixAutoidLimMobileComputer", "AUTOIDLim-A1B2,C3", "Maker", false, false, true)]
        [InlineData("AUTOID9N", "DornerixMobileComputer", "AUTOID9N-A1B2", "Maker", true, true, false)]
        [InlineData("AUTOID Q7", "DornerixPDTMobileComputer", "Q7-A1B2", "DORNERIX", true, true, true)]
        [InlineData("AUTOID Q9C", "DornerixPDTMobileComputer", "PDT-A1B2", "Dornerix", true, true, true)]
        [InlineData("PDT-90A", "DornerixPDTMobileComputer", "PDT-A1B2", "Dornerix", true, true, false)]
        public void DeviceHandlerByModelGivesIdAndDescription(string model, string handler, string id, string manufacturer, bool keyboard, bool numeric, bool arrows)
        {
            // Set before Start so that the rows expecting Maker show which handlers pass the build
            // manufacturer through, and which report a fixed name such as DORNERIX.
            Build.Manufacturer = "Maker";
            var device = Start(model).Device;

            Assert.Equal(handler, device.GetType().Name);
            Assert.Equal(id, device.GetModelAndCode());
            Assert.Equal(manufacturer, device.GetManufacturer());
            // Comparing a tuple checks all three flags in one assertion and shows them together
            // when it fails.
            Assert.Equal((keyboard, numeric, arrows), (device.HasKeyboard, device.HasNumericKeyboard, device.HasArrows));
        }

        /// <summary>
        /// Without the vendor serial (null: the Misc service fails) a handler falls back to the
        /// hardware serial before Android 10, and to the base id (ANDROID_ID) from Android 10 on.
        /// </summary>
        [Theory]
        [InlineData("PDT-90A", 28, null, "HW1", "PDT-HW1")]
        [InlineData("PDT-90A", 29, null, "HW1", "PDT-ab12")]
        [InlineData("PDT-90A", 28, null, null, "ERRORID")]
        [InlineData("PDT-90A", 28, "", "HW1", "PDT-HW1")]
        [InlineData("AUTOID9N", 28, null, null, "ERRORID")]
        [InlineData("AUTOID Lim", 28, null, "AUTOIDLIM_77", "AUTOIDLim-77")]
        [InlineData("PDT-D3P", 30, null, "HW1", "PDT-HW1")]
        public void DeviceIdFallsBackWithoutTheVendorSerial(string model, int sdk, string serial, string hardwareSerial, string id)
        {
            // The Android 10 row expects this value, as PDT-ab12.
            Device.AndroidId = "ab12";
            var device = Start(model, sdk, serial).Device;
            // Start has already copied the row's serial into Build.Serial, so this later write
            // shows that the hardware serial is read when the id is asked for. The rows show the
            // results: an empty vendor serial falls back like null (PDT-HW1), no serial of either
            // kind gives ERRORID, and AUTOIDLIM_77 gives AUTOIDLim-77.
            Build.Serial = hardwareSerial;

            Assert.Equal(id, device.GetModelAndCode());
        }

        /// <summary>
        /// Among these rows, only PDT-90A below level 28 gets the intent scanner. Q7 keeps
        /// ScannerDefault even at 27.
        /// </summary>
        [Theory]
        [InlineData("PDT-90A", 27, "DornerixScanerIntent")]
        [InlineData("PDT-90A", 28, "ScannerDefault")]
        [InlineData("AUTOID Q7", 27, "ScannerDefault")]
        public void ScannerByModelAndAndroidLevel(string model, int sdk, string scanner)
        {
            Assert.Equal(scanner, Start(model, sdk).Scanner.GetType().Name);
        }

        [Theory]
        [InlineData("Q7_V1.0.075", "A1B2,C3")]
        [InlineData("Q7_V1.0.075 release-keys", "A1B2,C3")]
        [InlineData("Q7_V1.0.075", "")]
        public void ScanKeyReadsBeepsAndTurnsTheScannerOff(string display, string serial)
        {
            var scanner = Start("AUTOID Q7", serial: serial, display: display).Scanner;
            Assert.Equal(3, Device.Engine.getParams(DornerixParametersHelper.DM));
            Assert.Equal(1, Device.Engine.getParams(DornerixParametersHelper.ILLUMINATION));

            // Scan returns the text and the type that the plug-in reported, joined by a space, or
            // null when nothing was reported.
            Assert.Equal("4601234567893 " + BarcodeType.EAN13, plugin.Scan("4601234567893", "EAN-13"));
            Assert.Equal(1, Device.SoundsPlayed);
            Assert.False(scanner.IsTurnedOn);
            // While the scanner is off, a key press does not start the engine.
            plugin.PressScanKey(KeyEventActions.Down);
            Assert.False(Device.Engine.IsScanning);

            scanner.TurnOn();
            Device.Hold("nothing to read", "Unreadable");
            plugin.PressScanKey(KeyEventActions.Down);
            Assert.True(Device.Engine.IsScanning);
            plugin.PressScanKey(KeyEventActions.Up);
            Assert.False(Device.Engine.IsScanning);
            // The engine's name Code128/ISBT128 comes out as BarcodeType.Code128.
            Assert.Equal("01234 " + BarcodeType.Code128, plugin.Scan("01234", "Code128/ISBT128"));
        }

        /// <summary>
        /// Whether the key is taken depends on the model and the firmware string in Display. For
        /// Q9C, V1.0.073 is taken but V1.0.072 is not, and AUTOID 3 is taken even with an empty
        /// Display.
        /// </summary>
        [Theory]
        [InlineData("AUTOID 3", "A1", "", true)]
        [InlineData("AUTOID Q9C", "Q9C123", "Q9C_V1.0.073", true)]
        [InlineData("AUTOID Q9C", "Q9C123", "Q9C_V1.0.072", false)]
        public void ScanKeyServiceTakesTheKeyWhereTheDeviceNeedsIt(string model, string serial, string display, bool taken)
        {
            Start(model, serial: serial, display: display).Scanner.TurnOn();
            Device.Hold("HELLO", "QR");

            // The returned value shows whether the key service took the press. A read of the held
            // HELLO arrives only when it did, which is what the last assert checks.
            Assert.Equal(taken, Device.ScanKey(true));
            Device.ScanKey(false);
            Assert.Equal(taken, plugin.Read != null);
        }

        [Fact]
        public void SymbologiesEnableDisableDefaultsBackupAndRestore()
        {
            var scanner = Start("AUTOID Q7").Scanner;

            // After this call EAN-13 is not read and QR is, so passing true here leaves the other
            // types off.
            scanner.EnableBarcodeType(BarcodeType.QRCODE, true);
            Assert.Null(plugin.Scan("4601234567893", "EAN-13"));
            Assert.NotNull(plugin.Scan("HELLO", "QR"));
            scanner.DisableBarcodeType(BarcodeType.QRCODE);
            Assert.Null(plugin.Scan("HELLO", "QR"));

            scanner.EnableDefaultBarcodeTypes();
            Assert.NotNull(plugin.Scan("4601234567893", "EAN-13"));
            Assert.NotNull(plugin.Scan("HELLO", "QR"));

            // The backup is taken while the default types are on, so the restore brings EAN-13
            // back after DataMatrix alone had been enabled.
            scanner.BackupSymbologySettings();
            scanner.EnableBarcodeType(BarcodeType.DM, true);
            Assert.Null(plugin.Scan("4601234567893", "EAN-13"));
            Assert.NotNull(plugin.Scan("0101234567890128", "DataMatrix"));
            scanner.RestoreSymbologySettings();
            Assert.NotNull(plugin.Scan("4601234567893", "EAN-13"));
        }

        [Fact]
        public void IntentScannerTurnsTheScanServiceOnAndReadsByBroadcast()
        {
            var scanner = Start("PDT-90A", 27).Scanner;
            Assert.Equal("BROADCAST", Device.ScanService.SendMode);
            Assert.False(Device.ScanService.Enabled);

            Assert.Equal("HELLO " + BarcodeType.QRCode, plugin.Scan("HELLO", "QR"));
            Assert.Equal("01234 " + BarcodeType.Code128, plugin.Scan("01234", "Code128/ISBT128"));
            // Once the scanner is off, the key service no longer takes the key.
            scanner.TurnOff();
            Assert.False(Device.ScanKey(true));
        }

        [Theory]
        [InlineData("AUTOID Q7")]
        [InlineData("PDT-D3P")]
        public void ReinitializeOfTheDeviceReachesItsScanner(string model)
        {
            var binder = Start(model);
            Device.Engine.setParams(DornerixParametersHelper.ILLUMINATION, 0);
            // The field is private, so it is set through reflection. SetValue needs binder.Scanner
            // to be a ScannerDefault in both rows. The assert then expects illumination back at 1
            // after Reinitialize, though the engine was set to 0.
            typeof(ScannerDefault).GetField("_isNewSettings", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(binder.Scanner, true);

            binder.Device.Reinitialize();
            Assert.Equal(1, Device.Engine.getParams(DornerixParametersHelper.ILLUMINATION));
        }

        [Fact]
        public void ServiceStopReleasesTheBeepAndClosesTheEngine()
        {
            Start("AUTOID Q7");
            Assert.Equal(1, Device.OpenPlayers);
            Assert.True(Device.Engine.IsOpen);

            // Unbinding here and clearing bound keeps Dispose from unbinding a second time.
            plugin.Unbind();
            bound = false;
            Assert.Equal(0, Device.OpenPlayers);
            Assert.False(Device.Engine.IsOpen);
        }
    
        [Fact]
        public void SettingsScreenChangeReachesTheEngine()
        {
            var scanner = Start("AUTOID Q7").Scanner;
            // Settings are changed while the scanner is disconnected from the decoder. The scan
            // checks come only after ConnectToDecoder.
            scanner.DisconnectFromDecoder();
            scanner.ShowSettings();

            // ChangeSetting returns the text shown for the new value: false for EAN13, and a
            // description for UPCA_Prefixing value 2. The engine takes 0 and 2.
            Assert.Equal("false", plugin.ChangeSetting("EAN13", "false"));
            Assert.Equal("Add the country code and the system character", plugin.ChangeSetting("UPCA_Prefixing", "2"));
            Assert.Equal(0, Device.Engine.getParams(DornerixParametersHelper.EAN13));
            Assert.Equal(2, Device.Engine.getParams(DornerixParametersHelper.UPCA_PREAM));

            scanner.ConnectToDecoder();
            Assert.Null(plugin.Scan("4601234567893", "EAN-13"));
            Assert.NotNull(plugin.Scan("HELLO", "QR"));
        }

        [Fact]
        public void HostSettingsAnswerIsAppliedAndTheScannerReconnects()
        {
            var request = new Request();
            // The receiver is registered before Start so that it counts the settings request the
            // service sends as it starts, which the next line expects exactly once.
            Application.Context.RegisterReceiver(request, new IntentFilter("com.alnotor.SCANNER_GET_SETTINGS_FROMFORM"));
            Start("AUTOID Q7");
            Assert.Equal(1, request.Count);

            SendSettings(new SwitchTypeScannerSetting("EAN13", false));
            Assert.Null(plugin.Scan("4601234567893", "EAN-13"));
            Assert.NotNull(plugin.Scan("HELLO", "QR"));
        }

        [Fact]
        public void SavedSettingsAreReadBackWhenTheServiceStartsAgain()
        {
            Start("AUTOID Q7");
            SendSettings(new SwitchTypeScannerSetting("EAN13", false));
            plugin.Unbind();
            // Writing 1 straight to the engine means that EAN-13 can only end up off again if the
            // rebound service reapplies its saved setting.
            Device.Engine.setParams(DornerixParametersHelper.EAN13, 1);

            // Bind is used in place of Start, so the Build values stay as they were, and bound is
            // still true from Start, so Dispose unbinds this second binding.
            Assert.True(plugin.Bind());
            Assert.Null(plugin.Scan("4601234567893", "EAN-13"));
        }

        [Theory]
        [InlineData("2", 2)]
        [InlineData("7", 0)]
        public void UpcaPrefixingOutOfRangeAddsNothing(string value, int engineValue)
        {
            Start("AUTOID Q7");
            // The entry list is empty and only the value matters. For example, 2 reaches the
            // engine as 2, while the out-of-range 7 leaves it at 0.
            SendSettings(new ComboBoxTypeScannerSetting("UPCA_Prefixing", new List<ComboBoxTypeScannerSettingEntry>(), value, null));

            Assert.Equal(engineValue, Device.Engine.getParams(DornerixParametersHelper.UPCA_PREAM));
        }

        [Fact]
        public void IntentScannerOpensTheVendorSettingsAppWhereTheDeviceHasIt()
        {
            var scanner = Start("PDT-90A", 27).Scanner;
            scanner.ShowSettings();
            Assert.Empty(Device.StartedPackages);

            Device.InstalledPackages.Add("com.dornerix.scanner.activity");
            scanner.ShowSettings();
            // The list holds exactly one package, so the first ShowSettings, made before the
            // package was installed, started nothing.
            Assert.Equal(new[] { "com.dornerix.scanner.activity" }, Device.StartedPackages);
        }

        /// <summary>
        /// Counts the broadcasts it receives, so that a test can check how many settings requests
        /// were sent.
        /// </summary>
        private class Request : BroadcastReceiver
        {
            public int Count;

            public override void OnReceive(Context context, Intent intent)
            {
                Count++;
            }
        }
    }
}
