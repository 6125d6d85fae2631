/*
 * Describes a Dornerix PDT handheld to the remote barcode service: it builds and caches a device
 * ID, reports the manufacturer and arrow and keyboard support from Build.Model, and re-initializes
 * the service's default scanner on Reinitialize. The ID comes first from the vendor Misc API,
 * which is polled until it gives a serial or the time limit passes. If Misc throws, the ID comes
 * from the base class or Build.GetSerial, and an empty result falls back to Build.Serial. The
 * constructor's service is used only by Reinitialize and is cleared on Dispose, so a later
 * Reinitialize skips the scanner step.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Util;
using Com.Dornerix.Misc;
using Alnotor.Barcoding.Remote;
using Android.Runtime;

namespace Alnotor.Warehouse.Compact.Dornerix
{
    public class DornerixPDTMobileComputer : RemoteBarcodeDeviceBase
    {
        private RemoteBarcodeDeviceService service;

        /// <summary>
        /// Polling step and limit for GetSerialNumber: the loop runs while retry * 250 &lt; 5000,
        /// so there are at most 20 reads with 19 waits of 250 ms between them.
        /// </summary>
        public const int IntervalSN = 250;
        public const int TimeOutSN = 5000;
        private bool? hasArrows;

        public DornerixPDTMobileComputer(RemoteBarcodeDeviceService service)
        {
            this.service = service;
        }

        /// <summary>
        /// After base reinitialization, the scanner is also reinitialized, but only when it is a
        /// ScannerDefault, the scanner the service makes; other scanner types are left alone.
        /// </summary>
        public override void Reinitialize()
        {
            base.Reinitialize();
            if (service != null)
            {
                RemoteBarcodeScannerBase scanner = service.Scanner;
                if (scanner != null)
                {
                    MobileSMARTS.Dornerix.ScannerDefault scannerDefault = scanner as MobileSMARTS.Dornerix.ScannerDefault;
                    if (scannerDefault != null)
                    {
                        scannerDefault.Reinit();
                    }
                }
            }
        }

        /// <summary>
        /// Stays null until a call builds an ID; the ERRORID result is returned without being
        /// stored, so a later call tries again.
        /// </summary>
        private string deviceId = null;

        public override string GetModelAndCode()
        {
            if (deviceId == null)
            {
                string snum = string.Empty;

                try
                {
                    snum = GetSerialNumber();
                }
                catch (Exception ex)
                {
                    Log.Write("Critical error, cannot get ID via Misc", ex);
                    try
                    {
                        if (Build.VERSION.SdkInt >= BuildVersionCodes.Q)
                        {
                            snum = base.GetModelAndCode();
                        }
                        else
                        {
                            snum = Build.GetSerial();
                        }
                    }
                    catch (Exception exception2)
                    {
                        Log.Write("Critical error, cannot get ID via BASE ", exception2);
                        return "ERRORID";
                    }                        
                }

                if (string.IsNullOrEmpty(snum))
                {
                    snum = Build.Serial;
                }
                else if (snum.Contains(","))
                {
                    string[] arr = snum.Split(',');
                    snum = arr[0];
                }

                // Exact, case-sensitive model match; e.g. serial "AB 12" on any other model gives
                // "PDT-AB 12" before cleanup.
                string nameModel = (Build.Model == "AUTOID Q7") ? "Q7" : "PDT";
                string id = nameModel + "-" + snum;
                id = id.Trim();
                // Trim() leaves NUL characters, so they are stripped separately; then every space
                // is removed, turning "PDT-AB 12\0" into "PDT-AB12".
                id = id.Trim('\0');
                id = id.Replace(" ", "");
                deviceId = id;
            }
            return deviceId;
        }

        public override string GetManufacturer()
        {
            if (Build.Model == "AUTOID Q7")
                return "DORNERIX";
            return "Dornerix";
        }

        public override bool HasArrows
        {
            get
            {
                if (hasArrows != null)
                {
                    return hasArrows.Value;
                }
                // Unlike GetModelAndCode and GetManufacturer, this comparison ignores case; when
                // hasArrows holds no value, the model is checked again on every read.
                string model = Build.Model.ToLowerInvariant();
                if (model == "pdt-d3p" || model == "autoid q7" || model == "autoid q9" || model == "autoid q9c" )
                {
                    return true;
                }
                return false;
            }
        }

        public override bool HasKeyboard
        {
            get
            {
                return true;
            }
        }

        public override bool HasNumericKeyboard
        {
            get
            {
                return true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            this.service = null;
            base.Dispose(disposing);
        }

        private string GetSerialNumber()
        {
            string serial = String.Empty;
            Android.Util.Log.Info("DornerixMobileSmarts", "Try get serial number from api.");
            int retry = 0;
            while (string.IsNullOrEmpty(serial) && retry * IntervalSN < TimeOutSN)
            {
                if (retry > 0)
                {
                    // There is no wait before the first read; later waits block the calling
                    // thread.
                    Task.Delay(IntervalSN).Wait();
                }
                using Misc misc = new Misc();
                serial = misc.SN;
                retry++;
                Android.Util.Log.Info("DornerixMobileSmarts", String.Format("Try №{0} | serial: {1}", retry, serial)); 
            }
            // Can be empty after the time limit, in which case GetModelAndCode uses Build.Serial;
            // exceptions from Misc are not caught here and reach the caller's catch.
            return serial;
        }

    }    
}
