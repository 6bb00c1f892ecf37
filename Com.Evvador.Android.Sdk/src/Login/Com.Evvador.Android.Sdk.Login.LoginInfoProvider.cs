/*
 * Wraps a Java login class so C# code can call its members through JNI and Java code can call back
 * into C# overrides. Each outbound call names its Java method by a "name.signature" id string and
 * goes through the static _members table that every instance shares. Managed strings become JNI
 * local references that are deleted in a finally block, and returned references are wrapped with
 * TransferLocalRef so the wrapper releases them. Inbound calls go through static n_ methods; their
 * delegates are built lazily on first request and cached in static cb_ fields. A Java object must
 * exist and be bound to the peer, through a constructor, before any member is called.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evvador.Android.Sdk.Login
{
	/// <java-name>com/evvador/android/sdk/login/LoginInfoProvider</java-name>
	[global::Android.Runtime.Register("com/evvador/android/sdk/login/LoginInfoProvider", DoNotGenerateAcw=true)]
	public partial class LoginInfoProvider : global::Java.Lang.Object {
		/// <summary>
		/// Cached delegate for the getCachedGUIDs callback; it stays null until the handler method
		/// below is first asked for it.
		/// </summary>
		static Delegate? cb_getCachedGUIDs;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on the CachedGUIDs getter names this method as a string, so
		/// renaming it breaks the lookup that wires Java overrides to managed code.
		/// </summary>
		static Delegate GetGetCachedGUIDsHandler ()
		{
			if (cb_getCachedGUIDs is null)
				cb_getCachedGUIDs = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCachedGUIDs);
			return cb_getCachedGUIDs;
		}

		/// <summary>
		/// Entry point when Java calls getCachedGUIDs on an object whose peer is managed, so a C#
		/// override of CachedGUIDs is what runs.
		/// </summary>
		static IntPtr n_GetCachedGUIDs (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves ownership of the incoming this reference with the Java caller;
			// the ! only silences the nullable warning and performs no check.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Login.LoginInfoProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The JSONObject returned by the property goes back to Java as a local reference
			// handle.
			return JNIEnv.ToLocalJniHandle (__this.CachedGUIDs);
		}
#pragma warning restore 0169

		static Delegate? cb_setCachedGUIDs_Lorg_json_JSONObject_;
#pragma warning disable 0169
		static Delegate GetSetCachedGUIDs_Lorg_json_JSONObject_Handler ()
		{
			if (cb_setCachedGUIDs_Lorg_json_JSONObject_ is null)
				cb_setCachedGUIDs_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetCachedGUIDs_Lorg_json_JSONObject_);
			return cb_setCachedGUIDs_Lorg_json_JSONObject_;
		}

		/// <summary>
		/// Callback for setCachedGUIDs, routing a Java-side set into the managed CachedGUIDs
		/// setter.
		/// </summary>
		static void n_SetCachedGUIDs_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cachedGUIDs)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Login.LoginInfoProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The argument is wrapped without taking ownership, because the reference belongs to
			// the Java caller for the length of the call.
			var value = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_cachedGUIDs, JniHandleOwnership.DoNotTransfer)!;
			__this.CachedGUIDs = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// One table per class, keyed by the Java class name, that resolves and caches every method
		/// id used below; all instances share it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/login/LoginInfoProvider", typeof (LoginInfoProvider));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Gives the Java class handle from the same _members table, so these overrides and
			// class_ref agree on one class.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <java-name>getCachedGUIDs</java-name>
		public virtual unsafe global::Org.Json.JSONObject? CachedGUIDs {
			[global::Android.Runtime.Register ("getCachedGUIDs", "()Lorg/json/JSONObject;", "GetGetCachedGUIDsHandler")]
			get {
			// The id joins the Java method name and its JNI signature, and it must match the Java
			// method exactly or the lookup fails when the call is made.
			const string __id = "getCachedGUIDs.()Lorg/json/JSONObject;";
			try {
				// Virtual invocation, so an override in a Java subclass is the one that runs.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef hands the returned local reference to the wrapper, which is why
				// no DeleteLocalRef follows.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			}
			[global::Android.Runtime.Register ("setCachedGUIDs", "(Lorg/json/JSONObject;)V", "GetSetCachedGUIDs_Lorg_json_JSONObject_Handler")]
			set {
			const string __id = "setCachedGUIDs.(Lorg/json/JSONObject;)V";
			try {
				// Holds a single argument on the stack; it is only valid for the duration of this
				// call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null value is passed as IntPtr.Zero, which Java receives as null.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps value reachable until Java has finished with its handle; without it the
				// collector could release the object after .Handle was read but before the call
				// returned.
				global::System.GC.KeepAlive (value);
			}
			}
		}

		static Delegate? cb_getCachedIdentityKeysForAccount;
#pragma warning disable 0169
		static Delegate GetGetCachedIdentityKeysForAccountHandler ()
		{
			if (cb_getCachedIdentityKeysForAccount is null)
				cb_getCachedIdentityKeysForAccount = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCachedIdentityKeysForAccount);
			return cb_getCachedIdentityKeysForAccount;
		}

		/// <summary>
		/// Callback for getCachedIdentityKeysForAccount; the managed string result is turned into a
		/// new Java string for the caller.
		/// </summary>
		static IntPtr n_GetCachedIdentityKeysForAccount (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Login.LoginInfoProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.CachedIdentityKeysForAccount);
		}
#pragma warning restore 0169

		/// <summary>
		///  <para> cached identity keys </para>
		/// </summary>
		/// <java-name>getCachedIdentityKeysForAccount</java-name>
		public virtual unsafe string? CachedIdentityKeysForAccount {
			[global::Android.Runtime.Register ("getCachedIdentityKeysForAccount", "()Ljava/lang/String;", "GetGetCachedIdentityKeysForAccountHandler")]
			get {
			const string __id = "getCachedIdentityKeysForAccount.()Ljava/lang/String;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Turns the Java string into a managed string and releases the local reference in
				// the same step.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			}
		}

		static Delegate? cb_isAnonymousDevice;
#pragma warning disable 0169
		static Delegate GetIsAnonymousDeviceHandler ()
		{
			if (cb_isAnonymousDevice is null)
				cb_isAnonymousDevice = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsAnonymousDevice);
			return cb_isAnonymousDevice;
		}

		/// <summary>
		/// Callback for isAnonymousDevice; a boolean is a primitive, so no reference has to be
		/// created or released.
		/// </summary>
		static bool n_IsAnonymousDevice (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Login.LoginInfoProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsAnonymousDevice;
		}
#pragma warning restore 0169

		/// <summary>
		///  Returns a bool to determine if a user profile is an Anonymous user or not.<para />
		///  <para>true if the user is anonymous otherwise false </para>
		/// </summary>
		/// <java-name>isAnonymousDevice</java-name>
		public virtual unsafe bool IsAnonymousDevice {
			[global::Android.Runtime.Register ("isAnonymousDevice", "()Z", "GetIsAnonymousDeviceHandler")]
			get {
			const string __id = "isAnonymousDevice.()Z";
			try {
				// The result is a JNI primitive, so the empty finally has nothing to clean up.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
			}
		}

		static Delegate? cb_isLegacyProfileLoggedIn;
#pragma warning disable 0169
		static Delegate GetIsLegacyProfileLoggedInHandler ()
		{
			if (cb_isLegacyProfileLoggedIn is null)
				cb_isLegacyProfileLoggedIn = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsLegacyProfileLoggedIn);
			return cb_isLegacyProfileLoggedIn;
		}

		/// <summary>
		/// Callback for isLegacyProfileLoggedIn, forwarding to the managed property so a subclass
		/// override answers Java.
		/// </summary>
		static bool n_IsLegacyProfileLoggedIn (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Login.LoginInfoProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsLegacyProfileLoggedIn;
		}
#pragma warning restore 0169

		/// <summary>
		///  Returns a boolean, to determine if the legacy profile is active.<para />
		///  <para>true if the device is in legacy mode otherwise false</para>
		/// </summary>
		/// <java-name>isLegacyProfileLoggedIn</java-name>
		public virtual unsafe bool IsLegacyProfileLoggedIn {
			[global::Android.Runtime.Register ("isLegacyProfileLoggedIn", "()Z", "GetIsLegacyProfileLoggedInHandler")]
			get {
			const string __id = "isLegacyProfileLoggedIn.()Z";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
			}
		}

		/// <summary>
		/// Cached delegate for the three-string cacheGUIDForIdentifier callback.
		/// </summary>
		static Delegate? cb_cacheGUIDForIdentifier_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetCacheGUIDForIdentifier_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_cacheGUIDForIdentifier_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ is null)
				cb_cacheGUIDForIdentifier_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_CacheGUIDForIdentifier_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_cacheGUIDForIdentifier_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Parameters arrive in Java signature order: guid, key, identifier.
		/// </summary>
		static void n_CacheGUIDForIdentifier_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_guid, IntPtr native_key, IntPtr native_identifier)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Login.LoginInfoProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Each string is copied with DoNotTransfer because the Java caller owns the argument
			// references.
			var guid = JNIEnv.GetString (native_guid, JniHandleOwnership.DoNotTransfer)!;
			var key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer)!;
			var identifier = JNIEnv.GetString (native_identifier, JniHandleOwnership.DoNotTransfer)!;
			__this.CacheGUIDForIdentifier (guid, key, identifier);
		}
#pragma warning restore 0169

		/// <summary>
		///  Keys a GUID to an identifier and identity key.
		///  <para>guid - The GUID value to store </para>
		///  <para>key - identity key</para>
		///  <para>identifier - The primary identify key value</para>
		/// </summary>
		[global::Android.Runtime.Register ("cacheGUIDForIdentifier", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetCacheGUIDForIdentifier_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		/// <java-name>cacheGUIDForIdentifier</java-name>
		public virtual unsafe void CacheGUIDForIdentifier (string? guid, string? key, string? identifier)
		{
			// The Java signature takes three Strings, so passing them in the wrong order still
			// type-checks and would store the values under the wrong fields.
			const string __id = "cacheGUIDForIdentifier.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V";
			// Each managed string becomes a new JNI local reference that this method owns until
			// the finally block.
			var native_guid = JNIEnv.NewString (guid);
			var native_key = JNIEnv.NewString (key);
			var native_identifier = JNIEnv.NewString (identifier);
			try {
				// The slot order guid, key, identifier must match the signature in __id.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_guid);
				__args [1] = new JniArgumentValue (native_key);
				__args [2] = new JniArgumentValue (native_identifier);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Deleting the three local references here, even if the Java call throws, stops
				// repeated calls from filling the JNI local reference table.
				JNIEnv.DeleteLocalRef (native_guid);
				JNIEnv.DeleteLocalRef (native_key);
				JNIEnv.DeleteLocalRef (native_identifier);
			}
		}

		static Delegate? cb_deviceIsMultiUser;
#pragma warning disable 0169
		static Delegate GetDeviceIsMultiUserHandler ()
		{
			if (cb_deviceIsMultiUser is null)
				cb_deviceIsMultiUser = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_DeviceIsMultiUser);
			return cb_deviceIsMultiUser;
		}

		/// <summary>
		/// Callback for deviceIsMultiUser; unlike the boolean properties above, this one forwards
		/// to a method.
		/// </summary>
		static bool n_DeviceIsMultiUser (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Login.LoginInfoProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.DeviceIsMultiUser ();
		}
#pragma warning restore 0169

		/// <summary>
		///  Determines whether this device has been used by multiple EvvaDor users.<para />
		///  <para> true if we've detected this device is multiuser </para>
		/// </summary>
		[global::Android.Runtime.Register ("deviceIsMultiUser", "()Z", "GetDeviceIsMultiUserHandler")]
		/// <java-name>deviceIsMultiUser</java-name>
		public virtual unsafe bool DeviceIsMultiUser ()
		{
			const string __id = "deviceIsMultiUser.()Z";
			try {
				// Virtual boolean call with no arguments, so null is passed for the argument
				// pointer.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate? cb_getGUIDForIdentifier_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetGUIDForIdentifier_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_getGUIDForIdentifier_Ljava_lang_String_Ljava_lang_String_ is null)
				cb_getGUIDForIdentifier_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_GetGUIDForIdentifier_Ljava_lang_String_Ljava_lang_String_);
			return cb_getGUIDForIdentifier_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Callback for getGUIDForIdentifier; key comes before identifier, matching the Java
		/// signature.
		/// </summary>
		static IntPtr n_GetGUIDForIdentifier_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key, IntPtr native_identifier)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Login.LoginInfoProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer)!;
			var identifier = JNIEnv.GetString (native_identifier, JniHandleOwnership.DoNotTransfer)!;
			// The managed result is turned into a new Java string reference, which is handed back
			// to the Java caller.
			var __ret = JNIEnv.NewString (__this.GetGUIDForIdentifier (key, identifier));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		///  Returns the GUID for a given key and identifier.<para />
		///  <para>key - the identity key value to check</para>
		///  <para>identifier - The primary identifier key</para>
		///  <para> the GUID mapped to the identifier and identity key in the map.</para>
		/// </summary>
		[global::Android.Runtime.Register ("getGUIDForIdentifier", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "GetGetGUIDForIdentifier_Ljava_lang_String_Ljava_lang_String_Handler")]
		/// <java-name>getGUIDForIdentifier</java-name>
		public virtual unsafe string? GetGUIDForIdentifier (string? key, string? identifier)
		{
			const string __id = "getGUIDForIdentifier.(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;";
			// Two local references are created here and owned by this method until they are
			// deleted in the finally block.
			var native_key = JNIEnv.NewString (key);
			var native_identifier = JNIEnv.NewString (identifier);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_identifier);
				// Calls the Java lookup with key first and identifier second; unlike
				// cacheGUIDForIdentifier there is no guid argument.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Copies the returned Java string and releases its local reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The argument references are released whether the call returned or threw, after
				// the result has already been copied.
				JNIEnv.DeleteLocalRef (native_key);
				JNIEnv.DeleteLocalRef (native_identifier);
			}
		}

		static Delegate? cb_removeCachedGuidFromSharedPrefs;
#pragma warning disable 0169
		static Delegate GetRemoveCachedGuidFromSharedPrefsHandler ()
		{
			if (cb_removeCachedGuidFromSharedPrefs is null)
				cb_removeCachedGuidFromSharedPrefs = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_RemoveCachedGuidFromSharedPrefs);
			return cb_removeCachedGuidFromSharedPrefs;
		}

		/// <summary>
		/// Callback for removeCachedGuidFromSharedPrefs; it takes no arguments and returns nothing.
		/// </summary>
		static void n_RemoveCachedGuidFromSharedPrefs (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Login.LoginInfoProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.RemoveCachedGuidFromSharedPrefs ();
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("removeCachedGuidFromSharedPrefs", "()V", "GetRemoveCachedGuidFromSharedPrefsHandler")]
		/// <java-name>removeCachedGuidFromSharedPrefs</java-name>
		public virtual unsafe void RemoveCachedGuidFromSharedPrefs ()
		{
			const string __id = "removeCachedGuidFromSharedPrefs.()V";
			try {
				// Void call with no arguments, so null is passed for the argument array.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate? cb_removeValueFromCachedGUIDForIdentifier_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetRemoveValueFromCachedGUIDForIdentifier_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_removeValueFromCachedGUIDForIdentifier_Ljava_lang_String_Ljava_lang_String_ is null)
				cb_removeValueFromCachedGUIDForIdentifier_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_RemoveValueFromCachedGUIDForIdentifier_Ljava_lang_String_Ljava_lang_String_);
			return cb_removeValueFromCachedGUIDForIdentifier_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Callback for removeValueFromCachedGUIDForIdentifier; guid precedes key here, the reverse
		/// of the lookup method's first two arguments.
		/// </summary>
		static void n_RemoveValueFromCachedGUIDForIdentifier_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_guid, IntPtr native_key)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Login.LoginInfoProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var guid = JNIEnv.GetString (native_guid, JniHandleOwnership.DoNotTransfer)!;
			var key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer)!;
			__this.RemoveValueFromCachedGUIDForIdentifier (guid, key);
		}
#pragma warning restore 0169

		/// <summary>
		///  <para>guid - a EvvaDor guid</para>
		///  <para>key - the identity key</para>
		/// </summary>
		[global::Android.Runtime.Register ("removeValueFromCachedGUIDForIdentifier", "(Ljava/lang/String;Ljava/lang/String;)V", "GetRemoveValueFromCachedGUIDForIdentifier_Ljava_lang_String_Ljava_lang_String_Handler")]
		/// <java-name>removeValueFromCachedGUIDForIdentifier</java-name>
		public virtual unsafe void RemoveValueFromCachedGUIDForIdentifier (string? guid, string? key)
		{
			// Takes guid and key but no identifier, unlike cacheGUIDForIdentifier.
			const string __id = "removeValueFromCachedGUIDForIdentifier.(Ljava/lang/String;Ljava/lang/String;)V";
			var native_guid = JNIEnv.NewString (guid);
			var native_key = JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The slot order guid, key must match the signature in __id.
				__args [0] = new JniArgumentValue (native_guid);
				__args [1] = new JniArgumentValue (native_key);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Both local references are released after the call, even when it throws.
				JNIEnv.DeleteLocalRef (native_guid);
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

		static Delegate? cb_saveIdentityKeysForAccount_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSaveIdentityKeysForAccount_Ljava_lang_String_Handler ()
		{
			if (cb_saveIdentityKeysForAccount_Ljava_lang_String_ is null)
				cb_saveIdentityKeysForAccount_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SaveIdentityKeysForAccount_Ljava_lang_String_);
			return cb_saveIdentityKeysForAccount_Ljava_lang_String_;
		}

		/// <summary>
		/// Callback for saveIdentityKeysForAccount; the single string is passed through unchanged
		/// to the managed method.
		/// </summary>
		static void n_SaveIdentityKeysForAccount_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_valueCommaSeparated)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Login.LoginInfoProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var valueCommaSeparated = JNIEnv.GetString (native_valueCommaSeparated, JniHandleOwnership.DoNotTransfer)!;
			__this.SaveIdentityKeysForAccount (valueCommaSeparated);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("saveIdentityKeysForAccount", "(Ljava/lang/String;)V", "GetSaveIdentityKeysForAccount_Ljava_lang_String_Handler")]
		/// <java-name>saveIdentityKeysForAccount</java-name>
		public virtual unsafe void SaveIdentityKeysForAccount (string? valueCommaSeparated)
		{
			const string __id = "saveIdentityKeysForAccount.(Ljava/lang/String;)V";
			// The string goes to Java as-is; this wrapper does not split or check it.
			var native_valueCommaSeparated = JNIEnv.NewString (valueCommaSeparated);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_valueCommaSeparated);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_valueCommaSeparated);
			}
		}

		/// <summary>
		/// Hides the inherited member of the same name, so code that uses class_ref on this type
		/// gets this class's Java handle from _members.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Used when a managed peer is needed for a Java object that already exists; transfer says
		/// whether this wrapper takes over the reference or only borrows it.
		/// </summary>
		protected LoginInfoProvider (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		///  Construct LoginInfoProvider with the instance settings.
		///  <para>context - Android context</para>
		///  <para>config - instance config</para>
		///  <para>deviceInfo - device info</para>
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/DeviceInfo;)V", "")]
		public unsafe LoginInfoProvider (global::Android.Content.Context? context, global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig? config, global::Com.Evvador.Android.Sdk.DeviceInfo? deviceInfo) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor is given IntPtr.Zero, so a non-zero Handle means a Java object
			// is already bound to this peer, and creating another would produce a second Java
			// instance.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// Each null argument is passed as IntPtr.Zero, which Java receives as null.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((config == null) ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
				__args [2] = new JniArgumentValue ((deviceInfo == null) ? IntPtr.Zero : ((global::Java.Lang.Object) deviceInfo).Handle);
				// GetType() passes the runtime type, which may be a managed subclass, so the Java
				// object is created for that type and not always for this class.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/DeviceInfo;)V", GetType (), __args);
				// The handle is set between the two creation steps, so this peer is already bound
				// to the Java object when FinishCreateInstance runs.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/DeviceInfo;)V", this, __args);
			} finally {
				// Keeps the three arguments alive until Java has finished with their handles
				// during construction.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (config);
				global::System.GC.KeepAlive (deviceInfo);
			}
		}

	}
}
