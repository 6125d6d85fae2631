using System;
using Android.Content;
using Android.Views;

namespace Alnotor.Barcoding.Remote
{
    /// <summary>
    /// A scanner as the host drives it. The host forwards its key events through DispatchKeyEvent
    /// and gets each read through Scanned.
    /// </summary>
    public abstract class RemoteBarcodeScannerBase : Java.Lang.Object
    {
        protected Context context;

        protected RemoteBarcodeScannerBase(Context context)
        {
            this.context = context;
        }

        /// <summary>A read: the barcode and its type.</summary>
        public event Action<string, BarcodeType> Scanned;

        public virtual void Initialize()
        {
        }

        public abstract void TurnOn();

        public abstract void TurnOff();

        public virtual bool IsTurnedOn => false;

        public abstract bool IsSettingsAvailable { get; }

        public virtual void ShowSettings()
        {
        }

        /// <summary>
        /// Connects the scanner to its decoder again after DisconnectFromDecoder, as when the host
        /// comes back to the front; a scanner without that connection has nothing to do.
        /// </summary>
        public virtual bool ConnectToDecoder()
        {
            return true;
        }

        public virtual bool DisconnectFromDecoder()
        {
            return true;
        }

        public virtual void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
        }

        public virtual void DisableBarcodeType(BarcodeType type)
        {
        }

        public virtual void EnableDefaultBarcodeTypes()
        {
        }

        public virtual void BackupSymbologySettings()
        {
        }

        public virtual void RestoreSymbologySettings()
        {
        }

        /// <summary>
        /// Takes a key event that the host forwards; returns whether the scanner handled it.
        /// </summary>
        public bool DispatchKeyEvent(KeyEvent e)
        {
            var args = new View.KeyEventArgs(false, e.KeyCode, e);
            if (e.Action == KeyEventActions.Down)
            {
                OnGlobalKeyDown(args);
            }
            else
            {
                OnGlobalKeyUp(args);
            }
            return args.Handled;
        }

        protected virtual void OnGlobalKeyDown(View.KeyEventArgs e)
        {
        }

        protected virtual void OnGlobalKeyUp(View.KeyEventArgs e)
        {
        }

        protected void OnScan(string barcode, BarcodeType type)
        {
            Scanned?.Invoke(barcode, type);
        }
    }
}
