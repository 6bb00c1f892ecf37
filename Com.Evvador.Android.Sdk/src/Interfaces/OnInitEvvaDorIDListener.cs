/*
 * Binds a Java listener with one callback that delivers an ID string to managed code.
 */
using System;
using Android.Runtime;

namespace Com.Evvador.Android.Sdk.Interfaces {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evvador.android.sdk.interfaces']/interface[@name='OnInitEvvaDorIDListener']"
	[Register ("com/evvador/android/sdk/interfaces/OnInitEvvaDorIDListener", "", "Com.Evvador.Android.Sdk.Interfaces.IOnInitEvvaDorIDListenerInvoker")]
	public partial interface IOnInitEvvaDorIDListener : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// Unlike the other string parameters in these bindings, p0 carries no ? annotation, so
		/// nullable analysis treats it as non-null even though a Java String can be null.
		/// </summary>
		[Register ("onInitEvvaDorID", "(Ljava/lang/String;)V", "GetOnInitEvvaDorID_Ljava_lang_String_Handler:Com.Evvador.Android.Sdk.Interfaces.IOnInitEvvaDorIDListenerInvoker, EvvaDor.Bindings.Android")]
		void OnInitEvvaDorID (string p0);

	}
}
