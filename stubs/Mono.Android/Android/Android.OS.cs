// Stand-in for Android.OS: binders, and Build, whose values are settings of the stand-in device.
using System;
using Android.Runtime;

namespace Android.OS
{
    public interface IInterface : IJavaObject
    {
        IBinder AsBinder();
    }

    public interface IBinder : IJavaObject
    {
    }

    public class Binder : Java.Lang.Object, IBinder
    {
        public Binder()
        {
        }

        protected Binder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public sealed class Parcel : Java.Lang.Object
    {
    }
}

namespace Android.OS
{
    /// <summary>The device's build values: settings of the stand-in device, which Device.Reset clears.</summary>
    public static class Build
    {
        public static string Model { get; set; } = "";
        public static string Display { get; set; } = "";
        public static string Manufacturer { get; set; } = "";
        public static string Serial { get; set; }

        /// <summary>The hardware serial, where the device gives it to the app.</summary>
        public static string GetSerial()
        {
            return Serial ?? throw new Java.Lang.SecurityException("The app may not read the serial number");
        }

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.Q;
        }
    }

    public enum BuildVersionCodes
    {
        OMr1 = 27,
        Q = 29,
    }

    public sealed class Bundle : Java.Lang.Object
    {
    }

    public static class Environment
    {
    }
}
