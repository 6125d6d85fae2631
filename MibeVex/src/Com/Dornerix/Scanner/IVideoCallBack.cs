/*
 * Binds the Java interface com/dornerix/scanner/VideoCallBack: implementers receive two ints and a
 * byte array and return a bool, matching the JNI signature (II[B)Z.
 */
using System;
using Android.Runtime;

namespace Com.Dornerix.Scanner {
	/// <summary>
	/// Java-side implementations are wrapped by IVideoCallBackInvoker, which is named both here and
	/// in the method's connector.
	/// </summary>
	[global::Android.Runtime.Register ("com/dornerix/scanner/VideoCallBack", "", "Com.Dornerix.Scanner.IVideoCallBackInvoker")]
	public interface IVideoCallBack : global::Android.Runtime.IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.scanner']/interface[@name='VideoCallBack']/method[@name='onVideoCallBack' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='byte[]']]"
		[global::Android.Runtime.Register ("onVideoCallBack", "(II[B)Z", "GetOnVideoCallBack_IIarrayBHandler:Com.Dornerix.Scanner.IVideoCallBackInvoker, MibeVex")]
		bool OnVideoCallBack (int p0, int p1, byte[] p2);

	}
}
