/*
 * Lets a managed subclass act as the Java implementation of an abstract callback-manager class.
 * Java calls into C# for every listener getter and setter and for four notification methods. Each
 * abstract member carries a Register attribute that names a static handler-getter. The runtime
 * calls that getter, which builds and caches a native-callable delegate in a static cb_ field.
 * That delegate's n_ method maps the raw JNI receiver back to the managed instance, converts the
 * arguments, and forwards to the abstract member. On top of the listener properties sit .NET
 * events, which lazily create listener implementors, keep them through weak_implementor_ fields,
 * and install or clear them through the same properties.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Evvador.Android.Sdk
{
	/// <summary>
	///  Abstract Class with callback manager objects presets
	/// </summary>
	[global::Android.Runtime.Register ("com/evvador/android/sdk/BaseCallbackManager", DoNotGenerateAcw=true)]
	public abstract class BaseCallbackManager : global::Java.Lang.Object {
		/// <summary>
		/// Static, so one cached delegate per Java-visible member is shared by all instances. Each
		/// field stays null until its handler-getter first runs, and from then on the static field
		/// keeps the wrapped delegate reachable for as long as native code may call it.
		/// </summary>
		static Delegate? cb_getFailureFlushListener;
		static Delegate? cb_setFailureFlushListener_Lcom_evvador_android_sdk_FailureFlushListener_;
		static Delegate? cb_getFeatureFlagListener;
		static Delegate? cb_setFeatureFlagListener_Lcom_evvador_android_sdk_CTFeatureFlagsListener_;
		static Delegate? cb_getGeofenceCallback;
		static Delegate? cb_setGeofenceCallback_Lcom_evvador_android_sdk_GeofenceCallback_;
		static Delegate? cb_getInAppNotificationButtonListener;
		static Delegate? cb_setInAppNotificationButtonListener_Lcom_evvador_android_sdk_InAppNotificationButtonListener_;
		static Delegate? cb_getInAppNotificationListener;
		static Delegate? cb_setInAppNotificationListener_Lcom_evvador_android_sdk_InAppNotificationListener_;
		static Delegate? cb_getInboxListener;
		static Delegate? cb_setInboxListener_Lcom_evvador_android_sdk_CTInboxListener_;
		static Delegate? cb_getNotificationRenderedListener;
		static Delegate? cb_setNotificationRenderedListener_Lcom_evvador_android_sdk_interfaces_NotificationRenderedListener_;
		static Delegate? cb_getOnInitEvvaDorIDListener;
		static Delegate? cb_setOnInitEvvaDorIDListener_Lcom_evvador_android_sdk_interfaces_OnInitEvvaDorIDListener_;
		static Delegate? cb_getProductConfigListener;
		static Delegate? cb_setProductConfigListener_Lcom_evvador_android_sdk_product_config_CTProductConfigListener_;
		static Delegate? cb_getPushAmpListener;
		static Delegate? cb_setPushAmpListener_Lcom_evvador_android_sdk_pushnotification_amp_CTPushAmpListener_;
		static Delegate? cb_getPushNotificationListener;
		static Delegate? cb_setPushNotificationListener_Lcom_evvador_android_sdk_pushnotification_CTPushNotificationListener_;
		static Delegate? cb_getSCDomainListener;
		static Delegate? cb_setSCDomainListener_Lcom_evvador_android_sdk_interfaces_SCDomainListener_;
		static Delegate? cb_getSyncListener;
		static Delegate? cb_setSyncListener_Lcom_evvador_android_sdk_SyncListener_;
		/// <summary>
		/// This delegate is an Action over only the JNI environment and the receiver, because the
		/// matching Java method takes no parameters and returns nothing.
		/// </summary>
		static Delegate? cb__notifyInboxMessagesDidUpdate;
		static Delegate? cb_notifyDisplayUnitsLoaded_Ljava_util_ArrayList_;
		static Delegate? cb_notifyUserProfileInitialized_Ljava_lang_String_;
		/// <summary>
		/// Display units are the one listener reached through a plain set method instead of a
		/// property pair, so there is no matching getter delegate.
		/// </summary>
		static Delegate? cb_setDisplayUnitListener_Lcom_evvador_android_sdk_displayunits_DisplayUnitListener_;
#pragma warning disable 0169
		/// <summary>
		/// Each field weakly holds the listener implementor created by one or more events below, so
		/// event bookkeeping alone does not keep an implementor alive. When the target is gone, the
		/// next handler added creates a fresh implementor.
		/// </summary>
		WeakReference? weak_implementor_SetDisplayUnitListener;
		/// <summary>
		/// The leading underscores mark fields used by events that install their implementor
		/// through an abstract property setter, rather than through a set method as DisplayUnit
		/// does.
		/// </summary>
		WeakReference? weak_implementor___SetFailureFlushListener;
		WeakReference? weak_implementor___SetFeatureFlagListener;
		WeakReference? weak_implementor___SetInAppNotificationButtonListener;
		/// <summary>
		/// Shared by the BeforeShow and Dismissed events, so both attach to one implementor and one
		/// installed in-app notification listener.
		/// </summary>
		WeakReference? weak_implementor___SetInAppNotificationListener;
		/// <summary>
		/// Shared by InboxDidInitialize and InboxMessagesDidUpdate, which therefore feed the same
		/// inbox implementor.
		/// </summary>
		WeakReference? weak_implementor___SetInboxListener;
		WeakReference? weak_implementor___SetNotificationRenderedListener;
		WeakReference? weak_implementor___SetOnInitEvvaDorIDListener;
		/// <summary>
		/// Shared by the Activated, Fetched and Init events, all three of which add to one
		/// product-config implementor.
		/// </summary>
		WeakReference? weak_implementor___SetProductConfigListener;
		WeakReference? weak_implementor___SetPushAmpListener;
		WeakReference? weak_implementor___SetPushNotificationListener;
		/// <summary>
		/// Shared by SCDomainAvailable and SCDomainUnavailable.
		/// </summary>
		WeakReference? weak_implementor___SetSCDomainListener;
		/// <summary>
		/// Shared by ProfileDataUpdated and ProfileDidInitialize.
		/// </summary>
		WeakReference? weak_implementor___SetSyncListener;
#pragma warning restore 0169

		/// <summary>
		/// Ties this managed type to the Java class named by its JNI path. Every class-handle
		/// lookup, the no-argument constructor and the JniPeerMembers override read this single
		/// static table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/BaseCallbackManager", typeof (BaseCallbackManager));

		/// <summary>
		/// Raw JNI handle of the Java class, the same value ThresholdClass returns. Being internal,
		/// it is reachable from other code in this assembly without an instance.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Android.runtime.JNIEnv.RegisterJniNatives keeps the type and its _members from being trimmed")]
		internal static IntPtr class_ref {
			get {
				// The handle comes from the peer type resolved through _members, so nothing here
				// performs its own class lookup.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the runtime the member table for this binding. Subclasses get this same table
		/// unless they override the property.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Member trimming is disabled as base types may end up containing methods of their child types, so respecting preserve attributes may cause runtime crashes.")]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the Java class handle of this binding as the threshold class. Together with
		/// ThresholdType, it tells the runtime which class this binding's members are declared on
		/// when an instance is really a managed subclass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Member trimming is disabled as base types may end up containing methods of their child types, so respecting preserve attributes may cause runtime crashes.")]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed side of the threshold pair, which is the managed type recorded in _members
		/// rather than GetType(), so it names this binding type even for subclasses.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Member trimming is disabled as base types may end up containing methods of their child types, so respecting preserve attributes may cause runtime crashes.")]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. The transfer value says whether this wrapper
		/// takes over the given JNI reference or leaves it with the caller.
		/// </summary>
		protected BaseCallbackManager (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Maps this constructor to Java's no-argument constructor. In JNI signature notation, ()V
		/// means no parameters and a void return.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Trimming doesn't currently support trimming native constructors, see https://github.com/xamarin/xamarin-android/issues/6418.")]
		public unsafe BaseCallbackManager ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A valid peer means a Java object is already bound to this instance before the body
			// runs, so no second Java object is created.
			if (PeerReference.IsValid)
				return;
			try {

				// Passing GetType() lets the Java object that is created match the runtime type of
				// this instance, which is always a subclass because this class is abstract.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// Binds the new Java object to this wrapper. TransferLocalRef hands the local
				// reference over, so the wrapper takes over that reference from here on.
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes creation of the Java instance for the same ()V signature, using the
				// handle this wrapper now holds.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Named in the Register attribute on the FailureFlushListener getter. The runtime calls it
		/// when it binds the Java native method and uses the returned delegate. The first call
		/// builds and caches the delegate, and later calls reuse it.
		/// </summary>
		static Delegate GetGetFailureFlushListenerHandler ()
		{
			// CreateDelegate wraps n_GetFailureFlushListener for calls from native code. The Func
			// shape takes the JNI environment and the receiver handle and returns a JNI object
			// handle.
			if (cb_getFailureFlushListener is null)
				cb_getFailureFlushListener = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFailureFlushListener);
			return cb_getFailureFlushListener;
		}

		/// <summary>
		/// Runs when Java calls getFailureFlushListener. It finds the managed instance behind the
		/// receiver, reads the abstract property that the subclass implements, and hands the result
		/// back to Java as a JNI handle.
		/// </summary>
		static IntPtr n_GetFailureFlushListener (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves the receiver reference owned by the calling Java frame.
			// GetObject resolves the managed object already bound to that Java object, and the
			// result is used without a null check.
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// A JNI native method returns its object result as a local reference. The local
			// reference created here is valid only for the rest of this native call, as the JNI
			// standard defines.
			return JNIEnv.ToLocalJniHandle (__this.FailureFlushListener);
		}

		/// <summary>
		/// Same lazy caching as the getter handlers, but for the setter. The Action shape has three
		/// handles: environment, receiver and the new listener.
		/// </summary>
		static Delegate GetSetFailureFlushListener_Lcom_evvador_android_sdk_FailureFlushListener_Handler ()
		{
			if (cb_setFailureFlushListener_Lcom_evvador_android_sdk_FailureFlushListener_ is null)
				cb_setFailureFlushListener_Lcom_evvador_android_sdk_FailureFlushListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFailureFlushListener_Lcom_evvador_android_sdk_FailureFlushListener_);
			return cb_setFailureFlushListener_Lcom_evvador_android_sdk_FailureFlushListener_;
		}

		/// <summary>
		/// Runs when Java calls setFailureFlushListener. The argument is wrapped as an
		/// IFailureFlushListener without owning its reference, then assigned to the abstract
		/// property, so the subclass's setter decides where the value lives.
		/// </summary>
		static void n_SetFailureFlushListener_Lcom_evvador_android_sdk_FailureFlushListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// GetObject returns the managed object already tied to that Java reference when one
			// exists, such as an implementor created by the FailureFlush event, and otherwise a
			// wrapper around the Java listener.
			global::Com.Evvador.Android.Sdk.IFailureFlushListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.IFailureFlushListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.FailureFlushListener = p0;
		}

		/// <summary>
		/// Handler for the FeatureFlagListener getter, cached in cb_getFeatureFlagListener after
		/// the first call.
		/// </summary>
		static Delegate GetGetFeatureFlagListenerHandler ()
		{
			if (cb_getFeatureFlagListener is null)
				cb_getFeatureFlagListener = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFeatureFlagListener);
			return cb_getFeatureFlagListener;
		}

		/// <summary>
		/// Java's getFeatureFlagListener lands here. For example, once the FeatureFlag event has
		/// installed an implementor, Java receives a local reference to that implementor's Java
		/// object.
		/// </summary>
		static IntPtr n_GetFeatureFlagListener (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.FeatureFlagListener);
		}

		/// <summary>
		/// Handler for setFeatureFlagListener. Its name embeds the JNI signature of the parameter
		/// type, so a method overloaded on a different listener type would get a different handler.
		/// </summary>
		static Delegate GetSetFeatureFlagListener_Lcom_evvador_android_sdk_CTFeatureFlagsListener_Handler ()
		{
			if (cb_setFeatureFlagListener_Lcom_evvador_android_sdk_CTFeatureFlagsListener_ is null)
				cb_setFeatureFlagListener_Lcom_evvador_android_sdk_CTFeatureFlagsListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFeatureFlagListener_Lcom_evvador_android_sdk_CTFeatureFlagsListener_);
			return cb_setFeatureFlagListener_Lcom_evvador_android_sdk_CTFeatureFlagsListener_;
		}

		/// <summary>
		/// Wraps the incoming CTFeatureFlagsListener handle as ICTFeatureFlagsListener and passes
		/// it to the subclass's setter unchanged.
		/// </summary>
		static void n_SetFeatureFlagListener_Lcom_evvador_android_sdk_CTFeatureFlagsListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Com.Evvador.Android.Sdk.ICTFeatureFlagsListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ICTFeatureFlagsListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.FeatureFlagListener = p0;
		}

		/// <summary>
		/// Handler for the GeofenceCallback getter. No event in this class wraps this callback, so
		/// managed code reaches it only through the property.
		/// </summary>
		static Delegate GetGetGeofenceCallbackHandler ()
		{
			if (cb_getGeofenceCallback is null)
				cb_getGeofenceCallback = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetGeofenceCallback);
			return cb_getGeofenceCallback;
		}

		/// <summary>
		/// Returns whatever IGeofenceCallback the subclass holds, as a local reference for the Java
		/// caller.
		/// </summary>
		static IntPtr n_GetGeofenceCallback (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.GeofenceCallback);
		}

		/// <summary>
		/// Setter handler for the geofence callback, built and cached on the same check-then-create
		/// path as the others.
		/// </summary>
		static Delegate GetSetGeofenceCallback_Lcom_evvador_android_sdk_GeofenceCallback_Handler ()
		{
			if (cb_setGeofenceCallback_Lcom_evvador_android_sdk_GeofenceCallback_ is null)
				cb_setGeofenceCallback_Lcom_evvador_android_sdk_GeofenceCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetGeofenceCallback_Lcom_evvador_android_sdk_GeofenceCallback_);
			return cb_setGeofenceCallback_Lcom_evvador_android_sdk_GeofenceCallback_;
		}

		static void n_SetGeofenceCallback_Lcom_evvador_android_sdk_GeofenceCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Com.Evvador.Android.Sdk.IGeofenceCallback? p0 = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.IGeofenceCallback> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.GeofenceCallback = p0;
		}

		/// <summary>
		/// Handler for the in-app notification button listener getter. The InAppNotificationButton
		/// event installs its implementor through the matching property.
		/// </summary>
		static Delegate GetGetInAppNotificationButtonListenerHandler ()
		{
			if (cb_getInAppNotificationButtonListener is null)
				cb_getInAppNotificationButtonListener = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetInAppNotificationButtonListener);
			return cb_getInAppNotificationButtonListener;
		}

		/// <summary>
		/// Returns the in-app button listener held by the subclass to Java.
		/// </summary>
		static IntPtr n_GetInAppNotificationButtonListener (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.InAppNotificationButtonListener);
		}

		/// <summary>
		/// Setter handler for the in-app button listener.
		/// </summary>
		static Delegate GetSetInAppNotificationButtonListener_Lcom_evvador_android_sdk_InAppNotificationButtonListener_Handler ()
		{
			if (cb_setInAppNotificationButtonListener_Lcom_evvador_android_sdk_InAppNotificationButtonListener_ is null)
				cb_setInAppNotificationButtonListener_Lcom_evvador_android_sdk_InAppNotificationButtonListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetInAppNotificationButtonListener_Lcom_evvador_android_sdk_InAppNotificationButtonListener_);
			return cb_setInAppNotificationButtonListener_Lcom_evvador_android_sdk_InAppNotificationButtonListener_;
		}

		/// <summary>
		/// Wraps the Java listener as IInAppNotificationButtonListener before assigning it, so the
		/// subclass always stores a managed interface value rather than a raw handle.
		/// </summary>
		static void n_SetInAppNotificationButtonListener_Lcom_evvador_android_sdk_InAppNotificationButtonListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Com.Evvador.Android.Sdk.IInAppNotificationButtonListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.IInAppNotificationButtonListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.InAppNotificationButtonListener = p0;
		}

		/// <summary>
		/// Getter handler for the in-app notification listener. The BeforeShow and Dismissed events
		/// both install into this property.
		/// </summary>
		static Delegate GetGetInAppNotificationListenerHandler ()
		{
			if (cb_getInAppNotificationListener is null)
				cb_getInAppNotificationListener = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetInAppNotificationListener);
			return cb_getInAppNotificationListener;
		}

		/// <summary>
		/// Returns the in-app notification listener, which is the shared BeforeShow and Dismissed
		/// implementor when either event is in use.
		/// </summary>
		static IntPtr n_GetInAppNotificationListener (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.InAppNotificationListener);
		}

		/// <summary>
		/// Setter handler for the in-app notification listener.
		/// </summary>
		static Delegate GetSetInAppNotificationListener_Lcom_evvador_android_sdk_InAppNotificationListener_Handler ()
		{
			if (cb_setInAppNotificationListener_Lcom_evvador_android_sdk_InAppNotificationListener_ is null)
				cb_setInAppNotificationListener_Lcom_evvador_android_sdk_InAppNotificationListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetInAppNotificationListener_Lcom_evvador_android_sdk_InAppNotificationListener_);
			return cb_setInAppNotificationListener_Lcom_evvador_android_sdk_InAppNotificationListener_;
		}

		/// <summary>
		/// Assigns the wrapped in-app notification listener. A Java-side call here replaces any
		/// implementor the events installed, while the weak reference in the event field still
		/// points at the old implementor.
		/// </summary>
		static void n_SetInAppNotificationListener_Lcom_evvador_android_sdk_InAppNotificationListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Com.Evvador.Android.Sdk.IInAppNotificationListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.IInAppNotificationListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.InAppNotificationListener = p0;
		}

		/// <summary>
		/// Getter handler for the inbox listener, which backs both inbox events.
		/// </summary>
		static Delegate GetGetInboxListenerHandler ()
		{
			if (cb_getInboxListener is null)
				cb_getInboxListener = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetInboxListener);
			return cb_getInboxListener;
		}

		/// <summary>
		/// Returns the inbox listener stored by the subclass.
		/// </summary>
		static IntPtr n_GetInboxListener (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.InboxListener);
		}

		/// <summary>
		/// Setter handler for the inbox listener, keyed to the CTInboxListener Java type.
		/// </summary>
		static Delegate GetSetInboxListener_Lcom_evvador_android_sdk_CTInboxListener_Handler ()
		{
			if (cb_setInboxListener_Lcom_evvador_android_sdk_CTInboxListener_ is null)
				cb_setInboxListener_Lcom_evvador_android_sdk_CTInboxListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetInboxListener_Lcom_evvador_android_sdk_CTInboxListener_);
			return cb_setInboxListener_Lcom_evvador_android_sdk_CTInboxListener_;
		}

		/// <summary>
		/// Wraps and assigns the inbox listener coming from Java.
		/// </summary>
		static void n_SetInboxListener_Lcom_evvador_android_sdk_CTInboxListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Com.Evvador.Android.Sdk.ICTInboxListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ICTInboxListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.InboxListener = p0;
		}

		/// <summary>
		/// Getter handler for the notification-rendered listener. The name below shows this
		/// interface lives in an interfaces subpackage on the Java side, mirrored by the Interfaces
		/// namespace.
		/// </summary>
		static Delegate GetGetNotificationRenderedListenerHandler ()
		{
			if (cb_getNotificationRenderedListener is null)
				cb_getNotificationRenderedListener = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetNotificationRenderedListener);
			return cb_getNotificationRenderedListener;
		}

		/// <summary>
		/// Returns the notification-rendered listener to Java.
		/// </summary>
		static IntPtr n_GetNotificationRenderedListener (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.NotificationRenderedListener);
		}

		/// <summary>
		/// Setter handler for the notification-rendered listener.
		/// </summary>
		static Delegate GetSetNotificationRenderedListener_Lcom_evvador_android_sdk_interfaces_NotificationRenderedListener_Handler ()
		{
			if (cb_setNotificationRenderedListener_Lcom_evvador_android_sdk_interfaces_NotificationRenderedListener_ is null)
				cb_setNotificationRenderedListener_Lcom_evvador_android_sdk_interfaces_NotificationRenderedListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetNotificationRenderedListener_Lcom_evvador_android_sdk_interfaces_NotificationRenderedListener_);
			return cb_setNotificationRenderedListener_Lcom_evvador_android_sdk_interfaces_NotificationRenderedListener_;
		}

		/// <summary>
		/// Wraps the Java listener as INotificationRenderedListener and stores it through the
		/// subclass setter.
		/// </summary>
		static void n_SetNotificationRenderedListener_Lcom_evvador_android_sdk_interfaces_NotificationRenderedListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Com.Evvador.Android.Sdk.Interfaces.INotificationRenderedListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Interfaces.INotificationRenderedListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.NotificationRenderedListener = p0;
		}

		/// <summary>
		/// Getter handler for the listener that the InitEvvaDorID event installs.
		/// </summary>
		static Delegate GetGetOnInitEvvaDorIDListenerHandler ()
		{
			if (cb_getOnInitEvvaDorIDListener is null)
				cb_getOnInitEvvaDorIDListener = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetOnInitEvvaDorIDListener);
			return cb_getOnInitEvvaDorIDListener;
		}

		/// <summary>
		/// Returns that init listener from the subclass property to Java.
		/// </summary>
		static IntPtr n_GetOnInitEvvaDorIDListener (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.OnInitEvvaDorIDListener);
		}

		/// <summary>
		/// Setter handler for the same init listener.
		/// </summary>
		static Delegate GetSetOnInitEvvaDorIDListener_Lcom_evvador_android_sdk_interfaces_OnInitEvvaDorIDListener_Handler ()
		{
			if (cb_setOnInitEvvaDorIDListener_Lcom_evvador_android_sdk_interfaces_OnInitEvvaDorIDListener_ is null)
				cb_setOnInitEvvaDorIDListener_Lcom_evvador_android_sdk_interfaces_OnInitEvvaDorIDListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnInitEvvaDorIDListener_Lcom_evvador_android_sdk_interfaces_OnInitEvvaDorIDListener_);
			return cb_setOnInitEvvaDorIDListener_Lcom_evvador_android_sdk_interfaces_OnInitEvvaDorIDListener_;
		}

		/// <summary>
		/// Wraps the Java init listener and hands it to the subclass property.
		/// </summary>
		static void n_SetOnInitEvvaDorIDListener_Lcom_evvador_android_sdk_interfaces_OnInitEvvaDorIDListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Com.Evvador.Android.Sdk.Interfaces.IOnInitEvvaDorIDListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Interfaces.IOnInitEvvaDorIDListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.OnInitEvvaDorIDListener = p0;
		}

		/// <summary>
		/// Getter handler for the product-config listener, which is shared by the Activated,
		/// Fetched and Init events.
		/// </summary>
		static Delegate GetGetProductConfigListenerHandler ()
		{
			if (cb_getProductConfigListener is null)
				cb_getProductConfigListener = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetProductConfigListener);
			return cb_getProductConfigListener;
		}

		/// <summary>
		/// Returns the product-config listener. When any of the three product-config events has
		/// handlers, this is their shared implementor.
		/// </summary>
		static IntPtr n_GetProductConfigListener (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.ProductConfigListener);
		}

		/// <summary>
		/// Setter handler for the product-config listener. Its JNI name includes the product_config
		/// package, which maps to the Product_config namespace.
		/// </summary>
		static Delegate GetSetProductConfigListener_Lcom_evvador_android_sdk_product_config_CTProductConfigListener_Handler ()
		{
			if (cb_setProductConfigListener_Lcom_evvador_android_sdk_product_config_CTProductConfigListener_ is null)
				cb_setProductConfigListener_Lcom_evvador_android_sdk_product_config_CTProductConfigListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetProductConfigListener_Lcom_evvador_android_sdk_product_config_CTProductConfigListener_);
			return cb_setProductConfigListener_Lcom_evvador_android_sdk_product_config_CTProductConfigListener_;
		}

		/// <summary>
		/// Wraps and assigns the product-config listener from Java.
		/// </summary>
		static void n_SetProductConfigListener_Lcom_evvador_android_sdk_product_config_CTProductConfigListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.ProductConfigListener = p0;
		}

		/// <summary>
		/// Getter handler for the push amp listener.
		/// </summary>
		static Delegate GetGetPushAmpListenerHandler ()
		{
			if (cb_getPushAmpListener is null)
				cb_getPushAmpListener = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPushAmpListener);
			return cb_getPushAmpListener;
		}

		/// <summary>
		/// Returns the push amp listener stored by the subclass.
		/// </summary>
		static IntPtr n_GetPushAmpListener (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.PushAmpListener);
		}

		/// <summary>
		/// Setter handler for the push amp listener, from the pushnotification amp package.
		/// </summary>
		static Delegate GetSetPushAmpListener_Lcom_evvador_android_sdk_pushnotification_amp_CTPushAmpListener_Handler ()
		{
			if (cb_setPushAmpListener_Lcom_evvador_android_sdk_pushnotification_amp_CTPushAmpListener_ is null)
				cb_setPushAmpListener_Lcom_evvador_android_sdk_pushnotification_amp_CTPushAmpListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetPushAmpListener_Lcom_evvador_android_sdk_pushnotification_amp_CTPushAmpListener_);
			return cb_setPushAmpListener_Lcom_evvador_android_sdk_pushnotification_amp_CTPushAmpListener_;
		}

		/// <summary>
		/// Wraps the Java listener as ICTPushAmpListener and assigns it.
		/// </summary>
		static void n_SetPushAmpListener_Lcom_evvador_android_sdk_pushnotification_amp_CTPushAmpListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Com.Evvador.Android.Sdk.Pushnotification.Amp.ICTPushAmpListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Pushnotification.Amp.ICTPushAmpListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.PushAmpListener = p0;
		}

		/// <summary>
		/// Getter handler for the push notification listener.
		/// </summary>
		static Delegate GetGetPushNotificationListenerHandler ()
		{
			if (cb_getPushNotificationListener is null)
				cb_getPushNotificationListener = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPushNotificationListener);
			return cb_getPushNotificationListener;
		}

		/// <summary>
		/// Returns the push notification listener to Java.
		/// </summary>
		static IntPtr n_GetPushNotificationListener (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.PushNotificationListener);
		}

		/// <summary>
		/// Setter handler for the push notification listener.
		/// </summary>
		static Delegate GetSetPushNotificationListener_Lcom_evvador_android_sdk_pushnotification_CTPushNotificationListener_Handler ()
		{
			if (cb_setPushNotificationListener_Lcom_evvador_android_sdk_pushnotification_CTPushNotificationListener_ is null)
				cb_setPushNotificationListener_Lcom_evvador_android_sdk_pushnotification_CTPushNotificationListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetPushNotificationListener_Lcom_evvador_android_sdk_pushnotification_CTPushNotificationListener_);
			return cb_setPushNotificationListener_Lcom_evvador_android_sdk_pushnotification_CTPushNotificationListener_;
		}

		/// <summary>
		/// Wraps and stores the push notification listener passed from Java.
		/// </summary>
		static void n_SetPushNotificationListener_Lcom_evvador_android_sdk_pushnotification_CTPushNotificationListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Com.Evvador.Android.Sdk.Pushnotification.ICTPushNotificationListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Pushnotification.ICTPushNotificationListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.PushNotificationListener = p0;
		}

		/// <summary>
		/// Getter handler for the SC domain listener, which backs both SC domain events.
		/// </summary>
		static Delegate GetGetSCDomainListenerHandler ()
		{
			if (cb_getSCDomainListener is null)
				cb_getSCDomainListener = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSCDomainListener);
			return cb_getSCDomainListener;
		}

		/// <summary>
		/// Returns the SC domain listener held by the subclass.
		/// </summary>
		static IntPtr n_GetSCDomainListener (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.SCDomainListener);
		}

		/// <summary>
		/// Setter handler for the SC domain listener.
		/// </summary>
		static Delegate GetSetSCDomainListener_Lcom_evvador_android_sdk_interfaces_SCDomainListener_Handler ()
		{
			if (cb_setSCDomainListener_Lcom_evvador_android_sdk_interfaces_SCDomainListener_ is null)
				cb_setSCDomainListener_Lcom_evvador_android_sdk_interfaces_SCDomainListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSCDomainListener_Lcom_evvador_android_sdk_interfaces_SCDomainListener_);
			return cb_setSCDomainListener_Lcom_evvador_android_sdk_interfaces_SCDomainListener_;
		}

		/// <summary>
		/// Wraps the Java SC domain listener and assigns it through the subclass setter.
		/// </summary>
		static void n_SetSCDomainListener_Lcom_evvador_android_sdk_interfaces_SCDomainListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.SCDomainListener = p0;
		}

		/// <summary>
		/// Getter handler for the sync listener, which serves both profile events.
		/// </summary>
		static Delegate GetGetSyncListenerHandler ()
		{
			if (cb_getSyncListener is null)
				cb_getSyncListener = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSyncListener);
			return cb_getSyncListener;
		}

		/// <summary>
		/// Returns the sync listener to Java.
		/// </summary>
		static IntPtr n_GetSyncListener (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.SyncListener);
		}

		/// <summary>
		/// Setter handler for the sync listener.
		/// </summary>
		static Delegate GetSetSyncListener_Lcom_evvador_android_sdk_SyncListener_Handler ()
		{
			if (cb_setSyncListener_Lcom_evvador_android_sdk_SyncListener_ is null)
				cb_setSyncListener_Lcom_evvador_android_sdk_SyncListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSyncListener_Lcom_evvador_android_sdk_SyncListener_);
			return cb_setSyncListener_Lcom_evvador_android_sdk_SyncListener_;
		}

		/// <summary>
		/// Wraps and assigns the sync listener coming from Java.
		/// </summary>
		static void n_SetSyncListener_Lcom_evvador_android_sdk_SyncListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Com.Evvador.Android.Sdk.ISyncListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ISyncListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.SyncListener = p0;
		}

		/// <summary>
		/// Handler for _notifyInboxMessagesDidUpdate. Its delegate is cached like the property
		/// handlers but has no argument slot.
		/// </summary>
		static Delegate Get_notifyInboxMessagesDidUpdateHandler ()
		{
			if (cb__notifyInboxMessagesDidUpdate is null)
				cb__notifyInboxMessagesDidUpdate = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n__notifyInboxMessagesDidUpdate);
			return cb__notifyInboxMessagesDidUpdate;
		}

		/// <summary>
		/// Forwards Java's _notifyInboxMessagesDidUpdate call straight to the subclass override,
		/// with no conversion since there are no arguments.
		/// </summary>
		static void n__notifyInboxMessagesDidUpdate (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this._notifyInboxMessagesDidUpdate ();
		}

		/// <summary>
		/// Handler for notifyDisplayUnitsLoaded. Its Action carries the list handle as the third
		/// argument.
		/// </summary>
		static Delegate GetNotifyDisplayUnitsLoaded_Ljava_util_ArrayList_Handler ()
		{
			if (cb_notifyDisplayUnitsLoaded_Ljava_util_ArrayList_ is null)
				cb_notifyDisplayUnitsLoaded_Ljava_util_ArrayList_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_NotifyDisplayUnitsLoaded_Ljava_util_ArrayList_);
			return cb_notifyDisplayUnitsLoaded_Ljava_util_ArrayList_;
		}

		/// <summary>
		/// Entry point for Java's notifyDisplayUnitsLoaded(ArrayList).
		/// </summary>
		static void n_NotifyDisplayUnitsLoaded_Ljava_util_ArrayList_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// Wraps the incoming java.util.ArrayList as an IList of EvvaDorDisplayUnit without
			// taking over its reference. A null Java list gives null here, and that null is passed
			// on to the override.
			global::System.Collections.Generic.IList<global::Com.Evvador.Android.Sdk.Displayunits.Model.EvvaDorDisplayUnit>? p0 = global::Android.Runtime.JavaList<global::Com.Evvador.Android.Sdk.Displayunits.Model.EvvaDorDisplayUnit>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			// The override receives the JavaList wrapper itself, so it reads the Java list through
			// JNI rather than a managed copy. It should not keep the wrapper beyond the call
			// unless it copies the items, because the reference was not transferred.
			__this.NotifyDisplayUnitsLoaded (p0);
		}

		/// <summary>
		/// Handler for notifyUserProfileInitialized, taking one java.lang.String.
		/// </summary>
		static Delegate GetNotifyUserProfileInitialized_Ljava_lang_String_Handler ()
		{
			if (cb_notifyUserProfileInitialized_Ljava_lang_String_ is null)
				cb_notifyUserProfileInitialized_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_NotifyUserProfileInitialized_Ljava_lang_String_);
			return cb_notifyUserProfileInitialized_Ljava_lang_String_;
		}

		static void n_NotifyUserProfileInitialized_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// GetString copies the Java string's characters into a .NET string, and DoNotTransfer
			// leaves the Java reference with the caller.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.NotifyUserProfileInitialized (p0);
		}

		/// <summary>
		/// Handler for the Java setDisplayUnitListener method, the one listener setter bound as a
		/// method.
		/// </summary>
		static Delegate GetSetDisplayUnitListener_Lcom_evvador_android_sdk_displayunits_DisplayUnitListener_Handler ()
		{
			if (cb_setDisplayUnitListener_Lcom_evvador_android_sdk_displayunits_DisplayUnitListener_ is null)
				cb_setDisplayUnitListener_Lcom_evvador_android_sdk_displayunits_DisplayUnitListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetDisplayUnitListener_Lcom_evvador_android_sdk_displayunits_DisplayUnitListener_);
			return cb_setDisplayUnitListener_Lcom_evvador_android_sdk_displayunits_DisplayUnitListener_;
		}

		/// <summary>
		/// Entry point for setDisplayUnitListener. The listener is wrapped, then passed to the
		/// abstract SetDisplayUnitListener method instead of a property.
		/// </summary>
		static void n_SetDisplayUnitListener_Lcom_evvador_android_sdk_displayunits_DisplayUnitListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evvador.Android.Sdk.BaseCallbackManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.BaseCallbackManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Com.Evvador.Android.Sdk.Displayunits.IDisplayUnitListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Displayunits.IDisplayUnitListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.SetDisplayUnitListener (p0);
		}

	#pragma warning disable 0169

		/// <summary>
		/// Adding a handler goes through EventHelper. When the weak reference has no live
		/// implementor, it creates one with __CreateIDisplayUnitListenerImplementor, passes it to
		/// SetDisplayUnitListener, and records it. Every add then appends the handler to that
		/// implementor's Handler.
		/// </summary>
		public event EventHandler<global::Com.Evvador.Android.Sdk.Displayunits.DisplayUnitEventArgs> DisplayUnit {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.Displayunits.IDisplayUnitListener, global::Com.Evvador.Android.Sdk.Displayunits.IDisplayUnitListenerImplementor> (
						ref weak_implementor_SetDisplayUnitListener,
						__CreateIDisplayUnitListenerImplementor,
						SetDisplayUnitListener,
						__v => __v.Handler += value);
			}
			// Takes the handler off the live implementor. Once __IsEmpty reports no handlers,
			// SetDisplayUnitListener(null) detaches it, and the next add starts again with a new
			// implementor.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.Displayunits.IDisplayUnitListener, global::Com.Evvador.Android.Sdk.Displayunits.IDisplayUnitListenerImplementor> (
						ref weak_implementor_SetDisplayUnitListener,
						global::Com.Evvador.Android.Sdk.Displayunits.IDisplayUnitListenerImplementor.__IsEmpty,
						__v => SetDisplayUnitListener (null),
						__v => __v.Handler -= value);
			}
		}

		/// <summary>
		/// Builds the implementor used by DisplayUnit and gives it a reference to this manager.
		/// </summary>
		global::Com.Evvador.Android.Sdk.Displayunits.IDisplayUnitListenerImplementor __CreateIDisplayUnitListenerImplementor () => new global::Com.Evvador.Android.Sdk.Displayunits.IDisplayUnitListenerImplementor (this);

		/// <summary>
		/// Same add and remove pattern as DisplayUnit, but the implementor is installed by
		/// assigning FailureFlushListener. Whether Java ever sees it depends on what the subclass
		/// setter does with the value.
		/// </summary>
		public event EventHandler<global::Com.Evvador.Android.Sdk.FailureFlushEventArgs> FailureFlush {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.IFailureFlushListener, global::Com.Evvador.Android.Sdk.IFailureFlushListenerImplementor> (
						ref weak_implementor___SetFailureFlushListener,
						__CreateIFailureFlushListenerImplementor,
						__v => FailureFlushListener = __v,
						__v => __v.Handler += value);
			}
			// The final removal assigns null to FailureFlushListener. A listener assigned directly
			// through the property is therefore overwritten by the first add that creates an
			// implementor and cleared by the last remove.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.IFailureFlushListener, global::Com.Evvador.Android.Sdk.IFailureFlushListenerImplementor> (
						ref weak_implementor___SetFailureFlushListener,
						global::Com.Evvador.Android.Sdk.IFailureFlushListenerImplementor.__IsEmpty,
						__v => FailureFlushListener = null,
						__v => __v.Handler -= value);
			}
		}

		/// <summary>
		/// Factory for the FailureFlush implementor, called only when no live implementor is held.
		/// </summary>
		global::Com.Evvador.Android.Sdk.IFailureFlushListenerImplementor __CreateIFailureFlushListenerImplementor () => new global::Com.Evvador.Android.Sdk.IFailureFlushListenerImplementor (this);

		/// <summary>
		/// A plain EventHandler: the feature-flag implementor carries no custom event arguments.
		/// </summary>
		public event EventHandler FeatureFlag {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.ICTFeatureFlagsListener, global::Com.Evvador.Android.Sdk.ICTFeatureFlagsListenerImplementor> (
						ref weak_implementor___SetFeatureFlagListener,
						__CreateICTFeatureFlagsListenerImplementor,
						__v => FeatureFlagListener = __v,
						__v => __v.Handler += value);
			}
			// When the last feature-flag handler goes, FeatureFlagListener is set to null through
			// the subclass setter.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.ICTFeatureFlagsListener, global::Com.Evvador.Android.Sdk.ICTFeatureFlagsListenerImplementor> (
						ref weak_implementor___SetFeatureFlagListener,
						global::Com.Evvador.Android.Sdk.ICTFeatureFlagsListenerImplementor.__IsEmpty,
						__v => FeatureFlagListener = null,
						__v => __v.Handler -= value);
			}
		}

		global::Com.Evvador.Android.Sdk.ICTFeatureFlagsListenerImplementor __CreateICTFeatureFlagsListenerImplementor () => new global::Com.Evvador.Android.Sdk.ICTFeatureFlagsListenerImplementor (this);

		/// <summary>
		/// Installs the button implementor into InAppNotificationButtonListener on first use and
		/// appends each handler to its Handler.
		/// </summary>
		public event EventHandler<global::Com.Evvador.Android.Sdk.InAppNotificationButtonEventArgs> InAppNotificationButton {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.IInAppNotificationButtonListener, global::Com.Evvador.Android.Sdk.IInAppNotificationButtonListenerImplementor> (
						ref weak_implementor___SetInAppNotificationButtonListener,
						__CreateIInAppNotificationButtonListenerImplementor,
						__v => InAppNotificationButtonListener = __v,
						__v => __v.Handler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.IInAppNotificationButtonListener, global::Com.Evvador.Android.Sdk.IInAppNotificationButtonListenerImplementor> (
						ref weak_implementor___SetInAppNotificationButtonListener,
						global::Com.Evvador.Android.Sdk.IInAppNotificationButtonListenerImplementor.__IsEmpty,
						__v => InAppNotificationButtonListener = null,
						__v => __v.Handler -= value);
			}
		}

		global::Com.Evvador.Android.Sdk.IInAppNotificationButtonListenerImplementor __CreateIInAppNotificationButtonListenerImplementor () => new global::Com.Evvador.Android.Sdk.IInAppNotificationButtonListenerImplementor (this);

		/// <summary>
		/// BeforeShow and Dismissed feed one implementor. Whichever is added first creates it and
		/// installs it in InAppNotificationListener. For example, adding BeforeShow and then
		/// Dismissed creates implementor A once, and the second add finds A through the shared weak
		/// reference and only appends to A.OnDismissedHandler.
		/// </summary>
		public event EventHandler<global::Com.Evvador.Android.Sdk.BeforeShowEventArgs> BeforeShow {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.IInAppNotificationListener, global::Com.Evvador.Android.Sdk.IInAppNotificationListenerImplementor> (
						ref weak_implementor___SetInAppNotificationListener,
						__CreateIInAppNotificationListenerImplementor,
						__v => InAppNotificationListener = __v,
						__v => __v.BeforeShowHandler += value);
			}
			// The empty check runs on the shared implementor that Dismissed also adds to, so
			// clearing the listener here depends on __IsEmpty over that whole implementor, not on
			// BeforeShow alone.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.IInAppNotificationListener, global::Com.Evvador.Android.Sdk.IInAppNotificationListenerImplementor> (
						ref weak_implementor___SetInAppNotificationListener,
						global::Com.Evvador.Android.Sdk.IInAppNotificationListenerImplementor.__IsEmpty,
						__v => InAppNotificationListener = null,
						__v => __v.BeforeShowHandler -= value);
			}
		}

		/// <summary>
		/// Adds to OnDismissedHandler of the same shared in-app implementor that BeforeShow uses.
		/// </summary>
		public event EventHandler<global::Com.Evvador.Android.Sdk.DismissedEventArgs> Dismissed {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.IInAppNotificationListener, global::Com.Evvador.Android.Sdk.IInAppNotificationListenerImplementor> (
						ref weak_implementor___SetInAppNotificationListener,
						__CreateIInAppNotificationListenerImplementor,
						__v => InAppNotificationListener = __v,
						__v => __v.OnDismissedHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.IInAppNotificationListener, global::Com.Evvador.Android.Sdk.IInAppNotificationListenerImplementor> (
						ref weak_implementor___SetInAppNotificationListener,
						global::Com.Evvador.Android.Sdk.IInAppNotificationListenerImplementor.__IsEmpty,
						__v => InAppNotificationListener = null,
						__v => __v.OnDismissedHandler -= value);
			}
		}

		/// <summary>
		/// The single factory behind both in-app notification events.
		/// </summary>
		global::Com.Evvador.Android.Sdk.IInAppNotificationListenerImplementor __CreateIInAppNotificationListenerImplementor () => new global::Com.Evvador.Android.Sdk.IInAppNotificationListenerImplementor (this);

		/// <summary>
		/// InboxDidInitialize and InboxMessagesDidUpdate share the inbox implementor, and each
		/// appends to its own handler list on it.
		/// </summary>
		public event EventHandler InboxDidInitialize {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.ICTInboxListener, global::Com.Evvador.Android.Sdk.ICTInboxListenerImplementor> (
						ref weak_implementor___SetInboxListener,
						__CreateICTInboxListenerImplementor,
						__v => InboxListener = __v,
						__v => __v.InboxDidInitializeHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.ICTInboxListener, global::Com.Evvador.Android.Sdk.ICTInboxListenerImplementor> (
						ref weak_implementor___SetInboxListener,
						global::Com.Evvador.Android.Sdk.ICTInboxListenerImplementor.__IsEmpty,
						__v => InboxListener = null,
						__v => __v.InboxDidInitializeHandler -= value);
			}
		}

		/// <summary>
		/// Handlers here are appended to InboxMessagesDidUpdateHandler on the same implementor that
		/// InboxDidInitialize uses.
		/// </summary>
		public event EventHandler InboxMessagesDidUpdate {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.ICTInboxListener, global::Com.Evvador.Android.Sdk.ICTInboxListenerImplementor> (
						ref weak_implementor___SetInboxListener,
						__CreateICTInboxListenerImplementor,
						__v => InboxListener = __v,
						__v => __v.InboxMessagesDidUpdateHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.ICTInboxListener, global::Com.Evvador.Android.Sdk.ICTInboxListenerImplementor> (
						ref weak_implementor___SetInboxListener,
						global::Com.Evvador.Android.Sdk.ICTInboxListenerImplementor.__IsEmpty,
						__v => InboxListener = null,
						__v => __v.InboxMessagesDidUpdateHandler -= value);
			}
		}

		/// <summary>
		/// The factory shared by both inbox events.
		/// </summary>
		global::Com.Evvador.Android.Sdk.ICTInboxListenerImplementor __CreateICTInboxListenerImplementor () => new global::Com.Evvador.Android.Sdk.ICTInboxListenerImplementor (this);

		/// <summary>
		/// Installs the notification-rendered implementor through NotificationRenderedListener when
		/// no live one is held.
		/// </summary>
		public event EventHandler<global::Com.Evvador.Android.Sdk.Interfaces.NotificationRenderedEventArgs> NotificationRendered {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.Interfaces.INotificationRenderedListener, global::Com.Evvador.Android.Sdk.Interfaces.INotificationRenderedListenerImplementor> (
						ref weak_implementor___SetNotificationRenderedListener,
						__CreateINotificationRenderedListenerImplementor,
						__v => NotificationRenderedListener = __v,
						__v => __v.Handler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.Interfaces.INotificationRenderedListener, global::Com.Evvador.Android.Sdk.Interfaces.INotificationRenderedListenerImplementor> (
						ref weak_implementor___SetNotificationRenderedListener,
						global::Com.Evvador.Android.Sdk.Interfaces.INotificationRenderedListenerImplementor.__IsEmpty,
						__v => NotificationRenderedListener = null,
						__v => __v.Handler -= value);
			}
		}

		global::Com.Evvador.Android.Sdk.Interfaces.INotificationRenderedListenerImplementor __CreateINotificationRenderedListenerImplementor () => new global::Com.Evvador.Android.Sdk.Interfaces.INotificationRenderedListenerImplementor (this);

		/// <summary>
		/// Same pattern, installing into the init listener property. Its arguments arrive as
		/// InitEvvaDorIDEventArgs.
		/// </summary>
		public event EventHandler<global::Com.Evvador.Android.Sdk.Interfaces.InitEvvaDorIDEventArgs> InitEvvaDorID {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.Interfaces.IOnInitEvvaDorIDListener, global::Com.Evvador.Android.Sdk.Interfaces.IOnInitEvvaDorIDListenerImplementor> (
						ref weak_implementor___SetOnInitEvvaDorIDListener,
						__CreateIOnInitEvvaDorIDListenerImplementor,
						__v => OnInitEvvaDorIDListener = __v,
						__v => __v.Handler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.Interfaces.IOnInitEvvaDorIDListener, global::Com.Evvador.Android.Sdk.Interfaces.IOnInitEvvaDorIDListenerImplementor> (
						ref weak_implementor___SetOnInitEvvaDorIDListener,
						global::Com.Evvador.Android.Sdk.Interfaces.IOnInitEvvaDorIDListenerImplementor.__IsEmpty,
						__v => OnInitEvvaDorIDListener = null,
						__v => __v.Handler -= value);
			}
		}

		global::Com.Evvador.Android.Sdk.Interfaces.IOnInitEvvaDorIDListenerImplementor __CreateIOnInitEvvaDorIDListenerImplementor () => new global::Com.Evvador.Android.Sdk.Interfaces.IOnInitEvvaDorIDListenerImplementor (this);

		/// <summary>
		/// Activated, Fetched and Init share one product-config implementor, each with its own
		/// handler list on it: OnActivatedHandler, OnFetchedHandler and OnInitHandler.
		/// </summary>
		public event EventHandler Activated {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListener, global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListenerImplementor> (
						ref weak_implementor___SetProductConfigListener,
						__CreateICTProductConfigListenerImplementor,
						__v => ProductConfigListener = __v,
						__v => __v.OnActivatedHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListener, global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListenerImplementor> (
						ref weak_implementor___SetProductConfigListener,
						global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListenerImplementor.__IsEmpty,
						__v => ProductConfigListener = null,
						__v => __v.OnActivatedHandler -= value);
			}
		}

		/// <summary>
		/// Adds to OnFetchedHandler of the shared product-config implementor, creating and
		/// installing it first if none is alive.
		/// </summary>
		public event EventHandler Fetched {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListener, global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListenerImplementor> (
						ref weak_implementor___SetProductConfigListener,
						__CreateICTProductConfigListenerImplementor,
						__v => ProductConfigListener = __v,
						__v => __v.OnFetchedHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListener, global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListenerImplementor> (
						ref weak_implementor___SetProductConfigListener,
						global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListenerImplementor.__IsEmpty,
						__v => ProductConfigListener = null,
						__v => __v.OnFetchedHandler -= value);
			}
		}

		/// <summary>
		/// Adds to OnInitHandler of the shared product-config implementor.
		/// </summary>
		public event EventHandler Init {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListener, global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListenerImplementor> (
						ref weak_implementor___SetProductConfigListener,
						__CreateICTProductConfigListenerImplementor,
						__v => ProductConfigListener = __v,
						__v => __v.OnInitHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListener, global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListenerImplementor> (
						ref weak_implementor___SetProductConfigListener,
						global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListenerImplementor.__IsEmpty,
						__v => ProductConfigListener = null,
						__v => __v.OnInitHandler -= value);
			}
		}

		/// <summary>
		/// The factory shared by the three product-config events.
		/// </summary>
		global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListenerImplementor __CreateICTProductConfigListenerImplementor () => new global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListenerImplementor (this);

		/// <summary>
		/// Installs the push amp implementor through PushAmpListener.
		/// </summary>
		public event EventHandler<global::Com.Evvador.Android.Sdk.Pushnotification.Amp.CTPushAmpEventArgs> PushAmp {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.Pushnotification.Amp.ICTPushAmpListener, global::Com.Evvador.Android.Sdk.Pushnotification.Amp.ICTPushAmpListenerImplementor> (
						ref weak_implementor___SetPushAmpListener,
						__CreateICTPushAmpListenerImplementor,
						__v => PushAmpListener = __v,
						__v => __v.Handler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.Pushnotification.Amp.ICTPushAmpListener, global::Com.Evvador.Android.Sdk.Pushnotification.Amp.ICTPushAmpListenerImplementor> (
						ref weak_implementor___SetPushAmpListener,
						global::Com.Evvador.Android.Sdk.Pushnotification.Amp.ICTPushAmpListenerImplementor.__IsEmpty,
						__v => PushAmpListener = null,
						__v => __v.Handler -= value);
			}
		}

		global::Com.Evvador.Android.Sdk.Pushnotification.Amp.ICTPushAmpListenerImplementor __CreateICTPushAmpListenerImplementor () => new global::Com.Evvador.Android.Sdk.Pushnotification.Amp.ICTPushAmpListenerImplementor (this);

		/// <summary>
		/// Installs the push notification implementor through PushNotificationListener.
		/// </summary>
		public event EventHandler<global::Com.Evvador.Android.Sdk.Pushnotification.CTPushNotificationEventArgs> PushNotification {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.Pushnotification.ICTPushNotificationListener, global::Com.Evvador.Android.Sdk.Pushnotification.ICTPushNotificationListenerImplementor> (
						ref weak_implementor___SetPushNotificationListener,
						__CreateICTPushNotificationListenerImplementor,
						__v => PushNotificationListener = __v,
						__v => __v.Handler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.Pushnotification.ICTPushNotificationListener, global::Com.Evvador.Android.Sdk.Pushnotification.ICTPushNotificationListenerImplementor> (
						ref weak_implementor___SetPushNotificationListener,
						global::Com.Evvador.Android.Sdk.Pushnotification.ICTPushNotificationListenerImplementor.__IsEmpty,
						__v => PushNotificationListener = null,
						__v => __v.Handler -= value);
			}
		}

		global::Com.Evvador.Android.Sdk.Pushnotification.ICTPushNotificationListenerImplementor __CreateICTPushNotificationListenerImplementor () => new global::Com.Evvador.Android.Sdk.Pushnotification.ICTPushNotificationListenerImplementor (this);

		/// <summary>
		/// SCDomainAvailable and SCDomainUnavailable share one implementor. Only the available side
		/// carries event arguments.
		/// </summary>
		public event EventHandler<global::Com.Evvador.Android.Sdk.Interfaces.SCDomainAvailableEventArgs> SCDomainAvailable {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListener, global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListenerImplementor> (
						ref weak_implementor___SetSCDomainListener,
						__CreateISCDomainListenerImplementor,
						__v => SCDomainListener = __v,
						__v => __v.OnSCDomainAvailableHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListener, global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListenerImplementor> (
						ref weak_implementor___SetSCDomainListener,
						global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListenerImplementor.__IsEmpty,
						__v => SCDomainListener = null,
						__v => __v.OnSCDomainAvailableHandler -= value);
			}
		}

		/// <summary>
		/// Appends to OnSCDomainUnavailableHandler on the shared SC domain implementor.
		/// </summary>
		public event EventHandler SCDomainUnavailable {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListener, global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListenerImplementor> (
						ref weak_implementor___SetSCDomainListener,
						__CreateISCDomainListenerImplementor,
						__v => SCDomainListener = __v,
						__v => __v.OnSCDomainUnavailableHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListener, global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListenerImplementor> (
						ref weak_implementor___SetSCDomainListener,
						global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListenerImplementor.__IsEmpty,
						__v => SCDomainListener = null,
						__v => __v.OnSCDomainUnavailableHandler -= value);
			}
		}

		/// <summary>
		/// The factory shared by both SC domain events.
		/// </summary>
		global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListenerImplementor __CreateISCDomainListenerImplementor () => new global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListenerImplementor (this);

		/// <summary>
		/// ProfileDataUpdated and ProfileDidInitialize share the sync implementor, which
		/// SyncListener installs.
		/// </summary>
		public event EventHandler<global::Com.Evvador.Android.Sdk.ProfileDataUpdatedEventArgs> ProfileDataUpdated {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.ISyncListener, global::Com.Evvador.Android.Sdk.ISyncListenerImplementor> (
						ref weak_implementor___SetSyncListener,
						__CreateISyncListenerImplementor,
						__v => SyncListener = __v,
						__v => __v.ProfileDataUpdatedHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.ISyncListener, global::Com.Evvador.Android.Sdk.ISyncListenerImplementor> (
						ref weak_implementor___SetSyncListener,
						global::Com.Evvador.Android.Sdk.ISyncListenerImplementor.__IsEmpty,
						__v => SyncListener = null,
						__v => __v.ProfileDataUpdatedHandler -= value);
			}
		}

		/// <summary>
		/// Appends to ProfileDidInitializeHandler on the shared sync implementor.
		/// </summary>
		public event EventHandler<global::Com.Evvador.Android.Sdk.ProfileDidInitializeEventArgs> ProfileDidInitialize {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Evvador.Android.Sdk.ISyncListener, global::Com.Evvador.Android.Sdk.ISyncListenerImplementor> (
						ref weak_implementor___SetSyncListener,
						__CreateISyncListenerImplementor,
						__v => SyncListener = __v,
						__v => __v.ProfileDidInitializeHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Evvador.Android.Sdk.ISyncListener, global::Com.Evvador.Android.Sdk.ISyncListenerImplementor> (
						ref weak_implementor___SetSyncListener,
						global::Com.Evvador.Android.Sdk.ISyncListenerImplementor.__IsEmpty,
						__v => SyncListener = null,
						__v => __v.ProfileDidInitializeHandler -= value);
			}
		}

		/// <summary>
		/// The factory shared by both sync events.
		/// </summary>
		global::Com.Evvador.Android.Sdk.ISyncListenerImplementor __CreateISyncListenerImplementor () => new global::Com.Evvador.Android.Sdk.ISyncListenerImplementor (this);
	#pragma warning restore 0169

		/// <summary>
		/// Abstract, so each subclass chooses how the listener is stored. The Register attributes
		/// bind get and set to Java's getFailureFlushListener and setFailureFlushListener and name
		/// the handler-getters above. In these signatures, an L…; form denotes a Java object type.
		/// </summary>
		public abstract global::Com.Evvador.Android.Sdk.IFailureFlushListener? FailureFlushListener {
			[global::Android.Runtime.Register ("getFailureFlushListener", "()Lcom/evvador/android/sdk/FailureFlushListener;", "GetGetFailureFlushListenerHandler")]
			get;
			[global::Android.Runtime.Register ("setFailureFlushListener", "(Lcom/evvador/android/sdk/FailureFlushListener;)V", "GetSetFailureFlushListener_Lcom_evvador_android_sdk_FailureFlushListener_Handler")]
			set;
		}

		/// <summary>
		/// The FeatureFlag event reads and writes this property through its installer lambdas.
		/// </summary>
		public abstract global::Com.Evvador.Android.Sdk.ICTFeatureFlagsListener? FeatureFlagListener {
			[global::Android.Runtime.Register ("getFeatureFlagListener", "()Lcom/evvador/android/sdk/CTFeatureFlagsListener;", "GetGetFeatureFlagListenerHandler")]
			get;
			[global::Android.Runtime.Register ("setFeatureFlagListener", "(Lcom/evvador/android/sdk/CTFeatureFlagsListener;)V", "GetSetFeatureFlagListener_Lcom_evvador_android_sdk_CTFeatureFlagsListener_Handler")]
			set;
		}

		/// <summary>
		/// Bound like the other listener properties, but no event sits on top of it.
		/// </summary>
		public abstract global::Com.Evvador.Android.Sdk.IGeofenceCallback? GeofenceCallback {
			[global::Android.Runtime.Register ("getGeofenceCallback", "()Lcom/evvador/android/sdk/GeofenceCallback;", "GetGetGeofenceCallbackHandler")]
			get;
			[global::Android.Runtime.Register ("setGeofenceCallback", "(Lcom/evvador/android/sdk/GeofenceCallback;)V", "GetSetGeofenceCallback_Lcom_evvador_android_sdk_GeofenceCallback_Handler")]
			set;
		}

		public abstract global::Com.Evvador.Android.Sdk.IInAppNotificationButtonListener? InAppNotificationButtonListener {
			[global::Android.Runtime.Register ("getInAppNotificationButtonListener", "()Lcom/evvador/android/sdk/InAppNotificationButtonListener;", "GetGetInAppNotificationButtonListenerHandler")]
			get;
			[global::Android.Runtime.Register ("setInAppNotificationButtonListener", "(Lcom/evvador/android/sdk/InAppNotificationButtonListener;)V", "GetSetInAppNotificationButtonListener_Lcom_evvador_android_sdk_InAppNotificationButtonListener_Handler")]
			set;
		}

		/// <summary>
		/// Both BeforeShow and Dismissed install their shared implementor here.
		/// </summary>
		public abstract global::Com.Evvador.Android.Sdk.IInAppNotificationListener? InAppNotificationListener {
			[global::Android.Runtime.Register ("getInAppNotificationListener", "()Lcom/evvador/android/sdk/InAppNotificationListener;", "GetGetInAppNotificationListenerHandler")]
			get;
			[global::Android.Runtime.Register ("setInAppNotificationListener", "(Lcom/evvador/android/sdk/InAppNotificationListener;)V", "GetSetInAppNotificationListener_Lcom_evvador_android_sdk_InAppNotificationListener_Handler")]
			set;
		}

		/// <summary>
		/// Backs both inbox events.
		/// </summary>
		public abstract global::Com.Evvador.Android.Sdk.ICTInboxListener? InboxListener {
			[global::Android.Runtime.Register ("getInboxListener", "()Lcom/evvador/android/sdk/CTInboxListener;", "GetGetInboxListenerHandler")]
			get;
			[global::Android.Runtime.Register ("setInboxListener", "(Lcom/evvador/android/sdk/CTInboxListener;)V", "GetSetInboxListener_Lcom_evvador_android_sdk_CTInboxListener_Handler")]
			set;
		}

		public abstract global::Com.Evvador.Android.Sdk.Interfaces.INotificationRenderedListener? NotificationRenderedListener {
			[global::Android.Runtime.Register ("getNotificationRenderedListener", "()Lcom/evvador/android/sdk/interfaces/NotificationRenderedListener;", "GetGetNotificationRenderedListenerHandler")]
			get;
			[global::Android.Runtime.Register ("setNotificationRenderedListener", "(Lcom/evvador/android/sdk/interfaces/NotificationRenderedListener;)V", "GetSetNotificationRenderedListener_Lcom_evvador_android_sdk_interfaces_NotificationRenderedListener_Handler")]
			set;
		}

		public abstract global::Com.Evvador.Android.Sdk.Interfaces.IOnInitEvvaDorIDListener? OnInitEvvaDorIDListener {
			[global::Android.Runtime.Register ("getOnInitEvvaDorIDListener", "()Lcom/evvador/android/sdk/interfaces/OnInitEvvaDorIDListener;", "GetGetOnInitEvvaDorIDListenerHandler")]
			get;
			[global::Android.Runtime.Register ("setOnInitEvvaDorIDListener", "(Lcom/evvador/android/sdk/interfaces/OnInitEvvaDorIDListener;)V", "GetSetOnInitEvvaDorIDListener_Lcom_evvador_android_sdk_interfaces_OnInitEvvaDorIDListener_Handler")]
			set;
		}

		/// <summary>
		/// Backs the Activated, Fetched and Init events.
		/// </summary>
		public abstract global::Com.Evvador.Android.Sdk.Product_config.ICTProductConfigListener? ProductConfigListener {
			[global::Android.Runtime.Register ("getProductConfigListener", "()Lcom/evvador/android/sdk/product_config/CTProductConfigListener;", "GetGetProductConfigListenerHandler")]
			get;
			[global::Android.Runtime.Register ("setProductConfigListener", "(Lcom/evvador/android/sdk/product_config/CTProductConfigListener;)V", "GetSetProductConfigListener_Lcom_evvador_android_sdk_product_config_CTProductConfigListener_Handler")]
			set;
		}

		public abstract global::Com.Evvador.Android.Sdk.Pushnotification.Amp.ICTPushAmpListener? PushAmpListener {
			[global::Android.Runtime.Register ("getPushAmpListener", "()Lcom/evvador/android/sdk/pushnotification/amp/CTPushAmpListener;", "GetGetPushAmpListenerHandler")]
			get;
			[global::Android.Runtime.Register ("setPushAmpListener", "(Lcom/evvador/android/sdk/pushnotification/amp/CTPushAmpListener;)V", "GetSetPushAmpListener_Lcom_evvador_android_sdk_pushnotification_amp_CTPushAmpListener_Handler")]
			set;
		}

		public abstract global::Com.Evvador.Android.Sdk.Pushnotification.ICTPushNotificationListener? PushNotificationListener {
			[global::Android.Runtime.Register ("getPushNotificationListener", "()Lcom/evvador/android/sdk/pushnotification/CTPushNotificationListener;", "GetGetPushNotificationListenerHandler")]
			get;
			[global::Android.Runtime.Register ("setPushNotificationListener", "(Lcom/evvador/android/sdk/pushnotification/CTPushNotificationListener;)V", "GetSetPushNotificationListener_Lcom_evvador_android_sdk_pushnotification_CTPushNotificationListener_Handler")]
			set;
		}

		/// <summary>
		/// Backs both SC domain events.
		/// </summary>
		public abstract global::Com.Evvador.Android.Sdk.Interfaces.ISCDomainListener? SCDomainListener {
			[global::Android.Runtime.Register ("getSCDomainListener", "()Lcom/evvador/android/sdk/interfaces/SCDomainListener;", "GetGetSCDomainListenerHandler")]
			get;
			[global::Android.Runtime.Register ("setSCDomainListener", "(Lcom/evvador/android/sdk/interfaces/SCDomainListener;)V", "GetSetSCDomainListener_Lcom_evvador_android_sdk_interfaces_SCDomainListener_Handler")]
			set;
		}

		/// <summary>
		/// Backs both profile events.
		/// </summary>
		public abstract global::Com.Evvador.Android.Sdk.ISyncListener? SyncListener {
			[global::Android.Runtime.Register ("getSyncListener", "()Lcom/evvador/android/sdk/SyncListener;", "GetGetSyncListenerHandler")]
			get;
			[global::Android.Runtime.Register ("setSyncListener", "(Lcom/evvador/android/sdk/SyncListener;)V", "GetSetSyncListener_Lcom_evvador_android_sdk_SyncListener_Handler")]
			set;
		}

		/// <summary>
		/// Called from Java through n__notifyInboxMessagesDidUpdate. The subclass decides what a
		/// messages-updated notice triggers.
		/// </summary>
		[global::Android.Runtime.Register ("_notifyInboxMessagesDidUpdate", "()V", "Get_notifyInboxMessagesDidUpdateHandler")]
		public abstract void _notifyInboxMessagesDidUpdate ();

		/// <summary>
		/// The Java ArrayList parameter surfaces as an IList. The override receives the JavaList
		/// wrapper described in n_NotifyDisplayUnitsLoaded.
		/// </summary>
		[global::Android.Runtime.Register ("notifyDisplayUnitsLoaded", "(Ljava/util/ArrayList;)V", "GetNotifyDisplayUnitsLoaded_Ljava_util_ArrayList_Handler")]
		public abstract void NotifyDisplayUnitsLoaded (global::System.Collections.Generic.IList<global::Com.Evvador.Android.Sdk.Displayunits.Model.EvvaDorDisplayUnit>? p0);

		/// <summary>
		/// Receives the Java string already converted to a .NET string.
		/// </summary>
		[global::Android.Runtime.Register ("notifyUserProfileInitialized", "(Ljava/lang/String;)V", "GetNotifyUserProfileInitialized_Ljava_lang_String_Handler")]
		public abstract void NotifyUserProfileInitialized (string? p0);

		/// <summary>
		/// Bound as a Java method rather than a property, and used by the DisplayUnit event both to
		/// install its implementor and to clear it with null.
		/// </summary>
		[global::Android.Runtime.Register ("setDisplayUnitListener", "(Lcom/evvador/android/sdk/displayunits/DisplayUnitListener;)V", "GetSetDisplayUnitListener_Lcom_evvador_android_sdk_displayunits_DisplayUnitListener_Handler")]
		public abstract void SetDisplayUnitListener (global::Com.Evvador.Android.Sdk.Displayunits.IDisplayUnitListener? p0);
	}
}
