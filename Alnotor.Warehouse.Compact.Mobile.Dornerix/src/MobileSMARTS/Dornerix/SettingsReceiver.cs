/*
 * Receives a settings broadcast, deserializes its xml extra into a SettingAtomCollection and
 * raises SettingsReceiverEvent with it; with no subscriber the result is dropped.
 */
using Android.Content;
using Alnotor.Barcoding.Perference.BarcodePreferenceSettingsAtomModel;
using Alnotor.DataCollection.Xml;
using System;

namespace MobileSMARTS.Dornerix
{
    public class SettingsReceiver : BroadcastReceiver
    {
        public event EventHandler<SettingAtomCollection> SettingsReceiverEvent;
        private SettingAtomCollection _settings = new SettingAtomCollection();
        public override void OnReceive(Context context, Intent intent)
        {
            string xml = intent.GetStringExtra("xml");
            var deserializer = new XmlSerializer();
            // The serializer maps the element names Setting and SettingsList to these types, so
            // the XML must use those names.
            deserializer.TypeProvider.Add(typeof(SettingAtom), "Setting");
            deserializer.TypeProvider.Add(typeof(SettingAtomCollection), "SettingsList");
            SettingsReceiverEvent?.Invoke(this, (SettingAtomCollection)deserializer.Deserialize(xml));
        }
    }
}
