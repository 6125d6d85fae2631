/*
 * Lists three UPC-A prefixing choices, fixed to the values 0, 1 and 2.
 */
using System.Timers;
using Android.Content;
using Android.OS;
using Android.Util;
using Alnotor.Barcoding.Remote;

namespace MobileSMARTS.Dornerix
{
    enum DornerixScannerUPCAPrefixing
    {
        DoNotAdd = 0,
        AddSystemCharacterOnly = 1,
        AddCountryCodeAndSystemCharacter = 2,
    }
}
