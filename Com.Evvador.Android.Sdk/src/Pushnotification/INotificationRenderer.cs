/*
 * Binds the Java notification renderer, which turns a push payload Bundle into a displayed
 * notification. Its getters read the title, message and collapse key from the Bundle.
 * RenderNotification receives a NotificationCompat.Builder plus the instance config and an int,
 * and returns a Builder. Every member's Register attribute ties the C# name to the Java method and
 * its JNI signature, and names the handler on the renderer invoker that relays Java calls to a
 * managed implementation.
 */
using System;
using Android.Runtime;

namespace Com.Evvador.Android.Sdk.Pushnotification {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evvador.android.sdk.pushnotification']/interface[@name='INotificationRenderer']"
	[Register ("com/evvador/android/sdk/pushnotification/INotificationRenderer", "", "Com.Evvador.Android.Sdk.Pushnotification.INotificationRendererInvoker")]
	public partial interface INotificationRenderer : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// Java's getActionButtonIconKey takes no arguments, so it becomes a read-only string
		/// property rather than a method.
		/// </summary>
		string? ActionButtonIconKey {
			[Register ("getActionButtonIconKey", "()Ljava/lang/String;", "GetGetActionButtonIconKeyHandler:Com.Evvador.Android.Sdk.Pushnotification.INotificationRendererInvoker, EvvaDor.Bindings.Android")]
			get;
		}

		/// <summary>
		/// Returns Java.Lang.Object rather than a string because the JNI signature declares
		/// java/lang/Object; callers cast to whatever type the Java side returns.
		/// </summary>
		[Register ("getCollapseKey", "(Landroid/os/Bundle;)Ljava/lang/Object;", "GetGetCollapseKey_Landroid_os_Bundle_Handler:Com.Evvador.Android.Sdk.Pushnotification.INotificationRendererInvoker, EvvaDor.Bindings.Android")]
		global::Java.Lang.Object? GetCollapseKey (global::Android.OS.Bundle? p0);

		/// <summary>
		/// Unlike GetTitle, the message getter takes only the Bundle and no Context.
		/// </summary>
		[Register ("getMessage", "(Landroid/os/Bundle;)Ljava/lang/String;", "GetGetMessage_Landroid_os_Bundle_Handler:Com.Evvador.Android.Sdk.Pushnotification.INotificationRendererInvoker, EvvaDor.Bindings.Android")]
		string? GetMessage (global::Android.OS.Bundle? p0);

		/// <summary>
		/// Takes the Bundle first and the Context second, the reverse of SetSmallIcon, which puts
		/// its int before the Context.
		/// </summary>
		[Register ("getTitle", "(Landroid/os/Bundle;Landroid/content/Context;)Ljava/lang/String;", "GetGetTitle_Landroid_os_Bundle_Landroid_content_Context_Handler:Com.Evvador.Android.Sdk.Pushnotification.INotificationRendererInvoker, EvvaDor.Bindings.Android")]
		string? GetTitle (global::Android.OS.Bundle? p0, global::Android.Content.Context? p1);

		[Register ("renderNotification", "(Landroid/os/Bundle;Landroid/content/Context;Landroidx/core/app/NotificationCompat$Builder;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;I)Landroidx/core/app/NotificationCompat$Builder;", "GetRenderNotification_Landroid_os_Bundle_Landroid_content_Context_Landroidx_core_app_NotificationCompat_Builder_Lcom_evvador_android_sdk_EvvaDorInstanceConfig_IHandler:Com.Evvador.Android.Sdk.Pushnotification.INotificationRendererInvoker, EvvaDor.Bindings.Android")]
		global::AndroidX.Core.App.NotificationCompat.Builder? RenderNotification (global::Android.OS.Bundle? p0, global::Android.Content.Context? p1, global::AndroidX.Core.App.NotificationCompat.Builder? p2, global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig? p3, int p4);

		/// <summary>
		/// The signature (ILandroid/content/Context;)V puts the int before the Context and returns
		/// nothing.
		/// </summary>
		[Register ("setSmallIcon", "(ILandroid/content/Context;)V", "GetSetSmallIcon_ILandroid_content_Context_Handler:Com.Evvador.Android.Sdk.Pushnotification.INotificationRendererInvoker, EvvaDor.Bindings.Android")]
		void SetSmallIcon (int p0, global::Android.Content.Context? p1);

	}
}
