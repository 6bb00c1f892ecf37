/*
 * Exposes the Java class com/evvador/android/sdk/response/InboxResponse to .NET as a managed peer
 * derived from EvvaDorResponse. The constructor builds the Java object through JNI from five
 * collaborator handles. ProcessResponse forwards a JSON object, a raw body string and a Context to
 * the Java processResponse method. Java can also call back through n_ProcessResponse, which wraps
 * the raw handles and dispatches to the managed ProcessResponse, so a .NET subclass can override
 * it. The constructor and ProcessResponse both look up their JNI IDs through the shared _members
 * table.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Evvador.Android.Sdk.Response
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evvador.android.sdk.response']/class[@name='InboxResponse']"
	[global::Android.Runtime.Register ("com/evvador/android/sdk/response/InboxResponse", DoNotGenerateAcw=true)]
	public class InboxResponse : global::Com.Evvador.Android.Sdk.Response.EvvaDorResponse {
		/// <summary>
		/// Per-class JNI lookup table keyed by the Java class name. class_ref, the Threshold
		/// properties, the constructor and ProcessResponse all read it, so the name must match the
		/// Java class exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/response/InboxResponse", typeof (InboxResponse));

		/// <summary>
		/// Raw JNI class handle. The new modifier hides the base class_ref, so code in this class
		/// gets this subclass's handle and not the parent's.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns this type's table, so helpers inherited from the base class look up members on
		/// this Java class rather than on the parent.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType give the runtime the Java class handle and managed type
		/// that this wrapper declares.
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
		/// Used by the runtime to wrap an existing Java object. transfer says whether this peer
		/// takes over the reference or leaves it with the caller.
		/// </summary>
		protected InboxResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Marshalling delegate, created on the first request and then reused.
		/// </summary>
		static Delegate cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_;
#pragma warning disable 0169
		/// <summary>
		/// Found by the name given in the Register attribute on ProcessResponse when Java has to
		/// reach a managed override. No C# code here calls it directly.
		/// </summary>
		static Delegate GetProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_Handler ()
		{
			if (cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ == null)
				cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_ProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_);
			return cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_;
		}

		/// <summary>
		/// Entry point for calls from Java. Each handle is wrapped with DoNotTransfer because the
		/// Java caller keeps ownership of those references. The call then goes to the virtual
		/// ProcessResponse, so an override in a .NET subclass runs.
		/// </summary>
		static void n_ProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_response, IntPtr native_stringBody, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Response.InboxResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var response = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_response, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string. A zero handle gives null.
			var stringBody = JNIEnv.GetString (native_stringBody, JniHandleOwnership.DoNotTransfer);
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			// The ! marks only silence nullable warnings. A null argument from Java still arrives
			// as null.
			__this.ProcessResponse (response!, stringBody!, context);
		}
#pragma warning restore 0169

		/// <summary>
		/// Creates a new Java object and binds it to this wrapper. A null argument reaches the Java
		/// constructor as a Java null.
		/// </summary>
		[Register (".ctor", "(Lcom/evvador/android/sdk/response/EvvaDorResponse;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/CTLockManager;Lcom/evvador/android/sdk/BaseCallbackManager;Lcom/evvador/android/sdk/ControllerManager;)V", "")]
		public unsafe InboxResponse (global::Com.Evvador.Android.Sdk.Response.EvvaDorResponse? evvaDorResponse, global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig? config, global::Com.Evvador.Android.Sdk.CTLockManager? ctLockManager, global::Com.Evvador.Android.Sdk.BaseCallbackManager? callbackManager, global::Com.Evvador.Android.Sdk.ControllerManager? controllerManager) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means this instance is already bound to a Java object, so the
			// constructor stops instead of creating a second one.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// One slot per parameter, in the order of the JNI signature. If the order differs,
				// the Java constructor receives the wrong objects.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue ((evvaDorResponse == null) ? IntPtr.Zero : ((global::Java.Lang.Object) evvaDorResponse).Handle);
				__args [1] = new JniArgumentValue ((config == null) ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
				__args [2] = new JniArgumentValue ((ctLockManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) ctLockManager).Handle);
				__args [3] = new JniArgumentValue ((callbackManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callbackManager).Handle);
				__args [4] = new JniArgumentValue ((controllerManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) controllerManager).Handle);
				// Creation is split into two steps so that SetHandle can store the new handle
				// before construction finishes. Passing GetType() lets a managed subclass be
				// created through this constructor too.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evvador/android/sdk/response/EvvaDorResponse;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/CTLockManager;Lcom/evvador/android/sdk/BaseCallbackManager;Lcom/evvador/android/sdk/ControllerManager;)V", GetType (), __args);
				// TransferLocalRef hands the returned local reference to this peer, which then
				// manages and releases it.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/evvador/android/sdk/response/EvvaDorResponse;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/CTLockManager;Lcom/evvador/android/sdk/BaseCallbackManager;Lcom/evvador/android/sdk/ControllerManager;)V", this, __args);
			} finally {
				// The argument array holds only raw handles, so the managed wrappers are kept
				// reachable until the JNI calls end, whether they succeed or throw.
				global::System.GC.KeepAlive (evvaDorResponse);
				global::System.GC.KeepAlive (config);
				global::System.GC.KeepAlive (ctLockManager);
				global::System.GC.KeepAlive (callbackManager);
				global::System.GC.KeepAlive (controllerManager);
			}
		}

		/// <summary>
		/// Calls the Java processResponse on this object. Virtual dispatch lets an override in a
		/// Java subclass run.
		/// </summary>
		[Register ("processResponse", "(Lorg/json/JSONObject;Ljava/lang/String;Landroid/content/Context;)V", "GetProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_Handler")]
		public override unsafe void ProcessResponse (global::Org.Json.JSONObject? response, string? stringBody, global::Android.Content.Context? context)
		{
			// Makes a Java string local reference from stringBody. A null string gives
			// IntPtr.Zero, which Java sees as null.
			IntPtr native_stringBody = JNIEnv.NewString (stringBody);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((response == null) ? IntPtr.Zero : ((global::Java.Lang.Object) response).Handle);
				__args [1] = new JniArgumentValue (native_stringBody);
				__args [2] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The key joins the method name and the JNI signature, and _members uses it to
				// find the method ID.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("processResponse.(Lorg/json/JSONObject;Ljava/lang/String;Landroid/content/Context;)V", this, __args);
			} finally {
				// The string reference is created in this method, so it is freed in finally even
				// if the Java call throws. response and context stay reachable until then.
				JNIEnv.DeleteLocalRef (native_stringBody);
				global::System.GC.KeepAlive (response);
				global::System.GC.KeepAlive (context);
			}
		}

	}
}
