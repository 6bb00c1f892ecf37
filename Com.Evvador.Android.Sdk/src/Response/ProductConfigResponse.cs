/*
 * Presents the Java class com/evvador/android/sdk/response/ProductConfigResponse to .NET as a
 * subclass of EvvaDorResponse. A new instance is made in Java from a response, a config, a
 * CoreMetaData and a ControllerManager. ProcessResponse sends a JSONObject, a body string and a
 * Context down to the Java processResponse. Going the other way, n_ProcessResponse receives Java's
 * call, wraps its handles and hands them to the virtual ProcessResponse, where a .NET subclass may
 * take over.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Evvador.Android.Sdk.Response
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evvador.android.sdk.response']/class[@name='ProductConfigResponse']"
	[global::Android.Runtime.Register ("com/evvador/android/sdk/response/ProductConfigResponse", DoNotGenerateAcw=true)]
	public class ProductConfigResponse : global::Com.Evvador.Android.Sdk.Response.EvvaDorResponse {
		/// <summary>
		/// JNI lookup table for this Java class, shared by the class handle, the Threshold
		/// properties, the constructor and ProcessResponse.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/response/ProductConfigResponse", typeof (ProductConfigResponse));

		/// <summary>
		/// Returns this class's JNI handle. The new modifier keeps it from resolving to the
		/// parent's class_ref.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Base-class helpers read this to find members, so returning this table points them at the
		/// right Java class.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report, on the Java and managed sides, which class this
		/// wrapper declares.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this to attach a wrapper to a Java object it already holds. transfer
		/// states who owns the reference afterwards.
		/// </summary>
		protected ProductConfigResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Holds the marshalling delegate once it has been made, so later lookups return the same
		/// instance.
		/// </summary>
		static Delegate cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_;
#pragma warning disable 0169
		/// <summary>
		/// Reached by name from the Register attribute on ProcessResponse, not called from C#. It
		/// builds the delegate on the first call.
		/// </summary>
		static Delegate GetProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_Handler ()
		{
			if (cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ == null)
				cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_ProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_);
			return cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_;
		}

		/// <summary>
		/// Java-to-managed bridge. The this, response and context handles become managed peers
		/// without taking ownership, because the Java frame still owns them.
		/// </summary>
		static void n_ProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_response, IntPtr native_stringBody, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Response.ProductConfigResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var response = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_response, JniHandleOwnership.DoNotTransfer);
			// JNIEnv.GetString returns null for a zero handle, so a Java null body stays null.
			var stringBody = JNIEnv.GetString (native_stringBody, JniHandleOwnership.DoNotTransfer);
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			// Virtual call, so a subclass override receives the arguments. A null from Java passes
			// through despite the ! marks.
			__this.ProcessResponse (response!, stringBody!, context);
		}
#pragma warning restore 0169

		/// <summary>
		/// Makes the Java object and binds this wrapper to it. Null parameters become Java nulls.
		/// </summary>
		[Register (".ctor", "(Lcom/evvador/android/sdk/response/EvvaDorResponse;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/CoreMetaData;Lcom/evvador/android/sdk/ControllerManager;)V", "")]
		public unsafe ProductConfigResponse (global::Com.Evvador.Android.Sdk.Response.EvvaDorResponse? evvaDorResponse, global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig? config, global::Com.Evvador.Android.Sdk.CoreMetaData? coreMetaData, global::Com.Evvador.Android.Sdk.ControllerManager? controllerManager) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a Java object is already attached, which avoids building a second
			// one.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// The array has four slots, and their order must follow the signature: response,
				// config, core metadata, controller manager.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((evvaDorResponse == null) ? IntPtr.Zero : ((global::Java.Lang.Object) evvaDorResponse).Handle);
				__args [1] = new JniArgumentValue ((config == null) ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
				__args [2] = new JniArgumentValue ((coreMetaData == null) ? IntPtr.Zero : ((global::Java.Lang.Object) coreMetaData).Handle);
				__args [3] = new JniArgumentValue ((controllerManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) controllerManager).Handle);
				// GetType() is passed so a managed subclass can be created. The handle is set
				// between the start and finish steps so the wrapper is bound before construction
				// ends.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evvador/android/sdk/response/EvvaDorResponse;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/CoreMetaData;Lcom/evvador/android/sdk/ControllerManager;)V", GetType (), __args);
				// This peer takes over the returned local reference and is responsible for
				// releasing it.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/evvador/android/sdk/response/EvvaDorResponse;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/CoreMetaData;Lcom/evvador/android/sdk/ControllerManager;)V", this, __args);
			} finally {
				// Keeps the managed arguments reachable until the JNI calls finish with their raw
				// handles, even when an exception is thrown.
				global::System.GC.KeepAlive (evvaDorResponse);
				global::System.GC.KeepAlive (config);
				global::System.GC.KeepAlive (coreMetaData);
				global::System.GC.KeepAlive (controllerManager);
			}
		}

		/// <summary>
		/// Invokes the Java processResponse virtually on this object, so an override in a Java
		/// subclass runs.
		/// </summary>
		[Register ("processResponse", "(Lorg/json/JSONObject;Ljava/lang/String;Landroid/content/Context;)V", "GetProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_Handler")]
		public override unsafe void ProcessResponse (global::Org.Json.JSONObject? response, string? stringBody, global::Android.Content.Context? context)
		{
			// Creates a Java string local reference. A null stringBody gives IntPtr.Zero.
			IntPtr native_stringBody = JNIEnv.NewString (stringBody);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((response == null) ? IntPtr.Zero : ((global::Java.Lang.Object) response).Handle);
				__args [1] = new JniArgumentValue (native_stringBody);
				__args [2] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Name and JNI signature form the key under which _members finds the method ID.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("processResponse.(Lorg/json/JSONObject;Ljava/lang/String;Landroid/content/Context;)V", this, __args);
			} finally {
				// Frees the string reference made above whatever the call's outcome, and keeps
				// response and context reachable until the call is over.
				JNIEnv.DeleteLocalRef (native_stringBody);
				global::System.GC.KeepAlive (response);
				global::System.GC.KeepAlive (context);
			}
		}

	}
}
