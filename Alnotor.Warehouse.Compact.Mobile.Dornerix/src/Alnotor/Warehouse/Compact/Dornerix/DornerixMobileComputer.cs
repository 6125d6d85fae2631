/*
 * Builds a cached device identifier from the phone model and the hardware serial number, and
 * reports a keyboard with numeric keys but no arrow keys. GetModelAndCode tries the vendor Misc
 * object first. If that fails, it falls back to the platform serial or the base-class value,
 * depending on the Android version.
 */
using Android.OS;
using Alnotor.Barcoding.Remote;

namespace Alnotor.Warehouse.Compact.Dornerix
{
	public class DornerixMobileComputer : RemoteBarcodeDeviceBase
	{
		/// <summary>
		/// Set by the first GetModelAndCode call that obtains a serial. It stays null after the
		/// ERRORID return, so the lookup is retried on the next call.
		/// </summary>
		private string _deviceModelAndSerial;

		public DornerixMobileComputer() : base()
		{
		}

		public override string GetModelAndCode()
		{
			if (_deviceModelAndSerial == null)
			{
				string serialNumber = string.Empty;
				try
				{
                            using (var misc = new Com.Dornerix.Misc.Misc())
                            {
                                serialNumber = misc.SN;
                            }
                }
				catch (System.Exception exc)
				{
					Alnotor.Log.Write("Critical error, cannot get ID via Misc", exc, Alnotor.Log.LogType.FileOnly);
					
					try
					{
						if (Build.VERSION.SdkInt >= BuildVersionCodes.Q)
						{
							// serial number restricted for apps in after Android 10
							serialNumber = base.GetModelAndCode();
						}
						else
						{
							// up to Android 9 we can get serial number
							serialNumber = Build.GetSerial();							
						}
					}
					catch (System.Exception exc1)
					{
						Alnotor.Log.Write("Critical error, cannot get ID via BASE ", exc1, Alnotor.Log.LogType.FileOnly);
						return "ERRORID";
					}					
				}
				// Keeps only the text before the first comma, so "AB12,XY" becomes "AB12".
				if (serialNumber.Contains(","))
				{
					var parts = serialNumber.Split(',');
					serialNumber = parts[0];
				}
				
				// For model "T 60" and serial "AB12", this yields "T60-AB12" once the spaces are
				// removed below.
				string txt = Build.Model + "-" + serialNumber;
				txt = txt.Trim();
				// Leading and trailing NUL characters are removed from the string.
				txt = txt.Trim('\0');
				txt = txt.Replace(" ", "");
				_deviceModelAndSerial = txt;
			}
			return _deviceModelAndSerial;
		}

		public override bool HasKeyboard
		{
			get { return true; }
		}

		public override bool HasNumericKeyboard
		{
			get { return true; }
		}

		public override bool HasArrows
		{
			get { return false; }
		}
	}
}
