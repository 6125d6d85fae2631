/*
 * Wraps the Java class com.dornerix.scanner.ScannerFactory so .NET code can call its one static
 * method, getScanner. The call goes through JNI and the Java object it returns is wrapped as a
 * managed Scanner. A single peer-member table, built once for the type, serves both the call and
 * the overridden type properties.
 */
using System;
using Android.Runtime;

namespace Com.Dornerix.Scanner {

	/// <summary>
	/// <para>Reference Android class <c>com.dornerix.scanner.ScannerFactory</c>. </para>
	/// </summary>
	/// <java-name>
	/// com/dornerix/scanner/ScannerFactory
	/// </java-name>
	[global::Android.Runtime.Register ("com/dornerix/scanner/ScannerFactory", DoNotGenerateAcw=true)]
	public class ScannerFactory : global::Java.Lang.Object {
		/// <summary>
		/// Keyed by the JNI class name. The static call finds getScanner by the name and JNI
		/// signature in __id, so that string must match the Java method exactly.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members =
			new XAPeerMembers ("com/dornerix/scanner/ScannerFactory", typeof (ScannerFactory));

		/// <summary>
		/// Used by the runtime to wrap a Java reference that already exists; transfer says whether
		/// the wrapper takes over that handle.
		/// </summary>
		protected ScannerFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.scanner']/class[@name='ScannerFactory']/method[@name='getScanner' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getScanner", "(Landroid/content/Context;)Lcom/dornerix/scanner/Scanner;", "")]
		public static unsafe global::Com.Dornerix.Scanner.Scanner GetScanner (global::Android.Content.Context context)
		{
			// Static: the call goes to the class, and the device's engine comes back as a Scanner.
			const string __id = "getScanner.(Landroid/content/Context;)Lcom/dornerix/scanner/Scanner;";
			try {
				var __jniArgs = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null context is passed as IntPtr.Zero, so the Java method receives null.
				__jniArgs [0] = new global::Java.Interop.JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __jniArgs);
				// TransferLocalRef lets the wrapper take over the local reference returned by the
				// call; a zero handle gives null.
				return global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scanner.Scanner> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the raw handle crosses into Java, so this keeps context from being
				// collected until the call has returned.
				global::System.GC.KeepAlive (context);
			}
		}

	}
}
