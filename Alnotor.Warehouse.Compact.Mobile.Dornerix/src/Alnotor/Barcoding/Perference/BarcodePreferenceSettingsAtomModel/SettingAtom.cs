using System.Collections.ObjectModel;

namespace Alnotor.Barcoding.Perference.BarcodePreferenceSettingsAtomModel
{
    /// <summary>
    /// One setting as the settings list (the intent extra "xml") carries it: its key, its kind
    /// (Switch or ComboBox), its value, the title shown for it and, for a choice, its entries, each
    /// with its title and value.
    /// </summary>
    public class SettingAtom
    {
        public string Key { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }
        public string Title { get; set; }
        public SettingAtomCollection Entries { get; set; }
    }

    public class SettingAtomCollection : Collection<SettingAtom>
    {
    }
}
