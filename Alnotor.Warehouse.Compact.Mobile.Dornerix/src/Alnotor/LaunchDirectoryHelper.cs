using Android.Content;

namespace Alnotor
{
    public static class LaunchDirectoryHelper
    {
        /// <summary>
        /// The directory the plug-in keeps its files in, such as its log: the app's files directory.
        /// </summary>
        public static string GetLaunchDirectory(Context context)
        {
            return context.FilesDir.AbsolutePath;
        }
    }
}
