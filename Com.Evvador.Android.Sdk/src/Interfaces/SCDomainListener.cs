/*
 * Binds a Java listener with a pair of callbacks: one carries a domain string when it is
 * available, and one takes no arguments when it is not.
 */
using System;
using Android.Runtime;

namespace Com.Evvador.Android.Sdk.Interfaces {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evvador.android.sdk.interfaces']/interface[@name='SCDomainListener']"
	[Register ("com/evvador/android/sdk/interfaces/SCDomainListener", "", "Com.Evvador.Android.Sdk.Interfaces.ISCDomainListenerInvoker")]
	public partial interface ISCDomainListener : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// The domain arrives as a nullable string, so an implementation has to allow for null.
		/// </summary>
		[Register ("onSCDomainAvailable", "(Ljava/lang/String;)V", "GetOnSCDomainAvailable_Ljava_lang_String_Handler:Com.Evvador.Android.Sdk.Interfaces.ISCDomainListenerInvoker, EvvaDor.Bindings.Android")]
		void OnSCDomainAvailable (string? p0);

		/// <summary>
		/// The signature ()V means no arguments and no result, so the implementation learns only
		/// that the unavailable case occurred.
		/// </summary>
		[Register ("onSCDomainUnavailable", "()V", "GetOnSCDomainUnavailableHandler:Com.Evvador.Android.Sdk.Interfaces.ISCDomainListenerInvoker, EvvaDor.Bindings.Android")]
		void OnSCDomainUnavailable ();

	}
}
