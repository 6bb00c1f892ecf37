/*
 * Binds a Java listener for profile sync callbacks; the Obsolete attribute has no error flag, so
 * C# uses of this interface raise a warning but still build.
 */
using System;
using Android.Runtime;

namespace Com.Evvador.Android.Sdk {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evvador.android.sdk']/interface[@name='SyncListener']"
	[Obsolete ("This class is obsoleted in this android platform")]
	[Register ("com/evvador/android/sdk/SyncListener", "", "Com.Evvador.Android.Sdk.ISyncListenerInvoker")]
	public partial interface ISyncListener : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// The updated profile data arrives as an org.json JSONObject, bound as Org.Json.JSONObject
		/// and nullable here.
		/// </summary>
		[Register ("profileDataUpdated", "(Lorg/json/JSONObject;)V", "GetProfileDataUpdated_Lorg_json_JSONObject_Handler:Com.Evvador.Android.Sdk.ISyncListenerInvoker, EvvaDor.Bindings.Android")]
		void ProfileDataUpdated (global::Org.Json.JSONObject? p0);

		/// <summary>
		/// Receives a single nullable string when the Java side calls profileDidInitialize.
		/// </summary>
		[Register ("profileDidInitialize", "(Ljava/lang/String;)V", "GetProfileDidInitialize_Ljava_lang_String_Handler:Com.Evvador.Android.Sdk.ISyncListenerInvoker, EvvaDor.Bindings.Android")]
		void ProfileDidInitialize (string? p0);

	}
}
