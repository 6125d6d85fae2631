// Stand-in for Android.Util.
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
