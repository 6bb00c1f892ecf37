/*
 * Exposes a Java response class to .NET that is built from six collaborators, including a Context,
 * device information and a local data store. The constructor turns each managed argument into a
 * JNI handle and creates the Java object. ProcessResponse forwards a JSON body, a response string
 * and a Context to Java's processResponse. When a managed subclass overrides ProcessResponse, Java
 * reaches that override through the cached delegate and the n_ callback. Class handle, method IDs
 * and dispatch decisions all come from the shared static _members.
 */
using System;
using System.ComponentModel;
using Android.Runtime;
using Java.Interop;

namespace Com.Evvador.Android.Sdk.Response {

	/// <summary>
	///   <para>This class defines the network response which is received after sending Register APIs.</para>
	/// </summary>
	/// <remarks>
	///   <para>This class defines the network response which is received after sending Register APIs.</para>
	/// </remarks>
	[global::Android.Runtime.Register ("com/evvador/android/sdk/response/BaseResponse", DoNotGenerateAcw=true)]
	public class BaseResponse : global::Com.Evvador.Android.Sdk.Response.EvvaDorResponse {

		/// <summary>
		/// Holds the callback delegate once built; it starts null and is filled on the first
		/// request from the runtime.
		/// </summary>
		static Delegate? cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_;
#pragma warning disable 0169
		/// <summary>
		/// Named as the connector in ProcessResponse's Register attribute; the runtime calls it
		/// only when a managed subclass overrides ProcessResponse and needs the Java method routed
		/// to managed code.
		/// </summary>
		static Delegate GetProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_Handler ()
		{
			// Built lazily on first use and kept afterwards, so later registrations reuse the same
			// delegate.
			if (cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ == null)
				cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_ProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_);
			return cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_;
		}

		/// <summary>
		/// Java enters here with the JNI environment, the Java receiver and the three
		/// processResponse arguments as raw handles.
		/// </summary>
		static void n_ProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_jsonBody, IntPtr native_responseStr, IntPtr native_context)
		{
			// The receiver is looked up without taking ownership of its reference, which stays
			// with the JNI call frame.
			global::Com.Evvador.Android.Sdk.Response.BaseResponse __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Response.BaseResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Org.Json.JSONObject? @jsonBody = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_jsonBody, JniHandleOwnership.DoNotTransfer);
			// JNIEnv.GetString copies the Java string into a .NET string; a Java null gives null.
			string? @responseStr = JNIEnv.GetString (native_responseStr, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context? @context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual ProcessResponse so the managed override runs; null arguments pass
			// through despite the ! operators.
			__this.ProcessResponse (@jsonBody!, @responseStr!, @context!);
		}
#pragma warning restore 0169

		/// <summary>
		/// Ties the Java class name to BaseResponse; every constructor and method call below finds
		/// its Java class and method IDs through this object.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/response/BaseResponse", typeof (BaseResponse));

		/// <summary>
		/// The new modifier hides the inherited class_ref so code in this type gets the
		/// BaseResponse Java class handle.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Conditional compilation for performance.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Overridden so member lookups for a BaseResponse instance use this class's Java type
			// instead of EvvaDorResponse's.
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Conditional compilation for performance.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Java class used together with ThresholdType to decide whether a bound call may be
			// dispatched virtually.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Conditional compilation for performance.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// If the object is a managed subclass of this type, ProcessResponse calls Java
			// non-virtually, so base calls from an override do not recurse into it.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Lets the runtime wrap an existing Java BaseResponse; the ownership flag decides whether
		/// the wrapper must release the reference.
		/// </summary>
		protected BaseResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/DeviceInfo;Lcom/evvador/android/sdk/network/NetworkManager;Lcom/evvador/android/sdk/LocalDataStore;Lcom/evvador/android/sdk/response/EvvaDorResponse;)V", "")]
		public unsafe BaseResponse (global::Android.Content.Context? context, global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig? config, global::Com.Evvador.Android.Sdk.DeviceInfo? deviceInfo, global::Com.Evvador.Android.Sdk.Network.NetworkManager? networkManager, global::Com.Evvador.Android.Sdk.LocalDataStore? localDataStore, global::Com.Evvador.Android.Sdk.Response.EvvaDorResponse? evvaDorResponse) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Non-zero when the Java side already created this object and the runtime is attaching
			// the managed peer, so no new Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Six slots in the order of the JNI signature: context first and evvaDorResponse
				// last, which differs from ARPResponse's parameter order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				// Each null argument is sent as IntPtr.Zero, which Java sees as null.
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (config == null ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
				__args [2] = new JniArgumentValue (deviceInfo == null ? IntPtr.Zero : ((global::Java.Lang.Object) deviceInfo).Handle);
				__args [3] = new JniArgumentValue (networkManager == null ? IntPtr.Zero : ((global::Java.Lang.Object) networkManager).Handle);
				__args [4] = new JniArgumentValue (localDataStore == null ? IntPtr.Zero : ((global::Java.Lang.Object) localDataStore).Handle);
				__args [5] = new JniArgumentValue (evvaDorResponse == null ? IntPtr.Zero : ((global::Java.Lang.Object) evvaDorResponse).Handle);
				// Passing GetType() makes a managed subclass allocate its own Java class instead
				// of BaseResponse.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/DeviceInfo;Lcom/evvador/android/sdk/network/NetworkManager;Lcom/evvador/android/sdk/LocalDataStore;Lcom/evvador/android/sdk/response/EvvaDorResponse;)V", GetType (), __args);
				// The local reference from object creation is handed to this wrapper before the
				// Java constructor runs, so callbacks from that constructor find this peer.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/DeviceInfo;Lcom/evvador/android/sdk/network/NetworkManager;Lcom/evvador/android/sdk/LocalDataStore;Lcom/evvador/android/sdk/response/EvvaDorResponse;)V", this, __args);
			} finally {
				// Every argument is kept alive until after the JNI calls, on success or failure,
				// so their Java objects stay valid for the constructor.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (config);
				global::System.GC.KeepAlive (deviceInfo);
				global::System.GC.KeepAlive (networkManager);
				global::System.GC.KeepAlive (localDataStore);
				global::System.GC.KeepAlive (evvaDorResponse);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.response']/class[@name='BaseResponse']/method[@name='processResponse' and count(parameter)=3 and parameter[1][@type='org.json.JSONObject'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='android.content.Context']]"
		[Register ("processResponse", "(Lorg/json/JSONObject;Ljava/lang/String;Landroid/content/Context;)V", "GetProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_Handler")]
		public override unsafe void ProcessResponse (global::Org.Json.JSONObject? jsonBody, string? responseStr, global::Android.Content.Context? context)
		{
			// Converts responseStr into a Java string local reference that the finally block must
			// delete.
			IntPtr native_responseStr = JNIEnv.NewString (responseStr);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (jsonBody == null ? IntPtr.Zero : ((global::Java.Lang.Object) jsonBody).Handle);
				__args [1] = new JniArgumentValue (native_responseStr);
				__args [2] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Calls Java's processResponse; whether dispatch is virtual follows the
				// ThresholdType rule above.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("processResponse.(Lorg/json/JSONObject;Ljava/lang/String;Landroid/content/Context;)V", this, __args);
			} finally {
				// Deleting the string reference in finally frees it even when Java throws, so
				// repeated calls do not accumulate references.
				JNIEnv.DeleteLocalRef (native_responseStr);
				global::System.GC.KeepAlive (jsonBody);
				global::System.GC.KeepAlive (context);
			}
		}

	}
}
