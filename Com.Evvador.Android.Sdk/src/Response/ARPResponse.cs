/*
 * Wraps a Java response class so .NET code can construct it and call its processResponse method,
 * and so Java can call back into a managed override of that method. The public constructor packs
 * five collaborator objects into a JNI argument array and creates the Java instance.
 * ProcessResponse packs a JSON object, a string and a Context the same way and invokes the Java
 * method. Calls from Java reach the n_ callback, which the runtime gets from the handler method.
 * All of these paths resolve through the static _members.
 */
using System;
using System.ComponentModel;
using Android.Runtime;
using Java.Interop;

namespace Com.Evvador.Android.Sdk.Response {

	/// <summary>
	///   <para>This class defines the network repsonse which is received after sending an ARP request</para>
	/// </summary>
	/// <remarks>
	///   <para>This class defines the network repsonse which is received after sending an ARP request</para>
	/// </remarks>
	[global::Android.Runtime.Register ("com/evvador/android/sdk/response/ARPResponse", DoNotGenerateAcw=true)]
	public class ARPResponse : global::Com.Evvador.Android.Sdk.Response.EvvaDorResponse {

		/// <summary>
		/// Cached callback delegate; null until the handler method below first builds it, then
		/// reused for every later registration.
		/// </summary>
		static Delegate? cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on ProcessResponse names this method, so the runtime calls it
		/// when registering native methods for a managed subclass that overrides ProcessResponse.
		/// </summary>
		static Delegate GetProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_Handler ()
		{
			// JNINativeWrapper.CreateDelegate wraps the callback so a managed exception thrown
			// inside it is handled at the JNI boundary instead of unwinding through Java frames.
			if (cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ == null)
				cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_ProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_);
			return cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_;
		}

		static void n_ProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_response, IntPtr native_stringBody, IntPtr native_context)
		{
			// DoNotTransfer because these references belong to the current JNI call, so the
			// wrappers must neither take nor delete them; GetObject returns the managed peer
			// already tied to this Java instance.
			global::Com.Evvador.Android.Sdk.Response.ARPResponse __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Response.ARPResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Org.Json.JSONObject? @response = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_response, JniHandleOwnership.DoNotTransfer);
			// A Java null arrives as null, and the ! operators below only silence nullability
			// warnings, so an override must still expect null arguments.
			string? @stringBody = JNIEnv.GetString (native_stringBody, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context? @context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			// Virtual dispatch here lands in the managed subclass's override, which is why Java
			// routes the call through this callback.
			__this.ProcessResponse (@response!, @stringBody!, @context!);
		}
#pragma warning restore 0169

		/// <summary>
		/// Pairs the Java class name with this managed type and caches the class handle and method
		/// IDs used by the constructor and ProcessResponse.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/response/ARPResponse", typeof (ARPResponse));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Conditional compilation for performance.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returning this type's own members makes lookups made by the base Java.Lang.Object
			// code resolve against the ARPResponse Java class, not the parent's.
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Conditional compilation for performance.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Conditional compilation for performance.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// When an instance's runtime type is a managed subclass rather than this type, bound
			// calls go non-virtually to this Java class's implementation, so base.ProcessResponse
			// inside an override does not loop back into that override.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether the
		/// wrapper takes ownership of the given reference.
		/// </summary>
		protected ARPResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		///   <para>Constructs a ARP response from CT</para>
		/// </summary>
		/// <remarks>
		///   <para>Constructs a ARP response from CT</para>
		/// </remarks>
		[global::Android.Runtime.Register (".ctor", "(Lcom/evvador/android/sdk/response/EvvaDorResponse;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/network/NetworkManager;Lcom/evvador/android/sdk/validation/Validator;Lcom/evvador/android/sdk/ControllerManager;)V", "")]
		public unsafe ARPResponse (global::Com.Evvador.Android.Sdk.Response.EvvaDorResponse? evvaDorResponse, global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig? config, global::Com.Evvador.Android.Sdk.Network.NetworkManager? networkManager, global::Com.Evvador.Android.Sdk.Validation.Validator? validator, global::Com.Evvador.Android.Sdk.ControllerManager? controllerManager) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when Java created the object itself and is now activating
			// its managed peer; going on would create a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Five slots filled in the same order as the parameters in the signature string;
				// the two must stay in step or objects reach the wrong Java parameters.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (evvaDorResponse == null ? IntPtr.Zero : ((global::Java.Lang.Object) evvaDorResponse).Handle);
				__args [1] = new JniArgumentValue (config == null ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
				__args [2] = new JniArgumentValue (networkManager == null ? IntPtr.Zero : ((global::Java.Lang.Object) networkManager).Handle);
				__args [3] = new JniArgumentValue (validator == null ? IntPtr.Zero : ((global::Java.Lang.Object) validator).Handle);
				__args [4] = new JniArgumentValue (controllerManager == null ? IntPtr.Zero : ((global::Java.Lang.Object) controllerManager).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evvador/android/sdk/response/EvvaDorResponse;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/network/NetworkManager;Lcom/evvador/android/sdk/validation/Validator;Lcom/evvador/android/sdk/ControllerManager;)V", GetType (), __args);
				// The handle is attached before FinishCreateInstance runs the Java constructor, so
				// any overridden method that constructor calls can already find this managed peer.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/evvador/android/sdk/response/EvvaDorResponse;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/network/NetworkManager;Lcom/evvador/android/sdk/validation/Validator;Lcom/evvador/android/sdk/ControllerManager;)V", this, __args);
			} finally {
				// Keeps each argument reachable until the JNI call ends, even if it throws, so
				// none of their Java handles is released mid-call.
				global::System.GC.KeepAlive (evvaDorResponse);
				global::System.GC.KeepAlive (config);
				global::System.GC.KeepAlive (networkManager);
				global::System.GC.KeepAlive (validator);
				global::System.GC.KeepAlive (controllerManager);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.response']/class[@name='ARPResponse']/method[@name='processResponse' and count(parameter)=3 and parameter[1][@type='org.json.JSONObject'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='android.content.Context']]"
		[Register ("processResponse", "(Lorg/json/JSONObject;Ljava/lang/String;Landroid/content/Context;)V", "GetProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_Handler")]
		public override unsafe void ProcessResponse (global::Org.Json.JSONObject? response, string? stringBody, global::Android.Content.Context? context)
		{
			// Creates a JNI local reference to a Java string, owned by this method and deleted in
			// the finally block.
			IntPtr native_stringBody = JNIEnv.NewString (stringBody);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (response == null ? IntPtr.Zero : ((global::Java.Lang.Object) response).Handle);
				__args [1] = new JniArgumentValue (native_stringBody);
				__args [2] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The member string is name followed by JNI signature; dispatch is virtual or
				// non-virtual according to the threshold type above.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("processResponse.(Lorg/json/JSONObject;Ljava/lang/String;Landroid/content/Context;)V", this, __args);
			} finally {
				// Freed even when the Java call throws, so repeated calls do not pile up local
				// references.
				JNIEnv.DeleteLocalRef (native_stringBody);
				global::System.GC.KeepAlive (response);
				global::System.GC.KeepAlive (context);
			}
		}

	}
}
