/*
 * Binds a generic Java failure callback; its type parameter, named TResult, survives only in the
 * JavaTypeParameters attribute.
 */
using System;
using Android.Runtime;

namespace Com.Evvador.Android.Sdk.Task {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evvador.android.sdk.task']/interface[@name='OnFailureListener']"
	[Register ("com/evvador/android/sdk/task/OnFailureListener", "", "Com.Evvador.Android.Sdk.Task.IOnFailureListenerInvoker")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"TResult"})]
	public partial interface IOnFailureListener : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		// Because TResult is erased, the failure value comes through as Java.Lang.Object and must
		// be cast by the implementation.
		[Register ("onFailure", "(Ljava/lang/Object;)V", "GetOnFailure_Ljava_lang_Object_Handler:Com.Evvador.Android.Sdk.Task.IOnFailureListenerInvoker, EvvaDor.Bindings.Android")]
		void OnFailure (global::Java.Lang.Object? p0);

	}
}
