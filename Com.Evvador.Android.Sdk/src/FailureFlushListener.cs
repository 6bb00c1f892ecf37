/*
 * Exposes the Java FailureFlushListener interface to C# so a managed object can receive its one
 * failureFlush callback; the Register attribute names the Java type and the invoker class that
 * wraps Java-side implementations.
 */
using System;
using Android.Runtime;

namespace Com.Evvador.Android.Sdk {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evvador.android.sdk']/interface[@name='FailureFlushListener']"
	[Register ("com/evvador/android/sdk/FailureFlushListener", "", "Com.Evvador.Android.Sdk.IFailureFlushListenerInvoker")]
	public partial interface IFailureFlushListener : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// The JNI signature (Landroid/content/Context;)V means one Context argument and a void
		/// return; the connector string names the handler that routes Java calls into this method.
		/// </summary>
		[Register ("failureFlush", "(Landroid/content/Context;)V", "GetFailureFlush_Landroid_content_Context_Handler:Com.Evvador.Android.Sdk.IFailureFlushListenerInvoker, EvvaDor.Bindings.Android")]
		void FailureFlush (global::Android.Content.Context? p0);

	}
}
