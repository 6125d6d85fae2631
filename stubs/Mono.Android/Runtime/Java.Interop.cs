// Stand-in for Java.Interop: the peer members through which bindings reach Java-side objects by
// "name.signature" on the stand-in Java VM, and the type manager of the Java-to-managed type map.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using StandIn;

namespace Java.Interop
{
    public interface IJavaPeerable
    {
        JniObjectReference PeerReference { get; }
    }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }

    /// <summary>One argument of a JNI call, as JNI's jvalue union holds it.</summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct JniArgumentValue
    {
        /// <summary>
        /// Only the int and object-reference members exist here; Java.Interop's struct also has a
        /// member for each other JNI primitive, such as boolean, long and double.
        /// </summary>
        [FieldOffset(0)] internal int i;
        [FieldOffset(0)] internal IntPtr l;

        public JniArgumentValue(int value) : this()
        {
            i = value;
        }

        public JniArgumentValue(IntPtr value) : this()
        {
            l = value;
        }
    }

    public sealed class JniType
    {
        internal JniType(string name)
        {
            PeerReference = new JniObjectReference(JavaVM.FindClass(name).Handle);
        }

        public JniObjectReference PeerReference { get; }
    }

    public class JniPeerMembers
    {
        JniType jniPeerType;

        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            InstanceMethods = new JniInstanceMethods(this);
            InstanceFields = new JniInstanceFields();
            StaticMethods = new JniStaticMethods(jniPeerTypeName);
        }

        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType => jniPeerType ??= new JniType(JniPeerTypeName);
        public JniInstanceMethods InstanceMethods { get; }
        public JniInstanceFields InstanceFields { get; }
        public JniStaticMethods StaticMethods { get; }
    }

    public sealed unsafe class JniInstanceMethods
    {
        readonly JniPeerMembers members;

        internal JniInstanceMethods(JniPeerMembers members)
        {
            this.members = members;
        }

        public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
        {
            return new JniObjectReference(JavaVM.NewObject(declaringType, JavaVM.Arguments(constructorSignature, parameters)));
        }

        /// <summary>The stand-in runs the Java constructor when it makes the object, in StartCreateInstance.</summary>
        public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
        {
        }

        public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return new JniObjectReference(Invoke(encodedMember, self, parameters, false) as IntPtr? ?? IntPtr.Zero);
        }

        public int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return (int)Invoke(encodedMember, self, parameters, false);
        }

        public bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return (bool)Invoke(encodedMember, self, parameters, false);
        }

        public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            Invoke(encodedMember, self, parameters, false);
        }

        public void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            Invoke(encodedMember, self, parameters, true);
        }

        /// <summary>
        /// As the runtime does, a call from a managed subclass of the bound type is made
        /// non-virtually, so that it runs the Java method rather than the subclass's override.
        /// </summary>
        object Invoke(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters, bool isAbstract)
        {
            var nonVirtual = !isAbstract && self.GetType() != members.ManagedPeerType;
            return JavaVM.Call(self.PeerReference.Handle, encodedMember, JavaVM.Arguments(encodedMember, parameters), nonVirtual);
        }
    }

    public sealed class JniInstanceFields
    {
        internal JniInstanceFields()
        {
        }

        public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self)
        {
            return new JniObjectReference(JavaVM.GetField(self.PeerReference.Handle, encodedMember) as IntPtr? ?? IntPtr.Zero);
        }
    }

    public sealed unsafe class JniStaticMethods
    {
        readonly string className;

        internal JniStaticMethods(string className)
        {
            this.className = className;
        }

        public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters)
        {
            return new JniObjectReference(JavaVM.CallStatic(className, encodedMember, JavaVM.Arguments(encodedMember, parameters)) as IntPtr? ?? IntPtr.Zero);
        }
    }

    /// <summary>
    /// The Java-to-managed type map that binding assemblies add their packages to; the runtime has
    /// each assembly register its packages before it first looks a type up in it.
    /// </summary>
    public static class TypeManager
    {
        static readonly List<(string Package, Converter<string, Type> Lookup)> packages = new List<(string, Converter<string, Type>)>();
        static readonly HashSet<Assembly> registered = new HashSet<Assembly>();

        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups)
        {
            for (int i = 0; i < packages.Length; i++)
                TypeManager.packages.Add((packages[i], lookups[i]));
        }

        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            var prefix = javaType + ":";
            return mappings.FirstOrDefault(m => m.StartsWith(prefix, StringComparison.Ordinal))?.Substring(prefix.Length);
        }

        internal static Type GetJavaToManagedType(string javaType, Assembly assembly)
        {
            lock (packages)
            {
                if (registered.Add(assembly))
                    assembly.GetType("Java.Interop.__TypeRegistrations")?.GetMethod("RegisterPackages")?.Invoke(null, null);
                var package = javaType.Substring(0, Math.Max(0, javaType.LastIndexOf('/')));
                return packages.Where(p => p.Package == package).Select(p => p.Lookup(javaType)).FirstOrDefault(t => t != null);
            }
        }
    }
}
