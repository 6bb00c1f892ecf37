/*
 * Binds a Java push-provider interface whose single method unregisters push for a given Context.
 */
using System;
using Android.Runtime;

namespace Com.Evvador.Android.Sdk.Pushnotification {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evvador.android.sdk.pushnotification']/interface[@name='UnregistrableCTPushProvider']"
	[Register ("com/evvador/android/sdk/pushnotification/UnregistrableCTPushProvider", "", "Com.Evvador.Android.Sdk.Pushnotification.IUnregistrableCTPushProviderInvoker")]
	public partial interface IUnregistrableCTPushProvider : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// Takes only a Context and returns void, so success or failure is not reported through
		/// this call.
		/// </summary>
		[Register ("unregisterPush", "(Landroid/content/Context;)V", "GetUnregisterPush_Landroid_content_Context_Handler:Com.Evvador.Android.Sdk.Pushnotification.IUnregistrableCTPushProviderInvoker, EvvaDor.Bindings.Android")]
		void UnregisterPush (global::Android.Content.Context? p0);

	}
}
