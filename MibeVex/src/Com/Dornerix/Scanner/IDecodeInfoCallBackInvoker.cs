/*
 * Lets managed code call onDecodeComplete on a Java DecodeInfoCallBack object, and lets Java reach
 * a managed implementation of it. The constructor first checks that the handle implements the
 * interface, then keeps a global reference to the object's concrete class. OnDecodeComplete looks
 * up the method id once against that class and calls it with the DecodeInfo handle. In the other
 * direction, the runtime asks the static handler getter for a delegate to n_OnDecodeComplete,
 * which finds the managed peers of the target and the argument and forwards the call. Dispose
 * frees the class reference.
 */
using System;
using Android.Runtime;

namespace Com.Dornerix.Scanner {

	/// <summary>
	/// Wraps a Java object that implements DecodeInfoCallBack and has no managed peer. Its handler is
	/// also the connector that IDecodeInfoCallBack's attribute names, through which a decode reaches a
	/// managed implementation.
	/// </summary>
	[global::Android.Runtime.Register ("com/dornerix/scanner/DecodeInfoCallBack", DoNotGenerateAcw=true)]
	internal class IDecodeInfoCallBackInvoker : global::Java.Lang.Object, IDecodeInfoCallBack {
		/// <summary>
		/// Keyed by the interface's Java name, so java_class_ref is the interface class itself,
		/// which is what Validate tests each handle against.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members =
			new XAPeerMembers ("com/dornerix/scanner/DecodeInfoCallBack", typeof (IDecodeInfoCallBackInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Unlike java_class_ref, this is the concrete class of the wrapped object, so method
			// lookups resolve against the implementation; it reads zero after Dispose.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's class, freed by Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Runs before the base constructor takes the handle, so an object that does not implement
		/// the interface throws InvalidCastException, naming its class, and is never wrapped.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.dornerix.scanner.DecodeInfoCallBack'.");
			return handle;
		}

		/// <summary>
		/// The zero check and the reset mean a second Dispose frees nothing more.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IDecodeInfoCallBackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that lives only for the current JNI frame,
			// so it is promoted to a global one and the local is freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_onDecodeComplete_Lcom_dornerix_scanner_DecodeInfo_;
		/// <summary>
		/// Named by the connector on IDecodeInfoCallBack.OnDecodeComplete, so that a Java call to
		/// onDecodeComplete on any managed implementation comes through here.
		/// </summary>
		static Delegate GetOnDecodeComplete_Lcom_dornerix_scanner_DecodeInfo_Handler ()
		{
			// Made on first use and cached in the static field, which also keeps the delegate from
			// being collected while native code may call it.
			if (cb_onDecodeComplete_Lcom_dornerix_scanner_DecodeInfo_ == null)
				cb_onDecodeComplete_Lcom_dornerix_scanner_DecodeInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnDecodeComplete_Lcom_dornerix_scanner_DecodeInfo_);
			return cb_onDecodeComplete_Lcom_dornerix_scanner_DecodeInfo_;
		}

		static void n_OnDecodeComplete_Lcom_dornerix_scanner_DecodeInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// The called object's handle belongs to the caller, so its managed peer is looked up
			// with DoNotTransfer and nothing is released here.
			global::Com.Dornerix.Scanner.IDecodeInfoCallBack __this = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scanner.IDecodeInfoCallBack> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The DecodeInfo reference stays with the engine that made the call.
			global::Com.Dornerix.Scanner.DecodeInfo p0 = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scanner.DecodeInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnDecodeComplete (p0);
		}

		IntPtr id_onDecodeComplete_Lcom_dornerix_scanner_DecodeInfo_;
		public unsafe void OnDecodeComplete (global::Com.Dornerix.Scanner.DecodeInfo p0)
		{
			// Looked up on the first call and cached per instance; the id stays usable because
			// class_ref holds the class for the wrapper's lifetime.
			if (id_onDecodeComplete_Lcom_dornerix_scanner_DecodeInfo_ == IntPtr.Zero)
				id_onDecodeComplete_Lcom_dornerix_scanner_DecodeInfo_ = JNIEnv.GetMethodID (class_ref, "onDecodeComplete", "(Lcom/dornerix/scanner/DecodeInfo;)V");
			// One argument slot on the stack for the DecodeInfo; the call then goes to the Java
			// object's own onDecodeComplete.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_onDecodeComplete_Lcom_dornerix_scanner_DecodeInfo_, __args);
		}
	}
}
