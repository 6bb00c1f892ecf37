/*
 * Exposes a Java class's read-only values to C# by forwarding each property and method to the Java
 * member of matching name through JNI, and lets managed subclasses override those getters. Every
 * call goes through the shared static _members table, which finds Java methods by a
 * name-plus-signature id string. Each getter comes with a cached delegate field, a handler factory
 * named in its Register attribute, and an n_ callback that Java invokes to reach a managed
 * override. Instances come only from GetInstance(Context) or from the runtime wrapping an existing
 * Java reference, since the only constructor is protected.
 */
using System;
using System.Text;
using Android.Runtime;
using Com.Evvador.Android.Sdk.Validation;
using Java.Interop;

namespace Com.Evvador.Android.Sdk {
	/// <summary>
	/// Binds this managed type to the Java class name given; DoNotGenerateAcw means the Java class
	/// already exists and no Android callable wrapper is emitted for this type.
	/// </summary>
	[Register ("com/evvador/android/sdk/ManifestInfo", DoNotGenerateAcw=true)]
	public class ManifestInfo : Java.Lang.Object {

		/// <summary>
		/// Shared JNI member table for the Java class; every wrapper below, static or instance,
		/// resolves its Java method through it by id string.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/ManifestInfo", typeof (ManifestInfo));

		/// <summary>
		/// Raw JNI handle of the Java class, for other code in the assembly that needs the class
		/// reference.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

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
		/// Used when the runtime wraps an existing Java object; transfer states whether the wrapper
		/// takes over the given JNI reference or leaves it with the caller.
		/// </summary>
		protected ManifestInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


		/// <summary>
		/// Cached delegate for Java-to-managed calls of getAccountId; stays null until the runtime
		/// first asks for it through GetGetAccountIdHandler.
		/// </summary>
		static Delegate? cb_getAccountId;
		/// <summary>
		/// The runtime finds this factory by the name given as the third Register argument on the
		/// getter, and uses it when a managed subclass overrides AccountId; every other member
		/// below repeats this cache pattern.
		/// </summary>
		static Delegate GetGetAccountIdHandler ()
		{
			if (cb_getAccountId == null)
				cb_getAccountId = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_L (n_GetAccountId));
			return cb_getAccountId;
		}

		/// <summary>
		/// Entry point from Java: resolves the managed object behind native__this without taking
		/// over that reference (DoNotTransfer), reads AccountId so any managed override runs, and
		/// returns the result as a new Java string reference.
		/// </summary>
		static IntPtr n_GetAccountId (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ManifestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.AccountId);
		}

		/// <summary>
		/// Calls Java getAccountId virtually, so a Java subclass's version runs; TransferLocalRef
		/// makes GetString convert the returned local reference to a C# string and release it.
		/// </summary>
		public virtual unsafe string? AccountId {
			[global::Android.Runtime.Register ("getAccountId", "()Ljava/lang/String;", "GetGetAccountIdHandler")]
			get {
				// The id is the method name plus its JNI signature: () means no arguments and
				// Ljava/lang/String; a String result, and it has to match the Java declaration or
				// the method lookup throws.
				const string __id = "getAccountId.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate? cb_getAccountRegion;
		static Delegate GetGetAccountRegionHandler ()
		{
			if (cb_getAccountRegion == null)
				cb_getAccountRegion = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_L (n_GetAccountRegion));
			return cb_getAccountRegion;
		}

		static IntPtr n_GetAccountRegion (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ManifestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.AccountRegion);
		}

		public virtual unsafe string? AccountRegion {
			[global::Android.Runtime.Register ("getAccountRegion", "()Ljava/lang/String;", "GetGetAccountRegionHandler")]
			get {
				// Same forwarding as AccountId against getAccountRegion; a Java null result comes
				// back as a C# null.
				const string __id = "getAccountRegion.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate? cb_getExcludedActivities;
		static Delegate GetGetExcludedActivitiesHandler ()
		{
			if (cb_getExcludedActivities == null)
				cb_getExcludedActivities = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_L (n_GetExcludedActivities));
			return cb_getExcludedActivities;
		}

		static IntPtr n_GetExcludedActivities (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ManifestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.ExcludedActivities);
		}

		public virtual unsafe string? ExcludedActivities {
			[global::Android.Runtime.Register ("getExcludedActivities", "()Ljava/lang/String;", "GetGetExcludedActivitiesHandler")]
			get {
				// Returns the Java value as one string, unchanged; any parsing of its contents is
				// left to callers.
				const string __id = "getExcludedActivities.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		
		static Delegate? cb_getFCMSenderId;
		static Delegate GetGetFCMSenderIdHandler ()
		{
			if (cb_getFCMSenderId == null)
				cb_getFCMSenderId = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_L (n_GetFCMSenderId));
			return cb_getFCMSenderId;
		}

		static IntPtr n_GetFCMSenderId (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ManifestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.FCMSenderId);
		}

		public virtual unsafe string? FCMSenderId {
			[global::Android.Runtime.Register ("getFCMSenderId", "()Ljava/lang/String;", "GetGetFCMSenderIdHandler")]
			get {
				const string __id = "getFCMSenderId.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate? cb_getIntentServiceName;
		static Delegate GetGetIntentServiceNameHandler ()
		{
			if (cb_getIntentServiceName == null)
				cb_getIntentServiceName = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_L (n_GetIntentServiceName));
			return cb_getIntentServiceName;
		}

		static IntPtr n_GetIntentServiceName (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ManifestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.IntentServiceName);
		}

		public virtual unsafe string? IntentServiceName {
			[global::Android.Runtime.Register ("getIntentServiceName", "()Ljava/lang/String;", "GetGetIntentServiceNameHandler")]
			get {
				const string __id = "getIntentServiceName.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate? cb_isSSLPinningEnabled;
		static Delegate GetIsSSLPinningEnabledHandler ()
		{
			if (cb_isSSLPinningEnabled == null)
				cb_isSSLPinningEnabled = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_Z (n_IsSSLPinningEnabled));
			return cb_isSSLPinningEnabled;
		}

		/// <summary>
		/// Boolean callback: a JNI boolean needs no conversion, so the managed value is returned
		/// directly with no reference to create.
		/// </summary>
		static bool n_IsSSLPinningEnabled (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ManifestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsSSLPinningEnabled;
		}

		public virtual unsafe bool IsSSLPinningEnabled {
			[global::Android.Runtime.Register ("isSSLPinningEnabled", "()Z", "GetIsSSLPinningEnabledHandler")]
			get {
				// ()Z is the JNI signature for a no-argument method returning boolean, so
				// InvokeVirtualBooleanMethod yields a C# bool and no local reference needs
				// releasing.
				const string __id = "isSSLPinningEnabled.()Z";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate? cb_getNotificationIcon;
		static Delegate GetGetNotificationIconHandler ()
		{
			if (cb_getNotificationIcon == null)
				cb_getNotificationIcon = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_L (n_GetNotificationIcon));
			return cb_getNotificationIcon;
		}

		static IntPtr n_GetNotificationIcon (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ManifestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.NotificationIcon);
		}

		public virtual unsafe string? NotificationIcon {
			[global::Android.Runtime.Register ("getNotificationIcon", "()Ljava/lang/String;", "GetGetNotificationIconHandler")]
			get {
				const string __id = "getNotificationIcon.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate? cb_getXiaomiAppID;
		static Delegate GetGetXiaomiAppIDHandler ()
		{
			if (cb_getXiaomiAppID == null)
				cb_getXiaomiAppID = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_L (n_GetXiaomiAppID));
			return cb_getXiaomiAppID;
		}

		static IntPtr n_GetXiaomiAppID (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ManifestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.XiaomiAppID);
		}

		public virtual unsafe string? XiaomiAppID {
			[global::Android.Runtime.Register ("getXiaomiAppID", "()Ljava/lang/String;", "GetGetXiaomiAppIDHandler")]
			get {
				const string __id = "getXiaomiAppID.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
		
		static Delegate? cb_getXiaomiAppKey;
		static Delegate GetGetXiaomiAppKeyHandler ()
		{
			if (cb_getXiaomiAppKey == null)
				cb_getXiaomiAppKey = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_L (n_GetXiaomiAppKey));
			return cb_getXiaomiAppKey;
		}

		static IntPtr n_GetXiaomiAppKey (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ManifestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.XiaomiAppKey);
		}

		public virtual unsafe string? XiaomiAppKey {
			[global::Android.Runtime.Register ("getXiaomiAppKey", "()Ljava/lang/String;", "GetGetXiaomiAppKeyHandler")]
			get {
				const string __id = "getXiaomiAppKey.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='ManifestInfo']/method[@name='getInstance' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("getInstance", "(Landroid/content/Context;)Lcom/evvador/android/sdk/ManifestInfo;", "")]
		public static unsafe global::Com.Evvador.Android.Sdk.ManifestInfo GetInstance (global::Android.Content.Context? context)
		{
			try {
				// One-slot argument block on the stack for the Context; it only lives until this
				// method returns, which is enough because the Java call is synchronous.
				var __a = stackalloc JniArgumentValue [1];
				// A null context is sent to Java as null rather than rejected here.
				__a [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Static Java call, so no instance is needed; the signature declares one Context
				// parameter and a ManifestInfo result.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getInstance.(Landroid/content/Context;)Lcom/evvador/android/sdk/ManifestInfo;", __a);
				// Wraps the returned local reference in a ManifestInfo and releases it; the ! only
				// silences the nullable warning, so a Java null result would come back as null.
				return global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.ManifestInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Keeps context reachable until the Java call finishes, because only its raw
				// handle sits in the argument block and the collector could otherwise finalize it
				// mid-call.
				global::System.GC.KeepAlive (context);
			}
		}

		static Delegate? cb_getProfileKeys;
		static Delegate GetGetProfileKeysHandler ()
		{
			if (cb_getProfileKeys == null)
				cb_getProfileKeys = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_L (n_GetProfileKeys));
			return cb_getProfileKeys;
		}

		static IntPtr n_GetProfileKeys (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.ManifestInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the managed array from the possibly overridden GetProfileKeys into a new
			// Java String[] for the Java caller.
			return JNIEnv.NewArray (__this.GetProfileKeys ());
		}

		[global::Android.Runtime.Register ("getProfileKeys", "()[Ljava/lang/String;", "GetGetProfileKeysHandler")]
		public virtual unsafe string?[]? GetProfileKeys ()
		{
			const string __id = "getProfileKeys.()[Ljava/lang/String;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// ()[Ljava/lang/String; means a String array result; GetArray copies its elements,
				// any of which may be null, into a managed array and frees the local reference,
				// and the cast is needed because GetArray returns a general Array.
				return (string?[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (string));
			} finally {
			}
		}
	}
}
