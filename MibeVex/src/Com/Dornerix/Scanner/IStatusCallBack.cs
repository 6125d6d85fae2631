/*
 * Declares a managed interface bound to the Java interface com/dornerix/scanner/StatusCallBack,
 * whose one method receives two ints.
 */
using System;
using Android.Runtime;

namespace Com.Dornerix.Scanner {
	/// <summary>
	/// The connector on OnStatusCallBack names a handler on IStatusCallBackInvoker in assembly
	/// MibeVex, so both names must stay in step.
	/// </summary>
	[global::Android.Runtime.Register ("com/dornerix/scanner/StatusCallBack", "", "Com.Dornerix.Scanner.IStatusCallBackInvoker")]
	public interface IStatusCallBack : global::Android.Runtime.IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.scanner']/interface[@name='StatusCallBack']/method[@name='onStatusCallBack' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("onStatusCallBack", "(II)V", "GetOnStatusCallBack_IIHandler:Com.Dornerix.Scanner.IStatusCallBackInvoker, MibeVex")]
		void OnStatusCallBack (int p0, int p1);

	}
}
