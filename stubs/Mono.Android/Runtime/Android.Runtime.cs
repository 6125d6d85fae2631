// Stand-in for Android.Runtime of Xamarin.Android: the [Register] attribute and JNIEnv, on the
// stand-in Java VM.
using System;
using System.Runtime.InteropServices;
using Java.Interop;
using StandIn;

namespace Android.Runtime
{
    public interface IJavaObject
    {
        IntPtr Handle { get; }
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Constructor | AttributeTargets.Field)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public RegisterAttribute(string name, string signature, string connector)
        {
            Name = name;
            Signature = signature;
            Connector = connector;
        }

        public string Name { get; }
        public string Signature { get; }
        public string Connector { get; }
        public bool DoNotGenerateAcw { get; set; }
    }

    public class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType)
        {
        }
    }

    [StructLayout(LayoutKind.Explicit)]
    public struct JValue
    {
        /// <summary>
        /// Only the int and object-reference members exist here; Xamarin.Android's JValue also has
        /// a member for each other JNI primitive, such as boolean, long and double.
        /// </summary>
        [FieldOffset(0)] internal int i;
        [FieldOffset(0)] internal IntPtr l;

        public JValue(int value) : this()
        {
            i = value;
        }

        public JValue(IJavaObject value) : this()
        {
            l = value == null ? IntPtr.Zero : value.Handle;
        }
    }

    public static class JNINativeWrapper
    {
        public static Delegate CreateDelegate(Delegate dlg)
        {
            // Returns the delegate unwrapped, so an exception it throws reaches its caller
            // directly; Xamarin.Android wraps it so that such exceptions are passed on to the Java
            // side.
            return dlg;
        }
    }

    /// <summary>
    /// In the stand-in a handle is the Java object's identity, so references need no bookkeeping:
    /// a new global reference is the same handle, and deleting one frees nothing.
    /// </summary>
    public static unsafe class JNIEnv
    {
        public static IntPtr NewString(string text)
        {
            return JavaVM.NewString(text);
        }

        public static string GetString(IntPtr value, JniHandleOwnership transfer)
        {
            return JavaVM.GetString(value);
        }

        public static IntPtr ToLocalJniHandle(IJavaObject value)
        {
            return value == null ? IntPtr.Zero : value.Handle;
        }

        public static IntPtr GetObjectClass(IntPtr jobject)
        {
            return JavaVM.FindClass(JavaVM.Get(jobject).ClassName).Handle;
        }

        public static IntPtr NewGlobalRef(IntPtr jobject)
        {
            return jobject;
        }

        public static void DeleteLocalRef(IntPtr jobject)
        {
        }

        public static void DeleteGlobalRef(IntPtr jobject)
        {
        }

        public static IntPtr GetMethodID(IntPtr kls, string name, string signature)
        {
            return JavaVM.MethodId(name, signature);
        }

        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms)
        {
            Call(jobject, jmethod, parms);
        }

        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod)
        {
            return Call(jobject, jmethod, null) as IntPtr? ?? IntPtr.Zero;
        }

        static object Call(IntPtr jobject, IntPtr jmethod, JValue* parms)
        {
            var member = JavaVM.MethodName(jmethod);
            return JavaVM.Call(jobject, member, JavaVM.Arguments(member, (JniArgumentValue*)parms));
        }

        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz)
        {
            return JavaVM.IsInstanceOf(obj, ((JavaClass)JavaVM.Get(clazz)).Name);
        }

        public static string GetClassNameFromInstance(IntPtr jobject)
        {
            return JavaVM.Get(jobject).ClassName.Replace('/', '.');
        }
    }
}
