using System;
using Android.Runtime;

namespace Com.Dornerix.Scanner {
	/// <summary>
	/// The third Register argument names the invoker that wraps Java-side implementations. The
	/// method's connector must name a handler on that invoker in assembly MibeVex.
	/// </summary>
	[global::Android.Runtime.Register ("com/dornerix/scanner/DecodeInfoCallBack", "", "Com.Dornerix.Scanner.IDecodeInfoCallBackInvoker")]
	public interface IDecodeInfoCallBack : global::Android.Runtime.IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dornerix.scanner']/interface[@name='DecodeInfoCallBack']/method[@name='onDecodeComplete' and count(parameter)=1 and parameter[1][@type='com.dornerix.scanner.DecodeInfo']]"
		[global::Android.Runtime.Register ("onDecodeComplete", "(Lcom/dornerix/scanner/DecodeInfo;)V", "GetOnDecodeComplete_Lcom_dornerix_scanner_DecodeInfo_Handler:Com.Dornerix.Scanner.IDecodeInfoCallBackInvoker, MibeVex")]
		void OnDecodeComplete (global::Com.Dornerix.Scanner.DecodeInfo p0);

	}
}
