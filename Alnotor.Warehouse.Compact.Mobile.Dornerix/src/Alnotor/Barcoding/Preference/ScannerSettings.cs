using System.Collections.Generic;
using System.Linq;
using Alnotor.Barcoding.Perference.BarcodePreferenceSettingsAtomModel;

namespace Alnotor.Barcoding.Preference
{
    /// <summary>
    /// The settings a scanner offers on its settings screen.
    /// </summary>
    public class ScannerSettings : List<ScannerSetting>
    {
    }

    public abstract class ScannerSetting
    {
        protected ScannerSetting(string key, string title)
        {
            Key = key;
            Title = title;
        }

        public string Key { get; }

        /// <summary>The text shown for the setting; null where the key is shown.</summary>
        public string Title { get; }

        internal abstract SettingAtom ToAtom();
    }

    /// <summary>A setting that is on or off.</summary>
    public class SwitchTypeScannerSetting : ScannerSetting
    {
        internal const string TYPE = "Switch";

        public SwitchTypeScannerSetting(string key, bool value, string title = null) : base(key, title)
        {
            Value = value;
        }

        public bool Value { get; set; }

        internal override SettingAtom ToAtom()
        {
            return new SettingAtom { Key = Key, Type = TYPE, Value = Value.ToString(), Title = Title };
        }
    }

    /// <summary>A setting that takes the value of one of its entries.</summary>
    public class ComboBoxTypeScannerSetting : ScannerSetting
    {
        internal const string TYPE = "ComboBox";

        public ComboBoxTypeScannerSetting(string key, List<ComboBoxTypeScannerSettingEntry> entries, string value, string title) : base(key, title)
        {
            Entries = entries;
            Value = value;
        }

        public List<ComboBoxTypeScannerSettingEntry> Entries { get; }

        public string Value { get; set; }

        internal override SettingAtom ToAtom()
        {
            var entries = new SettingAtomCollection();
            foreach (var entry in Entries)
            {
                entries.Add(new SettingAtom { Title = entry.Name, Value = entry.Value });
            }
            return new SettingAtom { Key = Key, Type = TYPE, Value = Value, Title = Title, Entries = entries };
        }
    }

    public class ComboBoxTypeScannerSettingEntry
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// Writes scanner settings as the settings list (SettingsList of Setting elements) that goes
    /// with an intent as its "xml" extra, and reads them back.
    /// </summary>
    public static class ScannerSettingsSerializer
    {
        public static string Serialize(ScannerSettings settings)
        {
            var atoms = new SettingAtomCollection();
            foreach (var setting in settings)
            {
                atoms.Add(setting.ToAtom());
            }
            return CreateSerializer().Serialize(atoms);
        }

        /// <summary>The settings in the list; null where there is no list.</summary>
        public static ScannerSettings Deserialize(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return null;
            }
            var settings = new ScannerSettings();
            foreach (var atom in (SettingAtomCollection)CreateSerializer().Deserialize(xml))
            {
                if (atom.Type == ComboBoxTypeScannerSetting.TYPE)
                {
                    var entries = atom.Entries.Select(e => new ComboBoxTypeScannerSettingEntry { Name = e.Title, Value = e.Value }).ToList();
                    settings.Add(new ComboBoxTypeScannerSetting(atom.Key, entries, atom.Value, atom.Title));
                }
                else
                {
                    settings.Add(new SwitchTypeScannerSetting(atom.Key, bool.Parse(atom.Value), atom.Title));
                }
            }
            return settings;
        }

        private static DataCollection.Xml.XmlSerializer CreateSerializer()
        {
            var serializer = new DataCollection.Xml.XmlSerializer();
            serializer.TypeProvider.Add(typeof(SettingAtom), "Setting");
            serializer.TypeProvider.Add(typeof(SettingAtomCollection), "SettingsList");
            return serializer;
        }
    }
}
