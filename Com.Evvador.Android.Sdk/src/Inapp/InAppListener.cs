/*
 * Binds the Java in-app listener so managed code is told when an in-app notification is shown,
 * clicked or dismissed. Each method's Register attribute gives a JNI signature that must match the
 * Java method exactly. It also gives a connector naming the static handler on the invoker type,
 * which turns a Java call into a call on the managed implementation. All three callbacks pass the
 * CTInAppNotification, but only dismissal also receives a Context.
 */
using System;
using Android.Runtime;
using System.Collections.Generic;

namespace Com.Evvador.Android.Sdk.Inapp {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evvador.android.sdk.inapp']/interface[@name='InAppListener']"
	[Register ("com/evvador/android/sdk/inapp/InAppListener", "", "Com.Evvador.Android.Sdk.Inapp.IInAppListenerInvoker")]
	public partial interface IInAppListener : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// The JNI signature names java.util.HashMap for the third argument, while C# exposes
		/// IDictionary&lt;string, string&gt;; a change on either side must keep both key and value
		/// as strings.
		/// </summary>
		[Register ("inAppNotificationDidClick", "(Lcom/evvador/android/sdk/inapp/CTInAppNotification;Landroid/os/Bundle;Ljava/util/HashMap;)V", "GetInAppNotificationDidClick_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_Ljava_util_HashMap_Handler:Com.Evvador.Android.Sdk.Inapp.IInAppListenerInvoker, EvvaDor.Bindings.Android")]
		void InAppNotificationDidClick (global::Com.Evvador.Android.Sdk.Inapp.CTInAppNotification? p0, global::Android.OS.Bundle? p1, global::System.Collections.Generic.IDictionary<string, string>? p2);

		/// <summary>
		/// Argument order differs from the other two callbacks: the Context comes first, then the
		/// notification, then the Bundle.
		/// </summary>
		[Register ("inAppNotificationDidDismiss", "(Landroid/content/Context;Lcom/evvador/android/sdk/inapp/CTInAppNotification;Landroid/os/Bundle;)V", "GetInAppNotificationDidDismiss_Landroid_content_Context_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_Handler:Com.Evvador.Android.Sdk.Inapp.IInAppListenerInvoker, EvvaDor.Bindings.Android")]
		void InAppNotificationDidDismiss (global::Android.Content.Context? p0, global::Com.Evvador.Android.Sdk.Inapp.CTInAppNotification? p1, global::Android.OS.Bundle? p2);

		/// <summary>
		/// The signature ends in V, so the show callback returns nothing to Java.
		/// </summary>
		[Register ("inAppNotificationDidShow", "(Lcom/evvador/android/sdk/inapp/CTInAppNotification;Landroid/os/Bundle;)V", "GetInAppNotificationDidShow_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_Handler:Com.Evvador.Android.Sdk.Inapp.IInAppListenerInvoker, EvvaDor.Bindings.Android")]
		void InAppNotificationDidShow (global::Com.Evvador.Android.Sdk.Inapp.CTInAppNotification? p0, global::Android.OS.Bundle? p1);

	}
}
