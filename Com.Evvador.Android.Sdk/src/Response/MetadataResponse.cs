/*
 * Wraps the Java class com/evvador/android/sdk/response/MetadataResponse as a .NET type derived
 * from EvvaDorResponse. Its constructor creates the Java object from four handles: a response, a
 * config, a DeviceInfo and a NetworkManager. ProcessResponse passes a JSONObject, a body string
 * and a Context to the Java processResponse. Calls from Java come in through n_ProcessResponse,
 * which turns the raw handles into managed objects and invokes the virtual ProcessResponse.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Evvador.Android.Sdk.Response
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evvador.android.sdk.response']/class[@name='MetadataResponse']"
	[global::Android.Runtime.Register ("com/evvador/android/sdk/response/MetadataResponse", DoNotGenerateAcw=true)]
	public class MetadataResponse : global::Com.Evvador.Android.Sdk.Response.EvvaDorResponse {
		/// <summary>
		/// Holds the JNI class and method lookups for this Java class name, which every member
		/// below uses to reach Java.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/response/MetadataResponse", typeof (MetadataResponse));

		/// <summary>
		/// Handle to the Java class. It hides the inherited class_ref so that this class's handle
		/// is returned instead of the parent's.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives base-class code this type's lookup table, so inherited calls resolve against this
		/// Java class.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the Java class handle and the managed type this wrapper declares. ThresholdType
		/// below does the same for the managed side.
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
		/// Wraps a Java object that already exists. JniHandleOwnership decides whether the passed
		/// reference is adopted or left with its owner.
		/// </summary>
		protected MetadataResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Set on the first call to the handler getter below and returned unchanged on later calls.
		/// </summary>
		static Delegate cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_;
#pragma warning disable 0169
		/// <summary>
		/// Named as the third Register argument on ProcessResponse, so the runtime reaches it by
		/// that name when Java must call a managed override.
		/// </summary>
		static Delegate GetProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_Handler ()
		{
			if (cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ == null)
				cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_ProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_);
			return cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_;
		}

		/// <summary>
		/// Runs when Java calls processResponse on an object with a managed override. Handles are
		/// wrapped with DoNotTransfer because the Java side keeps those references.
		/// </summary>
		static void n_ProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_response, IntPtr native_stringBody, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Response.MetadataResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var response = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_response, JniHandleOwnership.DoNotTransfer);
			// A zero string handle turns into a null managed string.
			var stringBody = JNIEnv.GetString (native_stringBody, JniHandleOwnership.DoNotTransfer);
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			// Dispatches virtually, so a .NET subclass's ProcessResponse runs. The ! operators do
			// not stop a null from Java getting through.
			__this.ProcessResponse (response!, stringBody!, context);
		}
#pragma warning restore 0169

		/// <summary>
		/// Builds a new Java MetadataResponse. Each null argument is sent as IntPtr.Zero, a Java
		/// null.
		/// </summary>
		[Register (".ctor", "(Lcom/evvador/android/sdk/response/EvvaDorResponse;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/DeviceInfo;Lcom/evvador/android/sdk/network/NetworkManager;)V", "")]
		public unsafe MetadataResponse (global::Com.Evvador.Android.Sdk.Response.EvvaDorResponse? evvaDorResponse, global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig? config, global::Com.Evvador.Android.Sdk.DeviceInfo? deviceInfo, global::Com.Evvador.Android.Sdk.Network.NetworkManager? networkManager) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Already bound to a Java object, so nothing is created here.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// Four slots in the exact order of the JNI signature: response, config, device
				// info, then network manager.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((evvaDorResponse == null) ? IntPtr.Zero : ((global::Java.Lang.Object) evvaDorResponse).Handle);
				__args [1] = new JniArgumentValue ((config == null) ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
				__args [2] = new JniArgumentValue ((deviceInfo == null) ? IntPtr.Zero : ((global::Java.Lang.Object) deviceInfo).Handle);
				__args [3] = new JniArgumentValue ((networkManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) networkManager).Handle);
				// StartCreateInstance takes GetType() so a managed subclass can be built. Storing
				// the handle before FinishCreateInstance binds this wrapper before construction
				// completes.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evvador/android/sdk/response/EvvaDorResponse;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/DeviceInfo;Lcom/evvador/android/sdk/network/NetworkManager;)V", GetType (), __args);
				// The returned local reference passes to this peer, which takes charge of
				// releasing it.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/evvador/android/sdk/response/EvvaDorResponse;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/DeviceInfo;Lcom/evvador/android/sdk/network/NetworkManager;)V", this, __args);
			} finally {
				// The wrappers must outlive the JNI calls that use their raw handles. The finally
				// block covers the case where creation throws.
				global::System.GC.KeepAlive (evvaDorResponse);
				global::System.GC.KeepAlive (config);
				global::System.GC.KeepAlive (deviceInfo);
				global::System.GC.KeepAlive (networkManager);
			}
		}

		/// <summary>
		/// Forwards to the Java processResponse through virtual dispatch, so Java-side overrides
		/// take effect.
		/// </summary>
		[Register ("processResponse", "(Lorg/json/JSONObject;Ljava/lang/String;Landroid/content/Context;)V", "GetProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_Handler")]
		public override unsafe void ProcessResponse (global::Org.Json.JSONObject? response, string? stringBody, global::Android.Content.Context? context)
		{
			// Allocates a Java string local reference. A null stringBody yields IntPtr.Zero.
			IntPtr native_stringBody = JNIEnv.NewString (stringBody);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((response == null) ? IntPtr.Zero : ((global::Java.Lang.Object) response).Handle);
				__args [1] = new JniArgumentValue (native_stringBody);
				__args [2] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The method is looked up by name plus JNI signature in _members.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("processResponse.(Lorg/json/JSONObject;Ljava/lang/String;Landroid/content/Context;)V", this, __args);
			} finally {
				// The string reference is released here even if the call throws. The two wrappers
				// stay reachable until the call has returned.
				JNIEnv.DeleteLocalRef (native_stringBody);
				global::System.GC.KeepAlive (response);
				global::System.GC.KeepAlive (context);
			}
		}

	}
}
