/*
 * Wraps a Java event-queue class so .NET code can construct it, read its properties and call its
 * queue, flush and profile methods through JNI, and so Java can call back into .NET subclasses
 * that override those members. Calls from .NET pack their arguments into a stack-allocated
 * JniArgumentValue array and invoke the Java method by its name-and-signature string through the
 * shared static _members cache. Calls from Java arrive through a Get…Handler method named in each
 * Register attribute, which lazily builds a delegate around an n_ method; that method finds the
 * managed peer and calls the public member.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evvador.Android.Sdk.Events
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evvador.android.sdk.events']/class[@name='EventQueueManager']"
	[global::Android.Runtime.Register ("com/evvador/android/sdk/events/EventQueueManager", DoNotGenerateAcw=true)]
	public class EventQueueManager : global::Com.Evvador.Android.Sdk.Events.BaseEventQueueManager, global::Com.Evvador.Android.Sdk.IFailureFlushListener {
		/// <summary>
		/// Shared by every member of this class, this caches the Java class reference and the
		/// method and constructor IDs looked up by the signature strings. As a result, each JNI
		/// lookup is paid once per process rather than once per call.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/events/EventQueueManager", typeof (EventQueueManager));

		/// <summary>
		/// Raw JNI handle of the Java class, read from the same _members cache, so it refers to the
		/// same class object that every invocation in this file uses.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Returning this class's own _members makes calls resolved through the base JniPeerMembers
		/// property use the signatures registered for this Java class, not those of
		/// BaseEventQueueManager.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType below, this tells the Java.Lang.Object machinery which Java
		/// class and managed type mark this level of the hierarchy. Both values come from _members,
		/// so they cannot drift apart from the signatures used by the invocations in this file.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type recorded in _members for this peer, which is EventQueueManager itself
		/// because that type was passed when _members was built.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap a Java object that already exists, such as one
		/// returned from a Java method. No Java constructor runs here; the transfer flag decides
		/// whether the wrapper takes over the incoming reference or copies it.
		/// </summary>
		protected EventQueueManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evvador.android.sdk.events']/class[@name='EventQueueManager']/constructor[@name='EventQueueManager' and count(parameter)=13]"
		[Register (".ctor", "(Lcom/evvador/android/sdk/db/BaseDatabaseManager;Landroid/content/Context;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/events/EventMediator;Lcom/evvador/android/sdk/SessionManager;Lcom/evvador/android/sdk/BaseCallbackManager;Lcom/evvador/android/sdk/task/MainLooperHandler;Lcom/evvador/android/sdk/DeviceInfo;Lcom/evvador/android/sdk/validation/ValidationResultStack;Lcom/evvador/android/sdk/network/NetworkManager;Lcom/evvador/android/sdk/CoreMetaData;Lcom/evvador/android/sdk/CTLockManager;Lcom/evvador/android/sdk/LocalDataStore;)V", "")]
		public unsafe EventQueueManager (global::Com.Evvador.Android.Sdk.DB.BaseDatabaseManager? baseDatabaseManager, global::Android.Content.Context? context, global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig? config, global::Com.Evvador.Android.Sdk.Events.EventMediator? eventMediator, global::Com.Evvador.Android.Sdk.SessionManager? sessionManager, global::Com.Evvador.Android.Sdk.BaseCallbackManager? callbackManager, global::Com.Evvador.Android.Sdk.Task.MainLooperHandler? mainLooperHandler, global::Com.Evvador.Android.Sdk.DeviceInfo? deviceInfo, global::Com.Evvador.Android.Sdk.Validation.ValidationResultStack? validationResultStack, global::Com.Evvador.Android.Sdk.Network.NetworkManager? networkManager, global::Com.Evvador.Android.Sdk.CoreMetaData? coreMetaData, global::Com.Evvador.Android.Sdk.CTLockManager? ctLockManager, global::Com.Evvador.Android.Sdk.LocalDataStore? localDataStore) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// This JNI descriptor must match the Java constructor's 13 parameter types in order.
			// StartCreateInstance and FinishCreateInstance both look the constructor up by this
			// string, so reordering the .NET parameters without changing it would pass handles
			// into the wrong Java slots.
			const string __id = "(Lcom/evvador/android/sdk/db/BaseDatabaseManager;Landroid/content/Context;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/events/EventMediator;Lcom/evvador/android/sdk/SessionManager;Lcom/evvador/android/sdk/BaseCallbackManager;Lcom/evvador/android/sdk/task/MainLooperHandler;Lcom/evvador/android/sdk/DeviceInfo;Lcom/evvador/android/sdk/validation/ValidationResultStack;Lcom/evvador/android/sdk/network/NetworkManager;Lcom/evvador/android/sdk/CoreMetaData;Lcom/evvador/android/sdk/CTLockManager;Lcom/evvador/android/sdk/LocalDataStore;)V";

			// The base call above leaves the handle at zero. A non-zero handle here means the
			// instance was created from the Java side and the runtime has already attached it, so
			// creating a second Java object would orphan the first.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// The 13 arguments fit on the stack. The array is only valid inside this method,
				// which is fine because the Java constructor copies what it needs before the call
				// returns.
				var __args = stackalloc JniArgumentValue [13];
				// Each null .NET argument becomes IntPtr.Zero, which Java sees as null. What the
				// Java constructor does with a null collaborator is decided on the Java side, not
				// here.
				__args [0] = new JniArgumentValue ((baseDatabaseManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) baseDatabaseManager).Handle);
				__args [1] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [2] = new JniArgumentValue ((config == null) ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
				__args [3] = new JniArgumentValue ((eventMediator == null) ? IntPtr.Zero : ((global::Java.Lang.Object) eventMediator).Handle);
				__args [4] = new JniArgumentValue ((sessionManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) sessionManager).Handle);
				__args [5] = new JniArgumentValue ((callbackManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callbackManager).Handle);
				__args [6] = new JniArgumentValue ((mainLooperHandler == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mainLooperHandler).Handle);
				__args [7] = new JniArgumentValue ((deviceInfo == null) ? IntPtr.Zero : ((global::Java.Lang.Object) deviceInfo).Handle);
				__args [8] = new JniArgumentValue ((validationResultStack == null) ? IntPtr.Zero : ((global::Java.Lang.Object) validationResultStack).Handle);
				__args [9] = new JniArgumentValue ((networkManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) networkManager).Handle);
				__args [10] = new JniArgumentValue ((coreMetaData == null) ? IntPtr.Zero : ((global::Java.Lang.Object) coreMetaData).Handle);
				__args [11] = new JniArgumentValue ((ctLockManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) ctLockManager).Handle);
				__args [12] = new JniArgumentValue ((localDataStore == null) ? IntPtr.Zero : ((global::Java.Lang.Object) localDataStore).Handle);
				// GetType() is passed instead of typeof(EventQueueManager) so that a managed
				// subclass gets an instance of its own Java-side class, and Java can then call
				// back into the subclass's overrides through the n_ methods below.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				// TransferLocalRef makes this wrapper take ownership of the local reference from
				// the allocation and keep its own reference for the object's lifetime. Once this
				// runs, Handle is non-zero for the rest of construction.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// The Java constructor body runs only here, after the handle is set. Any call Java
				// makes back into this object during construction therefore finds a managed peer
				// that is already attached.
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// The handles in __args are raw pointers that the garbage collector does not
				// track. Keeping each wrapper alive until the finally block stops a wrapper from
				// being collected, and its Java reference released, while JNI is still using the
				// handle. The same pattern follows every method call below.
				global::System.GC.KeepAlive (baseDatabaseManager);
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (config);
				global::System.GC.KeepAlive (eventMediator);
				global::System.GC.KeepAlive (sessionManager);
				global::System.GC.KeepAlive (callbackManager);
				global::System.GC.KeepAlive (mainLooperHandler);
				global::System.GC.KeepAlive (deviceInfo);
				global::System.GC.KeepAlive (validationResultStack);
				global::System.GC.KeepAlive (networkManager);
				global::System.GC.KeepAlive (coreMetaData);
				global::System.GC.KeepAlive (ctLockManager);
				global::System.GC.KeepAlive (localDataStore);
			}
		}

		/// <summary>
		/// Delegate cache for the Java-to-.NET getter callback. It is static, so a single delegate
		/// serves every instance, and it stays null until Java first needs to call this member.
		/// </summary>
		static Delegate? cb_getLoginInfoProvider;

		static Delegate GetGetLoginInfoProviderHandler ()
		{
			// There is no lock here. If two threads both see null, each creates an equivalent
			// delegate and the last write stays in the field; either delegate can be handed to the
			// runtime.
			if (cb_getLoginInfoProvider == null)
				cb_getLoginInfoProvider = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetLoginInfoProvider));
			return cb_getLoginInfoProvider;
		}

		/// <summary>
		/// Entry point from Java when getLoginInfoProvider runs on an object whose managed type
		/// overrides LoginInfoProvider. It resolves the managed peer and returns the overridden
		/// getter's result as a JNI handle.
		/// </summary>
		static IntPtr n_GetLoginInfoProvider (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves the JNI reference with the caller, so this lookup only finds or
			// builds the wrapper without taking ownership. The same holds for every argument
			// lookup in the n_ methods below.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Events.EventQueueManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// This returns a new local reference for Java to own, or IntPtr.Zero when the property
			// is null, so a null provider reaches Java as null.
			return JNIEnv.ToLocalJniHandle (__this.LoginInfoProvider);
		}

		static Delegate? cb_setLoginInfoProvider_Lcom_evvador_android_sdk_login_LoginInfoProvider_;

		static Delegate GetSetLoginInfoProvider_Lcom_evvador_android_sdk_login_LoginInfoProvider_Handler ()
		{
			if (cb_setLoginInfoProvider_Lcom_evvador_android_sdk_login_LoginInfoProvider_ == null)
				cb_setLoginInfoProvider_Lcom_evvador_android_sdk_login_LoginInfoProvider_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetLoginInfoProvider_Lcom_evvador_android_sdk_login_LoginInfoProvider_));
			return cb_setLoginInfoProvider_Lcom_evvador_android_sdk_login_LoginInfoProvider_;
		}

		/// <summary>
		/// Java-to-.NET path for the setter. It converts both handles to wrappers and assigns
		/// through the virtual property, so a managed override of the setter runs.
		/// </summary>
		static void n_SetLoginInfoProvider_Lcom_evvador_android_sdk_login_LoginInfoProvider_ (IntPtr jnienv, IntPtr native__this, IntPtr native_loginInfoProvider)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Events.EventQueueManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The trailing ! only silences the nullability warning. A zero handle from Java still
			// produces null here, so an override must handle a null provider.
			var loginInfoProvider = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Login.LoginInfoProvider> (native_loginInfoProvider, JniHandleOwnership.DoNotTransfer)!;
			__this.LoginInfoProvider = loginInfoProvider;
		}

		/// <summary>
		/// A read-write property mapped onto the Java getter and setter pair. Both accessors are
		/// virtual, and each direction goes through a separate delegate cache above.
		/// </summary>
		public unsafe virtual global::Com.Evvador.Android.Sdk.Login.LoginInfoProvider? LoginInfoProvider {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.events']/class[@name='EventQueueManager']/method[@name='getLoginInfoProvider' and count(parameter)=0]"
			[Register ("getLoginInfoProvider", "()Lcom/evvador/android/sdk/login/LoginInfoProvider;", "GetGetLoginInfoProviderHandler")]
			get {
				const string __id = "getLoginInfoProvider.()Lcom/evvador/android/sdk/login/LoginInfoProvider;";
				try {
					// No arguments are passed, so null is given in place of an argument array.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef lets the wrapper take over the local reference returned by
					// Java, so nothing is leaked per call. A null Java result comes back as null.
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Login.LoginInfoProvider> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.events']/class[@name='EventQueueManager']/method[@name='setLoginInfoProvider' and count(parameter)=1 and parameter[1][@type='com.evvador.android.sdk.login.LoginInfoProvider']]"
			[Register ("setLoginInfoProvider", "(Lcom/evvador/android/sdk/login/LoginInfoProvider;)V", "GetSetLoginInfoProvider_Lcom_evvador_android_sdk_login_LoginInfoProvider_Handler")]
			set {
				const string __id = "setLoginInfoProvider.(Lcom/evvador/android/sdk/login/LoginInfoProvider;)V";
				try {
					var __args = stackalloc JniArgumentValue [1];
					// Assigning null passes IntPtr.Zero, which reaches Java's setter as null.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// The value is kept alive until the Java setter returns, because only its raw
					// handle was placed in __args.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		static Delegate? cb_getNow;

		static Delegate GetGetNowHandler ()
		{
			if (cb_getNow == null)
				cb_getNow = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetNow));
			return cb_getNow;
		}

		/// <summary>
		/// Java-to-.NET path for getNow. The int is returned by value with no handle conversion,
		/// because JNI passes primitives directly.
		/// </summary>
		static int n_GetNow (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Events.EventQueueManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Now;
		}

		/// <summary>
		/// A read-only int property. It has no setter, so only one delegate cache exists for it.
		/// </summary>
		public unsafe virtual int Now {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.events']/class[@name='EventQueueManager']/method[@name='getNow' and count(parameter)=0]"
			[Register ("getNow", "()I", "GetGetNowHandler")]
			get {
				const string __id = "getNow.()I";
				try {
					// The Java int arrives as a plain Int32, and no reference is created or
					// released.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate? cb_addToQueue_Landroid_content_Context_Lorg_json_JSONObject_I;

		static Delegate GetAddToQueue_Landroid_content_Context_Lorg_json_JSONObject_IHandler ()
		{
			if (cb_addToQueue_Landroid_content_Context_Lorg_json_JSONObject_I == null)
				cb_addToQueue_Landroid_content_Context_Lorg_json_JSONObject_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLLI_V (n_AddToQueue_Landroid_content_Context_Lorg_json_JSONObject_I));
			return cb_addToQueue_Landroid_content_Context_Lorg_json_JSONObject_I;
		}

		/// <summary>
		/// Entry point from Java for addToQueue on a managed subclass. The event type int is
		/// forwarded unchanged alongside the two wrapped objects.
		/// </summary>
		static void n_AddToQueue_Landroid_content_Context_Lorg_json_JSONObject_I (IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_e, int eventType)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Events.EventQueueManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
			var e = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_e, JniHandleOwnership.DoNotTransfer)!;
			__this.AddToQueue (context, e, eventType);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.events']/class[@name='EventQueueManager']/method[@name='addToQueue' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='org.json.JSONObject'] and parameter[3][@type='int']]"
		[Register ("addToQueue", "(Landroid/content/Context;Lorg/json/JSONObject;I)V", "GetAddToQueue_Landroid_content_Context_Lorg_json_JSONObject_IHandler")]
		public unsafe override void AddToQueue (global::Android.Content.Context? context, global::Org.Json.JSONObject? e, int eventType)
		{
			// This is an override of BaseEventQueueManager's member and is bound by this
			// descriptor. The order of context, JSON object and int must match both the descriptor
			// and the __args slots.
			const string __id = "addToQueue.(Landroid/content/Context;Lorg/json/JSONObject;I)V";
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((e == null) ? IntPtr.Zero : ((global::Java.Lang.Object) e).Handle);
				// The event type is passed as a JNI int without any check or mapping on the .NET
				// side, so any value reaches Java as given.
				__args [2] = new JniArgumentValue (eventType);
				// InvokeVirtualVoidMethod dispatches virtually when this object's type is exactly
				// the peer type, and non-virtually to this class's Java method otherwise. That way
				// a managed subclass that overrides the member and calls base does not loop back
				// into its own override through the n_ callback.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (e);
			}
		}

		static Delegate? cb_failureFlush_Landroid_content_Context_;

		static Delegate GetFailureFlush_Landroid_content_Context_Handler ()
		{
			if (cb_failureFlush_Landroid_content_Context_ == null)
				cb_failureFlush_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_FailureFlush_Landroid_content_Context_));
			return cb_failureFlush_Landroid_content_Context_;
		}

		/// <summary>
		/// Java-to-.NET path for failureFlush. It takes only a context and forwards it to the
		/// virtual method.
		/// </summary>
		static void n_FailureFlush_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Events.EventQueueManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
			__this.FailureFlush (context);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.events']/class[@name='EventQueueManager']/method[@name='failureFlush' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("failureFlush", "(Landroid/content/Context;)V", "GetFailureFlush_Landroid_content_Context_Handler")]
		public unsafe virtual void FailureFlush (global::Android.Content.Context? context)
		{
			// Unlike most members here, FailureFlush is declared virtual rather than override. It
			// is the member this class provides for IFailureFlushListener, not something inherited
			// from BaseEventQueueManager.
			const string __id = "failureFlush.(Landroid/content/Context;)V";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		static Delegate? cb_flush;

		static Delegate GetFlushHandler ()
		{
			if (cb_flush == null)
				cb_flush = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_Flush));
			return cb_flush;
		}

		/// <summary>
		/// Java-to-.NET path for flush. It has no arguments beyond the instance, which matches the
		/// PP_V marshal shape.
		/// </summary>
		static void n_Flush (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Events.EventQueueManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Flush ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.events']/class[@name='EventQueueManager']/method[@name='flush' and count(parameter)=0]"
		[Register ("flush", "()V", "GetFlushHandler")]
		public unsafe override void Flush ()
		{
			// A parameterless override. Like the getters, it passes null for the argument array.
			const string __id = "flush.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate? cb_flushQueueAsync_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_;

		static Delegate GetFlushQueueAsync_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_Handler ()
		{
			if (cb_flushQueueAsync_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_ == null)
				cb_flushQueueAsync_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_V (n_FlushQueueAsync_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_));
			return cb_flushQueueAsync_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_;
		}

		/// <summary>
		/// Java-to-.NET path for flushQueueAsync. The EventGroup handle is wrapped the same way as
		/// the context, so a null group from Java arrives as null.
		/// </summary>
		static void n_FlushQueueAsync_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_eventGroup)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Events.EventQueueManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
			var eventGroup = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Events.EventGroup> (native_eventGroup, JniHandleOwnership.DoNotTransfer)!;
			__this.FlushQueueAsync (context, eventGroup);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.events']/class[@name='EventQueueManager']/method[@name='flushQueueAsync' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.evvador.android.sdk.events.EventGroup']]"
		[Register ("flushQueueAsync", "(Landroid/content/Context;Lcom/evvador/android/sdk/events/EventGroup;)V", "GetFlushQueueAsync_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_Handler")]
		public unsafe override void FlushQueueAsync (global::Android.Content.Context? context, global::Com.Evvador.Android.Sdk.Events.EventGroup? eventGroup)
		{
			// This descriptor differs from flushQueueSync's only in the method name, so each must
			// stay paired with its own n_ method and connector to avoid binding the asynchronous
			// and synchronous variants the wrong way round.
			const string __id = "flushQueueAsync.(Landroid/content/Context;Lcom/evvador/android/sdk/events/EventGroup;)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((eventGroup == null) ? IntPtr.Zero : ((global::Java.Lang.Object) eventGroup).Handle);
				// Any Java exception raised by the call is surfaced in .NET when the invocation
				// returns, and the finally block still runs so the two wrappers stay alive through
				// the call.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (eventGroup);
			}
		}

		static Delegate? cb_flushQueueSync_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_;

		static Delegate GetFlushQueueSync_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_Handler ()
		{
			if (cb_flushQueueSync_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_ == null)
				cb_flushQueueSync_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_V (n_FlushQueueSync_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_));
			return cb_flushQueueSync_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_;
		}

		/// <summary>
		/// Java-to-.NET path for flushQueueSync. It has the same argument shape as the asynchronous
		/// variant but its own delegate cache and connector.
		/// </summary>
		static void n_FlushQueueSync_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_eventGroup)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Events.EventQueueManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
			var eventGroup = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Events.EventGroup> (native_eventGroup, JniHandleOwnership.DoNotTransfer)!;
			__this.FlushQueueSync (context, eventGroup);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.events']/class[@name='EventQueueManager']/method[@name='flushQueueSync' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.evvador.android.sdk.events.EventGroup']]"
		[Register ("flushQueueSync", "(Landroid/content/Context;Lcom/evvador/android/sdk/events/EventGroup;)V", "GetFlushQueueSync_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_Handler")]
		public unsafe override void FlushQueueSync (global::Android.Content.Context? context, global::Com.Evvador.Android.Sdk.Events.EventGroup? eventGroup)
		{
			// Whether this blocks the calling thread is decided by the Java implementation. This
			// wrapper returns only when the Java method returns.
			const string __id = "flushQueueSync.(Landroid/content/Context;Lcom/evvador/android/sdk/events/EventGroup;)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((eventGroup == null) ? IntPtr.Zero : ((global::Java.Lang.Object) eventGroup).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (eventGroup);
			}
		}

		static Delegate? cb_processEvent_Landroid_content_Context_Lorg_json_JSONObject_I;

		static Delegate GetProcessEvent_Landroid_content_Context_Lorg_json_JSONObject_IHandler ()
		{
			if (cb_processEvent_Landroid_content_Context_Lorg_json_JSONObject_I == null)
				cb_processEvent_Landroid_content_Context_Lorg_json_JSONObject_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLLI_V (n_ProcessEvent_Landroid_content_Context_Lorg_json_JSONObject_I));
			return cb_processEvent_Landroid_content_Context_Lorg_json_JSONObject_I;
		}

		/// <summary>
		/// Java-to-.NET path for processEvent. It has the same argument shape as addToQueue and
		/// reuses the PPLLI_V marshal delegate type, but keeps its own cache field.
		/// </summary>
		static void n_ProcessEvent_Landroid_content_Context_Lorg_json_JSONObject_I (IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_e, int eventType)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Events.EventQueueManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
			var e = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_e, JniHandleOwnership.DoNotTransfer)!;
			__this.ProcessEvent (context, e, eventType);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.events']/class[@name='EventQueueManager']/method[@name='processEvent' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='org.json.JSONObject'] and parameter[3][@type='int']]"
		[Register ("processEvent", "(Landroid/content/Context;Lorg/json/JSONObject;I)V", "GetProcessEvent_Landroid_content_Context_Lorg_json_JSONObject_IHandler")]
		public unsafe virtual void ProcessEvent (global::Android.Content.Context? context, global::Org.Json.JSONObject? e, int eventType)
		{
			// ProcessEvent is virtual here rather than an override, so it is first declared at
			// this level of the hierarchy, unlike AddToQueue with the same parameters.
			const string __id = "processEvent.(Landroid/content/Context;Lorg/json/JSONObject;I)V";
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((e == null) ? IntPtr.Zero : ((global::Java.Lang.Object) e).Handle);
				__args [2] = new JniArgumentValue (eventType);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (e);
			}
		}

		static Delegate? cb_processPushNotificationViewedEvent_Landroid_content_Context_Lorg_json_JSONObject_;

		static Delegate GetProcessPushNotificationViewedEvent_Landroid_content_Context_Lorg_json_JSONObject_Handler ()
		{
			if (cb_processPushNotificationViewedEvent_Landroid_content_Context_Lorg_json_JSONObject_ == null)
				cb_processPushNotificationViewedEvent_Landroid_content_Context_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_V (n_ProcessPushNotificationViewedEvent_Landroid_content_Context_Lorg_json_JSONObject_));
			return cb_processPushNotificationViewedEvent_Landroid_content_Context_Lorg_json_JSONObject_;
		}

		/// <summary>
		/// Java-to-.NET path for processPushNotificationViewedEvent. It takes two object arguments
		/// and no event type.
		/// </summary>
		static void n_ProcessPushNotificationViewedEvent_Landroid_content_Context_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_e)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Events.EventQueueManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
			var e = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_e, JniHandleOwnership.DoNotTransfer)!;
			__this.ProcessPushNotificationViewedEvent (context, e);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.events']/class[@name='EventQueueManager']/method[@name='processPushNotificationViewedEvent' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='org.json.JSONObject']]"
		[Register ("processPushNotificationViewedEvent", "(Landroid/content/Context;Lorg/json/JSONObject;)V", "GetProcessPushNotificationViewedEvent_Landroid_content_Context_Lorg_json_JSONObject_Handler")]
		public unsafe virtual void ProcessPushNotificationViewedEvent (global::Android.Content.Context? context, global::Org.Json.JSONObject? e)
		{
			// The JSON object is passed by handle, so changes the Java side makes to it are
			// visible through the same .NET wrapper after the call.
			const string __id = "processPushNotificationViewedEvent.(Landroid/content/Context;Lorg/json/JSONObject;)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((e == null) ? IntPtr.Zero : ((global::Java.Lang.Object) e).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (e);
			}
		}

		static Delegate? cb_pushBasicProfile_Lorg_json_JSONObject_Z;

		static Delegate GetPushBasicProfile_Lorg_json_JSONObject_ZHandler ()
		{
			if (cb_pushBasicProfile_Lorg_json_JSONObject_Z == null)
				cb_pushBasicProfile_Lorg_json_JSONObject_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLZ_V (n_PushBasicProfile_Lorg_json_JSONObject_Z));
			return cb_pushBasicProfile_Lorg_json_JSONObject_Z;
		}

		/// <summary>
		/// Java-to-.NET path for pushBasicProfile. The boolean arrives already converted from a JNI
		/// boolean, so no handle work is needed for it.
		/// </summary>
		static void n_PushBasicProfile_Lorg_json_JSONObject_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_baseProfile, bool removeFromSharedPrefs)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Events.EventQueueManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var baseProfile = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_baseProfile, JniHandleOwnership.DoNotTransfer)!;
			__this.PushBasicProfile (baseProfile, removeFromSharedPrefs);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.events']/class[@name='EventQueueManager']/method[@name='pushBasicProfile' and count(parameter)=2 and parameter[1][@type='org.json.JSONObject'] and parameter[2][@type='boolean']]"
		[Register ("pushBasicProfile", "(Lorg/json/JSONObject;Z)V", "GetPushBasicProfile_Lorg_json_JSONObject_ZHandler")]
		public unsafe override void PushBasicProfile (global::Org.Json.JSONObject? baseProfile, bool removeFromSharedPrefs)
		{
			// Only the profile object needs a KeepAlive below; the boolean is copied into __args
			// by value.
			const string __id = "pushBasicProfile.(Lorg/json/JSONObject;Z)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((baseProfile == null) ? IntPtr.Zero : ((global::Java.Lang.Object) baseProfile).Handle);
				// The bool is stored as a JNI boolean, so Java receives true or false exactly as
				// passed.
				__args [1] = new JniArgumentValue (removeFromSharedPrefs);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (baseProfile);
			}
		}

		static Delegate? cb_pushInitialEventsAsync;

		static Delegate GetPushInitialEventsAsyncHandler ()
		{
			if (cb_pushInitialEventsAsync == null)
				cb_pushInitialEventsAsync = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_PushInitialEventsAsync));
			return cb_pushInitialEventsAsync;
		}

		/// <summary>
		/// Java-to-.NET path for pushInitialEventsAsync, with no arguments beyond the instance.
		/// </summary>
		static void n_PushInitialEventsAsync (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Events.EventQueueManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PushInitialEventsAsync ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.events']/class[@name='EventQueueManager']/method[@name='pushInitialEventsAsync' and count(parameter)=0]"
		[Register ("pushInitialEventsAsync", "()V", "GetPushInitialEventsAsyncHandler")]
		public unsafe override void PushInitialEventsAsync ()
		{
			// A parameterless override, so null is passed for the argument array.
			const string __id = "pushInitialEventsAsync.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate? cb_queueEvent_Landroid_content_Context_Lorg_json_JSONObject_I;

		static Delegate GetQueueEvent_Landroid_content_Context_Lorg_json_JSONObject_IHandler ()
		{
			if (cb_queueEvent_Landroid_content_Context_Lorg_json_JSONObject_I == null)
				cb_queueEvent_Landroid_content_Context_Lorg_json_JSONObject_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLLI_L (n_QueueEvent_Landroid_content_Context_Lorg_json_JSONObject_I));
			return cb_queueEvent_Landroid_content_Context_Lorg_json_JSONObject_I;
		}

		/// <summary>
		/// Java-to-.NET path for queueEvent. It is the only queue method that returns a value, so
		/// the managed IFuture is converted back to a local reference for Java to own.
		/// </summary>
		static IntPtr n_QueueEvent_Landroid_content_Context_Lorg_json_JSONObject_I (IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_e, int eventType)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Events.EventQueueManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
			var e = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_e, JniHandleOwnership.DoNotTransfer)!;
			// A null future from the override becomes IntPtr.Zero, which Java receives as null.
			var __ret = JNIEnv.ToLocalJniHandle (__this.QueueEvent (context, e, eventType));
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.events']/class[@name='EventQueueManager']/method[@name='queueEvent' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='org.json.JSONObject'] and parameter[3][@type='int']]"
		[Register ("queueEvent", "(Landroid/content/Context;Lorg/json/JSONObject;I)Ljava/util/concurrent/Future;", "GetQueueEvent_Landroid_content_Context_Lorg_json_JSONObject_IHandler")]
		public unsafe override global::Java.Util.Concurrent.IFuture? QueueEvent (global::Android.Content.Context? context, global::Org.Json.JSONObject? e, int eventType)
		{
			// The return part of the descriptor names java.util.concurrent.Future, which is why
			// the result is wrapped as the IFuture interface rather than as a concrete class.
			const string __id = "queueEvent.(Landroid/content/Context;Lorg/json/JSONObject;I)Ljava/util/concurrent/Future;";
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((e == null) ? IntPtr.Zero : ((global::Java.Lang.Object) e).Handle);
				__args [2] = new JniArgumentValue (eventType);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef gives the returned wrapper ownership of Java's local reference.
				// Waiting on or cancelling the future goes through that wrapper back into Java.
				return global::Java.Lang.Object.GetObject<global::Java.Util.Concurrent.IFuture> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (e);
			}
		}

		static Delegate? cb_scheduleQueueFlush_Landroid_content_Context_;

		static Delegate GetScheduleQueueFlush_Landroid_content_Context_Handler ()
		{
			if (cb_scheduleQueueFlush_Landroid_content_Context_ == null)
				cb_scheduleQueueFlush_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_ScheduleQueueFlush_Landroid_content_Context_));
			return cb_scheduleQueueFlush_Landroid_content_Context_;
		}

		/// <summary>
		/// Java-to-.NET path for scheduleQueueFlush. It has a single context argument and the same
		/// PPL_V shape as failureFlush.
		/// </summary>
		static void n_ScheduleQueueFlush_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Events.EventQueueManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
			__this.ScheduleQueueFlush (context);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.events']/class[@name='EventQueueManager']/method[@name='scheduleQueueFlush' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("scheduleQueueFlush", "(Landroid/content/Context;)V", "GetScheduleQueueFlush_Landroid_content_Context_Handler")]
		public unsafe override void ScheduleQueueFlush (global::Android.Content.Context? context)
		{
			// An override with one object argument. The context is kept alive until Java returns,
			// even if the Java side keeps its own reference afterwards.
			const string __id = "scheduleQueueFlush.(Landroid/content/Context;)V";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

	}
}
