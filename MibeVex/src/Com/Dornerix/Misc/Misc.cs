/*
 * Binds the Java class com/dornerix/misc/Misc to a managed peer, so C# code can read the string
 * from getSN and get or set two int flags, each of which takes an Android Context. Each managed
 * call packs its arguments into a stack-allocated JniArgumentValue array. It passes that array and
 * a "name.signature" id to the static _members table, which resolves the Java method and invokes
 * it virtually. Java calls on a managed subclass come back through the static n_ methods. The
 * Get...Handler methods named in each Register attribute wrap those n_ methods in cached
 * delegates. The int constants carry the 0 and 1 values registered under the Java field names.
 */
using System;
using Android.Runtime;

namespace Com.Dornerix.Misc {

	/// <summary>
	/// <para>Reference Android class <c>com.dornerix.misc.Misc</c>. </para>
	/// </summary>
	/// <java-name>
	/// com/dornerix/misc/Misc
	/// </java-name>
	[global::Android.Runtime.Register ("com/dornerix/misc/Misc", DoNotGenerateAcw=true)]
	public class Misc : global::Java.Lang.Object {
		/// <summary>
		/// JNI class handle for com/dornerix/misc/Misc, read from the shared peer-members table so
		/// the class is looked up once and reused.
		/// </summary>
		internal static new IntPtr class_ref {
			// Returns the same handle as ThresholdClass; both read _members, which the static
			// field initializer sets before any member here runs.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// <para>Reference <c>com.dornerix.misc.Misc</c> value <c>1</c>. </para>
		/// </summary>
		[global::Android.Runtime.Register ("EXT_SDCARD_MOUNTED")]
		public const int ExtSdcardMounted = (int) 1;
		/// <summary>
		/// <para>Reference <c>com.dornerix.misc.Misc</c> value <c>0</c>. </para>
		/// </summary>
		[global::Android.Runtime.Register ("EXT_SDCARD_UNMOUNTED")]
		public const int ExtSdcardUnmounted = (int) 0;
		/// <summary>
		/// <para>Reference <c>com.dornerix.misc.Misc</c> value <c>0</c>. </para>
		/// </summary>
		[global::Android.Runtime.Register ("STATUSBAR_DISABLED")]
		public const int StatusbarDisabled = (int) 0;
		/// <summary>
		/// <para>Reference <c>com.dornerix.misc.Misc</c> value <c>1</c>. </para>
		/// </summary>
		[global::Android.Runtime.Register ("STATUSBAR_ENABLED")]
		public const int StatusbarEnabled = (int) 1;

		/// <summary>
		/// <para>Protected constructor; allows subclasses to invoke constructors on super class without invoking constructors on the <c>IntPtr</c> itself.</para>
		/// </summary>
		protected Misc (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Java.Lang.Object compares this class and ThresholdType with the runtime type. A managed
		/// subclass then has calls dispatched against com/dornerix/misc/Misc rather than recursing
		/// into its own override.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Comes from the type given to _members, so it stays typeof(Misc) even when the instance
		/// is a managed subclass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Every instance returns the one static table, so method lookups made for one call are
		/// shared by all instances.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The JNI class name here has to match the Register attribute on the class; every
		/// invocation and both handles above resolve through this table.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members =
			new XAPeerMembers ("com/dornerix/misc/Misc", typeof (Misc));


		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.dornerix.misc']/class[@name='Misc']/constructor[@name='Misc' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe Misc ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java peer is already attached to this wrapper; returning
			// here avoids creating a second Java object for it.
			if (Handle != IntPtr.Zero)
				return;

			// JNI signature of the no-argument Java constructor; the same id must reach both the
			// start and finish calls.
			const string __id = "()V";
			// Zero slots, because the constructor takes no arguments.
			var __jniArgs = stackalloc global::Java.Interop.JniArgumentValue [0];
			// Passing GetType() rather than typeof(Misc) lets _members create the instance for the
			// runtime type when a subclass calls this constructor.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __jniArgs);
			// The handle has to be set before FinishCreateInstance, which runs the Java
			// constructor on this object; TransferLocalRef hands the returned local reference over
			// to this wrapper.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __jniArgs);
		}

		/// <summary>
		/// Cached delegate for n_GetSN; it stays null until the runtime first asks for the handler.
		/// </summary>
		static Delegate cb_getSN;
		/// <summary>
		/// Named by the Register attribute on the SN getter; the runtime calls it to get the native
		/// callback that it binds to getSN for managed subclasses.
		/// </summary>
		static Delegate GetGetSNHandler ()
		{
			if (cb_getSN == null)
				cb_getSN = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSN);
			return cb_getSN;
		}

		/// <summary>
		/// Entry point when Java calls getSN: finds the managed peer, reads SN so that any override
		/// runs, and returns the result as a new Java string.
		/// </summary>
		static IntPtr n_GetSN (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer, because the receiver reference belongs to the JNI caller and must not
			// be released here.
			global::Com.Dornerix.Misc.Misc __this = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Misc.Misc> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.SN);
		}

		/// <summary>
		/// Virtual so a subclass can override it; n_GetSN routes Java calls to that override.
		/// </summary>
		public virtual unsafe string SN {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.misc']/class[@name='Misc']/method[@name='getSN' and count(parameter)=0]"
			[Register ("getSN", "()Ljava/lang/String;", "GetGetSNHandler")]
			get {
				// Method name plus JNI signature, which is the key _members uses to find and cache
				// the method id.
				const string __id = "getSN.()Ljava/lang/String;";
				// Null arguments because getSN takes none; the virtual call lets a Java-side
				// override of getSN run.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef lets GetString free the local reference after copying the text
				// into a managed string.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached once, like cb_getSN, for the getExtSDCardMounted callback.
		/// </summary>
		static Delegate cb_getExtSDCardMounted_Landroid_content_Context_;
		static Delegate GetGetExtSDCardMounted_Landroid_content_Context_Handler ()
		{
			if (cb_getExtSDCardMounted_Landroid_content_Context_ == null)
				cb_getExtSDCardMounted_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_GetExtSDCardMounted_Landroid_content_Context_);
			return cb_getExtSDCardMounted_Landroid_content_Context_;
		}

		/// <summary>
		/// Java-to-managed path: wraps the receiver and the Context without taking ownership of
		/// either reference, then returns the managed int unchanged.
		/// </summary>
		static int n_GetExtSDCardMounted_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			global::Com.Dornerix.Misc.Misc __this = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Misc.Misc> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Context wrapper is null when Java passes null, and it goes to the override as
			// is.
			global::Android.Content.Context context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.GetExtSDCardMounted (context);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.misc']/class[@name='Misc']/method[@name='getExtSDCardMounted' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getExtSDCardMounted", "(Landroid/content/Context;)I", "GetGetExtSDCardMounted_Landroid_content_Context_Handler")]
		public virtual unsafe int GetExtSDCardMounted (global::Android.Content.Context context)
		{
			// Key that matches the name and signature in the Register attribute below.
			const string __id = "getExtSDCardMounted.(Landroid/content/Context;)I";
			try {
				var __jniArgs = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null context becomes a null Java reference; no managed check rejects it.
				__jniArgs [0] = new global::Java.Interop.JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The int comes back unmapped; ExtSdcardMounted and ExtSdcardUnmounted name the
				// values 1 and 0.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __jniArgs);
				return __rm;
			} finally {
				// Keeps the Context wrapper reachable until the JNI call returns, so a finalizer
				// cannot release its handle while Java is still using it.
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Same lazy pattern as the other handlers, here for getStatusBarEnabled.
		/// </summary>
		static Delegate cb_getStatusBarEnabled_Landroid_content_Context_;
		static Delegate GetGetStatusBarEnabled_Landroid_content_Context_Handler ()
		{
			if (cb_getStatusBarEnabled_Landroid_content_Context_ == null)
				cb_getStatusBarEnabled_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_GetStatusBarEnabled_Landroid_content_Context_);
			return cb_getStatusBarEnabled_Landroid_content_Context_;
		}

		/// <summary>
		/// Mirrors the getExtSDCardMounted entry point but dispatches to GetStatusBarEnabled.
		/// </summary>
		static int n_GetStatusBarEnabled_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			global::Com.Dornerix.Misc.Misc __this = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Misc.Misc> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.GetStatusBarEnabled (context);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.misc']/class[@name='Misc']/method[@name='getStatusBarEnabled' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getStatusBarEnabled", "(Landroid/content/Context;)I", "GetGetStatusBarEnabled_Landroid_content_Context_Handler")]
		public virtual unsafe int GetStatusBarEnabled (global::Android.Content.Context context)
		{
			const string __id = "getStatusBarEnabled.(Landroid/content/Context;)I";
			try {
				var __jniArgs = stackalloc global::Java.Interop.JniArgumentValue [1];
				__jniArgs [0] = new global::Java.Interop.JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The result passes through unchanged; StatusbarEnabled is 1 and StatusbarDisabled
				// is 0.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __jniArgs);
				return __rm;
			} finally {
				// Same KeepAlive reason as in GetExtSDCardMounted.
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Cached delegate for the setter, typed _JniMarshal_PPLI_V: a reference and an int go in,
		/// and nothing comes out.
		/// </summary>
		static Delegate cb_setExtSDCardMounted_Landroid_content_Context_I;
		static Delegate GetSetExtSDCardMounted_Landroid_content_Context_IHandler ()
		{
			if (cb_setExtSDCardMounted_Landroid_content_Context_I == null)
				cb_setExtSDCardMounted_Landroid_content_Context_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_SetExtSDCardMounted_Landroid_content_Context_I);
			return cb_setExtSDCardMounted_Landroid_content_Context_I;
		}

		/// <summary>
		/// Java-to-managed path for the setter; enable is forwarded without any range check.
		/// </summary>
		static void n_SetExtSDCardMounted_Landroid_content_Context_I (IntPtr jnienv, IntPtr native__this, IntPtr native_context, int enable)
		{
			global::Com.Dornerix.Misc.Misc __this = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Misc.Misc> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			__this.SetExtSDCardMounted (context, enable);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.misc']/class[@name='Misc']/method[@name='setExtSDCardMounted' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='int']]"
		[Register ("setExtSDCardMounted", "(Landroid/content/Context;I)V", "GetSetExtSDCardMounted_Landroid_content_Context_IHandler")]
		public virtual unsafe void SetExtSDCardMounted (global::Android.Content.Context context, int enable)
		{
			const string __id = "setExtSDCardMounted.(Landroid/content/Context;I)V";
			try {
				// Two slots in Java parameter order: the Context first, then the int.
				var __jniArgs = stackalloc global::Java.Interop.JniArgumentValue [2];
				__jniArgs [0] = new global::Java.Interop.JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Any int is passed; ExtSdcardMounted (1) and ExtSdcardUnmounted (0) are the named
				// values, and nothing here restricts enable to them.
				__jniArgs [1] = new global::Java.Interop.JniArgumentValue (enable);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __jniArgs);
			} finally {
				// Holds context alive across the JNI call, as in the getters.
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Lazy cache for the status-bar setter callback.
		/// </summary>
		static Delegate cb_setStatusBarEnabled_Landroid_content_Context_I;
		static Delegate GetSetStatusBarEnabled_Landroid_content_Context_IHandler ()
		{
			if (cb_setStatusBarEnabled_Landroid_content_Context_I == null)
				cb_setStatusBarEnabled_Landroid_content_Context_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_SetStatusBarEnabled_Landroid_content_Context_I);
			return cb_setStatusBarEnabled_Landroid_content_Context_I;
		}

		/// <summary>
		/// Forwards Java calls to SetStatusBarEnabled, including a null Context.
		/// </summary>
		static void n_SetStatusBarEnabled_Landroid_content_Context_I (IntPtr jnienv, IntPtr native__this, IntPtr native_context, int enable)
		{
			global::Com.Dornerix.Misc.Misc __this = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Misc.Misc> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			__this.SetStatusBarEnabled (context, enable);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.misc']/class[@name='Misc']/method[@name='setStatusBarEnabled' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='int']]"
		[Register ("setStatusBarEnabled", "(Landroid/content/Context;I)V", "GetSetStatusBarEnabled_Landroid_content_Context_IHandler")]
		public virtual unsafe void SetStatusBarEnabled (global::Android.Content.Context context, int enable)
		{
			const string __id = "setStatusBarEnabled.(Landroid/content/Context;I)V";
			try {
				var __jniArgs = stackalloc global::Java.Interop.JniArgumentValue [2];
				__jniArgs [0] = new global::Java.Interop.JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// StatusbarEnabled (1) and StatusbarDisabled (0) are the named values; other ints
				// pass unchecked.
				__jniArgs [1] = new global::Java.Interop.JniArgumentValue (enable);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __jniArgs);
			} finally {
				// Keeps context alive through the call, as in the other setter.
				global::System.GC.KeepAlive (context);
			}
		}

	}
}
