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
