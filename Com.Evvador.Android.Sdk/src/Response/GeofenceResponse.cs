/*
 * Binds the Java class com/evvador/android/sdk/response/GeofenceResponse to a .NET subclass of
 * EvvaDorResponse, whose constructor takes a BaseCallbackManager but no ControllerManager. The
 * constructor and ProcessResponse turn managed arguments into JNI handles and call Java through
 * the static _members table. The handler method hands the runtime a delegate to n_ProcessResponse,
 * which turns Java's handles back into managed objects and calls the virtual ProcessResponse.
 * Wrappers passed to Java are kept alive until each JNI call returns.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Evvador.Android.Sdk.Response
{
	/// <java-name>
	/// com/evvador/android/sdk/response/GeofenceResponse
	/// </java-name>
	[global::Android.Runtime.Register ("com/evvador/android/sdk/response/GeofenceResponse", DoNotGenerateAcw=true)]
	public class GeofenceResponse : global::Com.Evvador.Android.Sdk.Response.EvvaDorResponse {
		/// <summary>
		/// Holds the JNI class reference and the cached constructor and method IDs for
		/// GeofenceResponse, keyed by signature string.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/response/GeofenceResponse", typeof (GeofenceResponse));

		/// <summary>
		/// Hides the inherited class_ref, so it yields the JNI handle for this class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Base-class code that makes JNI calls through JniPeerMembers picks up this table instead
		/// of the EvvaDorResponse one.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Mirrors _members so that instance-level lookups of the Java class and managed type agree
		/// with it.
		/// </summary>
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
		/// Constructor the runtime uses to wrap a Java object that already exists, instead of
		/// creating one.
		/// </summary>
		protected GeofenceResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evvador.android.sdk.response']/class[@name='GeofenceResponse']/constructor[@name='GeofenceResponse' and count(parameter)=3 and parameter[1][@type='com.evvador.android.sdk.response.EvvaDorResponse'] and parameter[2][@type='com.evvador.android.sdk.EvvaDorInstanceConfig'] and parameter[3][@type='com.evvador.android.sdk.BaseCallbackManager']]"
		[Register (".ctor", "(Lcom/evvador/android/sdk/response/EvvaDorResponse;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/BaseCallbackManager;)V", "")]
		public unsafe GeofenceResponse (global::Com.Evvador.Android.Sdk.Response.EvvaDorResponse evvaDorResponse, global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig config, global::Com.Evvador.Android.Sdk.BaseCallbackManager callbackManager) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when the runtime has already paired this object with a Java instance
			// created on the Java side.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Room for exactly the three constructor arguments, allocated on the stack for
				// this call only.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null argument is sent as IntPtr.Zero, so Java sees null rather than an error
				// being raised here.
				__args [0] = new JniArgumentValue ((evvaDorResponse == null) ? IntPtr.Zero : ((global::Java.Lang.Object) evvaDorResponse).Handle);
				__args [1] = new JniArgumentValue ((config == null) ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
				__args [2] = new JniArgumentValue ((callbackManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callbackManager).Handle);
				// For a managed subclass, GetType() differs from GeofenceResponse, and creation
				// targets the Java type of that subclass.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evvador/android/sdk/response/EvvaDorResponse;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/BaseCallbackManager;)V", GetType (), __args);
				// Must come before FinishCreateInstance, so a callback during the Java constructor
				// finds this wrapper already paired.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Uses the same descriptor and __args as the start call. A different descriptor
				// would name a different constructor.
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/evvador/android/sdk/response/EvvaDorResponse;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/BaseCallbackManager;)V", this, __args);
			} finally {
				// Keeps each argument wrapper alive through both JNI calls.
				global::System.GC.KeepAlive (evvaDorResponse);
				global::System.GC.KeepAlive (config);
				global::System.GC.KeepAlive (callbackManager);
			}
		}
		/// <summary>
		/// Delegate cache for the processResponse callback, built lazily by the handler method.
		/// </summary>
		static Delegate cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_;
#pragma warning disable 0169
		/// <summary>
		/// The runtime looks up this method by the name given in the Register attribute on
		/// ProcessResponse.
		/// </summary>
		static Delegate GetProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_Handler ()
		{
			if (cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ == null)
				cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_ProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_);
			return cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_;
		}

		/// <summary>
		/// Receives the Java call. native__this identifies the Java object whose managed peer is
		/// looked up below.
		/// </summary>
		static void n_ProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_response, IntPtr native_stringBody, IntPtr native_context)
		{
			global::Com.Evvador.Android.Sdk.Response.GeofenceResponse __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Response.GeofenceResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// JNI owns these argument references, hence DoNotTransfer. A zero handle becomes null.
			global::Org.Json.JSONObject? response = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_response, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string, or gives null for a null reference.
			string? stringBody = JNIEnv.GetString (native_stringBody, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context? context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			// The call is virtual, so a subclass override of ProcessResponse receives the
			// arguments from Java.
			__this.ProcessResponse (response!, stringBody!, context!);
		}
#pragma warning restore 0169

		/// <java-name>
		/// processResponse
		/// </java-name>
		[Register ("processResponse", "(Lorg/json/JSONObject;Ljava/lang/String;Landroid/content/Context;)V", "GetProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_Handler")]
		public override unsafe void ProcessResponse (global::Org.Json.JSONObject? response, string stringBody, global::Android.Content.Context? context)
		{
			// A local reference owned by this method until the finally block.
			var native_stringBody = JNIEnv.NewString (stringBody);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((response == null) ? IntPtr.Zero : ((global::Java.Lang.Object) response).Handle);
				__args [1] = new JniArgumentValue (native_stringBody);
				__args [2] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The call is nonvirtual for a managed subclass, so base.ProcessResponse reaches
				// the Java method instead of re-entering the override.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("processResponse.(Lorg/json/JSONObject;Ljava/lang/String;Landroid/content/Context;)V", this, __args);
			} finally {
				// Frees the string reference and keeps response and context alive until Java has
				// returned, including when it throws.
				JNIEnv.DeleteLocalRef (native_stringBody);
				global::System.GC.KeepAlive (response);
				global::System.GC.KeepAlive (context);
			}
		}

	}
}
