/*
 * Exposes a Java ControllerManager object to managed code: each property and method forwards over
 * JNI to a Java getter, setter or method, and the constructor builds the Java object from six
 * managed wrappers. Outgoing calls go through the shared _members table, which looks up the Java
 * class and caches method IDs keyed by "name.signature" strings. Incoming calls go through the
 * static n_ callbacks, which the runtime reaches via the Get...Handler connector methods named in
 * each Register attribute when Java code calls a member that a managed subclass overrides. Each
 * callback resolves the managed peer and re-enters the public virtual member, so overrides and
 * Java callers see the same behaviour. Objects cross the boundary as JNI handles wrapped by
 * GetObject or produced by ToLocalJniHandle, and a null managed value always travels as a zero
 * handle.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evvador.Android.Sdk {
	
	
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='ControllerManager']"
	[global::Android.Runtime.Register ("com/evvador/android/sdk/ControllerManager", DoNotGenerateAcw=true)]
	public class ControllerManager : global::Java.Lang.Object {
		/// <summary>
		/// Raw handle of the Java class reference held by _members. It is not a fresh JNI
		/// reference, so code that reads it must not delete it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		
		/// <summary>
		/// Hands the shared static member table to the Java.Lang.Object base and to Java.Interop,
		/// so every instance, including subclass instances, uses the same cached class and method
		/// IDs. The attributes hide this plumbing from the debugger and from code completion.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
		
		/// <summary>
		/// Java class at which this binding level sits. The base Java.Lang.Object helpers compare
		/// it, together with ThresholdType, against the instance's runtime class to choose between
		/// virtual and non-virtual JNI calls.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
		
		/// <summary>
		/// Managed type that _members was built for, ControllerManager itself, which is the managed
		/// counterpart of ThresholdClass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
		
		/// <summary>
		/// Wraps an existing Java reference instead of creating a new Java object. The runtime uses
		/// it when a Java ControllerManager reaches managed code without a peer, and transfer says
		/// whether this wrapper takes over, copies or leaves alone the given reference.
		/// </summary>
		protected ControllerManager (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}
		
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='ControllerManager']/constructor[@name='ControllerManager' and count(parameter)=6 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.evvador.android.sdk.EvvaDorInstanceConfig'] and parameter[3][@type='com.evvador.android.sdk.CTLockManager'] and parameter[4][@type='com.evvador.android.sdk.BaseCallbackManager'] and parameter[5][@type='com.evvador.android.sdk.DeviceInfo'] and parameter[6][@type='com.evvador.android.sdk.db.BaseDatabaseManager']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/CTLockManager;Lcom/evvador/android/sdk/BaseCallbackManager;Lcom/evvador/android/sdk/DeviceInfo;Lcom/evvador/android/sdk/db/BaseDatabaseManager;)V", "")]
		public unsafe ControllerManager (global::Android.Content.Context? context, global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig? config, global::Com.Evvador.Android.Sdk.CTLockManager? ctLockManager, global::Com.Evvador.Android.Sdk.BaseCallbackManager? callbackManager, global::Com.Evvador.Android.Sdk.DeviceInfo? deviceInfo, global::Com.Evvador.Android.Sdk.DB.BaseDatabaseManager? databaseManager)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already bound to this peer, for example
			// when Java code created the object and then activated its managed side, so building a
			// second Java object would orphan the first.
			if (Handle != IntPtr.Zero)
				return;
			
			try {
				// One argument slot per Java constructor parameter; the slots must follow the
				// order of the JNI signature string, since JNI matches arguments by position only.
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				// A null managed argument becomes a zero handle, which Java receives as null; the
				// same rule applies to the five arguments below.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((config == null) ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
				__args [2] = new JniArgumentValue ((ctLockManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) ctLockManager).Handle);
				__args [3] = new JniArgumentValue ((callbackManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callbackManager).Handle);
				__args [4] = new JniArgumentValue ((deviceInfo == null) ? IntPtr.Zero : ((global::Java.Lang.Object) deviceInfo).Handle);
				__args [5] = new JniArgumentValue ((databaseManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) databaseManager).Handle);
				// Passing GetType() lets the runtime pick the Java class to instantiate: for
				// ControllerManager itself it constructs the object directly, while for a managed
				// subclass it allocates an instance of the subclass's Java class without yet
				// running a constructor. The result is a local reference.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/CTLockManager;Lcom/evvador/android/sdk/BaseCallbackManager;Lcom/evvador/android/sdk/DeviceInfo;Lcom/evvador/android/sdk/db/BaseDatabaseManager;)V", this.GetType (), __args);
				// Binding the handle before FinishCreateInstance means that any call back into
				// managed code made while the Java constructor runs already finds this peer.
				// TransferLocalRef lets the peer take over the local reference, so it is not
				// released twice.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// For the subclass path this runs the Java constructor on the allocated object
				// with the same arguments; when the object was constructed directly in the
				// previous step there is nothing left to do.
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/CTLockManager;Lcom/evvador/android/sdk/BaseCallbackManager;Lcom/evvador/android/sdk/DeviceInfo;Lcom/evvador/android/sdk/db/BaseDatabaseManager;)V", this, __args);
			} finally {
				// Keeps each managed wrapper reachable until the JNI call has returned, so a
				// finalizer cannot release a Java reference whose raw handle is still in __args.
				// The five calls below do the same for the other arguments.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (config);
				global::System.GC.KeepAlive (ctLockManager);
				global::System.GC.KeepAlive (callbackManager);
				global::System.GC.KeepAlive (deviceInfo);
				global::System.GC.KeepAlive (databaseManager);
			}
		}
		
		/// <summary>
		/// Delegate for the getter callback, created on first request and then reused, so the
		/// runtime keeps referencing one stable delegate.
		/// </summary>
		static Delegate? cb_getCTDisplayUnitController;
		/// <summary>
		/// Connector named in the getter's Register attribute. When Java code calls
		/// getCTDisplayUnitController on a managed subclass, the runtime calls this to get the
		/// native entry point that routes to n_GetCTDisplayUnitController.
		/// </summary>
		static Delegate GetGetCTDisplayUnitControllerHandler ()
		{
			// The cast to the (env, this) → reference delegate type fixes the native calling
			// shape, and JNINativeWrapper.CreateDelegate wraps the method so that managed
			// exceptions are passed to the runtime's handler instead of crossing into Java.
			if (cb_getCTDisplayUnitController is null)
				cb_getCTDisplayUnitController = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCTDisplayUnitController);
			return cb_getCTDisplayUnitController;
		}
		
		/// <summary>
		/// Java-to-managed entry for the getter: jnienv is the calling thread's JNI environment and
		/// native__this is the Java object being called.
		/// </summary>
		static IntPtr n_GetCTDisplayUnitController (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because native__this belongs to the JNI call frame and is freed by
			// Java when the call returns. The ! assumes the Java object being called always has a
			// managed peer.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ControllerManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the property through its virtual getter, so a subclass override supplies the
			// value. It returns a new local reference that Java owns, or a zero handle when the
			// property is null.
			return JNIEnv.ToLocalJniHandle (__this.CTDisplayUnitController);
		}
		
		/// <summary>
		/// Cached delegate for the setter callback; like the getter's, it is created once on first
		/// request.
		/// </summary>
		static Delegate? cb_setCTDisplayUnitController_Lcom_evvador_android_sdk_displayunits_CTDisplayUnitController_;
		static Delegate GetSetCTDisplayUnitController_Lcom_evvador_android_sdk_displayunits_CTDisplayUnitController_Handler ()
		{
			if (cb_setCTDisplayUnitController_Lcom_evvador_android_sdk_displayunits_CTDisplayUnitController_ is null)
				cb_setCTDisplayUnitController_Lcom_evvador_android_sdk_displayunits_CTDisplayUnitController_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetCTDisplayUnitController_Lcom_evvador_android_sdk_displayunits_CTDisplayUnitController_);
			return cb_setCTDisplayUnitController_Lcom_evvador_android_sdk_displayunits_CTDisplayUnitController_;
		}
		
		/// <summary>
		/// Java-to-managed entry for setCTDisplayUnitController; native_CTDisplayUnitController is
		/// the argument Java passed.
		/// </summary>
		static void n_SetCTDisplayUnitController_Lcom_evvador_android_sdk_displayunits_CTDisplayUnitController_ (IntPtr jnienv, IntPtr native__this, IntPtr native_CTDisplayUnitController)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ControllerManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The argument reference also belongs to the JNI frame, hence DoNotTransfer. A zero
			// handle yields null, which is passed on to the setter unchanged.
			var value = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Displayunits.CTDisplayUnitController> (native_CTDisplayUnitController, JniHandleOwnership.DoNotTransfer);
			// Going through the virtual property lets a subclass override see the assignment,
			// whether it comes from Java or from managed code.
			__this.CTDisplayUnitController = value;
		}
		
		/// <summary>
		/// Reads and writes the Java object's display-unit controller. Both accessors call the Java
		/// methods through virtual dispatch, so a Java subclass's implementation runs, and null is
		/// allowed in both directions.
		/// </summary>
		public virtual unsafe global::Com.Evvador.Android.Sdk.Displayunits.CTDisplayUnitController? CTDisplayUnitController {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='ControllerManager']/method[@name='getCTDisplayUnitController' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getCTDisplayUnitController", "()Lcom/evvador/android/sdk/displayunits/CTDisplayUnitController;", "GetGetCTDisplayUnitControllerHandler")]
			get {
				// JNI method key, "name.signature". _members resolves the method ID on first use
				// and caches it under this key.
				const string __id = "getCTDisplayUnitController.()Lcom/evvador/android/sdk/displayunits/CTDisplayUnitController;";
				try {
					// null stands for an empty argument list. The call is virtual unless this
					// instance is a managed subclass, where a non-virtual call to this class's
					// Java method is made, so that a subclass override calling base does not loop
					// back into itself.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef lets GetObject take over and release the returned local
					// reference. It returns the existing managed peer if the Java object already
					// has one, otherwise a new wrapper, and null when Java returns null.
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Displayunits.CTDisplayUnitController> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='ControllerManager']/method[@name='setCTDisplayUnitController' and count(parameter)=1 and parameter[1][@type='com.evvador.android.sdk.displayunits.CTDisplayUnitController']]"
			[global::Android.Runtime.Register ("setCTDisplayUnitController", "(Lcom/evvador/android/sdk/displayunits/CTDisplayUnitController;)V", "GetSetCTDisplayUnitController_Lcom_evvador_android_sdk_displayunits_CTDisplayUnitController_Handler")]
			set {
				// Key for the Java setter, whose signature takes one controller and returns void.
				const string __id = "setCTDisplayUnitController.(Lcom/evvador/android/sdk/displayunits/CTDisplayUnitController;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null value is sent as a zero handle, so Java receives null and may clear
					// its field.
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					// Void call with the single argument; it follows the same
					// virtual-or-non-virtual rule as the getter.
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps value alive until the call returns, because only its raw handle was
					// put in __args.
					global::System.GC.KeepAlive (value);
				}
			}
		}
		
		/// <summary>
		/// Start of the feature-flags controller binding; its callbacks, connectors and caching
		/// follow exactly the display-unit controller pattern above.
		/// </summary>
		static Delegate? cb_getCTFeatureFlagsController;
		static Delegate GetGetCTFeatureFlagsControllerHandler ()
		{
			if (cb_getCTFeatureFlagsController is null)
				cb_getCTFeatureFlagsController = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCTFeatureFlagsController);
			return cb_getCTFeatureFlagsController;
		}
		
		static IntPtr n_GetCTFeatureFlagsController (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ControllerManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.CTFeatureFlagsController);
		}
		
		static Delegate? cb_setCTFeatureFlagsController_Lcom_evvador_android_sdk_featureFlags_CTFeatureFlagsController_;
		static Delegate GetSetCTFeatureFlagsController_Lcom_evvador_android_sdk_featureFlags_CTFeatureFlagsController_Handler ()
		{
			if (cb_setCTFeatureFlagsController_Lcom_evvador_android_sdk_featureFlags_CTFeatureFlagsController_ is null)
				cb_setCTFeatureFlagsController_Lcom_evvador_android_sdk_featureFlags_CTFeatureFlagsController_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetCTFeatureFlagsController_Lcom_evvador_android_sdk_featureFlags_CTFeatureFlagsController_);
			return cb_setCTFeatureFlagsController_Lcom_evvador_android_sdk_featureFlags_CTFeatureFlagsController_;
		}
		
		/// <summary>
		/// A null Java argument arrives here as a zero handle and is passed on to the setter as
		/// null.
		/// </summary>
		static void n_SetCTFeatureFlagsController_Lcom_evvador_android_sdk_featureFlags_CTFeatureFlagsController_ (IntPtr jnienv, IntPtr native__this, IntPtr native_CTFeatureFlagsController)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ControllerManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var value = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.FeatureFlags.CTFeatureFlagsController> (native_CTFeatureFlagsController, JniHandleOwnership.DoNotTransfer);
			__this.CTFeatureFlagsController = value;
		}
		
		/// <summary>
		/// Reads and writes the feature-flags controller held by the Java object; null is allowed
		/// in both directions.
		/// </summary>
		public virtual unsafe global::Com.Evvador.Android.Sdk.FeatureFlags.CTFeatureFlagsController? CTFeatureFlagsController {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='ControllerManager']/method[@name='getCTFeatureFlagsController' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getCTFeatureFlagsController", "()Lcom/evvador/android/sdk/featureFlags/CTFeatureFlagsController;", "GetGetCTFeatureFlagsControllerHandler")]
			get {
				const string __id = "getCTFeatureFlagsController.()Lcom/evvador/android/sdk/featureFlags/CTFeatureFlagsController;";
				try {
					// Same method-ID caching and dispatch rule as the other getters; the key
					// string must match the Java signature exactly, or the lookup fails at run
					// time.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.FeatureFlags.CTFeatureFlagsController> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='ControllerManager']/method[@name='setCTFeatureFlagsController' and count(parameter)=1 and parameter[1][@type='com.evvador.android.sdk.featureFlags.CTFeatureFlagsController']]"
			[global::Android.Runtime.Register ("setCTFeatureFlagsController", "(Lcom/evvador/android/sdk/featureFlags/CTFeatureFlagsController;)V", "GetSetCTFeatureFlagsController_Lcom_evvador_android_sdk_featureFlags_CTFeatureFlagsController_Handler")]
			set {
				const string __id = "setCTFeatureFlagsController.(Lcom/evvador/android/sdk/featureFlags/CTFeatureFlagsController;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (value);
				}
			}
		}
		
		/// <summary>
		/// Inbox controller binding, built on the same cached-delegate and callback pattern.
		/// </summary>
		static Delegate? cb_getCTInboxController;
		static Delegate GetGetCTInboxControllerHandler ()
		{
			if (cb_getCTInboxController is null)
				cb_getCTInboxController = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCTInboxController);
			return cb_getCTInboxController;
		}
		
		static IntPtr n_GetCTInboxController (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ControllerManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.CTInboxController);
		}
		
		static Delegate? cb_setCTInboxController_Lcom_evvador_android_sdk_inbox_CTInboxController_;
		static Delegate GetSetCTInboxController_Lcom_evvador_android_sdk_inbox_CTInboxController_Handler ()
		{
			if (cb_setCTInboxController_Lcom_evvador_android_sdk_inbox_CTInboxController_ is null)
				cb_setCTInboxController_Lcom_evvador_android_sdk_inbox_CTInboxController_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetCTInboxController_Lcom_evvador_android_sdk_inbox_CTInboxController_);
			return cb_setCTInboxController_Lcom_evvador_android_sdk_inbox_CTInboxController_;
		}
		
		static void n_SetCTInboxController_Lcom_evvador_android_sdk_inbox_CTInboxController_ (IntPtr jnienv, IntPtr native__this, IntPtr native_CTInboxController)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ControllerManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var value = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Inbox.CTInboxController> (native_CTInboxController, JniHandleOwnership.DoNotTransfer);
			__this.CTInboxController = value;
		}
		
		/// <summary>
		/// Reads and writes the inbox controller held by the Java object; null is allowed in both
		/// directions. InitializeInbox below is a separate Java call and is not invoked from this
		/// property.
		/// </summary>
		public virtual unsafe global::Com.Evvador.Android.Sdk.Inbox.CTInboxController? CTInboxController {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='ControllerManager']/method[@name='getCTInboxController' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getCTInboxController", "()Lcom/evvador/android/sdk/inbox/CTInboxController;", "GetGetCTInboxControllerHandler")]
			get {
				const string __id = "getCTInboxController.()Lcom/evvador/android/sdk/inbox/CTInboxController;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Inbox.CTInboxController> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='ControllerManager']/method[@name='setCTInboxController' and count(parameter)=1 and parameter[1][@type='com.evvador.android.sdk.inbox.CTInboxController']]"
			[global::Android.Runtime.Register ("setCTInboxController", "(Lcom/evvador/android/sdk/inbox/CTInboxController;)V", "GetSetCTInboxController_Lcom_evvador_android_sdk_inbox_CTInboxController_Handler")]
			set {
				const string __id = "setCTInboxController.(Lcom/evvador/android/sdk/inbox/CTInboxController;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (value);
				}
			}
		}
		
		/// <summary>
		/// Product-config controller binding; note the Java package segment product_config, which
		/// appears in the JNI signatures, while the managed namespace spells it Product_config.
		/// </summary>
		static Delegate? cb_getCTProductConfigController;
		static Delegate GetGetCTProductConfigControllerHandler ()
		{
			if (cb_getCTProductConfigController is null)
				cb_getCTProductConfigController = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCTProductConfigController);
			return cb_getCTProductConfigController;
		}
		
		static IntPtr n_GetCTProductConfigController (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ControllerManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.CTProductConfigController);
		}
		
		static Delegate? cb_setCTProductConfigController_Lcom_evvador_android_sdk_product_config_CTProductConfigController_;
		static Delegate GetSetCTProductConfigController_Lcom_evvador_android_sdk_product_config_CTProductConfigController_Handler ()
		{
			if (cb_setCTProductConfigController_Lcom_evvador_android_sdk_product_config_CTProductConfigController_ is null)
				cb_setCTProductConfigController_Lcom_evvador_android_sdk_product_config_CTProductConfigController_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetCTProductConfigController_Lcom_evvador_android_sdk_product_config_CTProductConfigController_);
			return cb_setCTProductConfigController_Lcom_evvador_android_sdk_product_config_CTProductConfigController_;
		}
		
		static void n_SetCTProductConfigController_Lcom_evvador_android_sdk_product_config_CTProductConfigController_ (IntPtr jnienv, IntPtr native__this, IntPtr native_CTProductConfigController)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ControllerManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var value = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Product_config.CTProductConfigController> (native_CTProductConfigController, JniHandleOwnership.DoNotTransfer);
			__this.CTProductConfigController = value;
		}
		
		/// <summary>
		/// Reads and writes the product-config controller of the Java object, passing null as a
		/// zero handle in both directions.
		/// </summary>
		public virtual unsafe global::Com.Evvador.Android.Sdk.Product_config.CTProductConfigController? CTProductConfigController {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='ControllerManager']/method[@name='getCTProductConfigController' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getCTProductConfigController", "()Lcom/evvador/android/sdk/product_config/CTProductConfigController;", "GetGetCTProductConfigControllerHandler")]
			get {
				const string __id = "getCTProductConfigController.()Lcom/evvador/android/sdk/product_config/CTProductConfigController;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Product_config.CTProductConfigController> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='ControllerManager']/method[@name='setCTProductConfigController' and count(parameter)=1 and parameter[1][@type='com.evvador.android.sdk.product_config.CTProductConfigController']]"
			[global::Android.Runtime.Register ("setCTProductConfigController", "(Lcom/evvador/android/sdk/product_config/CTProductConfigController;)V", "GetSetCTProductConfigController_Lcom_evvador_android_sdk_product_config_CTProductConfigController_Handler")]
			set {
				const string __id = "setCTProductConfigController.(Lcom/evvador/android/sdk/product_config/CTProductConfigController;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (value);
				}
			}
		}
		
		/// <summary>
		/// Cached delegate for the Config getter; there is no setter callback, because the Java
		/// class exposes only getConfig.
		/// </summary>
		static Delegate? cb_getConfig;
		static Delegate GetGetConfigHandler ()
		{
			if (cb_getConfig is null)
				cb_getConfig = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetConfig);
			return cb_getConfig;
		}
		
		/// <summary>
		/// Returns a new local reference to the configuration for Java to own; a zero handle means
		/// the override returned null.
		/// </summary>
		static IntPtr n_GetConfig (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ControllerManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Config);
		}
		
		/// <summary>
		/// The configuration object of the Java instance, read-only from managed code. It is
		/// declared non-nullable, unlike the controller properties.
		/// </summary>
		public virtual unsafe global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig Config {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='ControllerManager']/method[@name='getConfig' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getConfig", "()Lcom/evvador/android/sdk/EvvaDorInstanceConfig;", "GetGetConfigHandler")]
			get {
				const string __id = "getConfig.()Lcom/evvador/android/sdk/EvvaDorInstanceConfig;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The ! only silences the nullability warning; nothing checks at run time, so
					// a null from Java still arrives as null.
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}
		
		/// <summary>
		/// In-app controller binding, using the same connector and callback pattern.
		/// </summary>
		static Delegate? cb_getInAppController;
		static Delegate GetGetInAppControllerHandler ()
		{
			if (cb_getInAppController is null)
				cb_getInAppController = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetInAppController);
			return cb_getInAppController;
		}
		
		static IntPtr n_GetInAppController (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ControllerManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.InAppController);
		}
		
		static Delegate? cb_setInAppController_Lcom_evvador_android_sdk_inapp_InAppController_;
		static Delegate GetSetInAppController_Lcom_evvador_android_sdk_inapp_InAppController_Handler ()
		{
			if (cb_setInAppController_Lcom_evvador_android_sdk_inapp_InAppController_ is null)
				cb_setInAppController_Lcom_evvador_android_sdk_inapp_InAppController_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetInAppController_Lcom_evvador_android_sdk_inapp_InAppController_);
			return cb_setInAppController_Lcom_evvador_android_sdk_inapp_InAppController_;
		}
		
		static void n_SetInAppController_Lcom_evvador_android_sdk_inapp_InAppController_ (IntPtr jnienv, IntPtr native__this, IntPtr native_inAppController)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ControllerManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var value = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Inapp.InAppController> (native_inAppController, JniHandleOwnership.DoNotTransfer);
			__this.InAppController = value;
		}
		
		/// <summary>
		/// Reads and writes the in-app controller held by the Java object; null is allowed in both
		/// directions.
		/// </summary>
		public virtual unsafe global::Com.Evvador.Android.Sdk.Inapp.InAppController? InAppController {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='ControllerManager']/method[@name='getInAppController' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getInAppController", "()Lcom/evvador/android/sdk/inapp/InAppController;", "GetGetInAppControllerHandler")]
			get {
				const string __id = "getInAppController.()Lcom/evvador/android/sdk/inapp/InAppController;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Inapp.InAppController> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='ControllerManager']/method[@name='setInAppController' and count(parameter)=1 and parameter[1][@type='com.evvador.android.sdk.inapp.InAppController']]"
			[global::Android.Runtime.Register ("setInAppController", "(Lcom/evvador/android/sdk/inapp/InAppController;)V", "GetSetInAppController_Lcom_evvador_android_sdk_inapp_InAppController_Handler")]
			set {
				const string __id = "setInAppController.(Lcom/evvador/android/sdk/inapp/InAppController;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (value);
				}
			}
		}
		
		/// <summary>
		/// Binding for InAppFCManager, a type in the root SDK namespace, unlike the controllers in
		/// subpackages.
		/// </summary>
		static Delegate? cb_getInAppFCManager;
		static Delegate GetGetInAppFCManagerHandler ()
		{
			if (cb_getInAppFCManager is null)
				cb_getInAppFCManager = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetInAppFCManager);
			return cb_getInAppFCManager;
		}
		
		static IntPtr n_GetInAppFCManager (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ControllerManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.InAppFCManager);
		}
		
		static Delegate? cb_setInAppFCManager_Lcom_evvador_android_sdk_InAppFCManager_;
		static Delegate GetSetInAppFCManager_Lcom_evvador_android_sdk_InAppFCManager_Handler ()
		{
			if (cb_setInAppFCManager_Lcom_evvador_android_sdk_InAppFCManager_ is null)
				cb_setInAppFCManager_Lcom_evvador_android_sdk_InAppFCManager_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetInAppFCManager_Lcom_evvador_android_sdk_InAppFCManager_);
			return cb_setInAppFCManager_Lcom_evvador_android_sdk_InAppFCManager_;
		}
		
		static void n_SetInAppFCManager_Lcom_evvador_android_sdk_InAppFCManager_ (IntPtr jnienv, IntPtr native__this, IntPtr native_inAppFCManager)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ControllerManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var value = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.InAppFCManager> (native_inAppFCManager, JniHandleOwnership.DoNotTransfer);
			__this.InAppFCManager = value;
		}
		
		/// <summary>
		/// Reads and writes the Java object's InAppFCManager reference, converting null to a zero
		/// handle and back.
		/// </summary>
		public virtual unsafe global::Com.Evvador.Android.Sdk.InAppFCManager? InAppFCManager {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='ControllerManager']/method[@name='getInAppFCManager' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getInAppFCManager", "()Lcom/evvador/android/sdk/InAppFCManager;", "GetGetInAppFCManagerHandler")]
			get {
				const string __id = "getInAppFCManager.()Lcom/evvador/android/sdk/InAppFCManager;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.InAppFCManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='ControllerManager']/method[@name='setInAppFCManager' and count(parameter)=1 and parameter[1][@type='com.evvador.android.sdk.InAppFCManager']]"
			[global::Android.Runtime.Register ("setInAppFCManager", "(Lcom/evvador/android/sdk/InAppFCManager;)V", "GetSetInAppFCManager_Lcom_evvador_android_sdk_InAppFCManager_Handler")]
			set {
				const string __id = "setInAppFCManager.(Lcom/evvador/android/sdk/InAppFCManager;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (value);
				}
			}
		}
		
		/// <summary>
		/// Push-provider binding; same cached delegates and callback routing as the controller
		/// properties.
		/// </summary>
		static Delegate? cb_getPushProviders;
		static Delegate GetGetPushProvidersHandler ()
		{
			if (cb_getPushProviders is null)
				cb_getPushProviders = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetPushProviders);
			return cb_getPushProviders;
		}
		
		static IntPtr n_GetPushProviders (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ControllerManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.PushProviders);
		}
		
		static Delegate? cb_setPushProviders_Lcom_evvador_android_sdk_pushnotification_PushProviders_;
		static Delegate GetSetPushProviders_Lcom_evvador_android_sdk_pushnotification_PushProviders_Handler ()
		{
			if (cb_setPushProviders_Lcom_evvador_android_sdk_pushnotification_PushProviders_ is null)
				cb_setPushProviders_Lcom_evvador_android_sdk_pushnotification_PushProviders_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetPushProviders_Lcom_evvador_android_sdk_pushnotification_PushProviders_);
			return cb_setPushProviders_Lcom_evvador_android_sdk_pushnotification_PushProviders_;
		}
		
		static void n_SetPushProviders_Lcom_evvador_android_sdk_pushnotification_PushProviders_ (IntPtr jnienv, IntPtr native__this, IntPtr native_pushProviders)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ControllerManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var value = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Pushnotification.PushProviders> (native_pushProviders, JniHandleOwnership.DoNotTransfer);
			__this.PushProviders = value;
		}
		
		/// <summary>
		/// Reads and writes the Java object's PushProviders reference; null is allowed in both
		/// directions.
		/// </summary>
		public virtual unsafe global::Com.Evvador.Android.Sdk.Pushnotification.PushProviders? PushProviders {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='ControllerManager']/method[@name='getPushProviders' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getPushProviders", "()Lcom/evvador/android/sdk/pushnotification/PushProviders;", "GetGetPushProvidersHandler")]
			get {
				const string __id = "getPushProviders.()Lcom/evvador/android/sdk/pushnotification/PushProviders;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Pushnotification.PushProviders> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='ControllerManager']/method[@name='setPushProviders' and count(parameter)=1 and parameter[1][@type='com.evvador.android.sdk.pushnotification.PushProviders']]"
			[global::Android.Runtime.Register ("setPushProviders", "(Lcom/evvador/android/sdk/pushnotification/PushProviders;)V", "GetSetPushProviders_Lcom_evvador_android_sdk_pushnotification_PushProviders_Handler")]
			set {
				const string __id = "setPushProviders.(Lcom/evvador/android/sdk/pushnotification/PushProviders;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (value);
				}
			}
		}
		
		/// <summary>
		/// Delegate for the InitializeInbox callback, which takes no arguments and returns nothing.
		/// </summary>
		static Delegate? cb_initializeInbox;
		static Delegate GetInitializeInboxHandler ()
		{
			if (cb_initializeInbox is null)
				cb_initializeInbox = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_InitializeInbox);
			return cb_initializeInbox;
		}
		
		/// <summary>
		/// Java-to-managed entry used when Java calls initializeInbox on a managed subclass.
		/// </summary>
		static void n_InitializeInbox (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ControllerManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Calls through the virtual method so the subclass override runs; if that override
			// calls base, the non-virtual path in InitializeInbox reaches the Java implementation.
			__this.InitializeInbox ();
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='ControllerManager']/method[@name='initializeInbox' and count(parameter)=0]"
		[global::Android.Runtime.Register ("initializeInbox", "()V", "GetInitializeInboxHandler")]
		public virtual unsafe void InitializeInbox ()
		{
			// Key for the no-argument, void Java method initializeInbox.
			const string __id = "initializeInbox.()V";
			try {
				// Runs the Java initializeInbox with no arguments. Any Java exception comes back
				// through the runtime's JNI exception handling, and there is no result to convert.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}
		
		/// <summary>
		/// Shared table for the whole class: it binds the JNI class name to the managed type and
		/// caches every method ID used above. Each lookup is keyed by the __id strings, so a typo
		/// there fails only when that member is first called.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/evvador/android/sdk/ControllerManager", typeof (global::Com.Evvador.Android.Sdk.ControllerManager));
	}
}
