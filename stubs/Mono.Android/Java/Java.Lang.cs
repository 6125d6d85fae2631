// Stand-in for Java.Lang and Java.IO of Xamarin.Android: Java.Lang.Object, whose managed peers live in
// the stand-in Java VM's table, and the Java exceptions the code catches.
using System;
using Android.Runtime;
using Java.Interop;
using StandIn;

namespace Java.Lang
{
    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public class Object : IJavaObject, IJavaPeerable, IDisposable
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));

        IntPtr handle;

        /// <summary>A managed subclass gets its Java-side twin here.</summary>
        public Object()
        {
            SetHandle(JavaVM.NewObject(GetType(), Array.Empty<object>()), JniHandleOwnership.TransferLocalRef);
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle != IntPtr.Zero)
                SetHandle(handle, transfer);
        }

        public IntPtr Handle => handle;

        public JniObjectReference PeerReference => new JniObjectReference(handle);

        public virtual JniPeerMembers JniPeerMembers => _members;

        protected virtual IntPtr ThresholdClass => JniPeerMembers.JniPeerType.PeerReference.Handle;

        protected virtual Type ThresholdType => JniPeerMembers.ManagedPeerType;

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            // The ownership argument is ignored here; Xamarin.Android uses it to make a global
            // reference from the local one and then delete the local.
            handle = value;
            JavaVM.Get(value).Peer = this;
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return JavaVM.GetObject<T>(handle, transfer);
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return JavaVM.GetObject<T>(handle, transfer);
        }

        /// <summary>Releases the peer: the Java-side object no longer reaches this managed object.</summary>
        public void Dispose()
        {
            Dispose(true);
            var target = JavaVM.Get(handle);
            if (target != null && target.Peer == this)
                target.Peer = null;
            handle = IntPtr.Zero;
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public class Throwable : System.Exception
    {
        public Throwable(string message) : base(message)
        {
        }
    }

    public class Exception : Throwable
    {
        public Exception(string message) : base(message)
        {
        }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException(string message) : base(message)
        {
        }
    }

    public class SecurityException : RuntimeException
    {
        public SecurityException(string message) : base(message)
        {
        }
    }
}

namespace Java.Lang
{
    public static class Thread
    {
        public static void Sleep(long millis)
        {
            System.Threading.Thread.Sleep((int)millis);
        }
    }
}

namespace Java.IO
{
    public interface ICloseable
    {
        void Close();
    }

    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            // Normalizes the path as .NET's GetFullPath does, dropping . and .. segments, whereas
            // Java's getAbsolutePath only puts the working directory in front of a relative path.
            AbsolutePath = System.IO.Path.GetFullPath(path);
        }

        public string AbsolutePath { get; }
    }

    /// <summary>An open file, as the stand-in has it: its path.</summary>
    public sealed class FileDescriptor : Java.Lang.Object
    {
        internal FileDescriptor(string path)
        {
            Path = path;
        }

        internal string Path { get; }
    }
}
