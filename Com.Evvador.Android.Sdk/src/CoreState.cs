/*
 * Wraps a Java object of class com/evvador/android/sdk/CoreState so managed code can read, and in
 * thirteen cases replace, the components it holds: its config, context, device info, data stores,
 * managers and controllers. Each property getter calls the matching Java getX method through the
 * shared _members table and wraps the returned reference with GetObject; each setter packs its
 * value into a one-slot argument buffer and calls Java's setX. Calls also run the other way: every
 * Register attribute names a handler that hands the runtime a cached delegate, and that delegate's
 * n_ method turns incoming JNI handles into managed objects and runs the managed property. A
 * managed subclass that overrides a property therefore answers Java callers too. Beyond the static
 * _members table and the lazily filled delegate fields, the class keeps no state of its own; every
 * value lives on the Java side.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evvador.Android.Sdk
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CoreState']"
	[global::Android.Runtime.Register ("com/evvador/android/sdk/CoreState", DoNotGenerateAcw=true)]
	public class CoreState : global::Java.Lang.Object {

		/// <summary>
		/// Hides the base class_ref with this class's own JNI class handle, read from the
		/// JniPeerType of _members, so lookups made through CoreState resolve against
		/// com/evvador/android/sdk/CoreState rather than java/lang/Object.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object code the shared static member table, so method lookups
		/// for this instance use CoreState's class and its method-ID cache; the two attributes only
		/// hide the member from the debugger and the editor.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The base class compares an instance's runtime type with ThresholdType; a mismatch means
		/// the object is a managed subclass of CoreState, and ThresholdClass gives the Java class
		/// to aim such calls at. Both come from _members, so they stay consistent with every other
		/// lookup here.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Returns the managed type _members was built with, which is typeof(CoreState), not the
		/// runtime type of a subclass instance.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java CoreState reference; transfer says whether this wrapper takes
		/// over javaReference (for example TransferLocalRef) or leaves it with the caller
		/// (DoNotTransfer). It is the only constructor declared, and it is protected, so outside a
		/// subclass instances reach managed code from Java through GetObject rather than through
		/// new. DoNotGenerateAcw on the class means no extra Java class is emitted for CoreState
		/// itself.
		/// </summary>
		protected CoreState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Delegate for Java-to-managed calls of getActivityLifeCycleManager; null until the
		/// runtime first asks for it through GetGetActivityLifeCycleManagerHandler, then reused for
		/// every later request.
		/// </summary>
		static Delegate? cb_getActivityLifeCycleManager;
#pragma warning disable 0169
		/// <summary>
		/// Reached by name, not from ordinary C# code: the third argument of the Register attribute
		/// on the getter names this method, and the runtime calls it when it binds the Java native
		/// method for a managed subclass.
		/// </summary>
		static Delegate GetGetActivityLifeCycleManagerHandler ()
		{
			// First call wraps n_GetActivityLifeCycleManager with JNINativeWrapper.CreateDelegate,
			// using a delegate type whose shape matches that method (two IntPtr in, one IntPtr
			// out); later calls return the stored delegate, so it is built once per field.
			if (cb_getActivityLifeCycleManager == null)
				cb_getActivityLifeCycleManager = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetActivityLifeCycleManager);
			return cb_getActivityLifeCycleManager;
		}

		/// <summary>
		/// Runs when Java code calls getActivityLifeCycleManager on an object whose peer is a
		/// managed subclass; jnienv is the calling thread's JNI environment and native__this the
		/// Java object's reference.
		/// </summary>
		static IntPtr n_GetActivityLifeCycleManager (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because native__this belongs to the JNI caller; GetObject finds or
			// creates the managed wrapper without taking over that reference. The trailing ! only
			// silences the nullable warning and adds no runtime check.
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the managed property, which may be an override, and returns a new local
			// reference to its Java object so the Java caller receives one it owns; for a null
			// result ToLocalJniHandle yields IntPtr.Zero, which Java sees as null.
			return JNIEnv.ToLocalJniHandle (__this.ActivityLifeCycleManager);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CoreState']/method[@name='getActivityLifeCycleManager' and count(parameter)=0]"
		public virtual unsafe global::Java.Lang.Object? ActivityLifeCycleManager {
			// Ties this getter to Java's getActivityLifeCycleManager with JNI descriptor
			// ()Ljava/lang/Object; meaning no arguments and a java.lang.Object result, which is
			// why the property type is the plain Java.Lang.Object wrapper; the last argument names
			// the connector method above.
			[Register ("getActivityLifeCycleManager", "()Ljava/lang/Object;", "GetGetActivityLifeCycleManagerHandler")]
			get {
				try {
					// The key joins the Java method name and its descriptor with a dot; _members
					// resolves and caches the method ID on first use. InvokeVirtualObjectMethod
					// dispatches virtually for a plain CoreState but calls the Java implementation
					// directly when this is a managed subclass, so an override that calls base
					// does not loop back into itself.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getActivityLifeCycleManager.()Ljava/lang/Object;", this, null);
					// TransferLocalRef hands the local reference from the call to GetObject, which
					// takes ownership of it and may return a wrapper already registered for the
					// same Java object; a Java null gives null, matching the nullable property
					// type.
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of getAnalyticsManager; filled on first request by
		/// GetGetAnalyticsManagerHandler and kept afterwards.
		/// </summary>
		static Delegate? cb_getAnalyticsManager;
#pragma warning disable 0169
		/// <summary>
		/// Named in the getter's Register attribute; same lazy create-once pattern as the other
		/// handler methods.
		/// </summary>
		static Delegate GetGetAnalyticsManagerHandler ()
		{
			if (cb_getAnalyticsManager == null)
				cb_getAnalyticsManager = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAnalyticsManager);
			return cb_getAnalyticsManager;
		}

		/// <summary>
		/// Java-to-managed getAnalyticsManager: wraps native__this without owning it, runs the
		/// managed AnalyticsManager getter and returns a fresh local reference, or IntPtr.Zero when
		/// the getter yields null.
		/// </summary>
		static IntPtr n_GetAnalyticsManager (IntPtr jnienv, IntPtr native__this)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.AnalyticsManager);
		}
#pragma warning restore 0169

		/// <summary>
		/// Separate cache for the setter, since Java sees getAnalyticsManager and
		/// setAnalyticsManager as two methods with their own descriptors and each needs its own
		/// native binding.
		/// </summary>
		static Delegate? cb_setAnalyticsManager_Lcom_evvador_android_sdk_AnalyticsManager_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the setter's Register attribute; the delegate type here matches
		/// n_SetAnalyticsManager_Lcom_evvador_android_sdk_AnalyticsManager_, which takes three
		/// IntPtr and returns nothing.
		/// </summary>
		static Delegate GetSetAnalyticsManager_Lcom_evvador_android_sdk_AnalyticsManager_Handler ()
		{
			if (cb_setAnalyticsManager_Lcom_evvador_android_sdk_AnalyticsManager_ == null)
				cb_setAnalyticsManager_Lcom_evvador_android_sdk_AnalyticsManager_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetAnalyticsManager_Lcom_evvador_android_sdk_AnalyticsManager_);
			return cb_setAnalyticsManager_Lcom_evvador_android_sdk_AnalyticsManager_;
		}

		/// <summary>
		/// Runs when Java calls setAnalyticsManager on a managed subclass instance;
		/// native_analyticsManager is the argument's reference, still owned by the Java caller.
		/// </summary>
		static void n_SetAnalyticsManager_Lcom_evvador_android_sdk_AnalyticsManager_ (IntPtr jnienv, IntPtr native__this, IntPtr native_analyticsManager)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// DoNotTransfer again, because the argument reference stays with the caller. A Java
			// null comes back here as a null wrapper and is passed on unchanged, despite the ! on
			// the next line.
			Com.Evvador.Android.Sdk.AnalyticsManager? analyticsManager = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.AnalyticsManager> (native_analyticsManager, JniHandleOwnership.DoNotTransfer);
			// Assigning through the virtual property runs any managed override; if the subclass
			// does not override the setter, the base setter below sends the value back to Java's
			// setAnalyticsManager.
			__this.AnalyticsManager = analyticsManager!;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CoreState']/method[@name='getAnalyticsManager' and count(parameter)=0]"
		public virtual unsafe global::Com.Evvador.Android.Sdk.AnalyticsManager AnalyticsManager {
			// Maps the getter to getAnalyticsManager, descriptor
			// ()Lcom/evvador/android/sdk/AnalyticsManager; which takes no arguments and returns
			// that class.
			[Register ("getAnalyticsManager", "()Lcom/evvador/android/sdk/AnalyticsManager;", "GetGetAnalyticsManagerHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getAnalyticsManager.()Lcom/evvador/android/sdk/AnalyticsManager;", this, null);
					// The ! promises non-null to callers, but GetObject returns null for a zero
					// handle, so a null from Java still arrives as null.
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.AnalyticsManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
			// Maps the setter to setAnalyticsManager, descriptor
			// (Lcom/evvador/android/sdk/AnalyticsManager;)V which takes one object argument and
			// returns void.
			[Register ("setAnalyticsManager", "(Lcom/evvador/android/sdk/AnalyticsManager;)V", "GetSetAnalyticsManager_Lcom_evvador_android_sdk_AnalyticsManager_Handler")]
			set {
				try {
				// One JniArgumentValue on the stack holds the single argument; stackalloc needs
				// the unsafe context the property declares, and the buffer lives only for this
				// call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null value is sent as IntPtr.Zero, which JNI treats as a Java null; otherwise
				// the cast to Java.Lang.Object exposes the wrapper's JNI handle for the argument
				// slot.
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				// Void call keyed the same way as the getter; the same virtual-or-direct dispatch
				// rule applies when this is a managed subclass.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setAnalyticsManager.(Lcom/evvador/android/sdk/AnalyticsManager;)V", this, __args);
				} finally {
					// Keeps the managed wrapper reachable until the Java call has returned, so a
					// collection cannot release the handle copied into __args while Java may still
					// be reading it.
					GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Only a getter callback exists for getBaseEventQueueManager; the property has no setter
		/// in this class, so managed code can read the queue manager but not replace it.
		/// </summary>
		static Delegate? cb_getBaseEventQueueManager;
#pragma warning disable 0169
		static Delegate GetGetBaseEventQueueManagerHandler ()
		{
			if (cb_getBaseEventQueueManager == null)
				cb_getBaseEventQueueManager = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBaseEventQueueManager);
			return cb_getBaseEventQueueManager;
		}

		/// <summary>
		/// Java-to-managed getBaseEventQueueManager: wraps the caller's object without owning it
		/// and returns a new local reference to whatever the managed getter yields.
		/// </summary>
		static IntPtr n_GetBaseEventQueueManager (IntPtr jnienv, IntPtr native__this)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.BaseEventQueueManager);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CoreState']/method[@name='getBaseEventQueueManager' and count(parameter)=0]"
		public virtual unsafe global::Com.Evvador.Android.Sdk.Events.BaseEventQueueManager BaseEventQueueManager {
			// The Java package com/evvador/android/sdk/events in the descriptor maps to the
			// managed namespace Com.Evvador.Android.Sdk.Events in the return type.
			[Register ("getBaseEventQueueManager", "()Lcom/evvador/android/sdk/events/BaseEventQueueManager;", "GetGetBaseEventQueueManagerHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getBaseEventQueueManager.()Lcom/evvador/android/sdk/events/BaseEventQueueManager;", this, null);
					// Non-null by declaration only; a null from Java would still come back as
					// null, since ! does no check.
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Events.BaseEventQueueManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		/// <summary>
		/// Getter callback cache for getCTLockManager, paired with the setter cache further down;
		/// each is filled on its own first request.
		/// </summary>
		static Delegate? cb_getCTLockManager;
#pragma warning disable 0169
		static Delegate GetGetCTLockManagerHandler ()
		{
			if (cb_getCTLockManager == null)
				cb_getCTLockManager = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCTLockManager);
			return cb_getCTLockManager;
		}

		/// <summary>
		/// Java-to-managed getCTLockManager, same path as the other getter callbacks: wrap this
		/// without ownership, run the managed getter, return a fresh local reference.
		/// </summary>
		static IntPtr n_GetCTLockManager (IntPtr jnienv, IntPtr native__this)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.CTLockManager);
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache for setCTLockManager; null until the runtime asks for it through
		/// the handler below.
		/// </summary>
		static Delegate? cb_setCTLockManager_Lcom_evvador_android_sdk_CTLockManager_;
#pragma warning disable 0169
		static Delegate GetSetCTLockManager_Lcom_evvador_android_sdk_CTLockManager_Handler ()
		{
			if (cb_setCTLockManager_Lcom_evvador_android_sdk_CTLockManager_ == null)
				cb_setCTLockManager_Lcom_evvador_android_sdk_CTLockManager_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetCTLockManager_Lcom_evvador_android_sdk_CTLockManager_);
			return cb_setCTLockManager_Lcom_evvador_android_sdk_CTLockManager_;
		}

		/// <summary>
		/// Runs when Java sets the lock manager on a managed subclass instance; both the object and
		/// the argument references remain owned by the Java caller.
		/// </summary>
		static void n_SetCTLockManager_Lcom_evvador_android_sdk_CTLockManager_ (IntPtr jnienv, IntPtr native__this, IntPtr native_CTLockManager)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			Com.Evvador.Android.Sdk.CTLockManager? cTLockManager = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CTLockManager> (native_CTLockManager, JniHandleOwnership.DoNotTransfer);
			// Goes through the virtual CTLockManager setter, so an override sees the value first;
			// a null argument is passed on as null.
			__this.CTLockManager = cTLockManager!;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CoreState']/method[@name='getCTLockManager' and count(parameter)=0]"
		public virtual unsafe global::Com.Evvador.Android.Sdk.CTLockManager CTLockManager {
			// Getter maps to getCTLockManager with no arguments; the key on the next lines repeats
			// this same name and descriptor, and the two must stay identical for the lookup to
			// find the Java method.
			[Register ("getCTLockManager", "()Lcom/evvador/android/sdk/CTLockManager;", "GetGetCTLockManagerHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getCTLockManager.()Lcom/evvador/android/sdk/CTLockManager;", this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CTLockManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
			// Setter maps to setCTLockManager taking one CTLockManager and returning void (the
			// trailing V in the descriptor).
			[Register ("setCTLockManager", "(Lcom/evvador/android/sdk/CTLockManager;)V", "GetSetCTLockManager_Lcom_evvador_android_sdk_CTLockManager_Handler")]
			set {
				try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null becomes IntPtr.Zero, a Java null; any other value passes its current JNI
				// handle.
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setCTLockManager.(Lcom/evvador/android/sdk/CTLockManager;)V", this, __args);
				} finally {
					// Holds the wrapper alive across the JNI call so its handle stays valid until
					// Java returns.
					GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Getter-only callback for getCallbackManager; there is no setter pair for this property.
		/// </summary>
		static Delegate? cb_getCallbackManager;
#pragma warning disable 0169
		static Delegate GetGetCallbackManagerHandler ()
		{
			if (cb_getCallbackManager == null)
				cb_getCallbackManager = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCallbackManager);
			return cb_getCallbackManager;
		}

		static IntPtr n_GetCallbackManager (IntPtr jnienv, IntPtr native__this)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns IntPtr.Zero to Java when the managed getter yields null, which this property
			// allows.
			return JNIEnv.ToLocalJniHandle (__this.CallbackManager);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CoreState']/method[@name='getCallbackManager' and count(parameter)=0]"
		public virtual unsafe global::Com.Evvador.Android.Sdk.BaseCallbackManager? CallbackManager {
			// Declared type is BaseCallbackManager and marked nullable, so callers must handle
			// null; like ActivityLifeCycleManager and MainLooperHandler, its getter has no ! on
			// the result.
			[Register ("getCallbackManager", "()Lcom/evvador/android/sdk/BaseCallbackManager;", "GetGetCallbackManagerHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getCallbackManager.()Lcom/evvador/android/sdk/BaseCallbackManager;", this, null);
					// Null Java results pass straight through as null; otherwise GetObject takes
					// ownership of the local reference and returns the wrapper.
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Getter callback cache for getConfig; the setter has its own cache below.
		/// </summary>
		static Delegate? cb_getConfig;
#pragma warning disable 0169
		static Delegate GetGetConfigHandler ()
		{
			if (cb_getConfig == null)
				cb_getConfig = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetConfig);
			return cb_getConfig;
		}

		static IntPtr n_GetConfig (IntPtr jnienv, IntPtr native__this)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Hands Java a new local reference to the managed Config value, or IntPtr.Zero if it
			// is null.
			return JNIEnv.ToLocalJniHandle (__this.Config);
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache for setConfig, whose Java parameter type is EvvaDorInstanceConfig.
		/// </summary>
		static Delegate? cb_setConfig_Lcom_evvador_android_sdk_EvvaDorInstanceConfig_;
#pragma warning disable 0169
		static Delegate GetSetConfig_Lcom_evvador_android_sdk_EvvaDorInstanceConfig_Handler ()
		{
			if (cb_setConfig_Lcom_evvador_android_sdk_EvvaDorInstanceConfig_ == null)
				cb_setConfig_Lcom_evvador_android_sdk_EvvaDorInstanceConfig_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetConfig_Lcom_evvador_android_sdk_EvvaDorInstanceConfig_);
			return cb_setConfig_Lcom_evvador_android_sdk_EvvaDorInstanceConfig_;
		}

		/// <summary>
		/// Runs when Java calls setConfig on a managed subclass instance; native_config is
		/// converted without taking ownership.
		/// </summary>
		static void n_SetConfig_Lcom_evvador_android_sdk_EvvaDorInstanceConfig_ (IntPtr jnienv, IntPtr native__this, IntPtr native_config)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			Com.Evvador.Android.Sdk.EvvaDorInstanceConfig? config = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.EvvaDorInstanceConfig> (native_config, JniHandleOwnership.DoNotTransfer);
			// A null config from Java reaches the managed setter as null; the ! only quiets the
			// compiler.
			__this.Config = config!;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CoreState']/method[@name='getConfig' and count(parameter)=0]"
		public virtual unsafe global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig Config {
			// Maps to getConfig returning com/evvador/android/sdk/EvvaDorInstanceConfig; the
			// managed type with the same simple name lives in Com.Evvador.Android.Sdk.
			[Register ("getConfig", "()Lcom/evvador/android/sdk/EvvaDorInstanceConfig;", "GetGetConfigHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getConfig.()Lcom/evvador/android/sdk/EvvaDorInstanceConfig;", this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
			// Maps to setConfig, one EvvaDorInstanceConfig argument, void result.
			[Register ("setConfig", "(Lcom/evvador/android/sdk/EvvaDorInstanceConfig;)V", "GetSetConfig_Lcom_evvador_android_sdk_EvvaDorInstanceConfig_Handler")]
			set {
				try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// As with the other setters, null is encoded as IntPtr.Zero and a wrapper as its
				// handle.
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setConfig.(Lcom/evvador/android/sdk/EvvaDorInstanceConfig;)V", this, __args);
				} finally {
					// Keeps the config wrapper reachable until Java has taken the argument.
					GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Getter-only callback cache for getContext; there is no setter for Context in this class.
		/// </summary>
		static Delegate? cb_getContext;
#pragma warning disable 0169
		static Delegate GetGetContextHandler ()
		{
			if (cb_getContext == null)
				cb_getContext = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetContext);
			return cb_getContext;
		}

		static IntPtr n_GetContext (IntPtr jnienv, IntPtr native__this)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed Context is converted back to a local reference for the Java caller;
			// IntPtr.Zero stands for null.
			return JNIEnv.ToLocalJniHandle (__this.Context);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CoreState']/method[@name='getContext' and count(parameter)=0]"
		public virtual unsafe global::Android.Content.Context Context {
			// Java's getContext returns android/content/Context, bound to the platform's
			// Android.Content.Context type rather than a type from this SDK.
			[Register ("getContext", "()Landroid/content/Context;", "GetGetContextHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getContext.()Landroid/content/Context;", this, null);
					// GetObject may hand back the existing managed wrapper for that Java context,
					// or a new one, instead of creating a duplicate peer.
					return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		/// <summary>
		/// Getter callback cache for getControllerManager; paired with the setter cache that
		/// follows.
		/// </summary>
		static Delegate? cb_getControllerManager;
#pragma warning disable 0169
		static Delegate GetGetControllerManagerHandler ()
		{
			if (cb_getControllerManager == null)
				cb_getControllerManager = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetControllerManager);
			return cb_getControllerManager;
		}

		static IntPtr n_GetControllerManager (IntPtr jnienv, IntPtr native__this)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Same getter callback path: wrap without ownership, read the managed property, return
			// a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.ControllerManager);
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache for setControllerManager, filled on first use.
		/// </summary>
		static Delegate? cb_setControllerManager_Lcom_evvador_android_sdk_ControllerManager_;
#pragma warning disable 0169
		static Delegate GetSetControllerManager_Lcom_evvador_android_sdk_ControllerManager_Handler ()
		{
			if (cb_setControllerManager_Lcom_evvador_android_sdk_ControllerManager_ == null)
				cb_setControllerManager_Lcom_evvador_android_sdk_ControllerManager_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetControllerManager_Lcom_evvador_android_sdk_ControllerManager_);
			return cb_setControllerManager_Lcom_evvador_android_sdk_ControllerManager_;
		}

		/// <summary>
		/// Java-to-managed setControllerManager: both references stay with the caller, hence
		/// DoNotTransfer on each.
		/// </summary>
		static void n_SetControllerManager_Lcom_evvador_android_sdk_ControllerManager_ (IntPtr jnienv, IntPtr native__this, IntPtr native_controllerManager)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			Com.Evvador.Android.Sdk.ControllerManager? controllerManager = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.ControllerManager> (native_controllerManager, JniHandleOwnership.DoNotTransfer);
			__this.ControllerManager = controllerManager!;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CoreState']/method[@name='getControllerManager' and count(parameter)=0]"
		public virtual unsafe global::Com.Evvador.Android.Sdk.ControllerManager ControllerManager {
			// Getter maps to getControllerManager, no arguments, returning
			// com/evvador/android/sdk/ControllerManager.
			[Register ("getControllerManager", "()Lcom/evvador/android/sdk/ControllerManager;", "GetGetControllerManagerHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getControllerManager.()Lcom/evvador/android/sdk/ControllerManager;", this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ControllerManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
			// Setter maps to setControllerManager with a single ControllerManager argument.
			[Register ("setControllerManager", "(Lcom/evvador/android/sdk/ControllerManager;)V", "GetSetControllerManager_Lcom_evvador_android_sdk_ControllerManager_Handler")]
			set {
				try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				// Virtual-or-direct dispatch as elsewhere: a managed subclass calling base reaches
				// the Java setter, not its own override.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setControllerManager.(Lcom/evvador/android/sdk/ControllerManager;)V", this, __args);
				} finally {
					// Keeps the value alive until the call completes.
					GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Getter-only callback cache for getCoreMetaData; the property is read-only here.
		/// </summary>
		static Delegate? cb_getCoreMetaData;
#pragma warning disable 0169
		static Delegate GetGetCoreMetaDataHandler ()
		{
			if (cb_getCoreMetaData == null)
				cb_getCoreMetaData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCoreMetaData);
			return cb_getCoreMetaData;
		}

		static IntPtr n_GetCoreMetaData (IntPtr jnienv, IntPtr native__this)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the managed CoreMetaData as a new local reference, or IntPtr.Zero for null.
			return JNIEnv.ToLocalJniHandle (__this.CoreMetaData);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CoreState']/method[@name='getCoreMetaData' and count(parameter)=0]"
		public virtual unsafe global::Com.Evvador.Android.Sdk.CoreMetaData CoreMetaData {
			// Maps to getCoreMetaData returning com/evvador/android/sdk/CoreMetaData; no setter is
			// bound for it.
			[Register ("getCoreMetaData", "()Lcom/evvador/android/sdk/CoreMetaData;", "GetGetCoreMetaDataHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getCoreMetaData.()Lcom/evvador/android/sdk/CoreMetaData;", this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CoreMetaData> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		/// <summary>
		/// Getter-only callback cache for getCtProductConfigController.
		/// </summary>
		static Delegate? cb_getCtProductConfigController;
#pragma warning disable 0169
		static Delegate GetGetCtProductConfigControllerHandler ()
		{
			if (cb_getCtProductConfigController == null)
				cb_getCtProductConfigController = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCtProductConfigController);
			return cb_getCtProductConfigController;
		}

		static IntPtr n_GetCtProductConfigController (IntPtr jnienv, IntPtr native__this)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the managed controller back into a local reference owned by the Java
			// caller.
			return JNIEnv.ToLocalJniHandle (__this.CtProductConfigController);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CoreState']/method[@name='getCtProductConfigController' and count(parameter)=0]"
		public virtual unsafe global::Com.Evvador.Android.Sdk.Product_config.CTProductConfigController CtProductConfigController {
			// The Java package com/evvador/android/sdk/product_config maps to the managed
			// namespace Com.Evvador.Android.Sdk.Product_config; the class name
			// CTProductConfigController keeps its Java spelling while the property is named
			// CtProductConfigController.
			[Register ("getCtProductConfigController", "()Lcom/evvador/android/sdk/product_config/CTProductConfigController;", "GetGetCtProductConfigControllerHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getCtProductConfigController.()Lcom/evvador/android/sdk/product_config/CTProductConfigController;", this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Product_config.CTProductConfigController> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		/// <summary>
		/// Getter-only callback cache for getDatabaseManager.
		/// </summary>
		static Delegate? cb_getDatabaseManager;
#pragma warning disable 0169
		static Delegate GetGetDatabaseManagerHandler ()
		{
			if (cb_getDatabaseManager == null)
				cb_getDatabaseManager = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDatabaseManager);
			return cb_getDatabaseManager;
		}

		static IntPtr n_GetDatabaseManager (IntPtr jnienv, IntPtr native__this)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Same getter callback path; a null manager reaches Java as null.
			return JNIEnv.ToLocalJniHandle (__this.DatabaseManager);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CoreState']/method[@name='getDatabaseManager' and count(parameter)=0]"
		public virtual unsafe global::Com.Evvador.Android.Sdk.DB.BaseDatabaseManager DatabaseManager {
			// The Java package com/evvador/android/sdk/db maps to the managed namespace
			// Com.Evvador.Android.Sdk.DB, and the declared type is BaseDatabaseManager, not a
			// concrete manager class.
			[Register ("getDatabaseManager", "()Lcom/evvador/android/sdk/db/BaseDatabaseManager;", "GetGetDatabaseManagerHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getDatabaseManager.()Lcom/evvador/android/sdk/db/BaseDatabaseManager;", this, null);
					// GetObject wraps whatever Java returns as BaseDatabaseManager; the ! adds no
					// null check.
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.DB.BaseDatabaseManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		/// <summary>
		/// Getter callback cache for getDeviceInfo; the setter's cache follows.
		/// </summary>
		static Delegate? cb_getDeviceInfo;
#pragma warning disable 0169
		static Delegate GetGetDeviceInfoHandler ()
		{
			if (cb_getDeviceInfo == null)
				cb_getDeviceInfo = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDeviceInfo);
			return cb_getDeviceInfo;
		}

		static IntPtr n_GetDeviceInfo (IntPtr jnienv, IntPtr native__this)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns a new local reference to the managed DeviceInfo, or IntPtr.Zero when it is
			// null.
			return JNIEnv.ToLocalJniHandle (__this.DeviceInfo);
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache for setDeviceInfo, created on first request.
		/// </summary>
		static Delegate? cb_setDeviceInfo_Lcom_evvador_android_sdk_DeviceInfo_;
#pragma warning disable 0169
		static Delegate GetSetDeviceInfo_Lcom_evvador_android_sdk_DeviceInfo_Handler ()
		{
			if (cb_setDeviceInfo_Lcom_evvador_android_sdk_DeviceInfo_ == null)
				cb_setDeviceInfo_Lcom_evvador_android_sdk_DeviceInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetDeviceInfo_Lcom_evvador_android_sdk_DeviceInfo_);
			return cb_setDeviceInfo_Lcom_evvador_android_sdk_DeviceInfo_;
		}

		/// <summary>
		/// Java-to-managed setDeviceInfo: converts both references without taking ownership, then
		/// assigns through the virtual property.
		/// </summary>
		static void n_SetDeviceInfo_Lcom_evvador_android_sdk_DeviceInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_deviceInfo)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			Com.Evvador.Android.Sdk.DeviceInfo? deviceInfo = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.DeviceInfo> (native_deviceInfo, JniHandleOwnership.DoNotTransfer);
			__this.DeviceInfo = deviceInfo!;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CoreState']/method[@name='getDeviceInfo' and count(parameter)=0]"
		public virtual unsafe global::Com.Evvador.Android.Sdk.DeviceInfo DeviceInfo {
			// Getter maps to getDeviceInfo returning com/evvador/android/sdk/DeviceInfo.
			[Register ("getDeviceInfo", "()Lcom/evvador/android/sdk/DeviceInfo;", "GetGetDeviceInfoHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getDeviceInfo.()Lcom/evvador/android/sdk/DeviceInfo;", this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.DeviceInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
			// Setter maps to setDeviceInfo with one DeviceInfo argument and a void result.
			[Register ("setDeviceInfo", "(Lcom/evvador/android/sdk/DeviceInfo;)V", "GetSetDeviceInfo_Lcom_evvador_android_sdk_DeviceInfo_Handler")]
			set {
				try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null is encoded as IntPtr.Zero; any other value supplies its JNI handle.
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setDeviceInfo.(Lcom/evvador/android/sdk/DeviceInfo;)V", this, __args);
				} finally {
					// The wrapper must outlive the JNI call, since only its raw handle is in
					// __args.
					GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Getter callback cache for getEventMediator; the setter cache follows.
		/// </summary>
		static Delegate? cb_getEventMediator;
#pragma warning disable 0169
		static Delegate GetGetEventMediatorHandler ()
		{
			if (cb_getEventMediator == null)
				cb_getEventMediator = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetEventMediator);
			return cb_getEventMediator;
		}

		static IntPtr n_GetEventMediator (IntPtr jnienv, IntPtr native__this)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the managed EventMediator to Java as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.EventMediator);
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache for setEventMediator, whose parameter lives in the Java events
		/// package.
		/// </summary>
		static Delegate? cb_setEventMediator_Lcom_evvador_android_sdk_events_EventMediator_;
#pragma warning disable 0169
		static Delegate GetSetEventMediator_Lcom_evvador_android_sdk_events_EventMediator_Handler ()
		{
			if (cb_setEventMediator_Lcom_evvador_android_sdk_events_EventMediator_ == null)
				cb_setEventMediator_Lcom_evvador_android_sdk_events_EventMediator_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetEventMediator_Lcom_evvador_android_sdk_events_EventMediator_);
			return cb_setEventMediator_Lcom_evvador_android_sdk_events_EventMediator_;
		}

		/// <summary>
		/// Runs when Java sets the event mediator on a managed subclass instance; null arguments
		/// pass through as null.
		/// </summary>
		static void n_SetEventMediator_Lcom_evvador_android_sdk_events_EventMediator_ (IntPtr jnienv, IntPtr native__this, IntPtr native_eventMediator)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			Com.Evvador.Android.Sdk.Events.EventMediator? eventMediator = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.Events.EventMediator> (native_eventMediator, JniHandleOwnership.DoNotTransfer);
			__this.EventMediator = eventMediator!;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CoreState']/method[@name='getEventMediator' and count(parameter)=0]"
		public virtual unsafe global::Com.Evvador.Android.Sdk.Events.EventMediator EventMediator {
			// Getter maps to getEventMediator returning
			// com/evvador/android/sdk/events/EventMediator, bound to
			// Com.Evvador.Android.Sdk.Events.EventMediator.
			[Register ("getEventMediator", "()Lcom/evvador/android/sdk/events/EventMediator;", "GetGetEventMediatorHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getEventMediator.()Lcom/evvador/android/sdk/events/EventMediator;", this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Events.EventMediator> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
			// Setter maps to setEventMediator with a single EventMediator argument.
			[Register ("setEventMediator", "(Lcom/evvador/android/sdk/events/EventMediator;)V", "GetSetEventMediator_Lcom_evvador_android_sdk_events_EventMediator_Handler")]
			set {
				try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				// Dispatches virtually for a plain CoreState and directly to Java for a managed
				// subclass.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setEventMediator.(Lcom/evvador/android/sdk/events/EventMediator;)V", this, __args);
				} finally {
					// Keeps the mediator wrapper alive until Java returns.
					GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Getter callback cache for getInAppController; paired with the setter cache below.
		/// </summary>
		static Delegate? cb_getInAppController;
#pragma warning disable 0169
		static Delegate GetGetInAppControllerHandler ()
		{
			if (cb_getInAppController == null)
				cb_getInAppController = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetInAppController);
			return cb_getInAppController;
		}

		static IntPtr n_GetInAppController (IntPtr jnienv, IntPtr native__this)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Same getter callback path: wrap, read the managed property, return a fresh local
			// reference or IntPtr.Zero.
			return JNIEnv.ToLocalJniHandle (__this.InAppController);
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache for setInAppController.
		/// </summary>
		static Delegate? cb_setInAppController_Lcom_evvador_android_sdk_inapp_InAppController_;
#pragma warning disable 0169
		static Delegate GetSetInAppController_Lcom_evvador_android_sdk_inapp_InAppController_Handler ()
		{
			if (cb_setInAppController_Lcom_evvador_android_sdk_inapp_InAppController_ == null)
				cb_setInAppController_Lcom_evvador_android_sdk_inapp_InAppController_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetInAppController_Lcom_evvador_android_sdk_inapp_InAppController_);
			return cb_setInAppController_Lcom_evvador_android_sdk_inapp_InAppController_;
		}

		/// <summary>
		/// Java-to-managed setInAppController; native_inAppController stays owned by the Java
		/// caller.
		/// </summary>
		static void n_SetInAppController_Lcom_evvador_android_sdk_inapp_InAppController_ (IntPtr jnienv, IntPtr native__this, IntPtr native_inAppController)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			Com.Evvador.Android.Sdk.Inapp.InAppController? inAppController = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.Inapp.InAppController> (native_inAppController, JniHandleOwnership.DoNotTransfer);
			__this.InAppController = inAppController!;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CoreState']/method[@name='getInAppController' and count(parameter)=0]"
		public virtual unsafe global::Com.Evvador.Android.Sdk.Inapp.InAppController InAppController {
			// The Java package com/evvador/android/sdk/inapp maps to the managed namespace
			// Com.Evvador.Android.Sdk.Inapp.
			[Register ("getInAppController", "()Lcom/evvador/android/sdk/inapp/InAppController;", "GetGetInAppControllerHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getInAppController.()Lcom/evvador/android/sdk/inapp/InAppController;", this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Inapp.InAppController> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
			// Setter maps to setInAppController, one InAppController argument, void result.
			[Register ("setInAppController", "(Lcom/evvador/android/sdk/inapp/InAppController;)V", "GetSetInAppController_Lcom_evvador_android_sdk_inapp_InAppController_Handler")]
			set {
				try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setInAppController.(Lcom/evvador/android/sdk/inapp/InAppController;)V", this, __args);
				} finally {
					// Keeps the controller wrapper alive until the call has returned.
					GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Getter callback cache for getLocalDataStore; the setter's cache follows.
		/// </summary>
		static Delegate? cb_getLocalDataStore;
#pragma warning disable 0169
		static Delegate GetGetLocalDataStoreHandler ()
		{
			if (cb_getLocalDataStore == null)
				cb_getLocalDataStore = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetLocalDataStore);
			return cb_getLocalDataStore;
		}

		static IntPtr n_GetLocalDataStore (IntPtr jnienv, IntPtr native__this)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the managed LocalDataStore as a new local reference for Java.
			return JNIEnv.ToLocalJniHandle (__this.LocalDataStore);
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache for setLocalDataStore.
		/// </summary>
		static Delegate? cb_setLocalDataStore_Lcom_evvador_android_sdk_LocalDataStore_;
#pragma warning disable 0169
		static Delegate GetSetLocalDataStore_Lcom_evvador_android_sdk_LocalDataStore_Handler ()
		{
			if (cb_setLocalDataStore_Lcom_evvador_android_sdk_LocalDataStore_ == null)
				cb_setLocalDataStore_Lcom_evvador_android_sdk_LocalDataStore_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetLocalDataStore_Lcom_evvador_android_sdk_LocalDataStore_);
			return cb_setLocalDataStore_Lcom_evvador_android_sdk_LocalDataStore_;
		}

		/// <summary>
		/// Runs when Java replaces the local data store on a managed subclass instance; assigns
		/// through the virtual property.
		/// </summary>
		static void n_SetLocalDataStore_Lcom_evvador_android_sdk_LocalDataStore_ (IntPtr jnienv, IntPtr native__this, IntPtr native_localDataStore)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			Com.Evvador.Android.Sdk.LocalDataStore? localDataStore = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.LocalDataStore> (native_localDataStore, JniHandleOwnership.DoNotTransfer);
			__this.LocalDataStore = localDataStore!;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CoreState']/method[@name='getLocalDataStore' and count(parameter)=0]"
		public virtual unsafe global::Com.Evvador.Android.Sdk.LocalDataStore LocalDataStore {
			// Getter maps to getLocalDataStore returning com/evvador/android/sdk/LocalDataStore.
			[Register ("getLocalDataStore", "()Lcom/evvador/android/sdk/LocalDataStore;", "GetGetLocalDataStoreHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getLocalDataStore.()Lcom/evvador/android/sdk/LocalDataStore;", this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.LocalDataStore> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
			// Setter maps to setLocalDataStore with a single LocalDataStore argument.
			[Register ("setLocalDataStore", "(Lcom/evvador/android/sdk/LocalDataStore;)V", "GetSetLocalDataStore_Lcom_evvador_android_sdk_LocalDataStore_Handler")]
			set {
				try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setLocalDataStore.(Lcom/evvador/android/sdk/LocalDataStore;)V", this, __args);
				} finally {
					// Holds the store wrapper alive across the JNI call.
					GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Getter callback cache for getLoginController; the setter cache follows.
		/// </summary>
		static Delegate? cb_getLoginController;
#pragma warning disable 0169
		static Delegate GetGetLoginControllerHandler ()
		{
			if (cb_getLoginController == null)
				cb_getLoginController = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetLoginController);
			return cb_getLoginController;
		}

		static IntPtr n_GetLoginController (IntPtr jnienv, IntPtr native__this)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Same getter callback path; a null controller reaches Java as IntPtr.Zero.
			return JNIEnv.ToLocalJniHandle (__this.LoginController);
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache for setLoginController.
		/// </summary>
		static Delegate? cb_setLoginController_Lcom_evvador_android_sdk_login_LoginController_;
#pragma warning disable 0169
		static Delegate GetSetLoginController_Lcom_evvador_android_sdk_login_LoginController_Handler ()
		{
			if (cb_setLoginController_Lcom_evvador_android_sdk_login_LoginController_ == null)
				cb_setLoginController_Lcom_evvador_android_sdk_login_LoginController_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetLoginController_Lcom_evvador_android_sdk_login_LoginController_);
			return cb_setLoginController_Lcom_evvador_android_sdk_login_LoginController_;
		}

		/// <summary>
		/// Java-to-managed setLoginController; both references are converted with DoNotTransfer.
		/// </summary>
		static void n_SetLoginController_Lcom_evvador_android_sdk_login_LoginController_ (IntPtr jnienv, IntPtr native__this, IntPtr native_loginController)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			Com.Evvador.Android.Sdk.Login.LoginController? loginController = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.Login.LoginController> (native_loginController, JniHandleOwnership.DoNotTransfer);
			__this.LoginController = loginController!;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CoreState']/method[@name='getLoginController' and count(parameter)=0]"
		public virtual unsafe global::Com.Evvador.Android.Sdk.Login.LoginController LoginController {
			// The Java package com/evvador/android/sdk/login maps to the managed namespace
			// Com.Evvador.Android.Sdk.Login.
			[Register ("getLoginController", "()Lcom/evvador/android/sdk/login/LoginController;", "GetGetLoginControllerHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getLoginController.()Lcom/evvador/android/sdk/login/LoginController;", this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Login.LoginController> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
			// Setter maps to setLoginController with one LoginController argument.
			[Register ("setLoginController", "(Lcom/evvador/android/sdk/login/LoginController;)V", "GetSetLoginController_Lcom_evvador_android_sdk_login_LoginController_Handler")]
			set {
				try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setLoginController.(Lcom/evvador/android/sdk/login/LoginController;)V", this, __args);
				} finally {
					// Keeps the controller wrapper alive until Java returns.
					GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Getter callback cache for getMainLooperHandler; the setter cache follows.
		/// </summary>
		static Delegate? cb_getMainLooperHandler;
#pragma warning disable 0169
		static Delegate GetGetMainLooperHandlerHandler ()
		{
			if (cb_getMainLooperHandler == null)
				cb_getMainLooperHandler = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetMainLooperHandler);
			return cb_getMainLooperHandler;
		}

		static IntPtr n_GetMainLooperHandler (IntPtr jnienv, IntPtr native__this)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns IntPtr.Zero to Java when the managed getter yields null, which this
			// property's type permits.
			return JNIEnv.ToLocalJniHandle (__this.MainLooperHandler);
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache for setMainLooperHandler, whose parameter lives in the Java task
		/// package.
		/// </summary>
		static Delegate? cb_setMainLooperHandler_Lcom_evvador_android_sdk_task_MainLooperHandler_;
#pragma warning disable 0169
		static Delegate GetSetMainLooperHandler_Lcom_evvador_android_sdk_task_MainLooperHandler_Handler ()
		{
			if (cb_setMainLooperHandler_Lcom_evvador_android_sdk_task_MainLooperHandler_ == null)
				cb_setMainLooperHandler_Lcom_evvador_android_sdk_task_MainLooperHandler_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetMainLooperHandler_Lcom_evvador_android_sdk_task_MainLooperHandler_);
			return cb_setMainLooperHandler_Lcom_evvador_android_sdk_task_MainLooperHandler_;
		}

		/// <summary>
		/// Runs when Java sets the main-looper handler on a managed subclass instance; a null
		/// argument is passed on as null.
		/// </summary>
		static void n_SetMainLooperHandler_Lcom_evvador_android_sdk_task_MainLooperHandler_ (IntPtr jnienv, IntPtr native__this, IntPtr native_mainLooperHandler)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			Com.Evvador.Android.Sdk.Task.MainLooperHandler? mainLooperHandler = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.Task.MainLooperHandler> (native_mainLooperHandler, JniHandleOwnership.DoNotTransfer);
			__this.MainLooperHandler = mainLooperHandler!;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CoreState']/method[@name='getMainLooperHandler' and count(parameter)=0]"
		public virtual unsafe global::Com.Evvador.Android.Sdk.Task.MainLooperHandler? MainLooperHandler {
			// Nullable on both get and set; the Java package com/evvador/android/sdk/task maps to
			// the managed namespace Com.Evvador.Android.Sdk.Task.
			[Register ("getMainLooperHandler", "()Lcom/evvador/android/sdk/task/MainLooperHandler;", "GetGetMainLooperHandlerHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getMainLooperHandler.()Lcom/evvador/android/sdk/task/MainLooperHandler;", this, null);
					// No ! here: a null from Java is returned as null, as the declared type says.
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Task.MainLooperHandler> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Setter maps to setMainLooperHandler; assigning null sends a Java null.
			[Register ("setMainLooperHandler", "(Lcom/evvador/android/sdk/task/MainLooperHandler;)V", "GetSetMainLooperHandler_Lcom_evvador_android_sdk_task_MainLooperHandler_Handler")]
			set {
				try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setMainLooperHandler.(Lcom/evvador/android/sdk/task/MainLooperHandler;)V", this, __args);
				} finally {
					// Keeps the handler wrapper alive until the call completes.
					GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Getter-only callback cache for getNetworkManager; no setter is bound.
		/// </summary>
		static Delegate? cb_getNetworkManager;
#pragma warning disable 0169
		static Delegate GetGetNetworkManagerHandler ()
		{
			if (cb_getNetworkManager == null)
				cb_getNetworkManager = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetNetworkManager);
			return cb_getNetworkManager;
		}

		static IntPtr n_GetNetworkManager (IntPtr jnienv, IntPtr native__this)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the managed network manager back into a local reference for the Java
			// caller.
			return JNIEnv.ToLocalJniHandle (__this.NetworkManager);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CoreState']/method[@name='getNetworkManager' and count(parameter)=0]"
		public virtual unsafe global::Com.Evvador.Android.Sdk.Network.BaseNetworkManager NetworkManager {
			// The Java package com/evvador/android/sdk/network maps to the managed namespace
			// Com.Evvador.Android.Sdk.Network, and the declared type is BaseNetworkManager.
			[Register ("getNetworkManager", "()Lcom/evvador/android/sdk/network/BaseNetworkManager;", "GetGetNetworkManagerHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getNetworkManager.()Lcom/evvador/android/sdk/network/BaseNetworkManager;", this, null);
					// The ! promises non-null, but a null from Java still comes back as null.
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Network.BaseNetworkManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		/// <summary>
		/// Getter callback cache for getPushProviders; the setter cache follows.
		/// </summary>
		static Delegate? cb_getPushProviders;
#pragma warning disable 0169
		static Delegate GetGetPushProvidersHandler ()
		{
			if (cb_getPushProviders == null)
				cb_getPushProviders = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetPushProviders);
			return cb_getPushProviders;
		}

		static IntPtr n_GetPushProviders (IntPtr jnienv, IntPtr native__this)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the managed PushProviders to Java as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.PushProviders);
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache for setPushProviders, whose parameter lives in the Java
		/// pushnotification package.
		/// </summary>
		static Delegate? cb_setPushProviders_Lcom_evvador_android_sdk_pushnotification_PushProviders_;
#pragma warning disable 0169
		static Delegate GetSetPushProviders_Lcom_evvador_android_sdk_pushnotification_PushProviders_Handler ()
		{
			if (cb_setPushProviders_Lcom_evvador_android_sdk_pushnotification_PushProviders_ == null)
				cb_setPushProviders_Lcom_evvador_android_sdk_pushnotification_PushProviders_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetPushProviders_Lcom_evvador_android_sdk_pushnotification_PushProviders_);
			return cb_setPushProviders_Lcom_evvador_android_sdk_pushnotification_PushProviders_;
		}

		/// <summary>
		/// Java-to-managed setPushProviders; assigns through the virtual property so an override
		/// sees the value.
		/// </summary>
		static void n_SetPushProviders_Lcom_evvador_android_sdk_pushnotification_PushProviders_ (IntPtr jnienv, IntPtr native__this, IntPtr native_pushProviders)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			Com.Evvador.Android.Sdk.Pushnotification.PushProviders? pushProviders = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.Pushnotification.PushProviders> (native_pushProviders, JniHandleOwnership.DoNotTransfer);
			__this.PushProviders = pushProviders!;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CoreState']/method[@name='getPushProviders' and count(parameter)=0]"
		public virtual unsafe global::Com.Evvador.Android.Sdk.Pushnotification.PushProviders PushProviders {
			// The Java package com/evvador/android/sdk/pushnotification maps to the managed
			// namespace Com.Evvador.Android.Sdk.Pushnotification.
			[Register ("getPushProviders", "()Lcom/evvador/android/sdk/pushnotification/PushProviders;", "GetGetPushProvidersHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getPushProviders.()Lcom/evvador/android/sdk/pushnotification/PushProviders;", this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Pushnotification.PushProviders> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
			// Setter maps to setPushProviders with a single PushProviders argument.
			[Register ("setPushProviders", "(Lcom/evvador/android/sdk/pushnotification/PushProviders;)V", "GetSetPushProviders_Lcom_evvador_android_sdk_pushnotification_PushProviders_Handler")]
			set {
				try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setPushProviders.(Lcom/evvador/android/sdk/pushnotification/PushProviders;)V", this, __args);
				} finally {
					// Keeps the providers wrapper alive across the JNI call.
					GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Getter callback cache for getSessionManager; the setter cache follows.
		/// </summary>
		static Delegate? cb_getSessionManager;
#pragma warning disable 0169
		static Delegate GetGetSessionManagerHandler ()
		{
			if (cb_getSessionManager == null)
				cb_getSessionManager = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSessionManager);
			return cb_getSessionManager;
		}

		static IntPtr n_GetSessionManager (IntPtr jnienv, IntPtr native__this)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Same getter callback path: wrap without ownership, read, return a fresh local
			// reference.
			return JNIEnv.ToLocalJniHandle (__this.SessionManager);
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache for setSessionManager.
		/// </summary>
		static Delegate? cb_setSessionManager_Lcom_evvador_android_sdk_SessionManager_;
#pragma warning disable 0169
		static Delegate GetSetSessionManager_Lcom_evvador_android_sdk_SessionManager_Handler ()
		{
			if (cb_setSessionManager_Lcom_evvador_android_sdk_SessionManager_ == null)
				cb_setSessionManager_Lcom_evvador_android_sdk_SessionManager_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetSessionManager_Lcom_evvador_android_sdk_SessionManager_);
			return cb_setSessionManager_Lcom_evvador_android_sdk_SessionManager_;
		}

		/// <summary>
		/// Runs when Java sets the session manager on a managed subclass instance; null arrives as
		/// null.
		/// </summary>
		static void n_SetSessionManager_Lcom_evvador_android_sdk_SessionManager_ (IntPtr jnienv, IntPtr native__this, IntPtr native_sessionManager)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			Com.Evvador.Android.Sdk.SessionManager? sessionManager = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.SessionManager> (native_sessionManager, JniHandleOwnership.DoNotTransfer);
			__this.SessionManager = sessionManager!;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CoreState']/method[@name='getSessionManager' and count(parameter)=0]"
		public virtual unsafe global::Com.Evvador.Android.Sdk.SessionManager SessionManager {
			// Getter maps to getSessionManager returning com/evvador/android/sdk/SessionManager.
			[Register ("getSessionManager", "()Lcom/evvador/android/sdk/SessionManager;", "GetGetSessionManagerHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getSessionManager.()Lcom/evvador/android/sdk/SessionManager;", this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.SessionManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
			// Setter maps to setSessionManager, one SessionManager argument, void result.
			[Register ("setSessionManager", "(Lcom/evvador/android/sdk/SessionManager;)V", "GetSetSessionManager_Lcom_evvador_android_sdk_SessionManager_Handler")]
			set {
				try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setSessionManager.(Lcom/evvador/android/sdk/SessionManager;)V", this, __args);
				} finally {
					// Keeps the session manager wrapper alive until Java returns.
					GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Getter callback cache for getValidationResultStack; the setter cache follows.
		/// </summary>
		static Delegate? cb_getValidationResultStack;
#pragma warning disable 0169
		static Delegate GetGetValidationResultStackHandler ()
		{
			if (cb_getValidationResultStack == null)
				cb_getValidationResultStack = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetValidationResultStack);
			return cb_getValidationResultStack;
		}

		static IntPtr n_GetValidationResultStack (IntPtr jnienv, IntPtr native__this)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the managed ValidationResultStack as a new local reference, or IntPtr.Zero
			// for null.
			return JNIEnv.ToLocalJniHandle (__this.ValidationResultStack);
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache for setValidationResultStack, whose parameter lives in the Java
		/// validation package.
		/// </summary>
		static Delegate? cb_setValidationResultStack_Lcom_evvador_android_sdk_validation_ValidationResultStack_;
#pragma warning disable 0169
		static Delegate GetSetValidationResultStack_Lcom_evvador_android_sdk_validation_ValidationResultStack_Handler ()
		{
			if (cb_setValidationResultStack_Lcom_evvador_android_sdk_validation_ValidationResultStack_ == null)
				cb_setValidationResultStack_Lcom_evvador_android_sdk_validation_ValidationResultStack_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetValidationResultStack_Lcom_evvador_android_sdk_validation_ValidationResultStack_);
			return cb_setValidationResultStack_Lcom_evvador_android_sdk_validation_ValidationResultStack_;
		}

		/// <summary>
		/// Java-to-managed setValidationResultStack; both references stay with the caller.
		/// </summary>
		static void n_SetValidationResultStack_Lcom_evvador_android_sdk_validation_ValidationResultStack_ (IntPtr jnienv, IntPtr native__this, IntPtr native_validationResultStack)
		{
			Com.Evvador.Android.Sdk.CoreState __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.CoreState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			Com.Evvador.Android.Sdk.Validation.ValidationResultStack? validationResultStack = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.Validation.ValidationResultStack> (native_validationResultStack, JniHandleOwnership.DoNotTransfer);
			__this.ValidationResultStack = validationResultStack!;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CoreState']/method[@name='getValidationResultStack' and count(parameter)=0]"
		public virtual unsafe global::Com.Evvador.Android.Sdk.Validation.ValidationResultStack ValidationResultStack {
			// The Java package com/evvador/android/sdk/validation maps to the managed namespace
			// Com.Evvador.Android.Sdk.Validation.
			[Register ("getValidationResultStack", "()Lcom/evvador/android/sdk/validation/ValidationResultStack;", "GetGetValidationResultStackHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getValidationResultStack.()Lcom/evvador/android/sdk/validation/ValidationResultStack;", this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Validation.ValidationResultStack> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
			// Setter maps to setValidationResultStack with a single ValidationResultStack
			// argument.
			[Register ("setValidationResultStack", "(Lcom/evvador/android/sdk/validation/ValidationResultStack;)V", "GetSetValidationResultStack_Lcom_evvador_android_sdk_validation_ValidationResultStack_Handler")]
			set {
				try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				// Dispatches virtually for a plain CoreState and directly to the Java method for a
				// managed subclass.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setValidationResultStack.(Lcom/evvador/android/sdk/validation/ValidationResultStack;)V", this, __args);
				} finally {
					// Keeps the stack wrapper alive until the call has returned.
					GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Every JNI lookup in this class goes through this table: built from the Java class name
		/// and typeof(CoreState), it resolves the Java class and caches method IDs under the
		/// name.descriptor keys used above. Static fields initialize in textual order, but the
		/// delegate fields above have no initializers, so its position last does not matter;
		/// class_ref, ThresholdClass and every property read it only when called.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/CoreState", typeof (CoreState));
	}
}
