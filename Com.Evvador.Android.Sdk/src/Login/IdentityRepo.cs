/*
 * Binds a Java identity repository that managed code can query for its IdentitySet, or ask whether
 * a given identity string is present.
 */
using System;
using Android.Runtime;

namespace Com.Evvador.Android.Sdk.Login {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evvador.android.sdk.login']/interface[@name='IdentityRepo']"
	[Register ("com/evvador/android/sdk/login/IdentityRepo", "", "Com.Evvador.Android.Sdk.Login.IIdentityRepoInvoker")]
	public partial interface IIdentityRepo : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// Java's getIdentitySet getter is surfaced as a read-only C# property; the property shares
		/// its name with its type, which C# allows.
		/// </summary>
		IdentitySet? IdentitySet {
			[Register ("getIdentitySet", "()Lcom/evvador/android/sdk/login/IdentitySet;", "GetGetIdentitySetHandler:Com.Evvador.Android.Sdk.Login.IIdentityRepoInvoker, EvvaDor.Bindings.Android")]
			get;
		}

		/// <summary>
		/// Takes one Java String and returns Z, a Java boolean mapped to bool.
		/// </summary>
		[Register ("hasIdentity", "(Ljava/lang/String;)Z", "GetHasIdentity_Ljava_lang_String_Handler:Com.Evvador.Android.Sdk.Login.IIdentityRepoInvoker, EvvaDor.Bindings.Android")]
		bool HasIdentity (string? p0);

	}
}
