/*
 * A managed wrapper around the Java class LoginController. Each call is passed over JNI to the
 * Java method with the same signature, and Java's calls into a managed subclass come back through
 * the static n_ methods. The single static _members holds the Java class and a cache of method IDs
 * keyed by signature string, and every member shares it. The constructor must create and attach
 * the Java object before any method is called. Each method turns its managed arguments into JNI
 * local references, calls Java, and then deletes those references. The n_ entry points do the
 * reverse: they wrap the incoming handles and call the virtual method.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evvador.Android.Sdk.Login {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evvador.android.sdk.login']/class[@name='LoginController']"
	[global::Android.Runtime.Register ("com/evvador/android/sdk/login/LoginController", DoNotGenerateAcw=true)]
	public class LoginController : global::Java.Lang.Object {
		/// <summary>
		/// Handle to the Java class, read from _members; ThresholdClass returns the same value.
		/// </summary>
		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Created once per type and shared by every instance. It binds the JNI class name to
		/// LoginController, so method lookups and instance creation go through this Java class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/login/LoginController", typeof (LoginController));

		/// <summary>
		/// Gives the base Java.Lang.Object this class's member cache, so calls on this type resolve
		/// against the Java LoginController class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, this marks the boundary between this class and managed
		/// subclasses. When the runtime type differs from ThresholdType, the base class can tell
		/// that a subclass is involved.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type bound to _members. InvokeVirtualVoidMethod compares the instance's type
		/// with it to decide between a virtual and a non-virtual Java call. The non-virtual call
		/// keeps an overriding subclass from recursing into itself.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists instead of creating one. transfer says whether
		/// this wrapper takes over the given reference or leaves it with the caller.
		/// </summary>
		protected LoginController (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evvador.android.sdk.login']/class[@name='LoginController']/constructor[@name='LoginController' and count(parameter)=13 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.evvador.android.sdk.EvvaDorInstanceConfig'] and parameter[3][@type='com.evvador.android.sdk.DeviceInfo'] and parameter[4][@type='com.evvador.android.sdk.validation.ValidationResultStack'] and parameter[5][@type='com.evvador.android.sdk.events.BaseEventQueueManager'] and parameter[6][@type='com.evvador.android.sdk.AnalyticsManager'] and parameter[7][@type='com.evvador.android.sdk.CoreMetaData'] and parameter[8][@type='com.evvador.android.sdk.ControllerManager'] and parameter[9][@type='com.evvador.android.sdk.SessionManager'] and parameter[10][@type='com.evvador.android.sdk.LocalDataStore'] and parameter[11][@type='com.evvador.android.sdk.BaseCallbackManager'] and parameter[12][@type='com.evvador.android.sdk.db.DBManager'] and parameter[13][@type='com.evvador.android.sdk.CTLockManager']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/DeviceInfo;Lcom/evvador/android/sdk/validation/ValidationResultStack;Lcom/evvador/android/sdk/events/BaseEventQueueManager;Lcom/evvador/android/sdk/AnalyticsManager;Lcom/evvador/android/sdk/CoreMetaData;Lcom/evvador/android/sdk/ControllerManager;Lcom/evvador/android/sdk/SessionManager;Lcom/evvador/android/sdk/LocalDataStore;Lcom/evvador/android/sdk/BaseCallbackManager;Lcom/evvador/android/sdk/db/DBManager;Lcom/evvador/android/sdk/CTLockManager;)V", "")]
		public unsafe LoginController (global::Android.Content.Context context, global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig config, global::Com.Evvador.Android.Sdk.DeviceInfo deviceInfo, global::Com.Evvador.Android.Sdk.Validation.ValidationResultStack validationResultStack, global::Com.Evvador.Android.Sdk.Events.BaseEventQueueManager eventQueueManager, global::Com.Evvador.Android.Sdk.AnalyticsManager analyticsManager, global::Com.Evvador.Android.Sdk.CoreMetaData coreMetaData, global::Com.Evvador.Android.Sdk.ControllerManager controllerManager, global::Com.Evvador.Android.Sdk.SessionManager sessionManager, global::Com.Evvador.Android.Sdk.LocalDataStore localDataStore, global::Com.Evvador.Android.Sdk.BaseCallbackManager callbackManager, global::Com.Evvador.Android.Sdk.DB.DBManager dbManager, global::Com.Evvador.Android.Sdk.CTLockManager ctLockManager) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already exists when the Java side created the object and is activating this
			// managed peer. Continuing would create a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// One slot per constructor parameter, in the same order as the JNI signature
				// below. A wrong order or count would pass arguments into the wrong Java
				// parameters.
				JniArgumentValue* __args = stackalloc JniArgumentValue [13];
				// A null managed argument is passed to Java as a null reference. The cast to
				// Java.Lang.Object is only there to read its Handle.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((config == null) ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
				__args [2] = new JniArgumentValue ((deviceInfo == null) ? IntPtr.Zero : ((global::Java.Lang.Object) deviceInfo).Handle);
				__args [3] = new JniArgumentValue ((validationResultStack == null) ? IntPtr.Zero : ((global::Java.Lang.Object) validationResultStack).Handle);
				__args [4] = new JniArgumentValue ((eventQueueManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) eventQueueManager).Handle);
				__args [5] = new JniArgumentValue ((analyticsManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) analyticsManager).Handle);
				__args [6] = new JniArgumentValue ((coreMetaData == null) ? IntPtr.Zero : ((global::Java.Lang.Object) coreMetaData).Handle);
				__args [7] = new JniArgumentValue ((controllerManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) controllerManager).Handle);
				__args [8] = new JniArgumentValue ((sessionManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) sessionManager).Handle);
				__args [9] = new JniArgumentValue ((localDataStore == null) ? IntPtr.Zero : ((global::Java.Lang.Object) localDataStore).Handle);
				__args [10] = new JniArgumentValue ((callbackManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callbackManager).Handle);
				__args [11] = new JniArgumentValue ((dbManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) dbManager).Handle);
				__args [12] = new JniArgumentValue ((ctLockManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) ctLockManager).Handle);
				// Passing GetType() lets a managed subclass get its own Java peer class. Without a
				// subclass, the LoginController class from _members is used.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/DeviceInfo;Lcom/evvador/android/sdk/validation/ValidationResultStack;Lcom/evvador/android/sdk/events/BaseEventQueueManager;Lcom/evvador/android/sdk/AnalyticsManager;Lcom/evvador/android/sdk/CoreMetaData;Lcom/evvador/android/sdk/ControllerManager;Lcom/evvador/android/sdk/SessionManager;Lcom/evvador/android/sdk/LocalDataStore;Lcom/evvador/android/sdk/BaseCallbackManager;Lcom/evvador/android/sdk/db/DBManager;Lcom/evvador/android/sdk/CTLockManager;)V", GetType (), __args);
				// Takes ownership of the new local reference and holds it as this object's handle
				// before the Java constructor runs.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor with the 13 arguments on the object that was just
				// allocated.
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/DeviceInfo;Lcom/evvador/android/sdk/validation/ValidationResultStack;Lcom/evvador/android/sdk/events/BaseEventQueueManager;Lcom/evvador/android/sdk/AnalyticsManager;Lcom/evvador/android/sdk/CoreMetaData;Lcom/evvador/android/sdk/ControllerManager;Lcom/evvador/android/sdk/SessionManager;Lcom/evvador/android/sdk/LocalDataStore;Lcom/evvador/android/sdk/BaseCallbackManager;Lcom/evvador/android/sdk/db/DBManager;Lcom/evvador/android/sdk/CTLockManager;)V", this, __args);
			} finally {
				// Each wrapper must stay reachable until the JNI call returns. Otherwise it could
				// be collected mid-call and its Java reference released while Java still reads the
				// handle in __args.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (config);
				global::System.GC.KeepAlive (deviceInfo);
				global::System.GC.KeepAlive (validationResultStack);
				global::System.GC.KeepAlive (eventQueueManager);
				global::System.GC.KeepAlive (analyticsManager);
				global::System.GC.KeepAlive (coreMetaData);
				global::System.GC.KeepAlive (controllerManager);
				global::System.GC.KeepAlive (sessionManager);
				global::System.GC.KeepAlive (localDataStore);
				global::System.GC.KeepAlive (callbackManager);
				global::System.GC.KeepAlive (dbManager);
				global::System.GC.KeepAlive (ctLockManager);
			}
		}

		/// <summary>
		/// Cached marshalling delegate, created on first request and reused afterwards.
		/// </summary>
		static Delegate? cb_asyncProfileSwitchUser_Ljava_util_Map_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on AsyncProfileSwitchUser names this method. The runtime calls it
		/// when it binds the Java method to managed code for a subclass.
		/// </summary>
		static Delegate GetAsyncProfileSwitchUser_Ljava_util_Map_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_asyncProfileSwitchUser_Ljava_util_Map_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_asyncProfileSwitchUser_Ljava_util_Map_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_AsyncProfileSwitchUser_Ljava_util_Map_Ljava_lang_String_Ljava_lang_String_);
			return cb_asyncProfileSwitchUser_Ljava_util_Map_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Called from Java with the JNI environment, the Java this, and the three arguments as raw
		/// handles.
		/// </summary>
		static void n_AsyncProfileSwitchUser_Ljava_util_Map_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_profile, IntPtr native_cacheGuid, IntPtr native_evvaDorID)
		{
			// DoNotTransfer leaves these local references owned by the Java caller, so this method
			// must not delete them.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Login.LoginController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the incoming java.util.Map as a dictionary. The trailing ! only silences the
			// nullable warning; it adds no check.
			var profile = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.FromJniHandle (native_profile, JniHandleOwnership.DoNotTransfer)!;
			string cacheGuid = JNIEnv.GetString (native_cacheGuid, JniHandleOwnership.DoNotTransfer)!;
			string evvaDorID = JNIEnv.GetString (native_evvaDorID, JniHandleOwnership.DoNotTransfer)!;
			// Virtual dispatch, so a managed override handles a call that started in Java.
			__this.AsyncProfileSwitchUser (profile, cacheGuid, evvaDorID);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.login']/class[@name='LoginController']/method[@name='asyncProfileSwitchUser' and count(parameter)=3 and parameter[1][@type='java.util.Map<java.lang.String, java.lang.Object>'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("asyncProfileSwitchUser", "(Ljava/util/Map;Ljava/lang/String;Ljava/lang/String;)V", "GetAsyncProfileSwitchUser_Ljava_util_Map_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void AsyncProfileSwitchUser (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object?>? profile, string? cacheGuid, string? evvaDorID)
		{
			// Each argument becomes a fresh JNI local reference that the finally block below
			// frees.
			IntPtr native_profile = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (profile);
			IntPtr native_cacheGuid = JNIEnv.NewString (cacheGuid);
			IntPtr native_evvaDorID = JNIEnv.NewString (evvaDorID);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_profile);
				__args [1] = new JniArgumentValue (native_cacheGuid);
				__args [2] = new JniArgumentValue (native_evvaDorID);
				// The string combines the method name and JNI signature. _members uses it to look
				// up and cache the Java method ID.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("asyncProfileSwitchUser.(Ljava/util/Map;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// Local references are deleted right away so that repeated calls do not fill the
				// JNI local reference table, which is not freed until control returns to Java.
				JNIEnv.DeleteLocalRef (native_profile);
				JNIEnv.DeleteLocalRef (native_cacheGuid);
				JNIEnv.DeleteLocalRef (native_evvaDorID);
				// Only profile is kept alive. The two strings were already copied into new Java
				// strings, so their managed objects are not needed during the call.
				global::System.GC.KeepAlive (profile);
			}
		}

		static Delegate? cb_onUserLogin_Ljava_util_Map_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Handler for onUserLogin, named by its Register attribute; it follows the same lazy
		/// caching as the asyncProfileSwitchUser handler.
		/// </summary>
		static Delegate GetOnUserLogin_Ljava_util_Map_Ljava_lang_String_Handler ()
		{
			if (cb_onUserLogin_Ljava_util_Map_Ljava_lang_String_ == null)
				cb_onUserLogin_Ljava_util_Map_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnUserLogin_Ljava_util_Map_Ljava_lang_String_);
			return cb_onUserLogin_Ljava_util_Map_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry point for onUserLogin. profile and evvaDorID arrive as local references owned
		/// by the caller.
		/// </summary>
		static void n_OnUserLogin_Ljava_util_Map_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_profile, IntPtr native_evvaDorID)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Login.LoginController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var profile = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.FromJniHandle (native_profile, JniHandleOwnership.DoNotTransfer)!;
			string evvaDorID = JNIEnv.GetString (native_evvaDorID, JniHandleOwnership.DoNotTransfer)!;
			__this.OnUserLogin (profile, evvaDorID);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.login']/class[@name='LoginController']/method[@name='onUserLogin' and count(parameter)=2 and parameter[1][@type='java.util.Map<java.lang.String, java.lang.Object>'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("onUserLogin", "(Ljava/util/Map;Ljava/lang/String;)V", "GetOnUserLogin_Ljava_util_Map_Ljava_lang_String_Handler")]
		public virtual unsafe void OnUserLogin (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object?>? profile, string? evvaDorID)
		{
			// Converts the dictionary and string into local references, in the argument order of
			// the Java signature.
			IntPtr native_profile = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (profile);
			IntPtr native_evvaDorID = JNIEnv.NewString (evvaDorID);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_profile);
				__args [1] = new JniArgumentValue (native_evvaDorID);
				// Dispatches on the Java object. A managed subclass of this type gets a
				// non-virtual call here, so its override is not re-entered.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onUserLogin.(Ljava/util/Map;Ljava/lang/String;)V", this, __args);
			} finally {
				// Frees both temporary references even if the Java call throws.
				JNIEnv.DeleteLocalRef (native_profile);
				JNIEnv.DeleteLocalRef (native_evvaDorID);
				global::System.GC.KeepAlive (profile);
			}
		}

		/// <summary>
		/// Delegate for the parameterless Java method, cached after the first request.
		/// </summary>
		static Delegate? cb_recordDeviceIDErrors;
#pragma warning disable 0169
		static Delegate GetRecordDeviceIDErrorsHandler ()
		{
			if (cb_recordDeviceIDErrors == null)
				cb_recordDeviceIDErrors = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_RecordDeviceIDErrors);
			return cb_recordDeviceIDErrors;
		}

		/// <summary>
		/// Receives only the JNI environment and the Java this, since the Java method has no
		/// parameters.
		/// </summary>
		static void n_RecordDeviceIDErrors (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Login.LoginController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.RecordDeviceIDErrors ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.login']/class[@name='LoginController']/method[@name='recordDeviceIDErrors' and count(parameter)=0]"
		[global::Android.Runtime.Register ("recordDeviceIDErrors", "()V", "GetRecordDeviceIDErrorsHandler")]
		public virtual unsafe void RecordDeviceIDErrors ()
		{
			try {
				// Passes null because the method has no arguments, so no slots are allocated and
				// the finally block has nothing to free.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("recordDeviceIDErrors.()V", this, null);
			} finally {
			}
		}
	}
}
