/*
 * Binds the Java class com/evvador/android/sdk/response/DisplayUnitResponse to a .NET subclass of
 * EvvaDorResponse. Calls from managed code go out through JNI: the public constructor and
 * ProcessResponse pack their arguments into JniArgumentValue arrays and invoke Java through the
 * shared static _members table. Calls also come in from Java: the runtime registers the cached
 * n_ProcessResponse delegate, so Java can reach a managed override. Two things keep one Java
 * object paired with one managed wrapper: the Handle check at the top of the constructor, and the
 * fixed order start, take handle, finish.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Evvador.Android.Sdk.Response
{
	/// <java-name>
	/// com/evvador/android/sdk/response/DisplayUnitResponse
	/// </java-name>
	[global::Android.Runtime.Register ("com/evvador/android/sdk/response/DisplayUnitResponse", DoNotGenerateAcw=true)]
	public class DisplayUnitResponse : global::Com.Evvador.Android.Sdk.Response.EvvaDorResponse {
		/// <summary>
		/// Resolves and caches this Java class and its method IDs by signature string. Every JNI
		/// call below goes through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/response/DisplayUnitResponse", typeof (DisplayUnitResponse));

		/// <summary>
		/// Hides the base class_ref, so code asking this type for its JNI class gets this Java
		/// class rather than the one for EvvaDorResponse.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Inherited JNI calls read this property, so returning _members makes them resolve against
		/// this Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object. The runtime uses it when a Java handle must be surfaced
		/// as this type.
		/// </summary>
		protected DisplayUnitResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evvador.android.sdk.response']/class[@name='DisplayUnitResponse']/constructor[@name='DisplayUnitResponse' and count(parameter)=4 and parameter[1][@type='com.evvador.android.sdk.response.EvvaDorResponse'] and parameter[2][@type='com.evvador.android.sdk.EvvaDorInstanceConfig'] and parameter[3][@type='com.evvador.android.sdk.BaseCallbackManager'] and parameter[4][@type='com.evvador.android.sdk.ControllerManager']]"
		[Register (".ctor", "(Lcom/evvador/android/sdk/response/EvvaDorResponse;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/BaseCallbackManager;Lcom/evvador/android/sdk/ControllerManager;)V", "")]
		public unsafe DisplayUnitResponse (global::Com.Evvador.Android.Sdk.Response.EvvaDorResponse evvaDorResponse, global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig config, global::Com.Evvador.Android.Sdk.BaseCallbackManager callbackManager, global::Com.Evvador.Android.Sdk.ControllerManager controllerManager) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when Java created the object first and the runtime is now
			// attaching this managed peer. In that case no second Java object may be made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// A null managed argument becomes IntPtr.Zero, which Java receives as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((evvaDorResponse == null) ? IntPtr.Zero : ((global::Java.Lang.Object) evvaDorResponse).Handle);
				__args [1] = new JniArgumentValue ((config == null) ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
				__args [2] = new JniArgumentValue ((callbackManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callbackManager).Handle);
				__args [3] = new JniArgumentValue ((controllerManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) controllerManager).Handle);
				// The descriptor must match the four parameters of the Java constructor exactly.
				// Passing GetType() lets a managed subclass be created as its own Java type.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evvador/android/sdk/response/EvvaDorResponse;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/BaseCallbackManager;Lcom/evvador/android/sdk/ControllerManager;)V", GetType (), __args);
				// The returned local reference is taken before FinishCreateInstance, so the
				// pairing already exists if the Java constructor calls back into managed code.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/evvador/android/sdk/response/EvvaDorResponse;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/BaseCallbackManager;Lcom/evvador/android/sdk/ControllerManager;)V", this, __args);
			} finally {
				// Keeps the argument wrappers reachable until Java returns, so their handles in
				// __args stay valid.
				global::System.GC.KeepAlive (evvaDorResponse);
				global::System.GC.KeepAlive (config);
				global::System.GC.KeepAlive (callbackManager);
				global::System.GC.KeepAlive (controllerManager);
			}
		}
		static Delegate cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on ProcessResponse. The runtime calls it when a managed
		/// subclass is registered, and it builds the delegate only once.
		/// </summary>
		static Delegate GetProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_Handler ()
		{
			if (cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ == null)
				cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_ProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_);
			return cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_;
		}

		static void n_ProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_response, IntPtr native_stringBody, IntPtr native_context)
		{
			// Uses DoNotTransfer because JNI owns these local references for the duration of the
			// call, so the wrappers must not free them.
			global::Com.Evvador.Android.Sdk.Response.DisplayUnitResponse __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Response.DisplayUnitResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Org.Json.JSONObject? response = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_response, JniHandleOwnership.DoNotTransfer);
			string? stringBody = JNIEnv.GetString (native_stringBody, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context? context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			// Dispatches virtually, so a managed override runs. The ! operators only silence
			// nullability warnings, and a Java null stays null.
			__this.ProcessResponse (response!, stringBody!, context!);
		}
#pragma warning restore 0169

		/// <java-name>
		/// processResponse
		/// </java-name>
		[Register ("processResponse", "(Lorg/json/JSONObject;Ljava/lang/String;Landroid/content/Context;)V", "GetProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_Handler")]
		public override unsafe void ProcessResponse (global::Org.Json.JSONObject? response, string stringBody, global::Android.Content.Context? context)
		{
			// Creates a Java string local reference. A null stringBody gives IntPtr.Zero.
			var native_stringBody = JNIEnv.NewString (stringBody);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((response == null) ? IntPtr.Zero : ((global::Java.Lang.Object) response).Handle);
				__args [1] = new JniArgumentValue (native_stringBody);
				__args [2] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The call is virtual when this object is exactly DisplayUnitResponse and
				// nonvirtual for a managed subclass. That way base.ProcessResponse from an
				// override reaches Java instead of recursing.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("processResponse.(Lorg/json/JSONObject;Ljava/lang/String;Landroid/content/Context;)V", this, __args);
			} finally {
				// Frees the string reference even if Java throws.
				JNIEnv.DeleteLocalRef (native_stringBody);
				global::System.GC.KeepAlive (response);
				global::System.GC.KeepAlive (context);
			}
		}

	}
}
