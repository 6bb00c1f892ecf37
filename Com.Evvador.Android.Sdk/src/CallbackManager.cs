/*
 * Wraps a Java callback-manager object so managed code can read and replace its listener slots,
 * call its notify methods and receive its callbacks as .NET events. Calls into Java go through the
 * shared _members table with "name.signature" keys; handles are marshalled in and local references
 * are released afterwards. Calls out of Java arrive at the static n_ methods. They are reached
 * through cached delegates that the Get...Handler methods build, and each one forwards to the
 * matching virtual member. The events sit on top of the listener slots: each keeps a weak
 * reference to one implementor, installs it on first subscription and clears the slot when it
 * empties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Evvador.Android.Sdk {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CallbackManager']"
	[global::Android.Runtime.RegisterAttribute ("com/evvador/android/sdk/CallbackManager", DoNotGenerateAcw=true)]
	public class CallbackManager : global::Com.Evvador.Android.Sdk.BaseCallbackManager {
		/// <summary>
		/// Binds this type to the Java class by its JNI name. Every constructor, getter, setter and
		/// notify call below looks up its Java method through this table with a "name.signature"
		/// key. A key that does not match the Java method exactly therefore fails when that member
		/// is first called, not when the class loads.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/CallbackManager", typeof (CallbackManager));

		/// <summary>
		/// Raw JNI handle of the Java class, read from the same table. The new modifier hides the
		/// base class member of the same name, so code that sees this object through the base type
		/// gets the base's class handle instead.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				// The peer type is resolved through _members, so this handle and the lookups in
				// every accessor below always refer to the same Java class.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute ("CodeQuality", "CQ1006:AvoidWrongLinkagePatternsInCodeRule", Justification="Deprecated in C# for vNext changes.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override  global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. transfer tells whether this wrapper takes over
		/// the JNI reference passed in and later releases it, or leaves it with the caller. The
		/// runtime uses this form when a Java-created instance first crosses into managed code.
		/// </summary>
		protected CallbackManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CallbackManager']/constructor[@name='CallbackManager' and count(parameter)=2 and parameter[1][@type='com.evvador.android.sdk.EvvaDorInstanceConfig'] and parameter[2][@type='com.evvador.android.sdk.DeviceInfo']]"
		[global::Android.Runtime.RegisterAttribute (".ctor", "(Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/DeviceInfo;)V", "")]
		public unsafe CallbackManager (global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig? config, global::Com.Evvador.Android.Sdk.DeviceInfo? deviceInfo) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base is handed a zero handle, so no Java object exists yet at this point. If
			// Handle is already set, a Java object was bound to this instance during base
			// construction, which happens when Java itself creates a managed subclass. The
			// constructor then returns so that no second Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Two-slot argument block on the stack, one slot per constructor parameter in
				// signature order. It only has to live for the duration of the JNI calls below.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null config becomes a Java null. A non-null argument is cast to
				// Java.Lang.Object, so it must be a Java-backed object. Only its raw handle is
				// borrowed here, which is why the finally block keeps the argument alive.
				__args [0] = new JniArgumentValue (config == null ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
				// Same treatment as config for the second signature slot. The order of the two
				// slots has to match the parameter order in the JNI signature string.
				__args [1] = new JniArgumentValue (deviceInfo == null ? IntPtr.Zero : ((global::Java.Lang.Object) deviceInfo).Handle);
			// Starts creating the Java object of the class that matches GetType(), so a managed
			// subclass gets its own Java type and not plain CallbackManager. Depending on the
			// runtime, the Java constructor runs here or in FinishCreateInstance.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/DeviceInfo;)V", GetType (), __args);
				// Binds the new object to this wrapper before creation completes. TransferLocalRef
				// hands the local reference to the wrapper, which takes ownership of it, so
				// nothing in this constructor deletes it.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction with the same signature and arguments. It has to come
				// after SetHandle, so the Java object is already tied to this managed instance if
				// its constructor calls back into managed code.
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/DeviceInfo;)V", this, __args);
			} finally {
				// Only raw handles went into the argument block. config and deviceInfo are
				// therefore kept reachable until both creation steps are done; without this, the
				// collector could finalize them while Java is still using their handles.
				global::System.GC.KeepAlive (config);
				global::System.GC.KeepAlive (deviceInfo);
			}
		}

		/// <summary>
		/// Cached delegate for getFailureFlushListener. It stays null until the handler method
		/// below first builds it, and is then reused for the life of the process.
		/// </summary>
		static Delegate? cb_getFailureFlushListener;
#pragma warning disable 0169
		/// <summary>
		/// The getter's Register attribute names this method. When a managed subclass overrides the
		/// getter, the runtime calls it by that name and registers the returned delegate as the
		/// native implementation. JNINativeWrapper.CreateDelegate wraps n_GetFailureFlushListener
		/// with the runtime's handling for exceptions thrown during Java-to-managed calls.
		/// </summary>
		static Delegate GetGetFailureFlushListenerHandler ()
		{
			// Filled without a lock: the delegate is built on the first request and the cached one
			// is returned on later requests.
			if (cb_getFailureFlushListener == null)
				cb_getFailureFlushListener = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFailureFlushListener);
			return cb_getFailureFlushListener;
		}

		/// <summary>
		/// Java-side entry point. jnienv and native__this arrive straight from JNI, and the return
		/// value must be a JNI reference that Java can own.
		/// </summary>
		static IntPtr n_GetFailureFlushListener (IntPtr jnienv, IntPtr native__this)
		{
			// Finds or creates the managed peer of the calling Java object. DoNotTransfer is used
			// because the reference belongs to the JNI call frame, not to this method. The
			// null-forgiving ! only silences the nullability warning.
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads through the virtual property, so a subclass override supplies the value. The
			// result goes back as a new local reference owned by the Java caller; a null listener
			// becomes IntPtr.Zero, which Java sees as null.
			return JNIEnv.ToLocalJniHandle (__this.FailureFlushListener);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for setFailureFlushListener, built lazily in the same way as the
		/// getter's delegate.
		/// </summary>
		static Delegate? cb_setFailureFlushListener_Lcom_evvador_android_sdk_FailureFlushListener_;
#pragma warning disable 0169
		/// <summary>
		/// The setter's Register attribute names this method, and the runtime uses it when a
		/// managed subclass overrides the setter.
		/// </summary>
		static Delegate GetSetFailureFlushListener_Lcom_evvador_android_sdk_FailureFlushListener_Handler ()
		{
			if (cb_setFailureFlushListener_Lcom_evvador_android_sdk_FailureFlushListener_ == null)
				cb_setFailureFlushListener_Lcom_evvador_android_sdk_FailureFlushListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetFailureFlushListener_Lcom_evvador_android_sdk_FailureFlushListener_);
			return cb_setFailureFlushListener_Lcom_evvador_android_sdk_FailureFlushListener_;
		}

		/// <summary>
		/// Java-side entry point for the setter: native_failureFlushListener is the listener Java
		/// passes in, still as a raw handle.
		/// </summary>
		static void n_SetFailureFlushListener_Lcom_evvador_android_sdk_FailureFlushListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_failureFlushListener)
		{
			// Resolves the managed peer without taking ownership of the caller's reference.
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the incoming handle as the managed interface. A Java null gives null, which
			// the property then passes on as a clear.
			global::Com.Evvador.Android.Sdk.IFailureFlushListener? value = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.IFailureFlushListener> (native_failureFlushListener, JniHandleOwnership.DoNotTransfer);
			// Assigns through the virtual property, so a subclass setter runs as well as the Java
			// one reached from the base implementation.
			__this.FailureFlushListener = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// Each read and each write goes to the Java getter or setter; the managed side keeps no
		/// backing field. The FailureFlush event installs its implementor through this setter.
		/// </summary>
		public override unsafe global::Com.Evvador.Android.Sdk.IFailureFlushListener? FailureFlushListener {
			// Maps the getter to the Java method name and JNI signature, and names the handler
			// method used when a managed subclass overrides it.
			[global::Android.Runtime.Register ("getFailureFlushListener", "()Lcom/evvador/android/sdk/FailureFlushListener;", "GetGetFailureFlushListenerHandler")]
			get {
				try {
					// Virtual call with no arguments, so the argument block is null. The key joins
					// the method name and JNI signature with a dot.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getFailureFlushListener.()Lcom/evvador/android/sdk/FailureFlushListener;", this, null);
					// The returned local reference goes to GetObject with TransferLocalRef, which
					// takes ownership of it. A Java null maps to null.
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.IFailureFlushListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Maps the setter to its Java method and names the handler used for a managed
			// override.
			[global::Android.Runtime.Register ("setFailureFlushListener", "(Lcom/evvador/android/sdk/FailureFlushListener;)V", "GetSetFailureFlushListener_Lcom_evvador_android_sdk_FailureFlushListener_Handler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null listener is sent as IntPtr.Zero, which clears the Java slot. A
					// non-null value is cast to Java.Lang.Object, so an implementation of the
					// interface that does not derive from it throws InvalidCastException here.
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					// Void virtual call with the one-slot argument block; the Java setter decides
					// what happens to any listener it held before.
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setFailureFlushListener.(Lcom/evvador/android/sdk/FailureFlushListener;)V", this, __args);
				} finally {
					// Keeps the listener reachable until Java has taken its own reference from the
					// raw handle.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Cached getter delegate. The Java type is CTFeatureFlagsListener, while the accessor
		/// names drop both the CT prefix and the plural, so every signature string in this group
		/// has to keep both spellings exactly as written.
		/// </summary>
		static Delegate? cb_getFeatureFlagListener;
#pragma warning disable 0169
		/// <summary>
		/// Returns the cached delegate and builds it on the first call; the getter's Register
		/// attribute refers to this method by name.
		/// </summary>
		static Delegate GetGetFeatureFlagListenerHandler ()
		{
			// Same lazy fill without a lock as in the other handler methods.
			if (cb_getFeatureFlagListener == null)
				cb_getFeatureFlagListener = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFeatureFlagListener);
			return cb_getFeatureFlagListener;
		}

		/// <summary>
		/// Called by Java when a managed subclass overrides FeatureFlagListener's getter.
		/// </summary>
		static IntPtr n_GetFeatureFlagListener (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed peer without taking ownership of the reference Java passed.
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The virtual property decides the answer. Its handle returns as a fresh local
			// reference, or as IntPtr.Zero when no listener is set.
			return JNIEnv.ToLocalJniHandle (__this.FeatureFlagListener);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached setter delegate; the suffix in its name spells out the Java parameter type
		/// CTFeatureFlagsListener.
		/// </summary>
		static Delegate? cb_setFeatureFlagListener_Lcom_evvador_android_sdk_CTFeatureFlagsListener_;
#pragma warning disable 0169
		/// <summary>
		/// Named by the setter's Register attribute.
		/// </summary>
		static Delegate GetSetFeatureFlagListener_Lcom_evvador_android_sdk_CTFeatureFlagsListener_Handler ()
		{
			if (cb_setFeatureFlagListener_Lcom_evvador_android_sdk_CTFeatureFlagsListener_ == null)
				cb_setFeatureFlagListener_Lcom_evvador_android_sdk_CTFeatureFlagsListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetFeatureFlagListener_Lcom_evvador_android_sdk_CTFeatureFlagsListener_);
			return cb_setFeatureFlagListener_Lcom_evvador_android_sdk_CTFeatureFlagsListener_;
		}

		/// <summary>
		/// Java-side setter entry point. Here the parameter is called native_listener, not after
		/// the property.
		/// </summary>
		static void n_SetFeatureFlagListener_Lcom_evvador_android_sdk_CTFeatureFlagsListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			// Peer lookup with DoNotTransfer, as in every n_ method of this class.
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A Java null gives a null value, and assigning it clears the slot.
			global::Com.Evvador.Android.Sdk.ICTFeatureFlagsListener? value = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ICTFeatureFlagsListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			// Goes through the virtual property so overrides see the assignment.
			__this.FeatureFlagListener = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// The FeatureFlag event writes this slot with an implementor whose plain EventHandler
		/// carries no event data.
		/// </summary>
		public override unsafe global::Com.Evvador.Android.Sdk.ICTFeatureFlagsListener? FeatureFlagListener {
			[global::Android.Runtime.Register ("getFeatureFlagListener", "()Lcom/evvador/android/sdk/CTFeatureFlagsListener;", "GetGetFeatureFlagListenerHandler")]
			get {
				try {
					// No-argument virtual call keyed by name and signature.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getFeatureFlagListener.()Lcom/evvador/android/sdk/CTFeatureFlagsListener;", this, null);
					// Ownership of the local reference passes to the wrapper; a Java null gives
					// null.
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ICTFeatureFlagsListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Setter mapping, with the handler used for managed overrides.
			[global::Android.Runtime.Register ("setFeatureFlagListener", "(Lcom/evvador/android/sdk/CTFeatureFlagsListener;)V", "GetSetFeatureFlagListener_Lcom_evvador_android_sdk_CTFeatureFlagsListener_Handler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null clears the Java slot. A non-null listener must be a Java.Lang.Object
					// for the cast to succeed.
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					// Calls the Java setter with the borrowed handle.
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setFeatureFlagListener.(Lcom/evvador/android/sdk/CTFeatureFlagsListener;)V", this, __args);
				} finally {
					// Holds the listener alive across the JNI call.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Cached getter delegate for the geofence slot.
		/// </summary>
		static Delegate? cb_getGeofenceCallback;
#pragma warning disable 0169
		/// <summary>
		/// Lazily builds and caches the delegate named by the getter's Register attribute.
		/// </summary>
		static Delegate GetGetGeofenceCallbackHandler ()
		{
			if (cb_getGeofenceCallback == null)
				cb_getGeofenceCallback = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetGeofenceCallback);
			return cb_getGeofenceCallback;
		}

		/// <summary>
		/// Java-side entry point for the overridden getter.
		/// </summary>
		static IntPtr n_GetGeofenceCallback (IntPtr jnienv, IntPtr native__this)
		{
			// Peer lookup without ownership of Java's reference.
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns a fresh local reference to the current callback, or IntPtr.Zero for none.
			return JNIEnv.ToLocalJniHandle (__this.GeofenceCallback);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached setter delegate for the geofence slot.
		/// </summary>
		static Delegate? cb_setGeofenceCallback_Lcom_evvador_android_sdk_GeofenceCallback_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate named by the setter's Register attribute.
		/// </summary>
		static Delegate GetSetGeofenceCallback_Lcom_evvador_android_sdk_GeofenceCallback_Handler ()
		{
			if (cb_setGeofenceCallback_Lcom_evvador_android_sdk_GeofenceCallback_ == null)
				cb_setGeofenceCallback_Lcom_evvador_android_sdk_GeofenceCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetGeofenceCallback_Lcom_evvador_android_sdk_GeofenceCallback_);
			return cb_setGeofenceCallback_Lcom_evvador_android_sdk_GeofenceCallback_;
		}

		/// <summary>
		/// Java-side entry point for the overridden setter.
		/// </summary>
		static void n_SetGeofenceCallback_Lcom_evvador_android_sdk_GeofenceCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_geofenceCallback)
		{
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the incoming handle as IGeofenceCallback; a Java null gives null.
			global::Com.Evvador.Android.Sdk.IGeofenceCallback? value = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.IGeofenceCallback> (native_geofenceCallback, JniHandleOwnership.DoNotTransfer);
			// Assignment goes through the virtual property.
			__this.GeofenceCallback = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// No event in this class installs an implementor into this slot, so it is set only through
		/// this property, by Java or by managed callers.
		/// </summary>
		public override unsafe global::Com.Evvador.Android.Sdk.IGeofenceCallback? GeofenceCallback {
			[global::Android.Runtime.Register ("getGeofenceCallback", "()Lcom/evvador/android/sdk/GeofenceCallback;", "GetGetGeofenceCallbackHandler")]
			get {
				try {
					// Virtual object call with no arguments.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getGeofenceCallback.()Lcom/evvador/android/sdk/GeofenceCallback;", this, null);
					// The wrapper takes over the local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.IGeofenceCallback> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setGeofenceCallback", "(Lcom/evvador/android/sdk/GeofenceCallback;)V", "GetSetGeofenceCallback_Lcom_evvador_android_sdk_GeofenceCallback_Handler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null clears the slot; a non-null value must derive from Java.Lang.Object.
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					// Calls the Java setter with the borrowed handle.
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setGeofenceCallback.(Lcom/evvador/android/sdk/GeofenceCallback;)V", this, __args);
				} finally {
					// Keeps the callback alive until the JNI call returns.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Cached getter delegate for the in-app button slot.
		/// </summary>
		static Delegate? cb_getInAppNotificationButtonListener;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate on first use; the getter's Register attribute names this method.
		/// </summary>
		static Delegate GetGetInAppNotificationButtonListenerHandler ()
		{
			if (cb_getInAppNotificationButtonListener == null)
				cb_getInAppNotificationButtonListener = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetInAppNotificationButtonListener);
			return cb_getInAppNotificationButtonListener;
		}

		/// <summary>
		/// Java-side entry point for the overridden getter.
		/// </summary>
		static IntPtr n_GetInAppNotificationButtonListener (IntPtr jnienv, IntPtr native__this)
		{
			// Peer lookup with DoNotTransfer.
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A fresh local reference for Java, or IntPtr.Zero when unset.
			return JNIEnv.ToLocalJniHandle (__this.InAppNotificationButtonListener);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached setter delegate for the in-app button slot.
		/// </summary>
		static Delegate? cb_setInAppNotificationButtonListener_Lcom_evvador_android_sdk_InAppNotificationButtonListener_;
#pragma warning disable 0169
		/// <summary>
		/// Lazily built setter delegate.
		/// </summary>
		static Delegate GetSetInAppNotificationButtonListener_Lcom_evvador_android_sdk_InAppNotificationButtonListener_Handler ()
		{
			if (cb_setInAppNotificationButtonListener_Lcom_evvador_android_sdk_InAppNotificationButtonListener_ == null)
				cb_setInAppNotificationButtonListener_Lcom_evvador_android_sdk_InAppNotificationButtonListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetInAppNotificationButtonListener_Lcom_evvador_android_sdk_InAppNotificationButtonListener_);
			return cb_setInAppNotificationButtonListener_Lcom_evvador_android_sdk_InAppNotificationButtonListener_;
		}

		/// <summary>
		/// Java-side entry point for the overridden setter.
		/// </summary>
		static void n_SetInAppNotificationButtonListener_Lcom_evvador_android_sdk_InAppNotificationButtonListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_inAppNotificationButtonListener)
		{
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A Java null gives null, which clears the slot through the property.
			global::Com.Evvador.Android.Sdk.IInAppNotificationButtonListener? value = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.IInAppNotificationButtonListener> (native_inAppNotificationButtonListener, JniHandleOwnership.DoNotTransfer);
			// Forwards through the virtual property.
			__this.InAppNotificationButtonListener = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// The InAppNotificationButton event installs its implementor through this setter, so a
		/// direct assignment here replaces what the event installed.
		/// </summary>
		public override unsafe global::Com.Evvador.Android.Sdk.IInAppNotificationButtonListener? InAppNotificationButtonListener {
			[global::Android.Runtime.Register ("getInAppNotificationButtonListener", "()Lcom/evvador/android/sdk/InAppNotificationButtonListener;", "GetGetInAppNotificationButtonListenerHandler")]
			get {
				try {
					// No-argument virtual object call.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getInAppNotificationButtonListener.()Lcom/evvador/android/sdk/InAppNotificationButtonListener;", this, null);
					// The wrapper owns the returned local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.IInAppNotificationButtonListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setInAppNotificationButtonListener", "(Lcom/evvador/android/sdk/InAppNotificationButtonListener;)V", "GetSetInAppNotificationButtonListener_Lcom_evvador_android_sdk_InAppNotificationButtonListener_Handler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null clears the slot; non-null values need a Java.Lang.Object base.
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					// Void call to the Java setter.
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setInAppNotificationButtonListener.(Lcom/evvador/android/sdk/InAppNotificationButtonListener;)V", this, __args);
				} finally {
					// Keeps the listener alive through the call.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Cached getter delegate for the in-app notification slot.
		/// </summary>
		static Delegate? cb_getInAppNotificationListener;
#pragma warning disable 0169
		/// <summary>
		/// Lazily built delegate named by the getter's Register attribute.
		/// </summary>
		static Delegate GetGetInAppNotificationListenerHandler ()
		{
			if (cb_getInAppNotificationListener == null)
				cb_getInAppNotificationListener = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetInAppNotificationListener);
			return cb_getInAppNotificationListener;
		}

		/// <summary>
		/// Java-side entry point for the overridden getter.
		/// </summary>
		static IntPtr n_GetInAppNotificationListener (IntPtr jnienv, IntPtr native__this)
		{
			// Peer lookup without ownership.
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns a local reference owned by Java, or IntPtr.Zero.
			return JNIEnv.ToLocalJniHandle (__this.InAppNotificationListener);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached setter delegate for the in-app notification slot.
		/// </summary>
		static Delegate? cb_setInAppNotificationListener_Lcom_evvador_android_sdk_InAppNotificationListener_;
#pragma warning disable 0169
		/// <summary>
		/// Lazily built setter delegate.
		/// </summary>
		static Delegate GetSetInAppNotificationListener_Lcom_evvador_android_sdk_InAppNotificationListener_Handler ()
		{
			if (cb_setInAppNotificationListener_Lcom_evvador_android_sdk_InAppNotificationListener_ == null)
				cb_setInAppNotificationListener_Lcom_evvador_android_sdk_InAppNotificationListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetInAppNotificationListener_Lcom_evvador_android_sdk_InAppNotificationListener_);
			return cb_setInAppNotificationListener_Lcom_evvador_android_sdk_InAppNotificationListener_;
		}

		/// <summary>
		/// Java-side entry point for the overridden setter.
		/// </summary>
		static void n_SetInAppNotificationListener_Lcom_evvador_android_sdk_InAppNotificationListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_inAppNotificationListener)
		{
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the incoming handle; a Java null gives null.
			global::Com.Evvador.Android.Sdk.IInAppNotificationListener? value = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.IInAppNotificationListener> (native_inAppNotificationListener, JniHandleOwnership.DoNotTransfer);
			// Forwards through the virtual property.
			__this.InAppNotificationListener = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// BeforeShow and Dismissed both write this single slot through one shared implementor, so
		/// assigning the property directly replaces whatever those events installed.
		/// </summary>
		public override unsafe global::Com.Evvador.Android.Sdk.IInAppNotificationListener? InAppNotificationListener {
			[global::Android.Runtime.Register ("getInAppNotificationListener", "()Lcom/evvador/android/sdk/InAppNotificationListener;", "GetGetInAppNotificationListenerHandler")]
			get {
				try {
					// No-argument virtual object call.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getInAppNotificationListener.()Lcom/evvador/android/sdk/InAppNotificationListener;", this, null);
					// The wrapper takes over the local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.IInAppNotificationListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setInAppNotificationListener", "(Lcom/evvador/android/sdk/InAppNotificationListener;)V", "GetSetInAppNotificationListener_Lcom_evvador_android_sdk_InAppNotificationListener_Handler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null clears the slot; non-null values must derive from Java.Lang.Object.
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					// Void call to the Java setter.
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setInAppNotificationListener.(Lcom/evvador/android/sdk/InAppNotificationListener;)V", this, __args);
				} finally {
					// Keeps the listener alive through the call.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Cached getter delegate for the inbox slot, whose Java type is CTInboxListener.
		/// </summary>
		static Delegate? cb_getInboxListener;
#pragma warning disable 0169
		/// <summary>
		/// Lazily built delegate named by the getter's Register attribute.
		/// </summary>
		static Delegate GetGetInboxListenerHandler ()
		{
			if (cb_getInboxListener == null)
				cb_getInboxListener = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetInboxListener);
			return cb_getInboxListener;
		}

		/// <summary>
		/// Java-side entry point for the overridden getter.
		/// </summary>
		static IntPtr n_GetInboxListener (IntPtr jnienv, IntPtr native__this)
		{
			// Peer lookup with DoNotTransfer.
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A local reference for Java, or IntPtr.Zero when unset.
			return JNIEnv.ToLocalJniHandle (__this.InboxListener);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached setter delegate for the inbox slot.
		/// </summary>
		static Delegate? cb_setInboxListener_Lcom_evvador_android_sdk_CTInboxListener_;
#pragma warning disable 0169
		/// <summary>
		/// Lazily built setter delegate.
		/// </summary>
		static Delegate GetSetInboxListener_Lcom_evvador_android_sdk_CTInboxListener_Handler ()
		{
			if (cb_setInboxListener_Lcom_evvador_android_sdk_CTInboxListener_ == null)
				cb_setInboxListener_Lcom_evvador_android_sdk_CTInboxListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetInboxListener_Lcom_evvador_android_sdk_CTInboxListener_);
			return cb_setInboxListener_Lcom_evvador_android_sdk_CTInboxListener_;
		}

		/// <summary>
		/// Java-side entry point for the overridden setter.
		/// </summary>
		static void n_SetInboxListener_Lcom_evvador_android_sdk_CTInboxListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_inboxListener)
		{
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A Java null gives null, which clears the slot.
			global::Com.Evvador.Android.Sdk.ICTInboxListener? value = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ICTInboxListener> (native_inboxListener, JniHandleOwnership.DoNotTransfer);
			// Forwards through the virtual property.
			__this.InboxListener = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// InboxDidInitialize and InboxMessagesDidUpdate install their shared implementor through
		/// this setter.
		/// </summary>
		public override unsafe global::Com.Evvador.Android.Sdk.ICTInboxListener? InboxListener {
			[global::Android.Runtime.Register ("getInboxListener", "()Lcom/evvador/android/sdk/CTInboxListener;", "GetGetInboxListenerHandler")]
			get {
				try {
					// No-argument virtual object call.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getInboxListener.()Lcom/evvador/android/sdk/CTInboxListener;", this, null);
					// Ownership of the local reference passes to the wrapper.
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ICTInboxListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setInboxListener", "(Lcom/evvador/android/sdk/CTInboxListener;)V", "GetSetInboxListener_Lcom_evvador_android_sdk_CTInboxListener_Handler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null clears the slot; non-null values need a Java.Lang.Object base.
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					// Void call to the Java setter.
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setInboxListener.(Lcom/evvador/android/sdk/CTInboxListener;)V", this, __args);
				} finally {
					// Keeps the listener alive through the call.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Cached getter delegate for the rendered-notification slot.
		/// </summary>
		static Delegate? cb_getNotificationRenderedListener;
#pragma warning disable 0169
		/// <summary>
		/// Lazily built delegate named by the getter's Register attribute.
		/// </summary>
		static Delegate GetGetNotificationRenderedListenerHandler ()
		{
			if (cb_getNotificationRenderedListener == null)
				cb_getNotificationRenderedListener = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetNotificationRenderedListener);
			return cb_getNotificationRenderedListener;
		}

		/// <summary>
		/// Java-side entry point for the overridden getter.
		/// </summary>
		static IntPtr n_GetNotificationRenderedListener (IntPtr jnienv, IntPtr native__this)
		{
			// Peer lookup without ownership.
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A local reference for Java, or IntPtr.Zero when unset.
			return JNIEnv.ToLocalJniHandle (__this.NotificationRenderedListener);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached setter delegate; its name carries the interfaces package path from the Java
		/// signature.
		/// </summary>
		static Delegate? cb_setNotificationRenderedListener_Lcom_evvador_android_sdk_interfaces_NotificationRenderedListener_;
#pragma warning disable 0169
		/// <summary>
		/// Lazily built setter delegate.
		/// </summary>
		static Delegate GetSetNotificationRenderedListener_Lcom_evvador_android_sdk_interfaces_NotificationRenderedListener_Handler ()
		{
			if (cb_setNotificationRenderedListener_Lcom_evvador_android_sdk_interfaces_NotificationRenderedListener_ == null)
				cb_setNotificationRenderedListener_Lcom_evvador_android_sdk_interfaces_NotificationRenderedListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetNotificationRenderedListener_Lcom_evvador_android_sdk_interfaces_NotificationRenderedListener_);
			return cb_setNotificationRenderedListener_Lcom_evvador_android_sdk_interfaces_NotificationRenderedListener_;
		}

		/// <summary>
		/// Java-side entry point for the overridden setter.
		/// </summary>
		static void n_SetNotificationRenderedListener_Lcom_evvador_android_sdk_interfaces_NotificationRenderedListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_notificationRenderedListener)
		{
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the handle as the Interfaces namespace type; a Java null gives null.
			global::Com.Evvador.Android.Sdk.Interfaces.INotificationRenderedListener? value = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Interfaces.INotificationRenderedListener> (native_notificationRenderedListener, JniHandleOwnership.DoNotTransfer);
			// Forwards through the virtual property.
			__this.NotificationRenderedListener = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// The Java interface lives in the interfaces subpackage, which is why the signature
		/// strings name com/evvador/android/sdk/interfaces.
		/// </summary>
		public override unsafe global::Com.Evvador.Android.Sdk.Interfaces.INotificationRenderedListener? NotificationRenderedListener {
			// The getter's mapping uses the interfaces package path in its return type.
			[global::Android.Runtime.Register ("getNotificationRenderedListener", "()Lcom/evvador/android/sdk/interfaces/NotificationRenderedListener;", "GetGetNotificationRenderedListenerHandler")]
			get {
				try {
					// No-argument virtual object call.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getNotificationRenderedListener.()Lcom/evvador/android/sdk/interfaces/NotificationRenderedListener;", this, null);
					// The wrapper takes over the local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Interfaces.INotificationRenderedListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Setter mapping, including the handler used for managed overrides.
			[global::Android.Runtime.Register ("setNotificationRenderedListener", "(Lcom/evvador/android/sdk/interfaces/NotificationRenderedListener;)V", "GetSetNotificationRenderedListener_Lcom_evvador_android_sdk_interfaces_NotificationRenderedListener_Handler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null clears the slot; a non-null value must derive from Java.Lang.Object.
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					// Void call to the Java setter.
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setNotificationRenderedListener.(Lcom/evvador/android/sdk/interfaces/NotificationRenderedListener;)V", this, __args);
				} finally {
					// Keeps the listener alive through the call.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Cached getter delegate for the init-ID slot.
		/// </summary>
		static Delegate? cb_getOnInitEvvaDorIDListener;
#pragma warning disable 0169
		/// <summary>
		/// Lazily built delegate named by the getter's Register attribute.
		/// </summary>
		static Delegate GetGetOnInitEvvaDorIDListenerHandler ()
		{
			if (cb_getOnInitEvvaDorIDListener == null)
				cb_getOnInitEvvaDorIDListener = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetOnInitEvvaDorIDListener);
			return cb_getOnInitEvvaDorIDListener;
		}

		/// <summary>
		/// Java-side entry point for the overridden getter.
		/// </summary>
		static IntPtr n_GetOnInitEvvaDorIDListener (IntPtr jnienv, IntPtr native__this)
		{
			// Peer lookup with DoNotTransfer.
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A local reference for Java, or IntPtr.Zero when unset.
			return JNIEnv.ToLocalJniHandle (__this.OnInitEvvaDorIDListener);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached setter delegate for the init-ID slot.
		/// </summary>
		static Delegate? cb_setOnInitEvvaDorIDListener_Lcom_evvador_android_sdk_interfaces_OnInitEvvaDorIDListener_;
#pragma warning disable 0169
		/// <summary>
		/// Lazily built setter delegate.
		/// </summary>
		static Delegate GetSetOnInitEvvaDorIDListener_Lcom_evvador_android_sdk_interfaces_OnInitEvvaDorIDListener_Handler ()
		{
			if (cb_setOnInitEvvaDorIDListener_Lcom_evvador_android_sdk_interfaces_OnInitEvvaDorIDListener_ == null)
				cb_setOnInitEvvaDorIDListener_Lcom_evvador_android_sdk_interfaces_OnInitEvvaDorIDListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetOnInitEvvaDorIDListener_Lcom_evvador_android_sdk_interfaces_OnInitEvvaDorIDListener_);
			return cb_setOnInitEvvaDorIDListener_Lcom_evvador_android_sdk_interfaces_OnInitEvvaDorIDListener_;
		}

		/// <summary>
		/// Java-side entry point for the overridden setter.
		/// </summary>
		static void n_SetOnInitEvvaDorIDListener_Lcom_evvador_android_sdk_interfaces_OnInitEvvaDorIDListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_onInitEvvaDorIDListener)
		{
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A Java null gives null, which clears the slot.
			global::Com.Evvador.Android.Sdk.Interfaces.IOnInitEvvaDorIDListener? value = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Interfaces.IOnInitEvvaDorIDListener> (native_onInitEvvaDorIDListener, JniHandleOwnership.DoNotTransfer);
			// Forwards through the virtual property.
			__this.OnInitEvvaDorIDListener = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// The Java interface lives in the interfaces subpackage. The InitEvvaDorID event
		/// installs its implementor through this property.
		/// </summary>
		public override unsafe global::Com.Evvador.Android.Sdk.Interfaces.IOnInitEvvaDorIDListener? OnInitEvvaDorIDListener {
			// Getter mapping with the interfaces package path in the return type.
			[global::Android.Runtime.Register ("getOnInitEvvaDorIDListener", "()Lcom/evvador/android/sdk/interfaces/OnInitEvvaDorIDListener;", "GetGetOnInitEvvaDorIDListenerHandler")]
			get {
				try {
					// No-argument virtual object call.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getOnInitEvvaDorIDListener.()Lcom/evvador/android/sdk/interfaces/OnInitEvvaDorIDListener;", this, null);
					// Ownership of the local reference passes to the wrapper.
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Interfaces.IOnInitEvvaDorIDListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Setter mapping, including the handler used for managed overrides.
			[global::Android.Runtime.Register ("setOnInitEvvaDorIDListener", "(Lcom/evvador/android/sdk/interfaces/OnInitEvvaDorIDListener;)V", "GetSetOnInitEvvaDorIDListener_Lcom_evvador_android_sdk_interfaces_OnInitEvvaDorIDListener_Handler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null clears the slot; non-null values need a Java.Lang.Object base.
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					// Void call to the Java setter.
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setOnInitEvvaDorIDListener.(Lcom/evvador/android/sdk/interfaces/OnInitEvvaDorIDListener;)V", this, __args);
				} finally {
					// Keeps the listener alive through the call.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Cached getter delegate for the product-config slot.
		/// </summary>
		static Delegate? cb_getProductConfigListener;
#pragma warning disable 0169
		/// <summary>
		/// Lazily built delegate named by the getter's Register attribute.
		/// </summary>
		static Delegate GetGetProductConfigListenerHandler ()
		{
			if (cb_getProductConfigListener == null)
				cb_getProductConfigListener = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetProductConfigListener);
			return cb_getProductConfigListener;
		}

		/// <summary>
		/// Java-side entry point for the overridden getter.
		/// </summary>
		static IntPtr n_GetProductConfigListener (IntPtr jnienv, IntPtr native__this)
		{
			// Peer lookup without ownership.
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A local reference for Java, or IntPtr.Zero when unset.
			return JNIEnv.ToLocalJniHandle (__this.ProductConfigListener);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached setter delegate; its name follows the product_config Java package.
		/// </summary>
		static Delegate? cb_setProductConfigListener_Lcom_evvador_android_sdk_product_config_CTProductConfigListener_;
#pragma warning disable 0169
		/// <summary>
		/// Lazily built setter delegate.
		/// </summary>
		static Delegate GetSetProductConfigListener_Lcom_evvador_android_sdk_product_config_CTProductConfigListener_Handler ()
		{
			if (cb_setProductConfigListener_Lcom_evvador_android_sdk_product_config_CTProductConfigListener_ == null)
				cb_setProductConfigListener_Lcom_evvador_android_sdk_product_config_CTProductConfigListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetProductConfigListener_Lcom_evvador_android_sdk_product_config_CTProductConfigListener_);
			return cb_setProductConfigListener_Lcom_evvador_android_sdk_product_config_CTProductConfigListener_;
		}

		/// <summary>
		/// Java-side entry point for the overridden setter.
		/// </summary>
		static void n_SetProductConfigListener_Lcom_evvador_android_sdk_product_config_CTProductConfigListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_productConfigListener)
		{
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The Java package product_config surfaces as the Product_config namespace; a Java
			// null gives null.
			global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListener? value = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListener> (native_productConfigListener, JniHandleOwnership.DoNotTransfer);
			// Forwards through the virtual property.
			__this.ProductConfigListener = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// Activated, Fetched and Init all install one shared implementor through this setter.
		/// </summary>
		public override unsafe global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListener? ProductConfigListener {
			[global::Android.Runtime.Register ("getProductConfigListener", "()Lcom/evvador/android/sdk/product_config/CTProductConfigListener;", "GetGetProductConfigListenerHandler")]
			get {
				try {
					// No-argument virtual object call.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getProductConfigListener.()Lcom/evvador/android/sdk/product_config/CTProductConfigListener;", this, null);
					// The wrapper takes over the local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setProductConfigListener", "(Lcom/evvador/android/sdk/product_config/CTProductConfigListener;)V", "GetSetProductConfigListener_Lcom_evvador_android_sdk_product_config_CTProductConfigListener_Handler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null clears the slot; a non-null value must derive from Java.Lang.Object.
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					// Void call to the Java setter.
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setProductConfigListener.(Lcom/evvador/android/sdk/product_config/CTProductConfigListener;)V", this, __args);
				} finally {
					// Keeps the listener alive through the call.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Cached getter delegate for the push-amp slot.
		/// </summary>
		static Delegate? cb_getPushAmpListener;
#pragma warning disable 0169
		/// <summary>
		/// Lazily built delegate named by the getter's Register attribute.
		/// </summary>
		static Delegate GetGetPushAmpListenerHandler ()
		{
			if (cb_getPushAmpListener == null)
				cb_getPushAmpListener = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetPushAmpListener);
			return cb_getPushAmpListener;
		}

		/// <summary>
		/// Java-side entry point for the overridden getter.
		/// </summary>
		static IntPtr n_GetPushAmpListener (IntPtr jnienv, IntPtr native__this)
		{
			// Peer lookup with DoNotTransfer.
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A local reference for Java, or IntPtr.Zero when unset.
			return JNIEnv.ToLocalJniHandle (__this.PushAmpListener);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached setter delegate; its name follows the pushnotification/amp package.
		/// </summary>
		static Delegate? cb_setPushAmpListener_Lcom_evvador_android_sdk_pushnotification_amp_CTPushAmpListener_;
#pragma warning disable 0169
		/// <summary>
		/// Lazily built setter delegate.
		/// </summary>
		static Delegate GetSetPushAmpListener_Lcom_evvador_android_sdk_pushnotification_amp_CTPushAmpListener_Handler ()
		{
			if (cb_setPushAmpListener_Lcom_evvador_android_sdk_pushnotification_amp_CTPushAmpListener_ == null)
				cb_setPushAmpListener_Lcom_evvador_android_sdk_pushnotification_amp_CTPushAmpListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetPushAmpListener_Lcom_evvador_android_sdk_pushnotification_amp_CTPushAmpListener_);
			return cb_setPushAmpListener_Lcom_evvador_android_sdk_pushnotification_amp_CTPushAmpListener_;
		}

		/// <summary>
		/// Java-side entry point for the overridden setter.
		/// </summary>
		static void n_SetPushAmpListener_Lcom_evvador_android_sdk_pushnotification_amp_CTPushAmpListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_pushAmpListener)
		{
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A Java null gives null, which clears the slot.
			global::Com.Evvador.Android.Sdk.Pushnotification.Amp.ICTPushAmpListener? value = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Pushnotification.Amp.ICTPushAmpListener> (native_pushAmpListener, JniHandleOwnership.DoNotTransfer);
			// Forwards through the virtual property.
			__this.PushAmpListener = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// The PushAmp event installs its implementor through this setter.
		/// </summary>
		public override unsafe global::Com.Evvador.Android.Sdk.Pushnotification.Amp.ICTPushAmpListener? PushAmpListener {
			[global::Android.Runtime.Register ("getPushAmpListener", "()Lcom/evvador/android/sdk/pushnotification/amp/CTPushAmpListener;", "GetGetPushAmpListenerHandler")]
			get {
				try {
					// No-argument virtual object call.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getPushAmpListener.()Lcom/evvador/android/sdk/pushnotification/amp/CTPushAmpListener;", this, null);
					// Ownership of the local reference passes to the wrapper.
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Pushnotification.Amp.ICTPushAmpListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setPushAmpListener", "(Lcom/evvador/android/sdk/pushnotification/amp/CTPushAmpListener;)V", "GetSetPushAmpListener_Lcom_evvador_android_sdk_pushnotification_amp_CTPushAmpListener_Handler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null clears the slot; non-null values need a Java.Lang.Object base.
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					// Void call to the Java setter.
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setPushAmpListener.(Lcom/evvador/android/sdk/pushnotification/amp/CTPushAmpListener;)V", this, __args);
				} finally {
					// Keeps the listener alive through the call.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Cached getter delegate for the push-notification slot.
		/// </summary>
		static Delegate? cb_getPushNotificationListener;
#pragma warning disable 0169
		/// <summary>
		/// Lazily built delegate named by the getter's Register attribute.
		/// </summary>
		static Delegate GetGetPushNotificationListenerHandler ()
		{
			if (cb_getPushNotificationListener == null)
				cb_getPushNotificationListener = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetPushNotificationListener);
			return cb_getPushNotificationListener;
		}

		/// <summary>
		/// Java-side entry point for the overridden getter.
		/// </summary>
		static IntPtr n_GetPushNotificationListener (IntPtr jnienv, IntPtr native__this)
		{
			// Peer lookup without ownership.
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A local reference for Java, or IntPtr.Zero when unset.
			return JNIEnv.ToLocalJniHandle (__this.PushNotificationListener);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached setter delegate for the push-notification slot.
		/// </summary>
		static Delegate? cb_setPushNotificationListener_Lcom_evvador_android_sdk_pushnotification_CTPushNotificationListener_;
#pragma warning disable 0169
		/// <summary>
		/// Lazily built setter delegate.
		/// </summary>
		static Delegate GetSetPushNotificationListener_Lcom_evvador_android_sdk_pushnotification_CTPushNotificationListener_Handler ()
		{
			if (cb_setPushNotificationListener_Lcom_evvador_android_sdk_pushnotification_CTPushNotificationListener_ == null)
				cb_setPushNotificationListener_Lcom_evvador_android_sdk_pushnotification_CTPushNotificationListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetPushNotificationListener_Lcom_evvador_android_sdk_pushnotification_CTPushNotificationListener_);
			return cb_setPushNotificationListener_Lcom_evvador_android_sdk_pushnotification_CTPushNotificationListener_;
		}

		/// <summary>
		/// Java-side entry point for the overridden setter.
		/// </summary>
		static void n_SetPushNotificationListener_Lcom_evvador_android_sdk_pushnotification_CTPushNotificationListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_pushNotificationListener)
		{
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the handle; a Java null gives null.
			global::Com.Evvador.Android.Sdk.Pushnotification.ICTPushNotificationListener? value = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Pushnotification.ICTPushNotificationListener> (native_pushNotificationListener, JniHandleOwnership.DoNotTransfer);
			// Forwards through the virtual property.
			__this.PushNotificationListener = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// The PushNotification event installs its implementor through this setter.
		/// </summary>
		public override unsafe global::Com.Evvador.Android.Sdk.Pushnotification.ICTPushNotificationListener? PushNotificationListener {
			[global::Android.Runtime.Register ("getPushNotificationListener", "()Lcom/evvador/android/sdk/pushnotification/CTPushNotificationListener;", "GetGetPushNotificationListenerHandler")]
			get {
				try {
					// No-argument virtual object call.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getPushNotificationListener.()Lcom/evvador/android/sdk/pushnotification/CTPushNotificationListener;", this, null);
					// The wrapper takes over the local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Pushnotification.ICTPushNotificationListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setPushNotificationListener", "(Lcom/evvador/android/sdk/pushnotification/CTPushNotificationListener;)V", "GetSetPushNotificationListener_Lcom_evvador_android_sdk_pushnotification_CTPushNotificationListener_Handler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null clears the slot; a non-null value must derive from Java.Lang.Object.
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					// Void call to the Java setter.
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setPushNotificationListener.(Lcom/evvador/android/sdk/pushnotification/CTPushNotificationListener;)V", this, __args);
				} finally {
					// Keeps the listener alive through the call.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Cached getter delegate for the SCDomain slot.
		/// </summary>
		static Delegate? cb_getSCDomainListener;
#pragma warning disable 0169
		/// <summary>
		/// Lazily built delegate named by the getter's Register attribute.
		/// </summary>
		static Delegate GetGetSCDomainListenerHandler ()
		{
			if (cb_getSCDomainListener == null)
				cb_getSCDomainListener = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSCDomainListener);
			return cb_getSCDomainListener;
		}

		/// <summary>
		/// Java-side entry point for the overridden getter.
		/// </summary>
		static IntPtr n_GetSCDomainListener (IntPtr jnienv, IntPtr native__this)
		{
			// Peer lookup with DoNotTransfer.
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A local reference for Java, or IntPtr.Zero when unset.
			return JNIEnv.ToLocalJniHandle (__this.SCDomainListener);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached setter delegate; its name follows the interfaces package.
		/// </summary>
		static Delegate? cb_setSCDomainListener_Lcom_evvador_android_sdk_interfaces_SCDomainListener_;
#pragma warning disable 0169
		/// <summary>
		/// Lazily built setter delegate.
		/// </summary>
		static Delegate GetSetSCDomainListener_Lcom_evvador_android_sdk_interfaces_SCDomainListener_Handler ()
		{
			if (cb_setSCDomainListener_Lcom_evvador_android_sdk_interfaces_SCDomainListener_ == null)
				cb_setSCDomainListener_Lcom_evvador_android_sdk_interfaces_SCDomainListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetSCDomainListener_Lcom_evvador_android_sdk_interfaces_SCDomainListener_);
			return cb_setSCDomainListener_Lcom_evvador_android_sdk_interfaces_SCDomainListener_;
		}

		/// <summary>
		/// Java-side entry point for the overridden setter.
		/// </summary>
		static void n_SetSCDomainListener_Lcom_evvador_android_sdk_interfaces_SCDomainListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_scDomainListener)
		{
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A Java null gives null, which clears the slot.
			global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListener? value = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListener> (native_scDomainListener, JniHandleOwnership.DoNotTransfer);
			// Forwards through the virtual property.
			__this.SCDomainListener = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// SCDomainAvailable and SCDomainUnavailable install one shared implementor through this
		/// setter.
		/// </summary>
		public override unsafe global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListener? SCDomainListener {
			[global::Android.Runtime.Register ("getSCDomainListener", "()Lcom/evvador/android/sdk/interfaces/SCDomainListener;", "GetGetSCDomainListenerHandler")]
			get {
				try {
					// No-argument virtual object call.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getSCDomainListener.()Lcom/evvador/android/sdk/interfaces/SCDomainListener;", this, null);
					// Ownership of the local reference passes to the wrapper.
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setSCDomainListener", "(Lcom/evvador/android/sdk/interfaces/SCDomainListener;)V", "GetSetSCDomainListener_Lcom_evvador_android_sdk_interfaces_SCDomainListener_Handler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null clears the slot; non-null values need a Java.Lang.Object base.
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					// Void call to the Java setter.
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setSCDomainListener.(Lcom/evvador/android/sdk/interfaces/SCDomainListener;)V", this, __args);
				} finally {
					// Keeps the listener alive through the call.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Cached getter delegate for the sync slot.
		/// </summary>
		static Delegate? cb_getSyncListener;
#pragma warning disable 0169
		/// <summary>
		/// Lazily built delegate named by the getter's Register attribute.
		/// </summary>
		static Delegate GetGetSyncListenerHandler ()
		{
			if (cb_getSyncListener == null)
				cb_getSyncListener = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSyncListener);
			return cb_getSyncListener;
		}

		/// <summary>
		/// Java-side entry point for the overridden getter.
		/// </summary>
		static IntPtr n_GetSyncListener (IntPtr jnienv, IntPtr native__this)
		{
			// Peer lookup without ownership.
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A local reference for Java, or IntPtr.Zero when unset.
			return JNIEnv.ToLocalJniHandle (__this.SyncListener);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached setter delegate for the sync slot.
		/// </summary>
		static Delegate? cb_setSyncListener_Lcom_evvador_android_sdk_SyncListener_;
#pragma warning disable 0169
		/// <summary>
		/// Lazily built setter delegate.
		/// </summary>
		static Delegate GetSetSyncListener_Lcom_evvador_android_sdk_SyncListener_Handler ()
		{
			if (cb_setSyncListener_Lcom_evvador_android_sdk_SyncListener_ == null)
				cb_setSyncListener_Lcom_evvador_android_sdk_SyncListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetSyncListener_Lcom_evvador_android_sdk_SyncListener_);
			return cb_setSyncListener_Lcom_evvador_android_sdk_SyncListener_;
		}

		/// <summary>
		/// Java-side entry point for the overridden setter.
		/// </summary>
		static void n_SetSyncListener_Lcom_evvador_android_sdk_SyncListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_syncListener)
		{
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the handle; a Java null gives null.
			global::Com.Evvador.Android.Sdk.ISyncListener? value = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ISyncListener> (native_syncListener, JniHandleOwnership.DoNotTransfer);
			// Forwards through the virtual property.
			__this.SyncListener = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// ProfileDataUpdated and ProfileDidInitialize install one shared implementor through this
		/// setter.
		/// </summary>
		public override unsafe global::Com.Evvador.Android.Sdk.ISyncListener? SyncListener {
			[global::Android.Runtime.Register ("getSyncListener", "()Lcom/evvador/android/sdk/SyncListener;", "GetGetSyncListenerHandler")]
			get {
				try {
					// No-argument virtual object call.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getSyncListener.()Lcom/evvador/android/sdk/SyncListener;", this, null);
					// The wrapper takes over the local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ISyncListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setSyncListener", "(Lcom/evvador/android/sdk/SyncListener;)V", "GetSetSyncListener_Lcom_evvador_android_sdk_SyncListener_Handler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null clears the slot; a non-null value must derive from Java.Lang.Object.
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					// Void call to the Java setter.
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setSyncListener.(Lcom/evvador/android/sdk/SyncListener;)V", this, __args);
				} finally {
					// Keeps the listener alive through the call.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Cached delegate for the no-argument inbox notification; it uses the _JniMarshal_PP_V
		/// shape because Java passes only the environment and this.
		/// </summary>
		static Delegate? cb__notifyInboxMessagesDidUpdate;
#pragma warning disable 0169
		/// <summary>
		/// Named by the method's Register attribute and used when a managed subclass overrides
		/// _notifyInboxMessagesDidUpdate.
		/// </summary>
		static Delegate Get_notifyInboxMessagesDidUpdateHandler ()
		{
			if (cb__notifyInboxMessagesDidUpdate == null)
				cb__notifyInboxMessagesDidUpdate = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n__notifyInboxMessagesDidUpdate);
			return cb__notifyInboxMessagesDidUpdate;
		}

		/// <summary>
		/// Java-side entry point; there is no return value and no argument to convert.
		/// </summary>
		static void n__notifyInboxMessagesDidUpdate (IntPtr jnienv, IntPtr native__this)
		{
			// Peer lookup with DoNotTransfer.
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Calls the virtual method, so a subclass override runs.
			__this._notifyInboxMessagesDidUpdate ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CallbackManager']/method[@name='_notifyInboxMessagesDidUpdate' and count(parameter)=0]"
		[global::Android.Runtime.Register ("_notifyInboxMessagesDidUpdate", "()V", "Get_notifyInboxMessagesDidUpdateHandler")]
		public override unsafe void _notifyInboxMessagesDidUpdate ()
		{
			// Nothing to marshal or keep alive, so only the call itself sits in the try.
			try {
				// Void call with a null argument block, because the Java method takes no
				// parameters.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("_notifyInboxMessagesDidUpdate.()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for notifyDisplayUnitsLoaded, whose single parameter is a
		/// java.util.ArrayList.
		/// </summary>
		static Delegate? cb_notifyDisplayUnitsLoaded_Ljava_util_ArrayList_;
#pragma warning disable 0169
		/// <summary>
		/// Lazily built delegate named by the method's Register attribute.
		/// </summary>
		static Delegate GetNotifyDisplayUnitsLoaded_Ljava_util_ArrayList_Handler ()
		{
			if (cb_notifyDisplayUnitsLoaded_Ljava_util_ArrayList_ == null)
				cb_notifyDisplayUnitsLoaded_Ljava_util_ArrayList_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_NotifyDisplayUnitsLoaded_Ljava_util_ArrayList_);
			return cb_notifyDisplayUnitsLoaded_Ljava_util_ArrayList_;
		}

		/// <summary>
		/// Java-side entry point; native_displayUnits is the list Java passes.
		/// </summary>
		static void n_NotifyDisplayUnitsLoaded_Ljava_util_ArrayList_ (IntPtr jnienv, IntPtr native__this, IntPtr native_displayUnits)
		{
			// Peer lookup without ownership.
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the Java list as a managed IList without taking over the caller's reference; a
			// zero handle gives null despite the !.
			global::System.Collections.Generic.IList<global::Com.Evvador.Android.Sdk.Displayunits.Model.EvvaDorDisplayUnit>? displayUnits = global::Android.Runtime.JavaList<global::Com.Evvador.Android.Sdk.Displayunits.Model.EvvaDorDisplayUnit>.FromJniHandle (native_displayUnits, JniHandleOwnership.DoNotTransfer)!;
			// Calls the virtual method, so an override receives the wrapped list.
			__this.NotifyDisplayUnitsLoaded (displayUnits);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CallbackManager']/method[@name='notifyDisplayUnitsLoaded' and count(parameter)=1 and parameter[1][@type='java.util.ArrayList&lt;com.evvador.android.sdk.displayunits.model.EvvaDorDisplayUnit&gt;']]"
		[global::Android.Runtime.Register ("notifyDisplayUnitsLoaded", "(Ljava/util/ArrayList;)V", "GetNotifyDisplayUnitsLoaded_Ljava_util_ArrayList_Handler")]
		public override unsafe void NotifyDisplayUnitsLoaded (global::System.Collections.Generic.IList<global::Com.Evvador.Android.Sdk.Displayunits.Model.EvvaDorDisplayUnit>? displayUnits)
		{
			// Turns the managed list into a local JNI reference to a Java list; a null list
			// becomes IntPtr.Zero. This method owns that reference.
			IntPtr native_displayUnits = global::Android.Runtime.JavaList<global::Com.Evvador.Android.Sdk.Displayunits.Model.EvvaDorDisplayUnit>.ToLocalJniHandle (displayUnits);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The one argument slot carries the list reference created above.
				__args [0] = new JniArgumentValue (native_displayUnits);
				// Void virtual call; the key's signature says ArrayList, which must match the Java
				// parameter type exactly.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("notifyDisplayUnitsLoaded.(Ljava/util/ArrayList;)V", this, __args);
			} finally {
				// The reference was created by this method, so it is deleted here whether or not
				// the call throws. JNI local reference tables are bounded, so repeated calls
				// without this would exhaust them.
				JNIEnv.DeleteLocalRef (native_displayUnits);
				// Keeps the managed list reachable until Java is done with it.
				global::System.GC.KeepAlive (displayUnits);
			}
		}

		/// <summary>
		/// Cached delegate for notifyUserProfileInitialized, whose single parameter is a
		/// java.lang.String.
		/// </summary>
		static Delegate? cb_notifyUserProfileInitialized_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Lazily built delegate named by the method's Register attribute.
		/// </summary>
		static Delegate GetNotifyUserProfileInitialized_Ljava_lang_String_Handler ()
		{
			if (cb_notifyUserProfileInitialized_Ljava_lang_String_ == null)
				cb_notifyUserProfileInitialized_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_NotifyUserProfileInitialized_Ljava_lang_String_);
			return cb_notifyUserProfileInitialized_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-side entry point; native_deviceID is the Java string handle.
		/// </summary>
		static void n_NotifyUserProfileInitialized_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_deviceID)
		{
			// Peer lookup with DoNotTransfer.
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the Java string to a managed string and leaves the caller's reference
			// alone; a Java null gives null despite the !.
			string? deviceID = global::Android.Runtime.JNIEnv.GetString (native_deviceID, JniHandleOwnership.DoNotTransfer)!;
			// Calls the virtual method, so an override receives the string.
			__this.NotifyUserProfileInitialized (deviceID);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CallbackManager']/method[@name='notifyUserProfileInitialized' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("notifyUserProfileInitialized", "(Ljava/lang/String;)V", "GetNotifyUserProfileInitialized_Ljava_lang_String_Handler")]
		public override unsafe void NotifyUserProfileInitialized (string? deviceID)
		{
			// Creates a new Java string as a local reference; a null deviceID becomes IntPtr.Zero,
			// so Java receives null.
			IntPtr native_deviceID = JNIEnv.NewString (deviceID);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The one argument slot carries the new string reference.
				__args [0] = new JniArgumentValue (native_deviceID);
				// Void virtual call with the string.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("notifyUserProfileInitialized.(Ljava/lang/String;)V", this, __args);
			} finally {
				// Frees the string's local reference in every case; no KeepAlive is needed because
				// a managed string has no Java peer.
				JNIEnv.DeleteLocalRef (native_deviceID);
			}
		}

		/// <summary>
		/// Cached delegate for setDisplayUnitListener. Display units use a setter method with no
		/// getter, so there is no matching property.
		/// </summary>
		static Delegate? cb_setDisplayUnitListener_Lcom_evvador_android_sdk_displayunits_DisplayUnitListener_;
#pragma warning disable 0169
		/// <summary>
		/// Lazily built delegate named by the method's Register attribute.
		/// </summary>
		static Delegate GetSetDisplayUnitListener_Lcom_evvador_android_sdk_displayunits_DisplayUnitListener_Handler ()
		{
			if (cb_setDisplayUnitListener_Lcom_evvador_android_sdk_displayunits_DisplayUnitListener_ == null)
				cb_setDisplayUnitListener_Lcom_evvador_android_sdk_displayunits_DisplayUnitListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetDisplayUnitListener_Lcom_evvador_android_sdk_displayunits_DisplayUnitListener_);
			return cb_setDisplayUnitListener_Lcom_evvador_android_sdk_displayunits_DisplayUnitListener_;
		}

		/// <summary>
		/// Java-side entry point for an overridden setDisplayUnitListener.
		/// </summary>
		static void n_SetDisplayUnitListener_Lcom_evvador_android_sdk_displayunits_DisplayUnitListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			// Peer lookup without ownership.
			global::Com.Evvador.Android.Sdk.CallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.CallbackManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A Java null gives a null listener.
			global::Com.Evvador.Android.Sdk.Displayunits.IDisplayUnitListener? listener = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Displayunits.IDisplayUnitListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method, so an override runs.
			__this.SetDisplayUnitListener (listener);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='CallbackManager']/method[@name='setDisplayUnitListener' and count(parameter)=1 and parameter[1][@type='com.evvador.android.sdk.displayunits.DisplayUnitListener']]"
		[global::Android.Runtime.Register ("setDisplayUnitListener", "(Lcom/evvador/android/sdk/displayunits/DisplayUnitListener;)V", "GetSetDisplayUnitListener_Lcom_evvador_android_sdk_displayunits_DisplayUnitListener_Handler")]
		public override unsafe void SetDisplayUnitListener (global::Com.Evvador.Android.Sdk.Displayunits.IDisplayUnitListener? listener)
		{
			// Only the borrowed handle is passed, so the listener is kept alive in finally.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null clears the Java slot; a non-null listener must derive from Java.Lang.Object
				// for the cast.
				__args [0] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				// Void virtual call to the Java setter.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setDisplayUnitListener.(Lcom/evvador/android/sdk/displayunits/DisplayUnitListener;)V", this, __args);
			} finally {
				// Keeps the listener alive until Java holds its own reference.
				global::System.GC.KeepAlive (listener);
			}
		}

		/// <summary>
		/// Weak reference to the implementor the DisplayUnit event installed. While it is null or
		/// dead, the next subscription creates and installs a fresh implementor.
		/// </summary>
		WeakReference? weak_implementor_SetDisplayUnitListener;

		/// <summary>
		/// Subscribing installs an implementor in the Java slot on first use and attaches the
		/// handler to it. Unsubscribing detaches the handler and clears the slot once the
		/// implementor is empty.
		/// </summary>
		public event EventHandler<global::Com.Evvador.Android.Sdk.Displayunits.DisplayUnitEventArgs> DisplayUnit {
			add {
				// AddEventHandler reuses the recorded implementor while the weak reference is
				// alive. Otherwise it calls __CreateIDisplayUnitListenerImplementor, records the
				// result in the field and passes it to SetDisplayUnitListener. Last, the handler
				// is attached with +=.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.Displayunits.IDisplayUnitListener, global::Com.Evvador.Android.Sdk.Displayunits.IDisplayUnitListenerImplementor>(
					ref weak_implementor_SetDisplayUnitListener,
					__CreateIDisplayUnitListenerImplementor,
					SetDisplayUnitListener,
					__h => __h.Handler += value);
			}
			remove {
				// RemoveEventHandler does nothing once the weak reference has died. Otherwise it
				// detaches the handler, and when __IsEmpty is true for the implementor, it calls
				// the lambda, which ignores its argument and calls SetDisplayUnitListener(null),
				// then forgets the implementor.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.Displayunits.IDisplayUnitListener, global::Com.Evvador.Android.Sdk.Displayunits.IDisplayUnitListenerImplementor>(
					ref weak_implementor_SetDisplayUnitListener,
						global::Com.Evvador.Android.Sdk.Displayunits.IDisplayUnitListenerImplementor.__IsEmpty,
						v => SetDisplayUnitListener (null),
						__h => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Called only by the add accessor when no live implementor is recorded; it passes this
		/// manager to the new implementor.
		/// </summary>
		global::Com.Evvador.Android.Sdk.Displayunits.IDisplayUnitListenerImplementor __CreateIDisplayUnitListenerImplementor ()
		{
			return new global::Com.Evvador.Android.Sdk.Displayunits.IDisplayUnitListenerImplementor (this);
		}

		/// <summary>
		/// Weak reference to the implementor the FailureFlush event installed into
		/// FailureFlushListener. Assigning the property directly does not update this field.
		/// </summary>
		WeakReference? weak_implementor___SetFailureFlushListener;

		/// <summary>
		/// Same add and remove flow as DisplayUnit, but the slot is written through the
		/// FailureFlushListener property rather than a setter method.
		/// </summary>
		public event EventHandler<global::Com.Evvador.Android.Sdk.FailureFlushEventArgs> FailureFlush {
			add {
				// The setter lambda assigns through the virtual property, so a subclass override
				// of the setter sees the implementor being installed.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.IFailureFlushListener, global::Com.Evvador.Android.Sdk.IFailureFlushListenerImplementor>(
					ref weak_implementor___SetFailureFlushListener,
					__CreateIFailureFlushListenerImplementor,
					__v => FailureFlushListener = __v,
					__h => __h.Handler += value);
			}
			remove {
				// When the implementor empties, the property is set to null, which sends a Java
				// null to setFailureFlushListener.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.IFailureFlushListener, global::Com.Evvador.Android.Sdk.IFailureFlushListenerImplementor>(
					ref weak_implementor___SetFailureFlushListener,
						global::Com.Evvador.Android.Sdk.IFailureFlushListenerImplementor.__IsEmpty,
						v => FailureFlushListener = null,
						__h => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Gives the new implementor this manager.
		/// </summary>
		global::Com.Evvador.Android.Sdk.IFailureFlushListenerImplementor __CreateIFailureFlushListenerImplementor ()
		{
			return new global::Com.Evvador.Android.Sdk.IFailureFlushListenerImplementor (this);
		}

		/// <summary>
		/// Weak reference to the implementor the FeatureFlag event installed.
		/// </summary>
		WeakReference? weak_implementor___SetFeatureFlagListener;

		/// <summary>
		/// Plain EventHandler, so handlers receive no event-specific data.
		/// </summary>
		public event EventHandler FeatureFlag {
			add {
				// The first subscription creates the implementor and assigns it to
				// FeatureFlagListener; later ones only attach handlers to it.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.ICTFeatureFlagsListener, global::Com.Evvador.Android.Sdk.ICTFeatureFlagsListenerImplementor>(
					ref weak_implementor___SetFeatureFlagListener,
					__CreateICTFeatureFlagsListenerImplementor,
					__v => FeatureFlagListener = __v,
					__h => __h.Handler += value);
			}
			remove {
				// Clears FeatureFlagListener only when __IsEmpty reports the implementor empty.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.ICTFeatureFlagsListener, global::Com.Evvador.Android.Sdk.ICTFeatureFlagsListenerImplementor>(
					ref weak_implementor___SetFeatureFlagListener,
						global::Com.Evvador.Android.Sdk.ICTFeatureFlagsListenerImplementor.__IsEmpty,
						v => FeatureFlagListener = null,
						__h => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Gives the new implementor this manager.
		/// </summary>
		global::Com.Evvador.Android.Sdk.ICTFeatureFlagsListenerImplementor __CreateICTFeatureFlagsListenerImplementor ()
		{
			return new global::Com.Evvador.Android.Sdk.ICTFeatureFlagsListenerImplementor (this);
		}

		/// <summary>
		/// Weak reference to the implementor the InAppNotificationButton event installed.
		/// </summary>
		WeakReference? weak_implementor___SetInAppNotificationButtonListener;

		public event EventHandler<global::Com.Evvador.Android.Sdk.InAppNotificationButtonEventArgs> InAppNotificationButton {
			add {
				// The first subscription installs the implementor through
				// InAppNotificationButtonListener; later ones reuse it while it is alive.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.IInAppNotificationButtonListener, global::Com.Evvador.Android.Sdk.IInAppNotificationButtonListenerImplementor>(
					ref weak_implementor___SetInAppNotificationButtonListener,
					__CreateIInAppNotificationButtonListenerImplementor,
					__v => InAppNotificationButtonListener = __v,
					__h => __h.Handler += value);
			}
			remove {
				// The slot is cleared once the implementor is empty.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.IInAppNotificationButtonListener, global::Com.Evvador.Android.Sdk.IInAppNotificationButtonListenerImplementor>(
					ref weak_implementor___SetInAppNotificationButtonListener,
						global::Com.Evvador.Android.Sdk.IInAppNotificationButtonListenerImplementor.__IsEmpty,
						v => InAppNotificationButtonListener = null,
						__h => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Gives the new implementor this manager.
		/// </summary>
		global::Com.Evvador.Android.Sdk.IInAppNotificationButtonListenerImplementor __CreateIInAppNotificationButtonListenerImplementor ()
		{
			return new global::Com.Evvador.Android.Sdk.IInAppNotificationButtonListenerImplementor (this);
		}

		/// <summary>
		/// Shared by BeforeShow and Dismissed, so both events attach their handlers to one
		/// implementor in the one Java slot; the first subscription to either event installs it.
		/// </summary>
		WeakReference? weak_implementor___SetInAppNotificationListener;

		public event EventHandler<global::Com.Evvador.Android.Sdk.BeforeShowEventArgs> BeforeShow {
			add {
				// Attaches to BeforeShowHandler. If Dismissed has already installed a live
				// implementor, the slot is not written again.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.IInAppNotificationListener, global::Com.Evvador.Android.Sdk.IInAppNotificationListenerImplementor>(
					ref weak_implementor___SetInAppNotificationListener,
					__CreateIInAppNotificationListenerImplementor,
					__v => InAppNotificationListener = __v,
					__h => __h.BeforeShowHandler += value);
			}
			remove {
				// The removal goes through the shared implementor. When __IsEmpty returns true,
				// InAppNotificationListener is set to null and BeforeShow and Dismissed lose the
				// Java listener together.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.IInAppNotificationListener, global::Com.Evvador.Android.Sdk.IInAppNotificationListenerImplementor>(
					ref weak_implementor___SetInAppNotificationListener,
						global::Com.Evvador.Android.Sdk.IInAppNotificationListenerImplementor.__IsEmpty,
						v => InAppNotificationListener = null,
						__h => __h.BeforeShowHandler -= value);
			}
		}

		public event EventHandler<global::Com.Evvador.Android.Sdk.DismissedEventArgs> Dismissed {
			add {
				// Attaches to OnDismissedHandler on the same implementor that BeforeShow uses.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.IInAppNotificationListener, global::Com.Evvador.Android.Sdk.IInAppNotificationListenerImplementor>(
					ref weak_implementor___SetInAppNotificationListener,
					__CreateIInAppNotificationListenerImplementor,
					__v => InAppNotificationListener = __v,
					__h => __h.OnDismissedHandler += value);
			}
			remove {
				// The same shared clearing rule as BeforeShow, through the same weak reference.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.IInAppNotificationListener, global::Com.Evvador.Android.Sdk.IInAppNotificationListenerImplementor>(
					ref weak_implementor___SetInAppNotificationListener,
						global::Com.Evvador.Android.Sdk.IInAppNotificationListenerImplementor.__IsEmpty,
						v => InAppNotificationListener = null,
						__h => __h.OnDismissedHandler -= value);
			}
		}

		/// <summary>
		/// Used by both BeforeShow and Dismissed, whichever subscribes first while no live
		/// implementor exists.
		/// </summary>
		global::Com.Evvador.Android.Sdk.IInAppNotificationListenerImplementor __CreateIInAppNotificationListenerImplementor ()
		{
			return new global::Com.Evvador.Android.Sdk.IInAppNotificationListenerImplementor (this);
		}

		/// <summary>
		/// Shared by InboxDidInitialize and InboxMessagesDidUpdate, which attach to different
		/// handlers on one implementor.
		/// </summary>
		WeakReference? weak_implementor___SetInboxListener;

		public event EventHandler InboxDidInitialize {
			add {
				// Subscribing to InboxDidInitialize first creates the implementor and assigns it
				// to InboxListener; a later InboxMessagesDidUpdate subscription reuses it without
				// writing the slot again.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.ICTInboxListener, global::Com.Evvador.Android.Sdk.ICTInboxListenerImplementor>(
					ref weak_implementor___SetInboxListener,
					__CreateICTInboxListenerImplementor,
					__v => InboxListener = __v,
					__h => __h.InboxDidInitializeHandler += value);
			}
			remove {
				// When the shared implementor is empty, InboxListener is cleared for both events.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.ICTInboxListener, global::Com.Evvador.Android.Sdk.ICTInboxListenerImplementor>(
					ref weak_implementor___SetInboxListener,
						global::Com.Evvador.Android.Sdk.ICTInboxListenerImplementor.__IsEmpty,
						v => InboxListener = null,
						__h => __h.InboxDidInitializeHandler -= value);
			}
		}

		public event EventHandler InboxMessagesDidUpdate {
			add {
				// Attaches to InboxMessagesDidUpdateHandler on the shared implementor.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.ICTInboxListener, global::Com.Evvador.Android.Sdk.ICTInboxListenerImplementor>(
					ref weak_implementor___SetInboxListener,
					__CreateICTInboxListenerImplementor,
					__v => InboxListener = __v,
					__h => __h.InboxMessagesDidUpdateHandler += value);
			}
			remove {
				// The same shared clearing rule as InboxDidInitialize.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.ICTInboxListener, global::Com.Evvador.Android.Sdk.ICTInboxListenerImplementor>(
					ref weak_implementor___SetInboxListener,
						global::Com.Evvador.Android.Sdk.ICTInboxListenerImplementor.__IsEmpty,
						v => InboxListener = null,
						__h => __h.InboxMessagesDidUpdateHandler -= value);
			}
		}

		/// <summary>
		/// Used by both inbox events.
		/// </summary>
		global::Com.Evvador.Android.Sdk.ICTInboxListenerImplementor __CreateICTInboxListenerImplementor ()
		{
			return new global::Com.Evvador.Android.Sdk.ICTInboxListenerImplementor (this);
		}

		/// <summary>
		/// Weak reference to the implementor the NotificationRendered event installed.
		/// </summary>
		WeakReference? weak_implementor___SetNotificationRenderedListener;

		public event EventHandler<global::Com.Evvador.Android.Sdk.Interfaces.NotificationRenderedEventArgs> NotificationRendered {
			add {
				// The first subscription installs the implementor through
				// NotificationRenderedListener.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.Interfaces.INotificationRenderedListener, global::Com.Evvador.Android.Sdk.Interfaces.INotificationRenderedListenerImplementor>(
					ref weak_implementor___SetNotificationRenderedListener,
					__CreateINotificationRenderedListenerImplementor,
					__v => NotificationRenderedListener = __v,
					__h => __h.Handler += value);
			}
			remove {
				// Clears NotificationRenderedListener once the implementor is empty.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.Interfaces.INotificationRenderedListener, global::Com.Evvador.Android.Sdk.Interfaces.INotificationRenderedListenerImplementor>(
					ref weak_implementor___SetNotificationRenderedListener,
						global::Com.Evvador.Android.Sdk.Interfaces.INotificationRenderedListenerImplementor.__IsEmpty,
						v => NotificationRenderedListener = null,
						__h => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Gives the new implementor this manager.
		/// </summary>
		global::Com.Evvador.Android.Sdk.Interfaces.INotificationRenderedListenerImplementor __CreateINotificationRenderedListenerImplementor ()
		{
			return new global::Com.Evvador.Android.Sdk.Interfaces.INotificationRenderedListenerImplementor (this);
		}

		/// <summary>
		/// Weak reference to the implementor the InitEvvaDorID event installed.
		/// </summary>
		WeakReference? weak_implementor___SetOnInitEvvaDorIDListener;

		/// <summary>
		/// The InitEvvaDorID event shares one Java slot with the OnInitEvvaDorIDListener
		/// property.
		/// </summary>
		public event EventHandler<global::Com.Evvador.Android.Sdk.Interfaces.InitEvvaDorIDEventArgs> InitEvvaDorID {
			add {
				// The first subscription assigns a new implementor to OnInitEvvaDorIDListener;
				// later ones only attach handlers to it.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.Interfaces.IOnInitEvvaDorIDListener, global::Com.Evvador.Android.Sdk.Interfaces.IOnInitEvvaDorIDListenerImplementor>(
					ref weak_implementor___SetOnInitEvvaDorIDListener,
					__CreateIOnInitEvvaDorIDListenerImplementor,
					__v => OnInitEvvaDorIDListener = __v,
					__h => __h.Handler += value);
			}
			remove {
				// Sets OnInitEvvaDorIDListener to null once the implementor is empty.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.Interfaces.IOnInitEvvaDorIDListener, global::Com.Evvador.Android.Sdk.Interfaces.IOnInitEvvaDorIDListenerImplementor>(
					ref weak_implementor___SetOnInitEvvaDorIDListener,
						global::Com.Evvador.Android.Sdk.Interfaces.IOnInitEvvaDorIDListenerImplementor.__IsEmpty,
						v => OnInitEvvaDorIDListener = null,
						__h => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Gives the new implementor this manager.
		/// </summary>
		global::Com.Evvador.Android.Sdk.Interfaces.IOnInitEvvaDorIDListenerImplementor __CreateIOnInitEvvaDorIDListenerImplementor ()
		{
			return new global::Com.Evvador.Android.Sdk.Interfaces.IOnInitEvvaDorIDListenerImplementor (this);
		}

		/// <summary>
		/// Shared by Activated, Fetched and Init. For example, subscribing to Activated and then to
		/// Fetched creates implementor A, assigns A to ProductConfigListener once and attaches
		/// OnActivatedHandler. The second subscription finds A alive and only attaches
		/// OnFetchedHandler.
		/// </summary>
		WeakReference? weak_implementor___SetProductConfigListener;

		public event EventHandler Activated {
			add {
				// Attaches to OnActivatedHandler on the shared implementor.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListener, global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListenerImplementor>(
					ref weak_implementor___SetProductConfigListener,
					__CreateICTProductConfigListenerImplementor,
					__v => ProductConfigListener = __v,
					__h => __h.OnActivatedHandler += value);
			}
			remove {
				// When __IsEmpty is true for the shared implementor, ProductConfigListener is
				// cleared for all three events.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListener, global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListenerImplementor>(
					ref weak_implementor___SetProductConfigListener,
						global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListenerImplementor.__IsEmpty,
						v => ProductConfigListener = null,
						__h => __h.OnActivatedHandler -= value);
			}
		}

		public event EventHandler Fetched {
			add {
				// Attaches to OnFetchedHandler on the shared implementor.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListener, global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListenerImplementor>(
					ref weak_implementor___SetProductConfigListener,
					__CreateICTProductConfigListenerImplementor,
					__v => ProductConfigListener = __v,
					__h => __h.OnFetchedHandler += value);
			}
			remove {
				// The same shared clearing rule as Activated.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListener, global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListenerImplementor>(
					ref weak_implementor___SetProductConfigListener,
						global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListenerImplementor.__IsEmpty,
						v => ProductConfigListener = null,
						__h => __h.OnFetchedHandler -= value);
			}
		}

		public event EventHandler Init {
			add {
				// Attaches to OnInitHandler on the shared implementor.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListener, global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListenerImplementor>(
					ref weak_implementor___SetProductConfigListener,
					__CreateICTProductConfigListenerImplementor,
					__v => ProductConfigListener = __v,
					__h => __h.OnInitHandler += value);
			}
			remove {
				// The same shared clearing rule as Activated and Fetched.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListener, global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListenerImplementor>(
					ref weak_implementor___SetProductConfigListener,
						global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListenerImplementor.__IsEmpty,
						v => ProductConfigListener = null,
						__h => __h.OnInitHandler -= value);
			}
		}

		/// <summary>
		/// Used by whichever of the three product-config events subscribes while no live
		/// implementor exists.
		/// </summary>
		global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListenerImplementor __CreateICTProductConfigListenerImplementor ()
		{
			return new global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListenerImplementor (this);
		}

		/// <summary>
		/// Weak reference to the implementor the PushAmp event installed.
		/// </summary>
		WeakReference? weak_implementor___SetPushAmpListener;

		public event EventHandler<global::Com.Evvador.Android.Sdk.Pushnotification.Amp.CTPushAmpEventArgs> PushAmp {
			add {
				// The first subscription installs the implementor through PushAmpListener.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.Pushnotification.Amp.ICTPushAmpListener, global::Com.Evvador.Android.Sdk.Pushnotification.Amp.ICTPushAmpListenerImplementor>(
					ref weak_implementor___SetPushAmpListener,
					__CreateICTPushAmpListenerImplementor,
					__v => PushAmpListener = __v,
					__h => __h.Handler += value);
			}
			remove {
				// Clears PushAmpListener once the implementor is empty.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.Pushnotification.Amp.ICTPushAmpListener, global::Com.Evvador.Android.Sdk.Pushnotification.Amp.ICTPushAmpListenerImplementor>(
					ref weak_implementor___SetPushAmpListener,
						global::Com.Evvador.Android.Sdk.Pushnotification.Amp.ICTPushAmpListenerImplementor.__IsEmpty,
						v => PushAmpListener = null,
						__h => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Gives the new implementor this manager.
		/// </summary>
		global::Com.Evvador.Android.Sdk.Pushnotification.Amp.ICTPushAmpListenerImplementor __CreateICTPushAmpListenerImplementor ()
		{
			return new global::Com.Evvador.Android.Sdk.Pushnotification.Amp.ICTPushAmpListenerImplementor (this);
		}

		/// <summary>
		/// Weak reference to the implementor the PushNotification event installed.
		/// </summary>
		WeakReference? weak_implementor___SetPushNotificationListener;

		public event EventHandler<global::Com.Evvador.Android.Sdk.Pushnotification.CTPushNotificationEventArgs> PushNotification {
			add {
				// The first subscription installs the implementor through
				// PushNotificationListener.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.Pushnotification.ICTPushNotificationListener, global::Com.Evvador.Android.Sdk.Pushnotification.ICTPushNotificationListenerImplementor>(
					ref weak_implementor___SetPushNotificationListener,
					__CreateICTPushNotificationListenerImplementor,
					__v => PushNotificationListener = __v,
					__h => __h.Handler += value);
			}
			remove {
				// Clears PushNotificationListener once the implementor is empty.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.Pushnotification.ICTPushNotificationListener, global::Com.Evvador.Android.Sdk.Pushnotification.ICTPushNotificationListenerImplementor>(
					ref weak_implementor___SetPushNotificationListener,
						global::Com.Evvador.Android.Sdk.Pushnotification.ICTPushNotificationListenerImplementor.__IsEmpty,
						v => PushNotificationListener = null,
						__h => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Gives the new implementor this manager.
		/// </summary>
		global::Com.Evvador.Android.Sdk.Pushnotification.ICTPushNotificationListenerImplementor __CreateICTPushNotificationListenerImplementor ()
		{
			return new global::Com.Evvador.Android.Sdk.Pushnotification.ICTPushNotificationListenerImplementor (this);
		}

		/// <summary>
		/// Shared by SCDomainAvailable and SCDomainUnavailable, which attach to different handlers
		/// on one implementor.
		/// </summary>
		WeakReference? weak_implementor___SetSCDomainListener;

		public event EventHandler<global::Com.Evvador.Android.Sdk.Interfaces.SCDomainAvailableEventArgs> SCDomainAvailable {
			add {
				// Attaches to OnSCDomainAvailableHandler; the first subscription to either
				// SCDomain event installs the implementor through SCDomainListener.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListener, global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListenerImplementor>(
					ref weak_implementor___SetSCDomainListener,
					__CreateISCDomainListenerImplementor,
					__v => SCDomainListener = __v,
					__h => __h.OnSCDomainAvailableHandler += value);
			}
			remove {
				// When the shared implementor is empty, SCDomainListener is cleared for both
				// events.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListener, global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListenerImplementor>(
					ref weak_implementor___SetSCDomainListener,
						global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListenerImplementor.__IsEmpty,
						v => SCDomainListener = null,
						__h => __h.OnSCDomainAvailableHandler -= value);
			}
		}

		public event EventHandler SCDomainUnavailable {
			add {
				// Attaches to OnSCDomainUnavailableHandler on the shared implementor.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListener, global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListenerImplementor>(
					ref weak_implementor___SetSCDomainListener,
					__CreateISCDomainListenerImplementor,
					__v => SCDomainListener = __v,
					__h => __h.OnSCDomainUnavailableHandler += value);
			}
			remove {
				// The same shared clearing rule as SCDomainAvailable.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListener, global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListenerImplementor>(
					ref weak_implementor___SetSCDomainListener,
						global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListenerImplementor.__IsEmpty,
						v => SCDomainListener = null,
						__h => __h.OnSCDomainUnavailableHandler -= value);
			}
		}

		/// <summary>
		/// Used by both SCDomain events.
		/// </summary>
		global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListenerImplementor __CreateISCDomainListenerImplementor ()
		{
			return new global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListenerImplementor (this);
		}

		/// <summary>
		/// Shared by ProfileDataUpdated and ProfileDidInitialize, which attach to different
		/// handlers on one implementor.
		/// </summary>
		WeakReference? weak_implementor___SetSyncListener;

		public event EventHandler<global::Com.Evvador.Android.Sdk.ProfileDataUpdatedEventArgs> ProfileDataUpdated {
			add {
				// Attaches to ProfileDataUpdatedHandler; the first subscription to either profile
				// event installs the implementor through SyncListener.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.ISyncListener, global::Com.Evvador.Android.Sdk.ISyncListenerImplementor>(
					ref weak_implementor___SetSyncListener,
					__CreateISyncListenerImplementor,
					__v => SyncListener = __v,
					__h => __h.ProfileDataUpdatedHandler += value);
			}
			remove {
				// When the shared implementor is empty, SyncListener is cleared for both events.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.ISyncListener, global::Com.Evvador.Android.Sdk.ISyncListenerImplementor>(
					ref weak_implementor___SetSyncListener,
						global::Com.Evvador.Android.Sdk.ISyncListenerImplementor.__IsEmpty,
						v => SyncListener = null,
						__h => __h.ProfileDataUpdatedHandler -= value);
			}
		}

		public event EventHandler<global::Com.Evvador.Android.Sdk.ProfileDidInitializeEventArgs> ProfileDidInitialize {
			add {
				// Attaches to ProfileDidInitializeHandler on the shared implementor.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.ISyncListener, global::Com.Evvador.Android.Sdk.ISyncListenerImplementor>(
					ref weak_implementor___SetSyncListener,
					__CreateISyncListenerImplementor,
					__v => SyncListener = __v,
					__h => __h.ProfileDidInitializeHandler += value);
			}
			remove {
				// The same shared clearing rule as ProfileDataUpdated.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.ISyncListener, global::Com.Evvador.Android.Sdk.ISyncListenerImplementor>(
					ref weak_implementor___SetSyncListener,
						global::Com.Evvador.Android.Sdk.ISyncListenerImplementor.__IsEmpty,
						v => SyncListener = null,
						__h => __h.ProfileDidInitializeHandler -= value);
			}
		}

		/// <summary>
		/// Used by both profile events; it gives the new implementor this manager.
		/// </summary>
		global::Com.Evvador.Android.Sdk.ISyncListenerImplementor __CreateISyncListenerImplementor ()
		{
			return new global::Com.Evvador.Android.Sdk.ISyncListenerImplementor (this);
		}
	}
}
