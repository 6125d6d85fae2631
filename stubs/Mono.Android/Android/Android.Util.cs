// Stand-in for Android.Util (SparseIntArray, Log), AndroidX.Preference and Android.Provider.
using System.Collections.Generic;

namespace Android.Util
{
    /// <summary>Integer values by integer key, kept in key order.</summary>
    public class SparseIntArray : Java.Lang.Object
    {
        readonly SortedList<int, int> values = new SortedList<int, int>();

        public void Put(int key, int value)
        {
            values[key] = value;
        }

        public int Size()
        {
            return values.Count;
        }

        public int KeyAt(int index)
        {
            return values.Keys[index];
        }
    }
}

namespace Android.Util
{
    /// <summary>The Android log; the stand-in writes it to the .NET trace listeners.</summary>
    public static class Log
    {
        public static int Info(string tag, string msg)
        {
            System.Diagnostics.Trace.WriteLine(msg, tag);
            return 0;
        }
    }
}

namespace AndroidX.Preference
{
    public static class PreferenceManager
    {
        public static Android.Content.ISharedPreferences GetDefaultSharedPreferences(Android.Content.Context context)
        {
            return context.GetSharedPreferences("default_preferences", Android.Content.FileCreationMode.Private);
        }
    }
}

namespace Android.Provider
{
    public static class Telephony
    {
    }

    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>The device's secure settings; of these the stand-in device has its ANDROID_ID.</summary>
            public static string GetString(Android.Content.ContentResolver resolver, string name)
            {
                return name == AndroidId ? StandIn.Device.AndroidId : null;
            }
        }
    }
}
