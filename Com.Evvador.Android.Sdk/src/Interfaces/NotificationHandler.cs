/*
 * Binds the base notification handler, whose two boolean callbacks deliver incoming messages and
 * new push tokens from Java; IActionButtonClickHandler extends it.
 */
using System;
using Android.Runtime;

namespace Com.Evvador.Android.Sdk.Interfaces {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evvador.android.sdk.interfaces']/interface[@name='NotificationHandler']"
	[Register ("com/evvador/android/sdk/interfaces/NotificationHandler", "", "Com.Evvador.Android.Sdk.Interfaces.INotificationHandlerInvoker")]
	public partial interface INotificationHandler : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// The Z at the end of the signature maps the Java boolean result to bool; the String after
		/// the Bundle arrives as a nullable C# string.
		/// </summary>
		[Register ("onMessageReceived", "(Landroid/content/Context;Landroid/os/Bundle;Ljava/lang/String;)Z", "GetOnMessageReceived_Landroid_content_Context_Landroid_os_Bundle_Ljava_lang_String_Handler:Com.Evvador.Android.Sdk.Interfaces.INotificationHandlerInvoker, EvvaDor.Bindings.Android")]
		bool OnMessageReceived (global::Android.Content.Context? p0, global::Android.OS.Bundle? p1, string? p2);

		/// <summary>
		/// Shares the Java name onNewToken with ICTPushProviderListener, but here it takes a
		/// Context and two strings and returns a boolean, so the JNI signatures and handler names
		/// differ.
		/// </summary>
		[Register ("onNewToken", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)Z", "GetOnNewToken_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Handler:Com.Evvador.Android.Sdk.Interfaces.INotificationHandlerInvoker, EvvaDor.Bindings.Android")]
		bool OnNewToken (global::Android.Content.Context? p0, string? p1, string? p2);

	}
}
