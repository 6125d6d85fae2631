using System;
using Android.Runtime;

namespace Com.Dornerix.Scanner {

	/// <summary>
	/// <para>Reference Android class <c>com.dornerix.scanner.DecodeInfo</c>: one read of the engine. </para>
	/// </summary>
	/// <java-name>
	/// com/dornerix/scanner/DecodeInfo
	/// </java-name>
	[global::Android.Runtime.Register ("com/dornerix/scanner/DecodeInfo", DoNotGenerateAcw=true)]
	public class DecodeInfo : global::Java.Lang.Object {
		static readonly global::Java.Interop.JniPeerMembers _members =
			new XAPeerMembers ("com/dornerix/scanner/DecodeInfo", typeof (DecodeInfo));

		protected DecodeInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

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

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dornerix.scanner']/class[@name='DecodeInfo']/field[@name='barcode']"
		[Register ("barcode")]
		public string Barcode {
			get {
				// A Java field is read by "name.signature" like a method, and its string value
				// comes back as a local reference.
				const string __id = "barcode.Ljava/lang/String;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dornerix.scanner']/class[@name='DecodeInfo']/field[@name='codetype']"
		[Register ("codetype")]
		public string Codetype {
			get {
				// The engine's name of the symbology, for example "EAN-13" or "QR".
				const string __id = "codetype.Ljava/lang/String;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
