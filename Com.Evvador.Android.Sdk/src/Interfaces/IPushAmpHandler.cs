/*
 * Binds a generic Java handler that processes a PushAmp payload with a Context; as in
 * INotificationParser, its Java type parameter T survives only in the JavaTypeParameters
 * attribute.
 */
using System;
using Android.Runtime;

namespace Com.Evvador.Android.Sdk.Interfaces {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evvador.android.sdk.interfaces']/interface[@name='IPushAmpHandler']"
	[Register ("com/evvador/android/sdk/interfaces/IPushAmpHandler", "", "Com.Evvador.Android.Sdk.Interfaces.IPushAmpHandlerInvoker")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	public partial interface IPushAmpHandler : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		// The payload is typed Java.Lang.Object because T is erased, and the void return means the
		// handler reports nothing back through this call.
		[Register ("processPushAmp", "(Landroid/content/Context;Ljava/lang/Object;)V", "GetProcessPushAmp_Landroid_content_Context_Ljava_lang_Object_Handler:Com.Evvador.Android.Sdk.Interfaces.IPushAmpHandlerInvoker, EvvaDor.Bindings.Android")]
		void ProcessPushAmp (global::Android.Content.Context? p0, global::Java.Lang.Object? p1);

	}
}
