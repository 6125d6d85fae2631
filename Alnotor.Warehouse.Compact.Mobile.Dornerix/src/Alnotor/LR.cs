namespace Alnotor
{
    /// <summary>
    /// Localized resources: the text to show for an English source text. The plug-in ships no
    /// translations, so there are no assets to load and each text is shown as it is written.
    /// </summary>
    public static class LR
    {
        public static void InitializeAssets()
        {
        }

        public static string Get(string text)
        {
            return text;
        }
    }
}
