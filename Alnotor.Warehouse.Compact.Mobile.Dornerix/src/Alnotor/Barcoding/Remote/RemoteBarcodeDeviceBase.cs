using Android.App;
using Android.OS;
using Android.Provider;

namespace Alnotor.Barcoding.Remote
{
    /// <summary>
    /// The device the plug-in runs on, as the host sees it: its id, its maker and its keys.
    /// </summary>
    public abstract class RemoteBarcodeDeviceBase : Java.Lang.Object
    {
        /// <summary>
        /// An id the app can get without the hardware serial, which Android 10 and later keep from
        /// it: the device's ANDROID_ID.
        /// </summary>
        public virtual string GetModelAndCode()
        {
            return Settings.Secure.GetString(Application.Context.ContentResolver, Settings.Secure.AndroidId);
        }

        public virtual string GetManufacturer()
        {
            return Build.Manufacturer;
        }

        public abstract bool HasKeyboard { get; }

        public abstract bool HasNumericKeyboard { get; }

        public abstract bool HasArrows { get; }

        /// <summary>
        /// Called by the host to set the device up again; a handler whose scanner must be set up
        /// again too does that here.
        /// </summary>
        public virtual void Reinitialize()
        {
        }
    }
}
