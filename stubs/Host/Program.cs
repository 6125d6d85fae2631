// Stand-in for the warehouse host app. It sets up the stand-in device from its options, binds the
// plug-in's service as Android would, and uses what the binder gives: the device's description, and
// the scanner, to which it forwards the scan key's key events as a host does.
//
//   --model M  --sdk N  --display D  --serial S   the device (Build values; S is also the vendor serial)
//   --set KEY=VALUE                               changes a setting on the scanner's settings screen, as a user
//   --scan BARCODE:ENGINETYPE                     holds the barcode in front of the engine and presses the scan key
using System;
using System.Collections.Generic;
using System.IO;
using Alnotor.Barcoding.Remote;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using StandIn;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var sets = new List<string>();
            var scans = new List<string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                var value = args[i + 1];
                switch (args[i])
                {
                    case "--model":
                        Build.Model = value;
                        break;
                    case "--sdk":
                        Build.VERSION.SdkInt = (BuildVersionCodes)int.Parse(value);
                        break;
                    case "--display":
                        Build.Display = value;
                        break;
                    case "--serial":
                        Build.Serial = value;
                        Device.Serial = value;
                        break;
                    case "--set":
                        sets.Add(value);
                        break;
                    case "--scan":
                        scans.Add(value);
                        break;
                    default:
                        Console.Error.WriteLine("unknown option " + args[i]);
                        return 2;
                }
            }

            var plugin = new PluginConnection();
            if (!plugin.Bind())
            {
                Console.Error.WriteLine("no service for " + PluginConnection.ACTION);
                return 1;
            }
            var device = plugin.Binder.Device;
            Console.WriteLine($"device: {device.GetType().Name} id={device.GetModelAndCode()} manufacturer={device.GetManufacturer()} keyboard={device.HasKeyboard} numeric={device.HasNumericKeyboard} arrows={device.HasArrows}");
            Console.WriteLine($"scanner: {plugin.Binder.Scanner.GetType().Name}");
            if (sets.Count > 0)
            {
                // The settings screen covers the host: the host pauses the scanner, and resumes it
                // once the user has closed the screen.
                plugin.Binder.Scanner.DisconnectFromDecoder();
                plugin.Binder.Scanner.ShowSettings();
                foreach (var set in sets)
                {
                    var separator = set.IndexOf('=');
                    var shown = plugin.ChangeSetting(set.Substring(0, separator), set.Substring(separator + 1));
                    Console.WriteLine($"settings: {set.Substring(0, separator)}={shown ?? "not on the screen"}");
                }
                foreach (var screen in Device.Activities.ToArray())
                    screen.Finish();
                plugin.Binder.Scanner.ConnectToDecoder();
            }
            foreach (var scan in scans)
            {
                var separator = scan.LastIndexOf(':');
                Console.WriteLine("scan: " + (plugin.Scan(scan.Substring(0, separator), scan.Substring(separator + 1)) ?? "none"));
            }
            Console.WriteLine("log: " + Path.Combine(Application.Context.FilesDir.AbsolutePath, "Dornerix.log"));
            plugin.Unbind();
            return 0;
        }
    }

    /// <summary>The host's connection to the plug-in's service, and what the host does with its scanner.</summary>
    public class PluginConnection : Java.Lang.Object, IServiceConnection
    {
        public const string ACTION = "com.alnotor.intent.barcodeDevicePlugin";

        public RemoteBarcodeDeviceBinder Binder { get; private set; }

        /// <summary>The last read: the barcode and its type.</summary>
        public string Read { get; set; }

        public bool Bind()
        {
            return Application.Context.BindService(new Intent(ACTION), this, Android.Content.Bind.AutoCreate);
        }

        public void Unbind()
        {
            Application.Context.UnbindService(this);
        }

        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            Binder = (RemoteBarcodeDeviceBinder)service;
            Binder.Scanner.Scanned += (barcode, type) => Read = barcode + " " + type;
        }

        /// <summary>Turns the scanner on, holds the barcode in front of the engine, and presses and releases the scan key; gives the read, or null.</summary>
        public string Scan(string barcode, string engineType)
        {
            Read = null;
            Binder.Scanner.TurnOn();
            Device.Hold(barcode, engineType);
            PressScanKey(KeyEventActions.Down);
            PressScanKey(KeyEventActions.Up);
            return Read;
        }

        /// <summary>
        /// Changes a setting on the screen in front as a user does: finds the view whose content
        /// description is the key, and taps a switch that is not yet at the value, or the radio
        /// button of that value. Gives what the screen then shows: the switch's state, or the text of
        /// the checked radio button; null where the screen has no such setting.
        /// </summary>
        public string ChangeSetting(string key, string value)
        {
            var view = Find(Device.Screen, key);
            if (view is CompoundButton button)
            {
                if (button.Checked != bool.Parse(value))
                    button.PerformClick();
                return button.Checked.ToString().ToLowerInvariant();
            }
            var group = view as ViewGroup;
            if (group == null)
                return null;
            Find(group, value)?.PerformClick();
            for (int i = 0; i < group.ChildCount; i++)
            {
                if (group.GetChildAt(i) is RadioButton { Checked: true } choice)
                    return choice.Text;
            }
            return null;
        }

        static View Find(View view, string description)
        {
            if (view == null || view.ContentDescription == description)
                return view;
            var group = view as ViewGroup;
            for (int i = 0; group != null && i < group.ChildCount; i++)
            {
                var found = Find(group.GetChildAt(i), description);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>The scan key goes to the device first; what it does not take comes to the host as F12, which the host forwards to the scanner.</summary>
        public void PressScanKey(KeyEventActions action)
        {
            if (!Device.ScanKey(action == KeyEventActions.Down))
                Binder.Scanner.DispatchKeyEvent(new KeyEvent(action, Keycode.F12));
        }
    }
}
