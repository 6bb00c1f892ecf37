/*
 * Gives .NET access to a Java response class built from an existing EvvaDorResponse and an
 * instance config. Its constructor sends both objects to the Java constructor as JNI handles.
 * ProcessResponse forwards a JSON object, a string and a Context to Java's processResponse. Java
 * calls back into a managed override through the delegate cached in the static field and the n_
 * callback, which rebuilds managed arguments. Method and class lookups share the static _members.
 */
using System;
using System.ComponentModel;
using Android.Runtime;
using Java.Interop;

namespace Com.Evvador.Android.Sdk.Response {

	/// <summary>
	///   <para>This class defines the network repsonse which is received after sending a Console Response.</para>
	/// </summary>
	/// <remarks>
	///   <para>This class defines the network repsonse which is received after sending a Console Response.</para>
	/// </remarks>
	[global::Android.Runtime.Register ("com/evvador/android/sdk/response/ConsoleResponse", DoNotGenerateAcw=true)]
	public class ConsoleResponse : global::Com.Evvador.Android.Sdk.Response.EvvaDorResponse {

		/// <summary>
		/// Lazily set cache for the delegate the runtime registers with Java; null until first
		/// needed.
		/// </summary>
		static Delegate? cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_;
#pragma warning disable 0169
		/// <summary>
		/// The runtime finds this method by the name given in ProcessResponse's Register attribute
		/// and uses its delegate only for managed subclasses that override ProcessResponse.
		/// </summary>
		static Delegate GetProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_Handler ()
		{
			// The delegate is created once; later calls return the stored instance.
			if (cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ == null)
				cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_ProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_);
			return cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_;
		}

		/// <summary>
		/// Receives Java's processResponse call as raw JNI handles: environment, receiver, JSON
		/// object, string and Context.
		/// </summary>
		static void n_ProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_response, IntPtr native_stringBody, IntPtr native_context)
		{
			// DoNotTransfer: the call frame keeps ownership, so the looked-up wrappers must not
			// delete these references.
			global::Com.Evvador.Android.Sdk.Response.ConsoleResponse __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Response.ConsoleResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Org.Json.JSONObject? @response = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_response, JniHandleOwnership.DoNotTransfer);
			// A Java null string arrives here as a null .NET string.
			string? @stringBody = JNIEnv.GetString (native_stringBody, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context? @context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			// The virtual call runs the managed override; null arguments still reach it unchanged.
			__this.ProcessResponse (@response!, @stringBody!, @context!);
		}
#pragma warning restore 0169

		/// <summary>
		/// Pairs the Java ConsoleResponse class with this managed type and caches the lookups used
		/// below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/response/ConsoleResponse", typeof (ConsoleResponse));

		/// <summary>
		/// Hides the base class's class_ref so this type exposes its own Java class handle.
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
			// Gives the base Java.Lang.Object code this class's members, so lookups target the
			// ConsoleResponse Java class.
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
			// An instance whose type is a managed subclass gets non-virtual Java calls, so a
			// base.ProcessResponse call inside an override reaches Java instead of recursing.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; the ownership flag says whether the wrapper
		/// frees the reference.
		/// </summary>
		protected ConsoleResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		///   <para>Constructs a Console response from CT</para>
		/// </summary>
		/// <remarks>
		///   <para>Constructs a Console response from CT</para>
		/// </remarks>
		[global::Android.Runtime.Register (".ctor", "(Lcom/evvador/android/sdk/response/EvvaDorResponse;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;)V", "")]
		public unsafe ConsoleResponse (global::Com.Evvador.Android.Sdk.Response.EvvaDorResponse? evvaDorResponse, global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig? config) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A set handle means the Java object already exists and is activating this peer, so no
			// second Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Two slots, matching the two parameters of the signature string in order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (evvaDorResponse == null ? IntPtr.Zero : ((global::Java.Lang.Object) evvaDorResponse).Handle);
				__args [1] = new JniArgumentValue (config == null ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
				// GetType() so a managed subclass gets its own Java class. A null
				// evvaDorResponse or config goes to Java as null.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evvador/android/sdk/response/EvvaDorResponse;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;)V", GetType (), __args);
				// Attaching the handle before the Java constructor runs lets callbacks from that
				// constructor reach this peer.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/evvador/android/sdk/response/EvvaDorResponse;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;)V", this, __args);
			} finally {
				// Keeps both arguments alive until the JNI calls finish, even if one throws.
				global::System.GC.KeepAlive (evvaDorResponse);
				global::System.GC.KeepAlive (config);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.response']/class[@name='ConsoleResponse']/method[@name='processResponse' and count(parameter)=3 and parameter[1][@type='org.json.JSONObject'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='android.content.Context']]"
		[Register ("processResponse", "(Lorg/json/JSONObject;Ljava/lang/String;Landroid/content/Context;)V", "GetProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_Handler")]
		public override unsafe void ProcessResponse (global::Org.Json.JSONObject? response, string? stringBody, global::Android.Content.Context? context)
		{
			// Makes a Java string local reference for stringBody; the finally block deletes it.
			IntPtr native_stringBody = JNIEnv.NewString (stringBody);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (response == null ? IntPtr.Zero : ((global::Java.Lang.Object) response).Handle);
				__args [1] = new JniArgumentValue (native_stringBody);
				__args [2] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Dispatch is virtual or non-virtual according to ThresholdType.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("processResponse.(Lorg/json/JSONObject;Ljava/lang/String;Landroid/content/Context;)V", this, __args);
			} finally {
				// Freed on both success and failure so repeated calls do not pile up local
				// references.
				JNIEnv.DeleteLocalRef (native_stringBody);
				global::System.GC.KeepAlive (response);
				global::System.GC.KeepAlive (context);
			}
		}

	}
}
