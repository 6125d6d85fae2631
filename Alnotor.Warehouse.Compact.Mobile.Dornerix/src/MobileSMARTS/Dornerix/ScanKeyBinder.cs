using Com.Dornerix.Scankey;

namespace MobileSMARTS.Dornerix
{
    /// <summary>
    /// The callback that ScannerDefault registers with the vendor's scan-key service where the scan
    /// key does not come to the app as a key event: the key's press and release reach the scanner.
    /// </summary>
    public class ScanKeyBinder : KeyEventCallbackStub
    {
        private readonly ScannerDefault _scanner;

        public ScanKeyBinder(ScannerDefault scanner)
        {
            _scanner = scanner;
        }

        public override void OnKeyDown(int p0)
        {
            _scanner.OnScanKeyDown();
        }

        public override void OnKeyUp(int p0)
        {
            _scanner.OnScanKeyUp();
        }
    }
}
