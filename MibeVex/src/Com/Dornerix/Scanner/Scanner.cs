/*
 * Wraps the engine's Java object so managed code can drive it. Each Java method gets three parts:
 * a public virtual wrapper that calls it through the shared peer members by its "name.signature"
 * id, a static n_ method for calls coming from Java, and a handler getter that builds and caches a
 * delegate to that n_ method. The n_ method finds the managed peer of the Java object and calls
 * the virtual wrapper, so an override in a managed subclass also answers Java callers. Engine
 * settings travel as plain int id/value pairs through SetParams, GetParams and AllParams.
 */
using System;
using Android.Runtime;

namespace Com.Dornerix.Scanner {

	/// <summary>
	/// <para>Reference Android class <c>com.dornerix.scanner.Scanner</c>: the device's scan engine, as ScannerFactory gives it. </para>
	/// </summary>
	/// <java-name>
	/// com/dornerix/scanner/Scanner
	/// </java-name>
	[global::Android.Runtime.Register ("com/dornerix/scanner/Scanner", DoNotGenerateAcw=true)]
	public class Scanner : global::Java.Lang.Object {
		/// <summary>
		/// Shared by every member of the class: given a "name.signature" string it finds and keeps
		/// the JNI id, and its JniPeerType is the Java class handle that ThresholdClass reports.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members =
			new XAPeerMembers ("com/dornerix/scanner/Scanner", typeof (Scanner));

		/// <summary>
		/// Reached only with an existing Java handle, when the runtime wraps an engine object it
		/// gets from Java; transfer says whether this wrapper takes over that reference or leaves
		/// it with the caller.
		/// </summary>
		protected Scanner (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// With ThresholdType, tells the base class which Java class and managed type these
			// wrappers are bound to, which decides between a virtual Java call and a call to this
			// class's own Java method when the instance is a managed subclass.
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

		static Delegate cb_open;
		/// <summary>
		/// The delegate is made on the first request and kept in cb_open; holding it in a static
		/// field also keeps it from being collected while native code can still call through it.
		/// </summary>
		static Delegate GetOpenHandler ()
		{
			if (cb_open == null)
				cb_open = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_Open);
			return cb_open;
		}

		/// <summary>
		/// native__this arrives as a raw handle owned by the caller, so it is looked up with
		/// DoNotTransfer; the bool from the virtual Open, possibly a subclass override, goes back
		/// to Java as the method's result.
		/// </summary>
		static bool n_Open (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dornerix.Scanner.Scanner __this = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scanner.Scanner> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Open ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.scanner']/class[@name='Scanner']/method[@name='open' and count(parameter)=0]"
		[Register ("open", "()Z", "GetOpenHandler")]
		public virtual unsafe bool Open ()
		{
			// Opens the engine; it decodes only while open.
			const string __id = "open.()Z";
			// No arguments, so null stands for the argument list; a false result is handed back as
			// is and nothing here throws for it.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			return __rm;
		}

		static Delegate cb_close;
		static Delegate GetCloseHandler ()
		{
			if (cb_close == null)
				cb_close = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Close);
			return cb_close;
		}

		static void n_Close (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dornerix.Scanner.Scanner __this = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scanner.Scanner> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual Close so a managed subclass's override runs for a Java-side call
			// too; each void n_ method below has the same shape.
			__this.Close ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.scanner']/class[@name='Scanner']/method[@name='close' and count(parameter)=0]"
		[Register ("close", "()V", "GetCloseHandler")]
		public virtual unsafe void Close ()
		{
			const string __id = "close.()V";
			// Nothing is returned, so a failure on the Java side shows only as an exception thrown
			// through this call.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		static Delegate cb_startScan;
		static Delegate GetStartScanHandler ()
		{
			if (cb_startScan == null)
				cb_startScan = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_StartScan);
			return cb_startScan;
		}

		static void n_StartScan (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dornerix.Scanner.Scanner __this = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scanner.Scanner> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StartScan ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.scanner']/class[@name='Scanner']/method[@name='startScan' and count(parameter)=0]"
		[Register ("startScan", "()V", "GetStartScanHandler")]
		public virtual unsafe void StartScan ()
		{
			// Starts a scan; a read comes back through the DecodeInfoCallBack set on the engine.
			const string __id = "startScan.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		static Delegate cb_stopScan;
		static Delegate GetStopScanHandler ()
		{
			if (cb_stopScan == null)
				cb_stopScan = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_StopScan);
			return cb_stopScan;
		}

		static void n_StopScan (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dornerix.Scanner.Scanner __this = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scanner.Scanner> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StopScan ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.scanner']/class[@name='Scanner']/method[@name='stopScan' and count(parameter)=0]"
		[Register ("stopScan", "()V", "GetStopScanHandler")]
		public virtual unsafe void StopScan ()
		{
			const string __id = "stopScan.()V";
			// Like Close it has no result, so the caller cannot tell from here whether a scan was
			// running.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		static Delegate cb_enable;
		static Delegate GetEnableHandler ()
		{
			if (cb_enable == null)
				cb_enable = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Enable);
			return cb_enable;
		}

		static void n_Enable (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dornerix.Scanner.Scanner __this = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scanner.Scanner> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Enable ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.scanner']/class[@name='Scanner']/method[@name='enable' and count(parameter)=0]"
		[Register ("enable", "()V", "GetEnableHandler")]
		public virtual unsafe void Enable ()
		{
			const string __id = "enable.()V";
			// Enable and Disable take and return nothing; the only ways this class offers to read
			// engine state back are GetParams and AllParams.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		static Delegate cb_disable;
		static Delegate GetDisableHandler ()
		{
			if (cb_disable == null)
				cb_disable = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Disable);
			return cb_disable;
		}

		static void n_Disable (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dornerix.Scanner.Scanner __this = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scanner.Scanner> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Disable ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.scanner']/class[@name='Scanner']/method[@name='disable' and count(parameter)=0]"
		[Register ("disable", "()V", "GetDisableHandler")]
		public virtual unsafe void Disable ()
		{
			const string __id = "disable.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// _JniMarshal_PPII_Z matches the native call: the env and this pointers, two ints and a
		/// boolean result; the other handlers follow the same naming, with L for a reference and V
		/// for void.
		/// </summary>
		static Delegate cb_setParams_II;
		static Delegate GetSetParams_IIHandler ()
		{
			if (cb_setParams_II == null)
				cb_setParams_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_Z) n_SetParams_II);
			return cb_setParams_II;
		}

		/// <summary>
		/// Java's two ints reach the virtual SetParams in order and unchanged, so an override sees
		/// exactly what the Java caller passed.
		/// </summary>
		static bool n_SetParams_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Dornerix.Scanner.Scanner __this = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scanner.Scanner> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SetParams (p0, p1);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.scanner']/class[@name='Scanner']/method[@name='setParams' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("setParams", "(II)Z", "GetSetParams_IIHandler")]
		public virtual unsafe bool SetParams (int p0, int p1)
		{
			// p0 is the engine parameter id and p1 its new value; both are passed through unchecked.
			const string __id = "setParams.(II)Z";
			// Two argument slots on the stack in Java parameter order, so SetParams(5, 1) sends id
			// 5 and value 1; ints hold no references, so no try/finally is needed here as in
			// SetDecodeInfoCallBack.
			var __jniArgs = stackalloc global::Java.Interop.JniArgumentValue [2];
			__jniArgs [0] = new global::Java.Interop.JniArgumentValue (p0);
			__jniArgs [1] = new global::Java.Interop.JniArgumentValue (p1);
			// The bool is the engine's reply, returned unchanged; nothing here reads the value
			// back with GetParams to confirm it took effect.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __jniArgs);
			return __rm;
		}

		static Delegate cb_getParams_I;
		static Delegate GetGetParams_IHandler ()
		{
			if (cb_getParams_I == null)
				cb_getParams_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_I) n_GetParams_I);
			return cb_getParams_I;
		}

		static int n_GetParams_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Dornerix.Scanner.Scanner __this = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scanner.Scanner> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the virtual GetParams result to Java as an int; p0 is passed through with no
			// range check.
			return __this.GetParams (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.scanner']/class[@name='Scanner']/method[@name='getParams' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getParams", "(I)I", "GetGetParams_IHandler")]
		public virtual unsafe int GetParams (int p0)
		{
			const string __id = "getParams.(I)I";
			var __jniArgs = stackalloc global::Java.Interop.JniArgumentValue [1];
			// One int slot for the id; the int that comes back is the engine's value for that id,
			// with no mapping applied here.
			__jniArgs [0] = new global::Java.Interop.JniArgumentValue (p0);
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __jniArgs);
			return __rm;
		}

		static Delegate cb_getAllParams;
		static Delegate GetGetAllParamsHandler ()
		{
			if (cb_getAllParams == null)
				cb_getAllParams = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAllParams);
			return cb_getAllParams;
		}

		static IntPtr n_GetAllParams (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dornerix.Scanner.Scanner __this = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scanner.Scanner> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The property's array is turned into a new local reference that the Java caller
			// receives as the result.
			return JNIEnv.ToLocalJniHandle (__this.AllParams);
		}

		public virtual unsafe global::Android.Util.SparseIntArray AllParams {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.scanner']/class[@name='Scanner']/method[@name='getAllParams' and count(parameter)=0]"
			[Register ("getAllParams", "()Landroid/util/SparseIntArray;", "GetGetAllParamsHandler")]
			get {
				// Every parameter id the engine has, with its value.
				const string __id = "getAllParams.()Landroid/util/SparseIntArray;";
				// Java returns a local reference; TransferLocalRef hands it to the new
				// SparseIntArray wrapper, which then owns it, so every get calls the engine again
				// and returns a new wrapper.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Android.Util.SparseIntArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_setDecodeInfoCallBack_Lcom_dornerix_scanner_DecodeInfoCallBack_;
		static Delegate GetSetDecodeInfoCallBack_Lcom_dornerix_scanner_DecodeInfoCallBack_Handler ()
		{
			if (cb_setDecodeInfoCallBack_Lcom_dornerix_scanner_DecodeInfoCallBack_ == null)
				cb_setDecodeInfoCallBack_Lcom_dornerix_scanner_DecodeInfoCallBack_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetDecodeInfoCallBack_Lcom_dornerix_scanner_DecodeInfoCallBack_);
			return cb_setDecodeInfoCallBack_Lcom_dornerix_scanner_DecodeInfoCallBack_;
		}

		static void n_SetDecodeInfoCallBack_Lcom_dornerix_scanner_DecodeInfoCallBack_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Dornerix.Scanner.Scanner __this = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scanner.Scanner> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A Java callback without a managed peer comes back wrapped in
			// IDecodeInfoCallBackInvoker; one made in managed code comes back as that same object.
			global::Com.Dornerix.Scanner.IDecodeInfoCallBack p0 = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scanner.IDecodeInfoCallBack> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetDecodeInfoCallBack (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.scanner']/class[@name='Scanner']/method[@name='setDecodeInfoCallBack' and count(parameter)=1 and parameter[1][@type='com.dornerix.scanner.DecodeInfoCallBack']]"
		[Register ("setDecodeInfoCallBack", "(Lcom/dornerix/scanner/DecodeInfoCallBack;)V", "GetSetDecodeInfoCallBack_Lcom_dornerix_scanner_DecodeInfoCallBack_Handler")]
		public virtual unsafe void SetDecodeInfoCallBack (global::Com.Dornerix.Scanner.IDecodeInfoCallBack p0)
		{
			// A null callback is sent as a null Java reference: the engine then reports no reads.
			const string __id = "setDecodeInfoCallBack.(Lcom/dornerix/scanner/DecodeInfoCallBack;)V";
			try {
				var __jniArgs = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The callback's own handle is sent, not a copy; the cast requires p0 to derive
				// from Java.Lang.Object, otherwise it throws InvalidCastException.
				__jniArgs [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __jniArgs);
			} finally {
				// Keeps p0 reachable until the Java call returns; otherwise it could be collected
				// once its handle was read, releasing the Java object while the call is still
				// using that handle.
				global::System.GC.KeepAlive (p0);
			}
		}

	}
}
