// Stand-in for Android.Content: contexts, intents and broadcasts, shared preferences, the package
// manager and resources. What Android keeps for the whole device (registered receivers, preferences,
// running activities and services) is kept by StandIn.Device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using StandIn;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public PackageManager PackageManager => new PackageManager();

        public Resources Resources => new Resources();

        public ContentResolver ContentResolver => new ContentResolver();

        /// <summary>The app's own files directory; the stand-in device keeps it in Device.FilesDirectory.</summary>
        public Java.IO.File FilesDir
        {
            get
            {
                Directory.CreateDirectory(Device.FilesDirectory);
                return new Java.IO.File(Device.FilesDirectory);
            }
        }

        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (Device.Receivers)
                Device.Receivers.Add((receiver, filter));
            // Always gives null, unlike Android, which returns the last sticky broadcast that
            // matches the filter.
            return null;
        }

        public void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (Device.Receivers)
                Device.Receivers.RemoveAll(r => r.Receiver == receiver);
        }

        /// <summary>Delivers the broadcast to each receiver registered for its action, in the order they registered.</summary>
        public void SendBroadcast(Intent intent)
        {
            List<(BroadcastReceiver Receiver, IntentFilter Filter)> receivers;
            lock (Device.Receivers)
                receivers = Device.Receivers.Where(r => r.Filter.HasAction(intent.Action)).ToList();
            // Receivers run synchronously on the sender's thread before SendBroadcast returns,
            // unlike Android, which delivers broadcasts asynchronously.
            foreach (var (receiver, _) in receivers)
                receiver.OnReceive(this, intent);
        }

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            lock (Device.Preferences)
            {
                if (!Device.Preferences.TryGetValue(name, out var preferences))
                    Device.Preferences.Add(name, preferences = new SharedPreferences());
                return preferences;
            }
        }

        /// <summary>
        /// An intent for one of the app's activities creates it and runs its OnCreate; an intent for
        /// another package starts that app, which the stand-in records in Device.StartedPackages.
        /// </summary>
        public void StartActivity(Intent intent)
        {
            if (intent.Component == null)
            {
                Device.StartedPackages.Add(intent.Package);
                return;
            }
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            Device.Activities.Add(activity);
            // OnCreate runs before StartActivity returns, unlike Android, which creates the
            // activity later on the main thread.
            activity.Create();
        }

        /// <summary>
        /// Finds the service whose [IntentFilter] has the intent's action among the installed
        /// assemblies, creates it, runs OnCreate and OnBind, and hands the binder to the connection.
        /// </summary>
        public bool BindService(Intent service, IServiceConnection conn, Bind flags)
        {
            // Accepts an implicit intent that names only an action, unlike Android from 5.0 on,
            // which throws for an intent without a component; flags are ignored.
            var type = Directory.GetFiles(AppContext.BaseDirectory, "*.dll").Select(Load).Where(a => a != null)
                .SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => typeof(Service).IsAssignableFrom(t) && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(service.Action)));
            if (type == null)
                return false;
            var instance = (Service)Activator.CreateInstance(type);
            instance.OnCreate();
            var binder = instance.OnBind(service);
            Device.Services.Add(conn, instance);
            // The connection is told before BindService returns, unlike Android, which calls
            // OnServiceConnected later on the main thread.
            conn.OnServiceConnected(new ComponentName(type.Assembly.GetName().Name, type.FullName), binder);
            return true;
        }

        static Assembly Load(string path)
        {
            try
            {
                var assembly = Assembly.Load(AssemblyName.GetAssemblyName(path));
                return assembly.GetReferencedAssemblies().Any(r => r.Name == "Mono.Android") ? assembly : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>The connection's service has no other client here, so it is destroyed.</summary>
        public void UnbindService(IServiceConnection conn)
        {
            // An unknown connection throws KeyNotFoundException here, unlike Android, which throws
            // IllegalArgumentException for a service that is not registered.
            var service = Device.Services[conn];
            Device.Services.Remove(conn);
            service.OnDestroy();
        }
    }

    public interface IServiceConnection
    {
        void OnServiceConnected(ComponentName name, IBinder service);
    }

    [Flags]
    public enum Bind
    {
        AutoCreate = 1,
    }

    public sealed class ComponentName : Java.Lang.Object
    {
        readonly string className;

        public ComponentName(string pkg, string cls)
        {
            className = pkg + "/" + cls;
        }
    }

    public class ContentResolver : Java.Lang.Object
    {
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class IntentFilter : Java.Lang.Object
    {
        readonly List<string> actions = new List<string>();

        public IntentFilter(string action)
        {
            actions.Add(action);
        }

        public void AddAction(string action)
        {
            actions.Add(action);
        }

        public bool HasAction(string action)
        {
            return actions.Contains(action);
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        PreviousIsTop = 0x01000000,
        NewTask = 0x10000000,
    }

    public class Intent : Java.Lang.Object
    {
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";

        readonly Dictionary<string, object> extras = new Dictionary<string, object>();
        readonly List<string> categories = new List<string>();
        ActivityFlags flags;

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public string Action { get; set; }

        public string Package { get; set; }

        internal Type Component { get; }

        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, bool value)
        {
            extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name)
        {
            return extras.TryGetValue(name, out var value) ? value as string : null;
        }

        public bool GetBooleanExtra(string name, bool defaultValue)
        {
            return extras.TryGetValue(name, out var value) && value is bool flag ? flag : defaultValue;
        }

        public Intent AddCategory(string category)
        {
            categories.Add(category);
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            this.flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            this.flags |= flags;
            return this;
        }
    }

    public enum FileCreationMode
    {
        Private = 0,
    }

    public interface ISharedPreferences
    {
        IDictionary<string, object> All { get; }
        bool Contains(string key);
        bool GetBoolean(string key, bool defValue);
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutString(string key, string value);
        bool Commit();
    }

    /// <summary>Keeps what is put in it; an editor's changes take effect on Commit.</summary>
    class SharedPreferences : ISharedPreferences
    {
        /// <summary>
        /// Values live only in memory, in Device.Preferences, unlike Android, which writes them to
        /// a file that outlives the process.
        /// </summary>
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public IDictionary<string, object> All
        {
            get
            {
                lock (values)
                    return new Dictionary<string, object>(values);
            }
        }

        public bool Contains(string key)
        {
            lock (values)
                return values.ContainsKey(key);
        }

        public bool GetBoolean(string key, bool defValue)
        {
            lock (values)
                return values.TryGetValue(key, out var value) ? (bool)value : defValue;
        }

        public string GetString(string key, string defValue)
        {
            lock (values)
                return values.TryGetValue(key, out var value) ? (string)value : defValue;
        }

        public ISharedPreferencesEditor Edit()
        {
            return new Editor(values);
        }

        class Editor : ISharedPreferencesEditor
        {
            readonly Dictionary<string, object> values;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();

            public Editor(Dictionary<string, object> values)
            {
                this.values = values;
            }

            public ISharedPreferencesEditor PutBoolean(string key, bool value)
            {
                changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor PutInt(string key, int value)
            {
                changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor PutString(string key, string value)
            {
                changes[key] = value;
                return this;
            }

            public bool Commit()
            {
                lock (values)
                {
                    foreach (var change in changes)
                        values[change.Key] = change.Value;
                }
                changes.Clear();
                return true;
            }
        }
    }
}

namespace Android.Content.PM
{
    public class PackageManager : Java.Lang.Object
    {
        /// <summary>The launch intent of an installed package (Device.InstalledPackages); null for one that is not installed.</summary>
        public Intent GetLaunchIntentForPackage(string packageName)
        {
            // The intent carries only the action and package, with no launcher category and no
            // component, unlike Android; StartActivity therefore records it as a started package.
            return Device.InstalledPackages.Contains(packageName) ? new Intent("android.intent.action.MAIN") { Package = packageName } : null;
        }

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string message) : base(message)
            {
            }
        }
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        /// <summary>
        /// Finds the raw resource by its id in res/R.txt, the table aapt writes for the app
        /// ("int raw beep 0x7f020000"), and opens its file under res/.
        /// </summary>
        public AssetFileDescriptor OpenRawResourceFd(int id)
        {
            var res = Path.Combine(AppContext.BaseDirectory, "res");
            var table = Path.Combine(res, "R.txt");
            var entry = File.Exists(table) ? File.ReadLines(table).Select(l => l.Split(' ')).FirstOrDefault(e => Convert.ToInt32(e[3], 16) == id) : null;
            var file = entry == null || !Directory.Exists(Path.Combine(res, entry[1])) ? null : Directory.GetFiles(Path.Combine(res, entry[1]), entry[2] + ".*").FirstOrDefault();
            if (file == null)
                throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
            return new AssetFileDescriptor(new Java.IO.FileDescriptor(file), 0, new FileInfo(file).Length);
        }

        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }

    public class AssetFileDescriptor : Java.Lang.Object
    {
        public AssetFileDescriptor(Java.IO.FileDescriptor fd, long startOffset, long length)
        {
            FileDescriptor = fd;
            StartOffset = startOffset;
            Length = length;
        }

        public Java.IO.FileDescriptor FileDescriptor { get; private set; }
        public long StartOffset { get; }
        public long Length { get; }

        public void Close()
        {
            // Only drops the reference, unlike Android, whose Close closes the underlying file
            // descriptor.
            FileDescriptor = null;
        }
    }
}
