/*
 * Binds a Java listener with one callback, onNotificationRendered, which passes a single boolean.
 */
using System;
using Android.Runtime;

namespace Com.Evvador.Android.Sdk.Interfaces {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evvador.android.sdk.interfaces']/interface[@name='NotificationRenderedListener']"
	[Register ("com/evvador/android/sdk/interfaces/NotificationRenderedListener", "", "Com.Evvador.Android.Sdk.Interfaces.INotificationRenderedListenerInvoker")]
	public partial interface INotificationRenderedListener : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// The signature (Z)V means the lone argument is a Java boolean, mapped to bool, and
		/// nothing is returned.
		/// </summary>
		[Register ("onNotificationRendered", "(Z)V", "GetOnNotificationRendered_ZHandler:Com.Evvador.Android.Sdk.Interfaces.INotificationRenderedListenerInvoker, EvvaDor.Bindings.Android")]
		void OnNotificationRendered (bool p0);

	}
}
