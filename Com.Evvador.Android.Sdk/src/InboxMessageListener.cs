/*
 * Lets managed code receive inbox item clicks from Java through a single callback.
 */
using System;
using Android.Runtime;

namespace Com.Evvador.Android.Sdk {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evvador.android.sdk']/interface[@name='InboxMessageListener']"
	[Register ("com/evvador/android/sdk/InboxMessageListener", "", "Com.Evvador.Android.Sdk.IInboxMessageListenerInvoker")]
	public partial interface IInboxMessageListener : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// The parameter type sits in the Inbox namespace while this interface is in the root
		/// namespace, so the JNI signature must keep the inbox/CTInboxMessage path.
		/// </summary>
		[Register ("onInboxItemClicked", "(Lcom/evvador/android/sdk/inbox/CTInboxMessage;)V", "GetOnInboxItemClicked_Lcom_evvador_android_sdk_inbox_CTInboxMessage_Handler:Com.Evvador.Android.Sdk.IInboxMessageListenerInvoker, EvvaDor.Bindings.Android")]
		void OnInboxItemClicked (global::Com.Evvador.Android.Sdk.Inbox.CTInboxMessage? p0);

	}
}
