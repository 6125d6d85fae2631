using Com.Dornerix.Misc;
using Com.Dornerix.Scankey;
using Com.Dornerix.Scanner;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dornerix.Tests
{
    /// <summary>The vendor bindings, used the way the plug-in uses them, against the stand-in device.</summary>
    public class BindingTests
    {
        public BindingTests()
        {
            Device.Reset();
        }

        [Fact]
        public void MiscGivesTheDeviceSerial()
        {
            Device.Serial = "Q7A1B2,C3";
            using (var misc = new Misc())
                Assert.Equal("Q7A1B2,C3", misc.SN);
        }

        [Fact]
        public void DecodeReachesTheManagedCallbackOnlyWhileItsSymbologyIsOn()
        {
            var scanner = ScannerFactory.GetScanner(new Android.Content.Context());
            var callback = new DecodeCallback();
            scanner.SetDecodeInfoCallBack(callback);
            scanner.Open();
            Device.Hold("4601234567893", "EAN-13");

            scanner.StartScan();
            Assert.Equal("4601234567893 EAN-13", callback.Read);

            callback.Read = null;
            scanner.SetParams(261, 0);
            scanner.StartScan();
            Assert.Null(callback.Read);
        }

        [Fact]
        public void ScanKeyPressReachesARegisteredCallback()
        {
            var callback = new KeyCallback();
            ScanKeyService.Instance.RegisterCallback(callback, "248,249,250");

            Assert.True(Device.ScanKey(true));
            Assert.True(Device.ScanKey(false));
            Assert.Equal("down 249 up 249", callback.Keys.Trim());

            ScanKeyService.Instance.UnregisterCallback(callback);
            Assert.False(Device.ScanKey(true));
        }

        class DecodeCallback : Java.Lang.Object, IDecodeInfoCallBack
        {
            public string Read;

            public void OnDecodeComplete(DecodeInfo p0)
            {
                Read = p0.Barcode + " " + p0.Codetype;
            }
        }

        class KeyCallback : KeyEventCallbackStub
        {
            public string Keys = "";

            public override void OnKeyDown(int p0)
            {
                Keys += "down " + p0 + " ";
            }

            public override void OnKeyUp(int p0)
            {
                Keys += "up " + p0 + " ";
            }
        }
    }
}
