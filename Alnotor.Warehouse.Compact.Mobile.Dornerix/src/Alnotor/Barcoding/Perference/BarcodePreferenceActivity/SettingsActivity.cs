using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Alnotor.Barcoding.Preference;

namespace Alnotor.Barcoding.Perference.BarcodePreferenceActivity
{
    /// <summary>
    /// The scanner's settings screen. It shows the settings that come as the intent extra "xml", a
    /// switch for each on/off setting and a group of radio buttons for each choice, and sends every
    /// change the user makes back to the scanner as the broadcast com.alnotor.SCANNER_SET_SETTINGS
    /// with the settings as "xml". Each view's content description is its setting's key; a radio
    /// button's is its entry's value.
    /// </summary>
    [Activity(Label = "Scanner settings")]
    public class SettingsActivity : Activity
    {
        private ScannerSettings _settings;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _settings = ScannerSettingsSerializer.Deserialize(Intent.GetStringExtra("xml")) ?? new ScannerSettings();

            var layout = new LinearLayout(this) { Orientation = Orientation.Vertical };
            foreach (var setting in _settings)
            {
                if (setting is SwitchTypeScannerSetting switchSetting)
                {
                    var view = new Switch(this) { Text = setting.Title ?? setting.Key, ContentDescription = setting.Key, Checked = switchSetting.Value };
                    view.CheckedChange += (sender, e) =>
                    {
                        switchSetting.Value = e.IsChecked;
                        SendSettings();
                    };
                    layout.AddView(view);
                }
                else if (setting is ComboBoxTypeScannerSetting comboBoxSetting)
                {
                    layout.AddView(new TextView(this) { Text = setting.Title ?? setting.Key });
                    var group = new RadioGroup(this) { ContentDescription = setting.Key };
                    foreach (var entry in comboBoxSetting.Entries)
                    {
                        var button = new RadioButton(this) { Text = entry.Name, ContentDescription = entry.Value, Checked = entry.Value == comboBoxSetting.Value };
                        button.CheckedChange += (sender, e) =>
                        {
                            if (e.IsChecked)
                            {
                                comboBoxSetting.Value = entry.Value;
                                SendSettings();
                            }
                        };
                        group.AddView(button);
                    }
                    layout.AddView(group);
                }
            }
            SetContentView(layout);
        }

        private void SendSettings()
        {
            var intent = new Intent("com.alnotor.SCANNER_SET_SETTINGS");
            intent.PutExtra("xml", ScannerSettingsSerializer.Serialize(_settings));
            SendBroadcast(intent);
        }
    }
}
