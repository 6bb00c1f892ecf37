/*
 * Binds a Java listener through which a push provider reports a new token together with its push
 * type.
 */
using System;
using Android.Runtime;

namespace Com.Evvador.Android.Sdk.Pushnotification {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evvador.android.sdk.pushnotification']/interface[@name='CTPushProviderListener']"
	[Register ("com/evvador/android/sdk/pushnotification/CTPushProviderListener", "", "Com.Evvador.Android.Sdk.Pushnotification.ICTPushProviderListenerInvoker")]
	public partial interface ICTPushProviderListener : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// In the signature, PushConstants$PushType is a nested Java type, which C# flattens to
		/// PushConstantsPushType; both the token and the type are nullable here.
		/// </summary>
		[Register ("onNewToken", "(Ljava/lang/String;Lcom/evvador/android/sdk/pushnotification/PushConstants$PushType;)V", "GetOnNewToken_Ljava_lang_String_Lcom_evvador_android_sdk_pushnotification_PushConstants_PushType_Handler:Com.Evvador.Android.Sdk.Pushnotification.ICTPushProviderListenerInvoker, EvvaDor.Bindings.Android")]
		void OnNewToken (string? p0, global::Com.Evvador.Android.Sdk.Pushnotification.PushConstantsPushType? p1);

	}
}
