/*
 * Defines the abstract .NET view of the Java base class that ARPResponse, BaseResponse,
 * ConsoleResponse and EvvaDorResponseHelper derive from; its only operation is processResponse,
 * taking a JSON object, a string and a Context. ProcessResponse here calls Java, and the n_
 * callback lets Java call a managed override. Because the class is abstract,
 * EvvaDorResponseInvoker supplies a concrete type the runtime can use to wrap a Java object that
 * no more specific type represents. Both types name the same Java class.
 */
using System;
using System.ComponentModel;
using Android.Runtime;
using Java.Interop;

namespace Com.Evvador.Android.Sdk.Response {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evvador.android.sdk.response']/class[@name='EvvaDorResponse']"
	[global::Android.Runtime.Register ("com/evvador/android/sdk/response/EvvaDorResponse", DoNotGenerateAcw=true)]
	public abstract class EvvaDorResponse : global::Java.Lang.Object {

		/// <summary>
		/// Cached callback delegate, null until the handler method first creates it.
		/// </summary>
		static Delegate? cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_;
#pragma warning disable 0169
		/// <summary>
		/// Referenced by ProcessResponse's Register attribute; the runtime asks it for a delegate
		/// only when a managed subclass overrides ProcessResponse.
		/// </summary>
		static Delegate GetProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_Handler ()
		{
			if (cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ == null)
				cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_ProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_);
			return cb_processResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_;
		}

		/// <summary>
		/// Java enters here with raw handles for the environment, receiver and the three arguments.
		/// </summary>
		static void n_ProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_jsonBody, IntPtr native_stringBody, IntPtr native_context)
		{
			// The receiver may be any managed subclass; the lookup does not take ownership of the
			// call's references.
			global::Com.Evvador.Android.Sdk.Response.EvvaDorResponse __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Response.EvvaDorResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Org.Json.JSONObject? @jsonBody = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_jsonBody, JniHandleOwnership.DoNotTransfer);
			string? @stringBody = JNIEnv.GetString (native_stringBody, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context? @context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			// Virtual dispatch picks the most derived managed override; null arguments pass
			// through unchanged.
			__this.ProcessResponse (@jsonBody!, @stringBody!, @context!);
		}
#pragma warning restore 0169

		/// <summary>
		/// Ties the Java base class to this abstract type and caches the method ID used by
		/// ProcessResponse.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/response/EvvaDorResponse", typeof (EvvaDorResponse));

		/// <summary>
		/// Hides Java.Lang.Object's class_ref with this class's Java handle.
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
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Conditional compilation for performance.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Java class compared with ThresholdType when choosing virtual or non-virtual calls.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Conditional compilation for performance.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// For any instance whose runtime type is not exactly this type, ProcessResponse calls
			// Java non-virtually, so a subclass override calling base does not recurse.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Called by derived wrapper constructors and the invoker to attach an existing Java
		/// reference.
		/// </summary>
		protected EvvaDorResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe EvvaDorResponse () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means Java already created the object, so this constructor only
			// attaches the managed peer.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// No arguments, so the null argument array goes to the no-argument Java
				// constructor; GetType() lets a managed subclass allocate its own Java class.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The handle is set before the Java constructor runs, so callbacks from it find
				// this peer.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor on the allocated object; the empty finally has no
				// arguments to keep alive.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.response']/class[@name='EvvaDorResponse']/method[@name='processResponse' and count(parameter)=3 and parameter[1][@type='org.json.JSONObject'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='android.content.Context']]"
		[Register ("processResponse", "(Lorg/json/JSONObject;Ljava/lang/String;Landroid/content/Context;)V", "GetProcessResponse_Lorg_json_JSONObject_Ljava_lang_String_Landroid_content_Context_Handler")]
		public virtual unsafe void ProcessResponse (global::Org.Json.JSONObject? jsonBody, string? stringBody, global::Android.Content.Context? context)
		{
			// Local reference to a Java string made from stringBody; deleted in the finally block.
			IntPtr native_stringBody = JNIEnv.NewString (stringBody);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (jsonBody == null ? IntPtr.Zero : ((global::Java.Lang.Object) jsonBody).Handle);
				__args [1] = new JniArgumentValue (native_stringBody);
				__args [2] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// All subclasses in this namespace route through this same Java method signature.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("processResponse.(Lorg/json/JSONObject;Ljava/lang/String;Landroid/content/Context;)V", this, __args);
			} finally {
				// Released even when Java throws, so each call frees its string reference.
				JNIEnv.DeleteLocalRef (native_stringBody);
				global::System.GC.KeepAlive (jsonBody);
				global::System.GC.KeepAlive (context);
			}
		}

	}

	/// <summary>
	/// Registered under the same Java class name, so the runtime can use it when a Java object must
	/// be surfaced as the abstract EvvaDorResponse.
	/// </summary>
	[global::Android.Runtime.Register ("com/evvador/android/sdk/response/EvvaDorResponse", DoNotGenerateAcw=true)]
	internal class EvvaDorResponseInvoker : EvvaDorResponse {

		/// <summary>
		/// Only wraps existing Java objects; it never creates one.
		/// </summary>
		public EvvaDorResponseInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Conditional compilation for performance.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Its own _members makes lookups for an invoker instance use the invoker's peer
			// members.
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Conditional compilation for performance.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// ThresholdType is the invoker type, so calls on an invoker instance are dispatched
			// virtually to whatever the Java object's real class implements.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Same Java class name as EvvaDorResponse, but paired with the invoker type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/response/EvvaDorResponse", typeof (EvvaDorResponseInvoker));
	}
}
