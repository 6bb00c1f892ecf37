/*
 * Binds a Java handler for notification action-button taps; because it extends
 * INotificationHandler, an implementation must also supply the message and token callbacks.
 */
using Android.Runtime;

namespace Com.Evvador.Android.Sdk.Interfaces {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evvador.android.sdk.interfaces']/interface[@name='ActionButtonClickHandler']"
	[Register ("com/evvador/android/sdk/interfaces/ActionButtonClickHandler", "", "Com.Evvador.Android.Sdk.Interfaces.IActionButtonClickHandlerInvoker")]
	public partial interface IActionButtonClickHandler : INotificationHandler {

		[Register ("onActionButtonClick", "(Landroid/content/Context;Landroid/os/Bundle;I)Z", "GetOnActionButtonClick_Landroid_content_Context_Landroid_os_Bundle_IHandler:Com.Evvador.Android.Sdk.Interfaces.IActionButtonClickHandlerInvoker, EvvaDor.Bindings.Android")]
		bool OnActionButtonClick (global::Android.Content.Context? p0, global::Android.OS.Bundle? p1, int p2);

	}
}
