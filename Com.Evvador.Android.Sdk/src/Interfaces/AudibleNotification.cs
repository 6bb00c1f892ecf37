/*
 * Binds a Java hook for setting a notification's sound. Java hands over a
 * NotificationCompat.Builder together with the Context, the payload Bundle and the instance
 * config, and takes back a Builder.
 */
using System;
using Android.Runtime;

namespace Com.Evvador.Android.Sdk.Interfaces {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evvador.android.sdk.interfaces']/interface[@name='AudibleNotification']"
	[Register ("com/evvador/android/sdk/interfaces/AudibleNotification", "", "Com.Evvador.Android.Sdk.Interfaces.IAudibleNotificationInvoker")]
	public partial interface IAudibleNotification : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// The return type is the Builder itself, so the Java caller continues with whatever
		/// builder the implementation returns. The $ in NotificationCompat$Builder is the JNI form
		/// of Java's nested class name, matching the C# nested type NotificationCompat.Builder.
		/// </summary>
		[Register ("setSound", "(Landroid/content/Context;Landroid/os/Bundle;Landroidx/core/app/NotificationCompat$Builder;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;)Landroidx/core/app/NotificationCompat$Builder;", "GetSetSound_Landroid_content_Context_Landroid_os_Bundle_Landroidx_core_app_NotificationCompat_Builder_Lcom_evvador_android_sdk_EvvaDorInstanceConfig_Handler:Com.Evvador.Android.Sdk.Interfaces.IAudibleNotificationInvoker, EvvaDor.Bindings.Android")]
		global::AndroidX.Core.App.NotificationCompat.Builder? SetSound (global::Android.Content.Context? p0, global::Android.OS.Bundle? p1, global::AndroidX.Core.App.NotificationCompat.Builder? p2, global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig? p3);

	}
}
