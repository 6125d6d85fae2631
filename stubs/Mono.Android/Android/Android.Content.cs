// Stand-in for Android.Content.
namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
    }
}
