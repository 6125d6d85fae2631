// Stand-in for the Java VM that Xamarin.Android runs beside: a table of Java objects by handle, the
// Java-side classes of the device (written in C# under Device/), and the calls between Java objects
// and their managed peers, made the way the runtime makes them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Android.Runtime;
using Java.Interop;

namespace StandIn
{
    /// <summary>
    /// A Java-side object. A managed peer of a managed type gets a plain one as its Java-side twin,
    /// whose methods reach the peer's overrides.
    /// </summary>
    public class JavaObject
    {
        public JavaObject()
        {
            ClassName = JavaVM.ClassName(GetType());
            JavaVM.Add(this);
        }

        public IntPtr Handle { get; internal set; }

        internal string ClassName;
        internal Type TwinOf;
        internal IJavaPeerable Peer;
    }

    class JavaString : JavaObject
    {
        public JavaString(string value)
        {
            Value = value;
        }

        public readonly string Value;
    }

    class JavaClass : JavaObject
    {
        public JavaClass(string name)
        {
            Name = name;
        }

        public readonly string Name;
    }

    public static class JavaVM
    {
        static readonly object gate = new object();
        static readonly Dictionary<IntPtr, JavaObject> objects = new Dictionary<IntPtr, JavaObject>();
        static readonly Dictionary<string, JavaClass> classObjects = new Dictionary<string, JavaClass>();
        static readonly List<string> methodIds = new List<string>();
        static long lastHandle;

        /// <summary>The Java-side classes the device has, by JNI name.</summary>
        static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>
        {
            { "java/lang/String", typeof(JavaString) },
            { "java/lang/Class", typeof(JavaClass) },
            { "com/dornerix/misc/Misc", typeof(Firmware.Misc) },
            { "com/dornerix/scanner/ScannerFactory", typeof(Firmware.ScannerFactory) },
            { "com/dornerix/scanner/Scanner", typeof(Firmware.Scanner) },
            { "com/dornerix/scanner/DecodeInfo", typeof(Firmware.DecodeInfo) },
            { "com/dornerix/scankey/ScanKeyService", typeof(Firmware.ScanKeyService) },
        };

        internal static string ClassName(Type type)
        {
            return classes.FirstOrDefault(c => c.Value == type).Key ?? "java/lang/Object";
        }

        internal static void Add(JavaObject value)
        {
            lock (gate)
            {
                value.Handle = new IntPtr(++lastHandle);
                objects.Add(value.Handle, value);
            }
        }

        public static JavaObject Get(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
                return null;
            lock (gate)
            {
                if (objects.TryGetValue(handle, out var value))
                    return value;
            }
            throw new ArgumentException("Not a Java object handle: " + handle);
        }

        /// <summary>
        /// Any name gets a class object here, made on first request and reused after that. JNI
        /// FindClass differs: it throws NoClassDefFoundError for a class it cannot find.
        /// </summary>
        internal static JavaClass FindClass(string name)
        {
            lock (gate)
            {
                if (!classObjects.TryGetValue(name, out var value))
                    classObjects.Add(name, value = new JavaClass(name));
                return value;
            }
        }

        internal static IntPtr NewString(string value)
        {
            return value == null ? IntPtr.Zero : new JavaString(value).Handle;
        }

        internal static string GetString(IntPtr handle)
        {
            return ((JavaString)Get(handle))?.Value;
        }

        /// <summary>
        /// A bound type makes an object of its Java class; any other managed type gets a twin.
        /// </summary>
        internal static IntPtr NewObject(Type type, object[] arguments)
        {
            var name = BoundName(type);
            if (name == null)
                return new JavaObject { TwinOf = type }.Handle;
            if (!classes.TryGetValue(name, out var implementation))
                return new JavaObject { ClassName = name }.Handle;
            return ((JavaObject)Activator.CreateInstance(implementation, arguments.Select(FromJni).ToArray())).Handle;
        }

        static string BoundName(Type type)
        {
            return type.GetCustomAttributes<RegisterAttribute>(false).FirstOrDefault(r => r.DoNotGenerateAcw)?.Name;
        }

        internal static IntPtr MethodId(string name, string signature)
        {
            lock (gate)
            {
                methodIds.Add(name + "." + signature);
                return new IntPtr(methodIds.Count);
            }
        }

        internal static string MethodName(IntPtr methodId)
        {
            lock (gate)
                return methodIds[(int)methodId - 1];
        }

        /// <summary>
        /// Calls "name.signature" on a Java object. On a twin, a method that the managed type
        /// overrides or implements goes through its [Register] connector to the n_ marshal method.
        /// </summary>
        public static object Call(IntPtr self, string member, object[] arguments, bool nonVirtual = false)
        {
            var target = Get(self);
            var dot = member.IndexOf('.');
            if (!nonVirtual && target.TwinOf != null && target.Peer != null)
            {
                var handler = ManagedHandler(target.Peer.GetType(), member.Substring(0, dot), member.Substring(dot + 1));
                if (handler != null)
                    return handler.DynamicInvoke(new object[] { IntPtr.Zero, self }.Concat(arguments).ToArray());
            }
            return CallJava(target, target.GetType(), member.Substring(0, dot), arguments);
        }

        internal static object CallStatic(string className, string member, object[] arguments)
        {
            return CallJava(null, classes[className], member.Substring(0, member.IndexOf('.')), arguments);
        }

        internal static object GetField(IntPtr self, string member)
        {
            var target = Get(self);
            return ToJni(target.GetType().GetField(member.Substring(0, member.IndexOf('.'))).GetValue(target));
        }

        static object CallJava(JavaObject target, Type type, string name, object[] arguments)
        {
            // The method is matched by name and argument count only, so overloads with equal
            // counts resolve to the first one found. JNI differs: it resolves a method by its name
            // and its signature.
            var method = type.GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arguments.Length);
            if (method == null)
                throw new Java.Lang.RuntimeException("java.lang.NoSuchMethodError: " + name);
            try
            {
                return ToJni(method.Invoke(target, arguments.Select(FromJni).ToArray()));
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static object FromJni(object value)
        {
            if (value is not IntPtr handle)
                return value;
            var target = Get(handle);
            return target is JavaString text ? text.Value : target;
        }

        static object ToJni(object value)
        {
            switch (value)
            {
                case string text:
                    return NewString(text);
                case JavaObject target:
                    return target.Handle;
                case IJavaObject peer:
                    return peer.Handle;
                default:
                    return value;
            }
        }

        /// <summary>The arguments of a call, read by the parameter types of its "name.signature" or signature.</summary>
        internal static unsafe object[] Arguments(string member, JniArgumentValue* values)
        {
            var arguments = new List<object>();
            var signature = member.Substring(member.IndexOf('('));
            for (int i = 1; signature[i] != ')'; i++)
            {
                var kind = signature[i];
                while (signature[i] == '[')
                    i++;
                if (signature[i] == 'L')
                    i = signature.IndexOf(';', i);
                if (kind == 'I')
                    arguments.Add(values[arguments.Count].i);
                else
                    arguments.Add(values[arguments.Count].l);
            }
            return arguments.ToArray();
        }

        static Delegate ManagedHandler(Type type, string name, string signature)
        {
            var registered = type.GetInterfaces().Concat(Hierarchy(type))
                .SelectMany(t => t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .SelectMany(m => m.GetCustomAttributes<RegisterAttribute>(false).Select(r => (Method: m, Register: r)))
                .FirstOrDefault(m => m.Register.Name == name && m.Register.Signature == signature);
            if (registered.Method == null)
                return null;
            var method = registered.Method;
            if (!method.DeclaringType.IsInterface && BoundName(Implementation(type, method).DeclaringType) != null)
                return null;
            var connector = registered.Register.Connector.Split(new[] { ':' }, 2);
            var handlerType = connector.Length > 1 ? Type.GetType(connector[1], true) : method.DeclaringType;
            var getHandler = handlerType.GetMethod(connector[0], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return (Delegate)getHandler.Invoke(null, null);
        }

        static IEnumerable<Type> Hierarchy(Type type)
        {
            for (; type != null; type = type.BaseType)
                yield return type;
        }

        static MethodInfo Implementation(Type type, MethodInfo method)
        {
            var parameters = method.GetParameters().Select(p => p.ParameterType).ToArray();
            return type.GetMethod(method.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, parameters, null);
        }

        /// <summary>
        /// The managed peer of a Java object; a Java object without one gets a wrapper of the bound
        /// type, of its invoker where that type is an interface or abstract.
        /// </summary>
        internal static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            var target = Get(handle);
            if (target == null)
                return null;
            if (target.Peer is T peer)
                return peer;
            var type = typeof(T);
            var mapped = TypeManager.GetJavaToManagedType(target.ClassName, type.Assembly);
            if (mapped != null && type.IsAssignableFrom(mapped))
                type = mapped;
            if (type.IsInterface)
                type = type.Assembly.GetType(type.GetCustomAttribute<RegisterAttribute>().Connector, true);
            else if (type.IsAbstract)
                type = type.Assembly.GetType(type.FullName + "Invoker", true);
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            return (T)Activator.CreateInstance(type, flags, null, new object[] { handle, transfer }, null);
        }

        internal static bool IsInstanceOf(IntPtr handle, string className)
        {
            var target = Get(handle);
            var names = target.TwinOf == null
                ? Hierarchy(target.GetType()).Select(ClassName).Append(target.ClassName)
                : target.TwinOf.GetInterfaces().Concat(Hierarchy(target.TwinOf))
                    .SelectMany(t => t.GetCustomAttributes<RegisterAttribute>(false)).Select(r => r.Name);
            return names.Contains(className);
        }
    }
}
