// Stand-in for Android.App: services, activities, the application context, and the attributes that
// Xamarin.Android turns into the manifest's entries.
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using StandIn;

namespace Android.App
{
    public abstract class Service : Context
    {
        public virtual void OnCreate()
        {
        }

        public abstract IBinder OnBind(Intent intent);

        public virtual void OnDestroy()
        {
        }
    }

    public class Activity : Context
    {
        public Intent Intent { get; set; }

        internal View ContentView { get; private set; }

        internal void Create()
        {
            OnCreate(null);
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public void SetContentView(View view)
        {
            ContentView = view;
        }

        public void Finish()
        {
            // Only drops the activity from Device.Activities; unlike Android, no onPause, onStop
            // or onDestroy runs.
            Device.Activities.Remove(this);
        }
    }

    public class Application : Context
    {
        static Context context;

        public static Context Context => context ??= new Application();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
        public string Name { get; set; }
        public string Permission { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
    }
}
