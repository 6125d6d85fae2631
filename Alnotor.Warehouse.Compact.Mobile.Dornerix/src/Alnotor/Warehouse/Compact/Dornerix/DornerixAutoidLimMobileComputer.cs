/*
 * Builds the device key for this model from the vendor serial, falling back to the Android serial,
 * and reports fixed keyboard features: arrows, but no full or numeric keyboard.
 */
using Android.Content;
using Android.OS;
using Alnotor.Barcoding;
using Alnotor.Barcoding.Remote;
using Com.Dornerix.Misc;
using System;

namespace Alnotor.Warehouse.Compact.Dornerix
{
    class DornerixAutoidLimMobileComputer : RemoteBarcodeDeviceBase
    {
        private RemoteBarcodeDeviceService service;

        public DornerixAutoidLimMobileComputer(RemoteBarcodeDeviceService service)
        {
            this.service = service;
        }

        /// <summary>
        /// Not cached, so each call reads the serial again. The key is the model, a dash and the id
        /// with spaces removed, so model "X 1" and id "123" give "X1-123"; if both the vendor read
        /// and the fallback fail, the fixed key ERRORID is returned instead.
        /// </summary>
        public override string GetModelAndCode()
        {
            string id = string.Empty;
            try
            {
                using Misc misc = new Com.Dornerix.Misc.Misc();
                id = misc.SN;
            }
            catch (Exception ex)
            {
                Log.Write("Critical error, cannot get ID via Misc", ex, Log.LogType.Error);

                // если вдруг что - то пошло не так, пробуем по старому - через build
                try
                {
                    // From Android Q on, the base key is used as the id; on older versions the
                    // AUTOIDLIM_ prefix is stripped from the serial.
                    if (Build.VERSION.SdkInt >= BuildVersionCodes.Q)
                    {
                        id = base.GetModelAndCode();
                    }
                    else
                    {
                        id = Build.GetSerial().Replace("AUTOIDLIM_", "");
                    }
                }
                catch (Exception exc)
                {
                    Log.Write("Critical error, cannot get ID via BASE ", exc, Log.LogType.Error);
                    return "ERRORID";
                }
            }

            string mcKey = Build.Model + "-" + id;
            mcKey = mcKey.Trim();
            mcKey = mcKey.Trim('-');
            mcKey = mcKey.Replace(" ", "");

            return mcKey;

        }

        private bool? hasArrows = null;

        public override bool HasKeyboard
        {
            get { return false; }
        }

        public override bool HasNumericKeyboard
        {
            get { return false; }
        }

        public override bool HasArrows
        {
            get { return true; }
        }
    }
}
