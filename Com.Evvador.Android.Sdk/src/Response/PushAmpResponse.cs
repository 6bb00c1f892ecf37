/*
 * Maps the Java class com/evvador/android/sdk/response/PushAmpResponse into .NET as a subclass of
 * EvvaDorResponse. Its constructor is the widest of the response types: a response, an Android
 * Context, a config, a BaseDatabaseManager, a BaseCallbackManager and a ControllerManager are
 * passed to Java as raw handles. ProcessResponse relays a JSONObject, body string and Context to
 * the Java processResponse. Java calls come back through n_ProcessResponse, which wraps the
 * handles and calls the virtual ProcessResponse, so a .NET override can handle them.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Evvador.Android.Sdk.Response
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evvador.android.sdk.response']/class[@name='PushAmpResponse']"
	[global::Android.Runtime.Register ("com/evvador/android/sdk/response/PushAmpResponse", DoNotGenerateAcw=true)]
	public class PushAmpResponse : global::Com.Evvador.Android.Sdk.Response.EvvaDorResponse {
		/// <summary>
		/// Caches JNI class and method lookups for this Java class name. The constructor and
		/// ProcessResponse go through it for every call.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/response/PushAmpResponse", typeof (PushAmpResponse));

		/// <summary>
		/// JNI handle of this Java class. new hides the base class_ref so the parent's handle is
		/// not returned by mistake.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Supplies this type's lookup table to inherited code, so base-class calls target this
		/// Java class.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class handle that the runtime associates with this wrapper. ThresholdType below
		/// gives the managed type.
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
		/// Constructor the runtime uses when a Java object already exists. transfer decides whether
		/// this peer adopts the reference.
		/// </summary>
		protected PushAmpResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Lazily created marshalling delegate, kept once made.
		/// </summary>
		static Delegate cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on ProcessResponse names this method, and the runtime calls it to
		/// get the delegate for Java-to-managed calls.
		/// </summary>
		static Delegate GetProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_Handler ()
		{
			if (cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ == null)
				cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_ProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_);
			return cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_;
		}

		/// <summary>
		/// Receives Java's call. Handles are wrapped with DoNotTransfer since ownership stays with
		/// the Java caller.
		/// </summary>
		static void n_ProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_response, IntPtr native_stringBody, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Response.PushAmpResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var response = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_response, JniHandleOwnership.DoNotTransfer);
			// A zero string handle becomes a null string.
			var stringBody = JNIEnv.GetString (native_stringBody, JniHandleOwnership.DoNotTransfer);
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			// Goes through virtual dispatch so a .NET subclass override runs. The ! marks only
			// silence warnings, and nulls still pass through.
			__this.ProcessResponse (response!, stringBody!, context);
		}
#pragma warning restore 0169

		/// <summary>
		/// Creates the Java PushAmpResponse and binds this wrapper to it. A null parameter arrives
		/// in Java as null.
		/// </summary>
		[Register (".ctor", "(Lcom/evvador/android/sdk/response/EvvaDorResponse;Landroid/content/Context;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/db/BaseDatabaseManager;Lcom/evvador/android/sdk/BaseCallbackManager;Lcom/evvador/android/sdk/ControllerManager;)V", "")]
		public unsafe PushAmpResponse (global::Com.Evvador.Android.Sdk.Response.EvvaDorResponse? evvaDorResponse, global::Android.Content.Context? context, global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig? config, global::Com.Evvador.Android.Sdk.DB.BaseDatabaseManager? dbManager, global::Com.Evvador.Android.Sdk.BaseCallbackManager? callbackManager, global::Com.Evvador.Android.Sdk.ControllerManager? controllerManager) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when this instance already has a Java object, so no second one is
			// made.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// Six slots matching the signature order. Context is second here, after the
				// response, so shifting any slot would hand Java the wrong type.
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue ((evvaDorResponse == null) ? IntPtr.Zero : ((global::Java.Lang.Object) evvaDorResponse).Handle);
				__args [1] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [2] = new JniArgumentValue ((config == null) ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
				__args [3] = new JniArgumentValue ((dbManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) dbManager).Handle);
				__args [4] = new JniArgumentValue ((callbackManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callbackManager).Handle);
				__args [5] = new JniArgumentValue ((controllerManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) controllerManager).Handle);
				// GetType() allows a managed subclass to be created. SetHandle runs before
				// FinishCreateInstance so the wrapper is bound before construction is complete.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evvador/android/sdk/response/EvvaDorResponse;Landroid/content/Context;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/db/BaseDatabaseManager;Lcom/evvador/android/sdk/BaseCallbackManager;Lcom/evvador/android/sdk/ControllerManager;)V", GetType (), __args);
				// The local reference returned by creation is handed to this peer to manage and
				// release.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/evvador/android/sdk/response/EvvaDorResponse;Landroid/content/Context;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/db/BaseDatabaseManager;Lcom/evvador/android/sdk/BaseCallbackManager;Lcom/evvador/android/sdk/ControllerManager;)V", this, __args);
			} finally {
				// All six wrappers stay reachable until the JNI calls using their raw handles
				// return, including when those calls throw.
				global::System.GC.KeepAlive (evvaDorResponse);
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (config);
				global::System.GC.KeepAlive (dbManager);
				global::System.GC.KeepAlive (callbackManager);
				global::System.GC.KeepAlive (controllerManager);
			}
		}

		/// <summary>
		/// Calls the Java processResponse through virtual dispatch, so Java subclass overrides
		/// apply.
		/// </summary>
		[Register ("processResponse", "(Lorg/json/JSONObject;Ljava/lang/String;Landroid/content/Context;)V", "GetProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_Handler")]
		public override unsafe void ProcessResponse (global::Org.Json.JSONObject? response, string? stringBody, global::Android.Content.Context? context)
		{
			// Turns stringBody into a Java local reference. A null gives IntPtr.Zero, seen by Java
			// as null.
			IntPtr native_stringBody = JNIEnv.NewString (stringBody);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((response == null) ? IntPtr.Zero : ((global::Java.Lang.Object) response).Handle);
				__args [1] = new JniArgumentValue (native_stringBody);
				__args [2] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// _members resolves the method from this name plus its JNI signature.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("processResponse.(Lorg/json/JSONObject;Ljava/lang/String;Landroid/content/Context;)V", this, __args);
			} finally {
				// The string reference made by this method is deleted in finally whether or not
				// the call throws. response and context are held alive until the call returns.
				JNIEnv.DeleteLocalRef (native_stringBody);
				global::System.GC.KeepAlive (response);
				global::System.GC.KeepAlive (context);
			}
		}

	}
}
