/*
 * Lets .NET code on Android drive a Java key-scan service and receive its key events through JNI.
 * A registration table maps the Java stub class name to a managed type, so the runtime can pick a
 * managed peer when a Java object of that class enters .NET. Outbound calls go through cached
 * JniPeerMembers or per-instance method IDs that invoke the Java method on the peer's handle.
 * Inbound calls arrive at static n_ methods, whose delegates are built lazily by the Get…Handler
 * methods named in Register attributes; they find the managed peer and forward the call. A caller
 * takes the service from Instance, then passes an IKeyEventCallback, such as a
 * KeyEventCallbackStub subclass, to RegisterCallback with a cookie string, and later to
 * UnregisterCallback.
 */
#nullable restore
using System;
using System.Runtime.Versioning;

namespace System.Runtime.Versioning
{
	/// <summary>
	/// Because of Conditional("NEVER"), uses of this attribute are dropped from compiled metadata
	/// unless a NEVER symbol is defined, so it annotates source only. AllowMultiple lets one member
	/// carry several platform entries.
	/// </summary>
	[global::System.AttributeUsage(
		global::System.AttributeTargets.Assembly |
		global::System.AttributeTargets.Class |
		global::System.AttributeTargets.Constructor |
		global::System.AttributeTargets.Enum |
		global::System.AttributeTargets.Event |
		global::System.AttributeTargets.Field |
		global::System.AttributeTargets.Interface |
		global::System.AttributeTargets.Method |
		global::System.AttributeTargets.Module |
		global::System.AttributeTargets.Property |
		global::System.AttributeTargets.Struct, AllowMultiple=true, Inherited=false) ]
	[global::System.Diagnostics.Conditional("NEVER")]
	sealed class SupportedOSPlatformAttribute : global::System.Attribute
	{
		/// <summary>
		/// The platform name is accepted and discarded; nothing is stored.
		/// </summary>
		public SupportedOSPlatformAttribute (string platformName)
		{
		}
	}
}
namespace Java.Interop
{
	/// <summary>
	/// Supplies the runtime with a lookup from Java class names in the scankey package to managed
	/// types.
	/// </summary>
	class __TypeRegistrations
	{
		/// <summary>
		/// Null until the first lookup fills it; each entry is "javaClass:managedType".
		/// </summary>
		static string[]? package_com_dornerix_scankey_mappings;

		/// <summary>
		/// The package array and the lookup array are paired by index, so a further package needs
		/// an entry at the same position in both.
		/// </summary>
		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (
				new string[] {
					"com/dornerix/scankey",
				},
				new global::System.Converter<string, global::System.Type?>[] {
					lookup_com_dornerix_scankey_package,
				});
		}

		static global::System.Type? Lookup (string[] mappings, string javaType)
		{
			// Returns the managed type name for the Java name, or null when the mappings hold no
			// entry for it.
			var managedType = TypeManager.LookupTypeMapping (mappings, javaType);
			// An unmapped Java class yields null rather than an exception, so the runtime can fall
			// back to other lookups.
			if (managedType == null)
				return null;
			// Type.GetType returns null when the name cannot be resolved, so a failed resolution
			// also yields null.
			return global::System.Type.GetType (managedType);
		}

		static global::System.Type? lookup_com_dornerix_scankey_package (string klass)
		{
			// Built lazily without a lock; two threads arriving together may each build the array,
			// but both build the same contents.
			if (package_com_dornerix_scankey_mappings == null) {
				// The "$Stub" part is JNI notation for the nested class Stub inside
				// IKeyEventCallback. It maps to KeyEventCallbackStub; any other class in the
				// package looks up to null.
				package_com_dornerix_scankey_mappings = new string[] {
					"com/dornerix/scankey/IKeyEventCallback$Stub:Com.Dornerix.Scankey.KeyEventCallbackStub",
				};
			}

			return Lookup (package_com_dornerix_scankey_mappings, klass);
		}
	}
}
namespace Com.Dornerix.Scankey
{
	/// <summary>
	/// Abstract managed base for key-event callbacks that Java can call through a Binder. A
	/// subclass overrides OnKeyDown and OnKeyUp, and Java reaches those overrides through the n_
	/// handlers below. DoNotGenerateAcw marks that the Java class already exists, so no Java
	/// wrapper is emitted for this type itself.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/dornerix/scankey/IKeyEventCallback$Stub", DoNotGenerateAcw=true)]
	[global::System.Runtime.Versioning.SupportedOSPlatform ("android26.0")]
	public abstract class KeyEventCallbackStub : global::Android.OS.Binder, global::Com.Dornerix.Scankey.IKeyEventCallback, global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.scankey']/class[@name='IKeyEventCallback.Stub']/method[@name='onKeyDown' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.RegisterAttribute ("onKeyDown", "(I)V", "GetOnKeyDown_IHandler")]
		public abstract void OnKeyDown (int p0);
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.scankey']/class[@name='IKeyEventCallback.Stub']/method[@name='onKeyUp' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.RegisterAttribute ("onKeyUp", "(I)V", "GetOnKeyUp_IHandler")]
		public abstract void OnKeyUp (int p0);

		/// <summary>
		/// Caches the JNI class and method lookups for the Java stub class. Every instance and
		/// static call in this class goes through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/dornerix/scankey/IKeyEventCallback$Stub", typeof (KeyEventCallbackStub));

		/// <summary>
		/// Raw JNI handle of the stub's Java class, exposed inside the assembly.
		/// </summary>
		internal static nint class_ref {
			get => _members.JniPeerType.PeerReference.Handle;
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get => _members;
		}

		/// <summary>
		/// ThresholdClass and ThresholdType identify the Java class and the managed type that this
		/// binding level answers for.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			get => _members.JniPeerType.PeerReference.Handle;
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get => _members.ManagedPeerType;
		}

		/// <summary>
		/// Used when the runtime wraps an existing Java object; transfer says whether this wrapper
		/// takes over the given reference.
		/// </summary>
		protected KeyEventCallbackStub (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.dornerix.scankey']/class[@name='IKeyEventCallback.Stub']/constructor[@name='IKeyEventCallback.Stub' and count(parameter)=0]"
		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe KeyEventCallbackStub () : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// The base call leaves Handle at zero, so a non-zero Handle means a Java-side
			// construction has already bound this managed object. Creating a second Java instance
			// would then split the peer pair.
			if (base.Handle != global::System.IntPtr.Zero)
				return;

			// GetType() is passed instead of the stub type, so a managed subclass is created as
			// its own Java class rather than as the abstract stub.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The handle is attached before FinishCreateInstance runs the Java constructor, so
			// calls back into managed code during construction find this object.
			SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Lazily created delegate for Java's asBinder. The Register attribute on AsBinder names
		/// GetAsBinderHandler as a string, so renaming the method breaks that lookup. The same
		/// pattern recurs for every cb_ field below.
		/// </summary>
		static global::System.Delegate? cb_asBinder;
		static global::System.Delegate GetAsBinderHandler ()
		{
			if (cb_asBinder == null)
				cb_asBinder = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_AsBinder));
			return cb_asBinder;
		}

		/// <summary>
		/// Entry point from Java. It finds the existing managed peer without taking ownership of
		/// native__this; the null-forgiving operator assumes that peer exists.
		/// </summary>
		static nint n_AsBinder (nint jnienv, nint native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scankey.KeyEventCallbackStub> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle turns the managed result into a new JNI local reference, which the
			// Java caller then owns.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.AsBinder ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.scankey']/class[@name='IKeyEventCallback.Stub']/method[@name='asBinder' and count(parameter)=0]"
		[global::Android.Runtime.RegisterAttribute ("asBinder", "()Landroid/os/IBinder;", "GetAsBinderHandler")]
		public virtual unsafe global::Android.OS.IBinder? AsBinder ()
		{
			// The id string is the Java method name plus its JNI signature: no arguments,
			// returning android.os.IBinder.
			const string __id = "asBinder.()Landroid/os/IBinder;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// TransferLocalRef hands the returned local reference to the wrapper, which releases
			// it.
			return global::Java.Lang.Object.GetObject<global::Android.OS.IBinder> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.scankey']/class[@name='IKeyEventCallback.Stub']/method[@name='asInterface' and count(parameter)=1 and parameter[1][@type='android.os.IBinder']]"
		[global::Android.Runtime.RegisterAttribute ("asInterface", "(Landroid/os/IBinder;)Lcom/dornerix/scankey/IKeyEventCallback;", "")]
		public 
		static unsafe global::Com.Dornerix.Scankey.IKeyEventCallback? AsInterface (global::Android.OS.IBinder? obj)
		{
			// Static Java call taking an IBinder and returning an IKeyEventCallback.
			const string __id = "asInterface.(Landroid/os/IBinder;)Lcom/dornerix/scankey/IKeyEventCallback;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null obj is sent as a zero handle. A non-null obj is cast to Java.Lang.Object,
				// so an IBinder implementation that does not derive from it throws
				// InvalidCastException.
				__args [0] = new global::Java.Interop.JniArgumentValue ((obj == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scankey.IKeyEventCallback> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps obj reachable until the Java call returns, so a finalizer cannot release
				// its handle while Java is still using it.
				global::System.GC.KeepAlive (obj);
			}
		}

		static global::System.Delegate? cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I;
		static global::System.Delegate GetOnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_IHandler ()
		{
			if (cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I == null)
				cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILLI_Z (n_OnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I));
			return cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I;
		}

		/// <summary>
		/// Inbound onTransact. data and reply are wrapped with DoNotTransfer because the Java
		/// caller still owns those Parcel references.
		/// </summary>
		static bool n_OnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I (nint jnienv, nint native__this, int code, nint native_data, nint native_reply, int flags)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scankey.KeyEventCallbackStub> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var data = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_data, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var reply = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_reply, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return __this.OnTransact (code, data, reply, flags);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.scankey']/class[@name='IKeyEventCallback.Stub']/method[@name='onTransact' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='android.os.Parcel'] and parameter[3][@type='android.os.Parcel'] and parameter[4][@type='int']]"
		[global::Android.Runtime.RegisterAttribute ("onTransact", "(ILandroid/os/Parcel;Landroid/os/Parcel;I)Z", "GetOnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_IHandler")]
		public virtual unsafe bool OnTransact (int code, global::Android.OS.Parcel? data, global::Android.OS.Parcel? reply, int flags)
		{
			// The signature reads: int code, Parcel data, Parcel reply, int flags, returning a
			// boolean. The argument slots below must follow that order.
			const string __id = "onTransact.(ILandroid/os/Parcel;Landroid/os/Parcel;I)Z";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				__args [0] = new global::Java.Interop.JniArgumentValue (code);
				// Null parcels are sent as zero handles; the cast to Java.Lang.Object applies as
				// in AsInterface.
				__args [1] = new global::Java.Interop.JniArgumentValue ((data == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
				__args [2] = new global::Java.Interop.JniArgumentValue ((reply == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) reply).Handle);
				__args [3] = new global::Java.Interop.JniArgumentValue (flags);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
				// Both parcels are kept reachable until the call returns, for the same reason as
				// in AsInterface.
				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (reply);
			}
		}

		/// <summary>
		/// Delegate for Java's onKeyDown(int), named as a string by the Register attribute on the
		/// abstract OnKeyDown.
		/// </summary>
		static global::System.Delegate? cb_onKeyDown_I;
		static global::System.Delegate GetOnKeyDown_IHandler ()
		{
			if (cb_onKeyDown_I == null)
				cb_onKeyDown_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_OnKeyDown_I));
			return cb_onKeyDown_I;
		}

		/// <summary>
		/// Java calls arrive here with the raw int and go to the subclass's override of OnKeyDown.
		/// </summary>
		static void n_OnKeyDown_I (nint jnienv, nint native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scankey.KeyEventCallbackStub> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.OnKeyDown (p0);
		}

		/// <summary>
		/// Delegate for Java's onKeyUp(int); it is built and used the same way as the onKeyDown
		/// one.
		/// </summary>
		static global::System.Delegate? cb_onKeyUp_I;
		static global::System.Delegate GetOnKeyUp_IHandler ()
		{
			if (cb_onKeyUp_I == null)
				cb_onKeyUp_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_OnKeyUp_I));
			return cb_onKeyUp_I;
		}

		/// <summary>
		/// Forwards Java's onKeyUp to the subclass override, the same way as n_OnKeyDown_I.
		/// </summary>
		static void n_OnKeyUp_I (nint jnienv, nint native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scankey.KeyEventCallbackStub> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.OnKeyUp (p0);
		}
	}
	/// <summary>
	/// Concrete subclass that wraps a Java stub object which has no managed peer of its own. The
	/// runtime needs it because KeyEventCallbackStub is abstract. Its overrides send calls back to
	/// Java instead of handling them in .NET.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/dornerix/scankey/IKeyEventCallback$Stub", DoNotGenerateAcw=true)]
	[global::System.Runtime.Versioning.SupportedOSPlatform ("android26.0")]
	internal class KeyEventCallbackStubInvoker : global::Com.Dornerix.Scankey.KeyEventCallbackStub {
		/// <summary>
		/// Only the handle constructor exists, so instances wrap an existing Java object and never
		/// create one.
		/// </summary>
		public KeyEventCallbackStubInvoker (nint handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Keyed to the invoker type, so the ThresholdType and JniPeerMembers reported here name
		/// this class rather than its base.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/dornerix/scankey/IKeyEventCallback$Stub", typeof (KeyEventCallbackStubInvoker));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get => _members;
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get => _members.ManagedPeerType;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.scankey']/class[@name='IKeyEventCallback.Stub']/method[@name='onKeyDown' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.RegisterAttribute ("onKeyDown", "(I)V", "GetOnKeyDown_IHandler")]
		public override unsafe void OnKeyDown (int p0)
		{
			// Signature "(I)V": one int argument, void result.
			const string __id = "onKeyDown.(I)V";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (p0);
			// Uses abstract-method dispatch because the Java method is abstract in the stub, so
			// the call resolves to the Java object's own implementation.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.scankey']/class[@name='IKeyEventCallback.Stub']/method[@name='onKeyUp' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.RegisterAttribute ("onKeyUp", "(I)V", "GetOnKeyUp_IHandler")]
		public override unsafe void OnKeyUp (int p0)
		{
			const string __id = "onKeyUp.(I)V";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (p0);
			// Same as OnKeyDown, but targets Java's onKeyUp.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}
	}
}
namespace Com.Dornerix.Scankey
{
	/// <summary>
	/// Wraps any Java object that implements the callback interface but has no managed peer, so
	/// .NET code can call it through IKeyEventCallback.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/dornerix/scankey/IKeyEventCallback", DoNotGenerateAcw=true)]
	[global::System.Runtime.Versioning.SupportedOSPlatform ("android26.0")]
	internal class IKeyEventCallbackInvoker : global::Java.Lang.Object, global::Com.Dornerix.Scankey.IKeyEventCallback, global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		/// <summary>
		/// Keyed to the interface itself; the object's concrete class is held separately in
		/// class_ref.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/dornerix/scankey/IKeyEventCallback", typeof (IKeyEventCallbackInvoker));

		/// <summary>
		/// Class handle of the interface, used only by Validate to check incoming handles.
		/// </summary>
		static nint java_class_ref {
			get => _members.JniPeerType.PeerReference.Handle;
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get => _members;
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			// Returns the wrapped object's concrete class, not the interface.
			get => class_ref;
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get => _members.ManagedPeerType;
		}

		/// <summary>
		/// Global reference to the wrapped object's concrete Java class. It is created in the
		/// constructor, released in Dispose, and the method IDs below are looked up against it.
		/// </summary>
		nint class_ref;

		/// <summary>
		/// Hides the inherited GetObject so callers get the result typed as IKeyEventCallback.
		/// </summary>
		public static new global::Com.Dornerix.Scankey.IKeyEventCallback? GetObject (nint handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scankey.IKeyEventCallback> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the constructor's base-call argument, so an object of the wrong class is
		/// rejected before any wrapper state exists.
		/// </summary>
		static nint Validate (nint handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new global::System.InvalidCastException ("Unable to convert instance of type '" + global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.dornerix.scankey.IKeyEventCallback'.");
			return handle;
		}

		/// <summary>
		/// The class reference is released before the base disposes the object handle.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != global::System.IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			// Zeroing after the delete makes a repeated Dispose skip the delete instead of freeing
			// the same reference twice.
			this.class_ref = global::System.IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IKeyEventCallbackInvoker (nint handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which is valid only in the current native
			// frame.
			nint local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (base.Handle);
			// Promoted to a global reference so it can outlive this call and serve later method
			// lookups.
			this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			// The local reference is freed at once so repeated wrapping does not use up
			// local-reference slots.
			global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Inbound delegate that the interface's Register attribute names, with this invoker's
		/// type, for onKeyDown.
		/// </summary>
		static global::System.Delegate? cb_onKeyDown_I;
		static global::System.Delegate GetOnKeyDown_IHandler ()
		{
			if (cb_onKeyDown_I == null)
				cb_onKeyDown_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_OnKeyDown_I));
			return cb_onKeyDown_I;
		}

		/// <summary>
		/// Finds the managed implementation of the interface for the Java object and forwards the
		/// key code.
		/// </summary>
		static void n_OnKeyDown_I (nint jnienv, nint native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scankey.IKeyEventCallback> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.OnKeyDown (p0);
		}

		/// <summary>
		/// Cached per instance rather than statically, because each wrapper may hold a different
		/// concrete class. Zero means not yet looked up.
		/// </summary>
		nint id_onKeyDown_I;
		public unsafe void OnKeyDown (int p0)
		{
			if (id_onKeyDown_I == global::System.IntPtr.Zero)
				id_onKeyDown_I = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "onKeyDown", "(I)V");
			global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
			__args [0] = new global::Android.Runtime.JValue (p0);
			// CallVoidMethod dispatches virtually on the Java object, so the object's own
			// onKeyDown runs.
			global::Android.Runtime.JNIEnv.CallVoidMethod (base.Handle, id_onKeyDown_I, __args);
		}

		static global::System.Delegate? cb_onKeyUp_I;
		static global::System.Delegate GetOnKeyUp_IHandler ()
		{
			if (cb_onKeyUp_I == null)
				cb_onKeyUp_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_OnKeyUp_I));
			return cb_onKeyUp_I;
		}

		/// <summary>
		/// Forwards Java's onKeyUp to the managed implementation, the same way as n_OnKeyDown_I.
		/// </summary>
		static void n_OnKeyUp_I (nint jnienv, nint native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scankey.IKeyEventCallback> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.OnKeyUp (p0);
		}

		/// <summary>
		/// Per-instance cache for the onKeyUp method ID, following the same rules as
		/// id_onKeyDown_I.
		/// </summary>
		nint id_onKeyUp_I;
		public unsafe void OnKeyUp (int p0)
		{
			if (id_onKeyUp_I == global::System.IntPtr.Zero)
				id_onKeyUp_I = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "onKeyUp", "(I)V");
			global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
			__args [0] = new global::Android.Runtime.JValue (p0);
			global::Android.Runtime.JNIEnv.CallVoidMethod (base.Handle, id_onKeyUp_I, __args);
		}

		static global::System.Delegate? cb_asBinder;
		static global::System.Delegate GetAsBinderHandler ()
		{
			if (cb_asBinder == null)
				cb_asBinder = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_AsBinder));
			return cb_asBinder;
		}

		static nint n_AsBinder (nint jnienv, nint native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scankey.IKeyEventCallback> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// The cast selects the AsBinder from the Android.OS.IInterface base interface.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (((global::Android.OS.IInterface) __this).AsBinder ());
		}

		/// <summary>
		/// Per-instance cache for the asBinder method ID, following the same rules as
		/// id_onKeyDown_I.
		/// </summary>
		nint id_asBinder;
		public unsafe global::Android.OS.IBinder? AsBinder ()
		{
			if (id_asBinder == global::System.IntPtr.Zero)
				id_asBinder = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "asBinder", "()Landroid/os/IBinder;");
			// CallObjectMethod returns a local reference; TransferLocalRef lets the wrapper own
			// and release it.
			return global::Java.Lang.Object.GetObject<global::Android.OS.IBinder> (global::Android.Runtime.JNIEnv.CallObjectMethod (base.Handle, id_asBinder), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}
	}
}
namespace Com.Dornerix.Scankey
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.dornerix.scankey']/class[@name='ScanKeyService']"
	[global::Android.Runtime.RegisterAttribute ("com/dornerix/scankey/ScanKeyService", DoNotGenerateAcw=true)]
	[global::System.Runtime.Versioning.SupportedOSPlatform ("android26.0")]
	public class ScanKeyService : global::Java.Lang.Object {
		/// <summary>
		/// Caches the JNI lookups for the Java ScanKeyService class; every call in this class uses
		/// it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/dornerix/scankey/ScanKeyService", typeof (ScanKeyService));

		internal static nint class_ref {
			get => _members.JniPeerType.PeerReference.Handle;
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get => _members;
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			get => _members.JniPeerType.PeerReference.Handle;
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get => _members.ManagedPeerType;
		}

		/// <summary>
		/// Protected handle constructor, so .NET code obtains the service through Instance and does
		/// not construct it.
		/// </summary>
		protected ScanKeyService (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Each read calls Java's static getInstance and wraps the returned local reference, taking
		/// ownership of it.
		/// </summary>
		public static unsafe global::Com.Dornerix.Scankey.ScanKeyService? Instance {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.scankey']/class[@name='ScanKeyService']/method[@name='getInstance' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getInstance", "()Lcom/dornerix/scankey/ScanKeyService;", "")]
			get =>
				global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scankey.ScanKeyService> (_members.StaticMethods.InvokeObjectMethod ("getInstance.()Lcom/dornerix/scankey/ScanKeyService;", null).Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate for Java's registerCallback, named as a string by the Register attribute on
		/// RegisterCallback.
		/// </summary>
		static global::System.Delegate? cb_registerCallback_Lcom_dornerix_scankey_IKeyEventCallback_Ljava_lang_String_;
		static global::System.Delegate GetRegisterCallback_Lcom_dornerix_scankey_IKeyEventCallback_Ljava_lang_String_Handler ()
		{
			if (cb_registerCallback_Lcom_dornerix_scankey_IKeyEventCallback_Ljava_lang_String_ == null)
				cb_registerCallback_Lcom_dornerix_scankey_IKeyEventCallback_Ljava_lang_String_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_V (n_RegisterCallback_Lcom_dornerix_scankey_IKeyEventCallback_Ljava_lang_String_));
			return cb_registerCallback_Lcom_dornerix_scankey_IKeyEventCallback_Ljava_lang_String_;
		}

		/// <summary>
		/// Inbound registerCallback. The callback is wrapped without taking ownership, and the
		/// cookie is copied into a .NET string.
		/// </summary>
		static void n_RegisterCallback_Lcom_dornerix_scankey_IKeyEventCallback_Ljava_lang_String_ (nint jnienv, nint native__this, nint native__callback, nint native_cookie)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scankey.ScanKeyService> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var callback = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scankey.IKeyEventCallback> (native__callback, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var cookie = global::Android.Runtime.JNIEnv.GetString (native_cookie, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.RegisterCallback (callback, cookie);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.scankey']/class[@name='ScanKeyService']/method[@name='registerCallback' and count(parameter)=2 and parameter[1][@type='com.dornerix.scankey.IKeyEventCallback'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("registerCallback", "(Lcom/dornerix/scankey/IKeyEventCallback;Ljava/lang/String;)V", "GetRegisterCallback_Lcom_dornerix_scankey_IKeyEventCallback_Ljava_lang_String_Handler")]
		public virtual unsafe void RegisterCallback (global::Com.Dornerix.Scankey.IKeyEventCallback? callback, string? cookie)
		{
			// Signature: an IKeyEventCallback and a String as arguments, void result.
			const string __id = "registerCallback.(Lcom/dornerix/scankey/IKeyEventCallback;Ljava/lang/String;)V";
			// The cookie becomes a new Java string local reference, which must be freed after the
			// call.
			nint native_cookie = global::Android.Runtime.JNIEnv.NewString (cookie);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// A null callback is sent as a zero handle. A non-null callback must derive from
				// Java.Lang.Object, as KeyEventCallbackStub does, or the cast throws
				// InvalidCastException.
				__args [0] = new global::Java.Interop.JniArgumentValue ((callback == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_cookie);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Runs even if the Java call throws, so the cookie's local reference is always
				// freed.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_cookie);
				// Keeps the callback reachable until Java has received its handle.
				global::System.GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// Delegate for Java's unregisterCallback, named by the Register attribute on
		/// UnregisterCallback.
		/// </summary>
		static global::System.Delegate? cb_unregisterCallback_Lcom_dornerix_scankey_IKeyEventCallback_;
		static global::System.Delegate GetUnregisterCallback_Lcom_dornerix_scankey_IKeyEventCallback_Handler ()
		{
			if (cb_unregisterCallback_Lcom_dornerix_scankey_IKeyEventCallback_ == null)
				cb_unregisterCallback_Lcom_dornerix_scankey_IKeyEventCallback_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_UnregisterCallback_Lcom_dornerix_scankey_IKeyEventCallback_));
			return cb_unregisterCallback_Lcom_dornerix_scankey_IKeyEventCallback_;
		}

		/// <summary>
		/// Inbound unregisterCallback; it wraps the callback without taking ownership and forwards
		/// it.
		/// </summary>
		static void n_UnregisterCallback_Lcom_dornerix_scankey_IKeyEventCallback_ (nint jnienv, nint native__this, nint native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scankey.ScanKeyService> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var callback = global::Java.Lang.Object.GetObject<global::Com.Dornerix.Scankey.IKeyEventCallback> (native__callback, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.UnregisterCallback (callback);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.scankey']/class[@name='ScanKeyService']/method[@name='unregisterCallback' and count(parameter)=1 and parameter[1][@type='com.dornerix.scankey.IKeyEventCallback']]"
		[global::Android.Runtime.Register ("unregisterCallback", "(Lcom/dornerix/scankey/IKeyEventCallback;)V", "GetUnregisterCallback_Lcom_dornerix_scankey_IKeyEventCallback_Handler")]
		public virtual unsafe void UnregisterCallback (global::Com.Dornerix.Scankey.IKeyEventCallback? callback)
		{
			// Signature: one IKeyEventCallback argument, void result.
			const string __id = "unregisterCallback.(Lcom/dornerix/scankey/IKeyEventCallback;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// Null and cast handling match RegisterCallback.
				__args [0] = new global::Java.Interop.JniArgumentValue ((callback == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the callback reachable until the Java call returns.
				global::System.GC.KeepAlive (callback);
			}
		}
	}
}

internal delegate bool _JniMarshal_PPILLI_Z (nint jnienv, nint klass, int p0, nint p1, nint p2, int p3);
internal delegate void _JniMarshal_PPI_V (nint jnienv, nint klass, int p0);
internal delegate void _JniMarshal_PPLL_V (nint jnienv, nint klass, nint p0, nint p1);
internal delegate void _JniMarshal_PPL_V (nint jnienv, nint klass, nint p0);
internal delegate nint _JniMarshal_PP_L (nint jnienv, nint klass);

namespace Com.Dornerix.Scankey
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.dornerix.scankey']/interface[@name='IKeyEventCallback']"
	[global::Android.Runtime.Register ("com/dornerix/scankey/IKeyEventCallback", "", "Com.Dornerix.Scankey.IKeyEventCallbackInvoker")]
	[global::System.Runtime.Versioning.SupportedOSPlatform ("android26.0")]
	public interface IKeyEventCallback : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.scankey']/interface[@name='IKeyEventCallback']/method[@name='onKeyDown' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("onKeyDown", "(I)V", "GetOnKeyDown_IHandler:Com.Dornerix.Scankey.IKeyEventCallbackInvoker, DornerixScanKeyBidingLib")]
		void OnKeyDown (int p0);
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.scankey']/interface[@name='IKeyEventCallback']/method[@name='onKeyUp' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("onKeyUp", "(I)V", "GetOnKeyUp_IHandler:Com.Dornerix.Scankey.IKeyEventCallbackInvoker, DornerixScanKeyBidingLib")]
		void OnKeyUp (int p0);
	}
}
