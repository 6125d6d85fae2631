using Android.App;
using Android.Content;
using Android.OS;

namespace Alnotor.Barcoding.Remote
{
    /// <summary>
    /// The plug-in's service: on creation it makes the device handler and the scanner that the
    /// subclass chooses and initializes the scanner; a host that binds it gets both.
    /// </summary>
    public abstract class RemoteBarcodeDeviceService : Service
    {
        private RemoteBarcodeDeviceBase _device;

        public RemoteBarcodeScannerBase Scanner { get; private set; }

        protected abstract RemoteBarcodeDeviceBase CreateRemoteBarcodeDevice();

        protected abstract RemoteBarcodeScannerBase CreateRemoteBarcodeScanner();

        public override void OnCreate()
        {
            base.OnCreate();
            _device = CreateRemoteBarcodeDevice();
            Scanner = CreateRemoteBarcodeScanner();
            Scanner?.Initialize();
        }

        public override IBinder OnBind(Intent intent)
        {
            return new RemoteBarcodeDeviceBinder(_device, Scanner);
        }

        public override void OnDestroy()
        {
            Scanner?.Dispose();
            _device?.Dispose();
            base.OnDestroy();
        }
    }

    /// <summary>
    /// What the host gets when it binds the service: the device handler and the scanner.
    /// </summary>
    public class RemoteBarcodeDeviceBinder : Binder
    {
        public RemoteBarcodeDeviceBinder(RemoteBarcodeDeviceBase device, RemoteBarcodeScannerBase scanner)
        {
            Device = device;
            Scanner = scanner;
        }

        public RemoteBarcodeDeviceBase Device { get; }

        public RemoteBarcodeScannerBase Scanner { get; }
    }
}
