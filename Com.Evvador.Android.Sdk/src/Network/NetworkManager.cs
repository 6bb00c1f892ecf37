/*
 * Exposes a Java network-manager class to C# through JNI. Each public member packs its arguments
 * into JniArgumentValue slots, calls the Java method named by a JNI signature through the shared
 * _members table, and converts the result back to a managed value. Calls from Java into
 * overridable members take the opposite path: a static n_ method finds the managed peer for the
 * raw handle and calls the virtual member. That n_ method is reached through a delegate that its
 * Get...Handler method builds lazily and caches. The public constructor must create the Java
 * object before any instance call, because each instance call passes this object's handle to Java.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Evvador.Android.Sdk.Network {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evvador.android.sdk.network']/class[@name='NetworkManager']"
	[global::Android.Runtime.Register ("com/evvador/android/sdk/network/NetworkManager", DoNotGenerateAcw=true)]
	public class NetworkManager : global::Com.Evvador.Android.Sdk.Network.BaseNetworkManager {
		/// <summary>
		/// Per-class JNI lookup table keyed by the slash-separated Java class name; every call in
		/// this type resolves its method IDs through it, so the name must match the Java class
		/// exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/network/NetworkManager", typeof (NetworkManager));

		/// <summary>
		/// Raw JNI handle of this Java class; `new` hides the base class's class_ref so code in
		/// this type reads this class and not BaseNetworkManager's.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The two attributes hide this member from debugger views and editor completion; the
		/// runtime still reads it to find this type's lookup table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The runtime compares ThresholdClass and ThresholdType with the object's actual type.
		/// When they match, it calls this class's Java method directly; otherwise it dispatches
		/// virtually so a managed subclass's override is reached.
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
		/// Used by the runtime to wrap an existing Java object. transfer says whether this wrapper
		/// takes over the passed JNI reference (TransferLocalRef) or leaves it with the caller
		/// (DoNotTransfer).
		/// </summary>
		protected NetworkManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Creates a new Java object from eleven collaborators, passed in the order the JNI
		/// signature lists them. Null arguments are not rejected here; each one reaches Java as a
		/// null reference.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/DeviceInfo;Lcom/evvador/android/sdk/CoreMetaData;Lcom/evvador/android/sdk/validation/ValidationResultStack;Lcom/evvador/android/sdk/ControllerManager;Lcom/evvador/android/sdk/db/BaseDatabaseManager;Lcom/evvador/android/sdk/BaseCallbackManager;Lcom/evvador/android/sdk/CTLockManager;Lcom/evvador/android/sdk/validation/Validator;Lcom/evvador/android/sdk/LocalDataStore;)V", "")]
		public unsafe NetworkManager (global::Android.Content.Context? context, global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig? config, global::Com.Evvador.Android.Sdk.DeviceInfo? deviceInfo, global::Com.Evvador.Android.Sdk.CoreMetaData? coreMetaData, global::Com.Evvador.Android.Sdk.Validation.ValidationResultStack? validationResultStack, global::Com.Evvador.Android.Sdk.ControllerManager? controllerManager, global::Com.Evvador.Android.Sdk.DB.BaseDatabaseManager? baseDatabaseManager, global::Com.Evvador.Android.Sdk.BaseCallbackManager? callbackManager, global::Com.Evvador.Android.Sdk.CTLockManager? ctLockManager, global::Com.Evvador.Android.Sdk.Validation.Validator? validator, global::Com.Evvador.Android.Sdk.LocalDataStore? localDataStore) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already attached, as when the instance is
			// created from the Java side, so creating a second one is skipped.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// One slot per parameter, eleven in all; stackalloc keeps them on this frame, so
				// they are valid only until the constructor returns.
				JniArgumentValue* __args = stackalloc JniArgumentValue [11];
				// Each slot holds the argument's Java handle, or IntPtr.Zero for null; slot 0 must
				// be the Context because the signature lists Context first.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((config == null) ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
				__args [2] = new JniArgumentValue ((deviceInfo == null) ? IntPtr.Zero : ((global::Java.Lang.Object) deviceInfo).Handle);
				__args [3] = new JniArgumentValue ((coreMetaData == null) ? IntPtr.Zero : ((global::Java.Lang.Object) coreMetaData).Handle);
				__args [4] = new JniArgumentValue ((validationResultStack == null) ? IntPtr.Zero : ((global::Java.Lang.Object) validationResultStack).Handle);
				__args [5] = new JniArgumentValue ((controllerManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) controllerManager).Handle);
				__args [6] = new JniArgumentValue ((baseDatabaseManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) baseDatabaseManager).Handle);
				__args [7] = new JniArgumentValue ((callbackManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callbackManager).Handle);
				__args [8] = new JniArgumentValue ((ctLockManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) ctLockManager).Handle);
				__args [9] = new JniArgumentValue ((validator == null) ? IntPtr.Zero : ((global::Java.Lang.Object) validator).Handle);
				__args [10] = new JniArgumentValue ((localDataStore == null) ? IntPtr.Zero : ((global::Java.Lang.Object) localDataStore).Handle);
				// StartCreateInstance allocates the Java object and picks the Java class from
				// GetType(), so a managed subclass is created as its own Java type. SetHandle then
				// adopts the returned local reference, and FinishCreateInstance runs the Java
				// constructor on this. FinishCreateInstance needs the handle that SetHandle has
				// just set, so the three steps must stay in this order.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/DeviceInfo;Lcom/evvador/android/sdk/CoreMetaData;Lcom/evvador/android/sdk/validation/ValidationResultStack;Lcom/evvador/android/sdk/ControllerManager;Lcom/evvador/android/sdk/db/BaseDatabaseManager;Lcom/evvador/android/sdk/BaseCallbackManager;Lcom/evvador/android/sdk/CTLockManager;Lcom/evvador/android/sdk/validation/Validator;Lcom/evvador/android/sdk/LocalDataStore;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/DeviceInfo;Lcom/evvador/android/sdk/CoreMetaData;Lcom/evvador/android/sdk/validation/ValidationResultStack;Lcom/evvador/android/sdk/ControllerManager;Lcom/evvador/android/sdk/db/BaseDatabaseManager;Lcom/evvador/android/sdk/BaseCallbackManager;Lcom/evvador/android/sdk/CTLockManager;Lcom/evvador/android/sdk/validation/Validator;Lcom/evvador/android/sdk/LocalDataStore;)V", this, __args);
			} finally {
				// KeepAlive stops the collector from finalizing any argument wrapper, and with it
				// releasing its Java reference, while the JNI call is still using the raw handles
				// copied into __args.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (config);
				global::System.GC.KeepAlive (deviceInfo);
				global::System.GC.KeepAlive (coreMetaData);
				global::System.GC.KeepAlive (validationResultStack);
				global::System.GC.KeepAlive (controllerManager);
				global::System.GC.KeepAlive (baseDatabaseManager);
				global::System.GC.KeepAlive (callbackManager);
				global::System.GC.KeepAlive (ctLockManager);
				global::System.GC.KeepAlive (validator);
				global::System.GC.KeepAlive (localDataStore);
			}
		}

		/// <summary>
		/// Cached delegate for Java-to-managed calls of getDelayFrequency; it stays null until the
		/// handler below is first asked for it, then it is reused.
		/// </summary>
		static Delegate? cb_getDelayFrequency;
#pragma warning disable 0169
		/// <summary>
		/// The runtime finds this method by the name given in the Register attribute on
		/// DelayFrequency and calls it when it registers native methods for a managed subclass.
		/// </summary>
		static Delegate GetGetDelayFrequencyHandler ()
		{
			if (cb_getDelayFrequency == null)
				cb_getDelayFrequency = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetDelayFrequency);
			return cb_getDelayFrequency;
		}

		/// <summary>
		/// Java-side entry point: it finds the managed object bound to native__this without taking
		/// ownership of the reference, then reads the virtual DelayFrequency, so a managed override
		/// runs in place of the Java method.
		/// </summary>
		static int n_GetDelayFrequency (nint jnienv, nint native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Network.NetworkManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.DelayFrequency;
		}
#pragma warning restore 0169

		public override unsafe int DelayFrequency {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.network']/class[@name='NetworkManager']/method[@name='getDelayFrequency' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getDelayFrequency", "()I", "GetGetDelayFrequencyHandler")]
			get {
				// The key joins the Java method name and its JNI signature; _members resolves the
				// method ID once per key and caches it.
				const string __id = "getDelayFrequency.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of getNewNamespaceARPKey; it is built on first request
		/// and then reused.
		/// </summary>
		static Delegate? cb_getNewNamespaceARPKey;
#pragma warning disable 0169
		static Delegate GetGetNewNamespaceARPKeyHandler ()
		{
			if (cb_getNewNamespaceARPKey == null)
				cb_getNewNamespaceARPKey = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetNewNamespaceARPKey);
			return cb_getNewNamespaceARPKey;
		}

		/// <summary>
		/// Serves Java's call by reading the managed property. Java expects a string reference, so
		/// the managed result is converted with JNIEnv.NewString before it is returned.
		/// </summary>
		static IntPtr n_GetNewNamespaceARPKey (nint jnienv, nint native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Network.NetworkManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __ret = __this.NewNamespaceARPKey;
			return JNIEnv.NewString (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java's getNewNamespaceARPKey, whose signature takes no parameters and returns a
		/// java.lang.String.
		/// </summary>
		public virtual unsafe string NewNamespaceARPKey {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.network']/class[@name='NetworkManager']/method[@name='getNewNamespaceARPKey' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getNewNamespaceARPKey", "()Ljava/lang/String;", "GetGetNewNamespaceARPKeyHandler")]
			get {
				const string __id = "getNewNamespaceARPKey.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// With TransferLocalRef, GetString copies the Java text into a managed string
					// and releases the local reference, so nothing is left for the caller to free.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of flushDBQueue. The marshal type _JniMarshal_PPLL_V
		/// stands for the environment, this, two object handles and a void result.
		/// </summary>
		static Delegate? cb_flushDBQueue_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_;
#pragma warning disable 0169
		static Delegate GetFlushDBQueue_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_Handler ()
		{
			if (cb_flushDBQueue_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_ == null)
				cb_flushDBQueue_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_FlushDBQueue_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_);
			return cb_flushDBQueue_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_;
		}

		/// <summary>
		/// Wraps both raw handles as managed objects and forwards them to FlushDBQueue. The `!`
		/// operators only quiet nullable warnings; a null handle from Java still arrives here as
		/// null.
		/// </summary>
		static void n_FlushDBQueue_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_ (nint jnienv, nint native__this, nint native_context, nint native_eventGroup)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Network.NetworkManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
			var eventGroup = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Events.EventGroup> (native_eventGroup, JniHandleOwnership.DoNotTransfer)!;
			__this.FlushDBQueue (context, eventGroup);
		}
#pragma warning restore 0169

		/// <summary>
		/// Overrides the base method by calling Java's flushDBQueue with a Context and an
		/// EventGroup and no result; the slot order must follow the signature, Context first.
		/// </summary>
		[global::Android.Runtime.Register ("flushDBQueue", "(Landroid/content/Context;Lcom/evvador/android/sdk/events/EventGroup;)V", "GetFlushDBQueue_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_Handler")]
		public override unsafe void FlushDBQueue (global::Android.Content.Context? context, global::Com.Evvador.Android.Sdk.Events.EventGroup? eventGroup)
		{
			const string __id = "flushDBQueue.(Landroid/content/Context;Lcom/evvador/android/sdk/events/EventGroup;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((eventGroup == null) ? IntPtr.Zero : ((global::Java.Lang.Object) eventGroup).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Both wrappers stay alive until the Java call returns, because the slots hold
				// only copies of their raw handles.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (eventGroup);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of getDomainFromPrefsOrMetadata, built on first request.
		/// </summary>
		static Delegate? cb_getDomainFromPrefsOrMetadata_Lcom_evvador_android_sdk_events_EventGroup_;
#pragma warning disable 0169
		static Delegate GetGetDomainFromPrefsOrMetadata_Lcom_evvador_android_sdk_events_EventGroup_Handler ()
		{
			if (cb_getDomainFromPrefsOrMetadata_Lcom_evvador_android_sdk_events_EventGroup_ == null)
				cb_getDomainFromPrefsOrMetadata_Lcom_evvador_android_sdk_events_EventGroup_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetDomainFromPrefsOrMetadata_Lcom_evvador_android_sdk_events_EventGroup_);
			return cb_getDomainFromPrefsOrMetadata_Lcom_evvador_android_sdk_events_EventGroup_;
		}

		/// <summary>
		/// Unlike the other n_ methods, this one has no `!` on eventGroup, which matches the
		/// nullable parameter of GetDomainFromPrefsOrMetadata.
		/// </summary>
		static IntPtr n_GetDomainFromPrefsOrMetadata_Lcom_evvador_android_sdk_events_EventGroup_ (nint jnienv, nint native__this, nint native_eventGroup)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Network.NetworkManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var eventGroup = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Events.EventGroup> (native_eventGroup, JniHandleOwnership.DoNotTransfer);
			var __ret = __this.GetDomainFromPrefsOrMetadata (eventGroup);
			// The managed result goes back to Java as a new string reference.
			return JNIEnv.NewString (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Asks Java for a domain string for the given event group. The result is declared
		/// nullable, and GetString turns a null Java reference into a null managed string.
		/// </summary>
		[global::Android.Runtime.Register ("getDomainFromPrefsOrMetadata", "(Lcom/evvador/android/sdk/events/EventGroup;)Ljava/lang/String;", "GetGetDomainFromPrefsOrMetadata_Lcom_evvador_android_sdk_events_EventGroup_Handler")]
		public virtual unsafe string? GetDomainFromPrefsOrMetadata (global::Com.Evvador.Android.Sdk.Events.EventGroup? eventGroup)
		{
			const string __id = "getDomainFromPrefsOrMetadata.(Lcom/evvador/android/sdk/events/EventGroup;)Ljava/lang/String;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((eventGroup == null) ? IntPtr.Zero : ((global::Java.Lang.Object) eventGroup).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (eventGroup);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of incrementResponseFailureCount; its marshal type
		/// _JniMarshal_PP_V carries no arguments and no result.
		/// </summary>
		static Delegate? cb_incrementResponseFailureCount;
#pragma warning disable 0169
		static Delegate GetIncrementResponseFailureCountHandler ()
		{
			if (cb_incrementResponseFailureCount == null)
				cb_incrementResponseFailureCount = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_IncrementResponseFailureCount);
			return cb_incrementResponseFailureCount;
		}

		/// <summary>
		/// Lets Java reach a managed override of IncrementResponseFailureCount through the same
		/// virtual dispatch as the other n_ methods.
		/// </summary>
		static void n_IncrementResponseFailureCount (nint jnienv, nint native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Network.NetworkManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.IncrementResponseFailureCount ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java's incrementResponseFailureCount with no arguments and no result, so any count
		/// it keeps lives on the Java side.
		/// </summary>
		[global::Android.Runtime.Register ("incrementResponseFailureCount", "()V", "GetIncrementResponseFailureCountHandler")]
		public virtual unsafe void IncrementResponseFailureCount ()
		{
			const string __id = "incrementResponseFailureCount.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of initHandshake, which take an EventGroup and a
		/// Runnable.
		/// </summary>
		static Delegate? cb_initHandshake_Lcom_evvador_android_sdk_events_EventGroup_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetInitHandshake_Lcom_evvador_android_sdk_events_EventGroup_Ljava_lang_Runnable_Handler ()
		{
			if (cb_initHandshake_Lcom_evvador_android_sdk_events_EventGroup_Ljava_lang_Runnable_ == null)
				cb_initHandshake_Lcom_evvador_android_sdk_events_EventGroup_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_InitHandshake_Lcom_evvador_android_sdk_events_EventGroup_Ljava_lang_Runnable_);
			return cb_initHandshake_Lcom_evvador_android_sdk_events_EventGroup_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// The Runnable handle is wrapped as an IRunnable, so a managed override of InitHandshake
		/// receives a callable callback object.
		/// </summary>
		static void n_InitHandshake_Lcom_evvador_android_sdk_events_EventGroup_Ljava_lang_Runnable_ (nint jnienv, nint native__this, nint native_eventGroup, nint native_handshakeSuccessCallback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Network.NetworkManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var eventGroup = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Events.EventGroup> (native_eventGroup, JniHandleOwnership.DoNotTransfer)!;
			var handshakeSuccessCallback = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_handshakeSuccessCallback, JniHandleOwnership.DoNotTransfer)!;
			__this.InitHandshake (eventGroup, handshakeSuccessCallback);
		}
#pragma warning restore 0169

		/// <summary>
		/// Overrides the base method by passing the event group and the success callback to Java's
		/// initHandshake. The callback goes as a Java Runnable handle, so the Java side decides
		/// when it runs.
		/// </summary>
		[global::Android.Runtime.Register ("initHandshake", "(Lcom/evvador/android/sdk/events/EventGroup;Ljava/lang/Runnable;)V", "GetInitHandshake_Lcom_evvador_android_sdk_events_EventGroup_Ljava_lang_Runnable_Handler")]
		public override unsafe void InitHandshake (global::Com.Evvador.Android.Sdk.Events.EventGroup? eventGroup, global::Java.Lang.IRunnable? handshakeSuccessCallback)
		{
			const string __id = "initHandshake.(Lcom/evvador/android/sdk/events/EventGroup;Ljava/lang/Runnable;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((eventGroup == null) ? IntPtr.Zero : ((global::Java.Lang.Object) eventGroup).Handle);
				__args [1] = new JniArgumentValue ((handshakeSuccessCallback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) handshakeSuccessCallback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// KeepAlive covers only the duration of this call; how long the callback lives
				// afterwards depends on what the Java side keeps.
				global::System.GC.KeepAlive (eventGroup);
				global::System.GC.KeepAlive (handshakeSuccessCallback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.network']/class[@name='NetworkManager']/method[@name='isNetworkOnline' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("isNetworkOnline", "(Landroid/content/Context;)Z", "")]
		public static unsafe bool IsNetworkOnline (global::Android.Content.Context? context)
		{
			// Static call: no instance handle is passed, and StaticMethods resolves the method on
			// this Java class. The empty connector in Register means no handler exists, so a
			// managed subclass cannot override it.
			const string __id = "isNetworkOnline.(Landroid/content/Context;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The signature (Landroid/content/Context;)Z means one Context parameter and a
				// boolean result, which comes back through InvokeBooleanMethod as a C# bool.
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of needsHandshakeForDomain; its marshal type
		/// _JniMarshal_PPL_Z takes one object and returns a boolean.
		/// </summary>
		static Delegate? cb_needsHandshakeForDomain_Lcom_evvador_android_sdk_events_EventGroup_;
#pragma warning disable 0169
		static Delegate GetNeedsHandshakeForDomain_Lcom_evvador_android_sdk_events_EventGroup_Handler ()
		{
			if (cb_needsHandshakeForDomain_Lcom_evvador_android_sdk_events_EventGroup_ == null)
				cb_needsHandshakeForDomain_Lcom_evvador_android_sdk_events_EventGroup_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_NeedsHandshakeForDomain_Lcom_evvador_android_sdk_events_EventGroup_);
			return cb_needsHandshakeForDomain_Lcom_evvador_android_sdk_events_EventGroup_;
		}

		/// <summary>
		/// Forwards the wrapped event group to the virtual NeedsHandshakeForDomain and returns its
		/// bool to Java unchanged.
		/// </summary>
		static bool n_NeedsHandshakeForDomain_Lcom_evvador_android_sdk_events_EventGroup_ (nint jnienv, nint native__this, nint native_eventGroup)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Network.NetworkManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var eventGroup = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Events.EventGroup> (native_eventGroup, JniHandleOwnership.DoNotTransfer)!;
			var __ret = __this.NeedsHandshakeForDomain (eventGroup);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Overrides the base method by asking Java whether the given event group needs a
		/// handshake, returning Java's boolean as is.
		/// </summary>
		[global::Android.Runtime.Register ("needsHandshakeForDomain", "(Lcom/evvador/android/sdk/events/EventGroup;)Z", "GetNeedsHandshakeForDomain_Lcom_evvador_android_sdk_events_EventGroup_Handler")]
		public override unsafe bool NeedsHandshakeForDomain (global::Com.Evvador.Android.Sdk.Events.EventGroup? eventGroup)
		{
			const string __id = "needsHandshakeForDomain.(Lcom/evvador/android/sdk/events/EventGroup;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((eventGroup == null) ? IntPtr.Zero : ((global::Java.Lang.Object) eventGroup).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (eventGroup);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of setI. In _JniMarshal_PPLJ_V, the J stands for a 64-bit
		/// long after one object argument.
		/// </summary>
		static Delegate? cb_setI_Landroid_content_Context_J;
#pragma warning disable 0169
		static Delegate GetSetI_Landroid_content_Context_JHandler ()
		{
			if (cb_setI_Landroid_content_Context_J == null)
				cb_setI_Landroid_content_Context_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLJ_V) n_SetI_Landroid_content_Context_J);
			return cb_setI_Landroid_content_Context_J;
		}

		/// <summary>
		/// The Java long arrives as a C# long, so i passes to SetI without conversion.
		/// </summary>
		static void n_SetI_Landroid_content_Context_J (nint jnienv, nint native__this, nint native_context, long i)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Network.NetworkManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
			__this.SetI (context, i);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards a Context and a long to Java's setI. In the signature
		/// (Landroid/content/Context;J)V, J is the JNI code for long, so i fills slot 1 as a 64-bit
		/// value.
		/// </summary>
		[global::Android.Runtime.Register ("setI", "(Landroid/content/Context;J)V", "GetSetI_Landroid_content_Context_JHandler")]
		public virtual unsafe void SetI (global::Android.Content.Context? context, long i)
		{
			const string __id = "setI.(Landroid/content/Context;J)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The JniArgumentValue constructor that takes a long stores the full 64 bits; a
				// value such as 5000 reaches Java unchanged.
				__args [1] = new JniArgumentValue (i);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of setJ; it uses the same marshal shape as setI.
		/// </summary>
		static Delegate? cb_setJ_Landroid_content_Context_J;
#pragma warning disable 0169
		static Delegate GetSetJ_Landroid_content_Context_JHandler ()
		{
			if (cb_setJ_Landroid_content_Context_J == null)
				cb_setJ_Landroid_content_Context_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLJ_V) n_SetJ_Landroid_content_Context_J);
			return cb_setJ_Landroid_content_Context_J;
		}

		/// <summary>
		/// Same forwarding as n_SetI: the context handle is wrapped and j is passed through as a
		/// long.
		/// </summary>
		static void n_SetJ_Landroid_content_Context_J (nint jnienv, nint native__this, nint native_context, long j)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Network.NetworkManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
			__this.SetJ (context, j);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards a Context and a long to Java's setJ. The shape matches SetI, but the call goes
		/// to a different Java method, chosen by the __id key.
		/// </summary>
		[global::Android.Runtime.Register ("setJ", "(Landroid/content/Context;J)V", "GetSetJ_Landroid_content_Context_JHandler")]
		public virtual unsafe void SetJ (global::Android.Content.Context? context, long j)
		{
			const string __id = "setJ.(Landroid/content/Context;J)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (j);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Only the context needs KeepAlive; j is a plain value copied into its slot and
				// has no wrapper to collect.
				global::System.GC.KeepAlive (context);
			}
		}
	}
}
