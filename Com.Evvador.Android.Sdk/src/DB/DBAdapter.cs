/*
 * Wraps a Java database adapter class so that managed code can call it through JNI and managed
 * subclasses can override its methods. Each Java method has a public virtual managed method. That
 * method turns its arguments into JNI values, invokes the Java method through the shared _members
 * cache, converts the result back and releases any local references it created. In the other
 * direction, each method has a lazily created delegate that routes Java calls into a static
 * handler. The handler finds the managed peer, converts the JNI arguments and calls the virtual
 * method, so a managed override runs. The nested Table type exposes the constants of a Java enum,
 * plus its values and valueOf lookups, in the same way.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

using Com.Evvador.Android.Sdk.Inbox;

namespace Com.Evvador.Android.Sdk.DB {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter']"
	[global::Android.Runtime.Register ("com/evvador/android/sdk/db/DBAdapter", DoNotGenerateAcw=true)]
	public class DBAdapter : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter']/field[@name='DB_UNDEFINED_CODE']"
		[Register ("DB_UNDEFINED_CODE")]
		public const int DbUndefinedCode = (int) -3;

		/// <summary>
		/// Raw handle of the Java class. It is read from the same peer-members cache that every
		/// other member of this type uses.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base Java.Lang.Object access to this type's peer-members cache, which holds
		/// the JNI class and the method lookups.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returns the single static cache that all instances share.
			get { return _members; }
		}

		/// <summary>
		/// Java class handle that the base object uses as this wrapper's reference class. It comes
		/// from the same cache as class_ref.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type registered with _members together with the Java class name.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. The transfer argument says whether this wrapper
		/// takes over the given reference or only borrows it.
		/// </summary>
		protected DBAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter']/constructor[@name='DBAdapter' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.evvador.android.sdk.EvvaDorInstanceConfig']]"
		[Register (".ctor", "(Landroid/content/Context;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;)V", "")]
		public unsafe DBAdapter (global::Android.Content.Context context, global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig config) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means this managed object is being attached to a Java instance
			// that already exists, so no second Java object is created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// The arguments live on the stack only for this call. A null context or config
				// becomes IntPtr.Zero, which Java receives as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((config == null) ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
				// StartCreateInstance creates the Java object. GetType() is passed instead of the
				// declared type so that a managed subclass can be matched to its own Java class.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;)V", GetType (), __args);
				// The handle is stored before FinishCreateInstance runs the constructor on the new
				// object. TransferLocalRef swaps the returned local reference for one that this
				// object owns.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor with the same signature and arguments on the object
				// just created.
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;)V", this, __args);
			} finally {
				// Keeps both wrappers, and so their handles, alive until the Java constructor has
				// returned.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (config);
			}
		}

		/// <summary>
		/// Delegate cache for the Java-to-managed route of getLastUninstallTimestamp. The handler
		/// name in the getter's Register attribute points at the method below.
		/// </summary>
		static Delegate? cb_getLastUninstallTimestamp;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate on the first request and returns that same instance on later
		/// requests. JNINativeWrapper wraps the static handler so it can serve as a native
		/// callback.
		/// </summary>
		static Delegate GetGetLastUninstallTimestampHandler ()
		{
			if (cb_getLastUninstallTimestamp == null)
				cb_getLastUninstallTimestamp = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetLastUninstallTimestamp);
			return cb_getLastUninstallTimestamp;
		}

		/// <summary>
		/// Entry point when Java calls the method on an object that has a managed peer. It looks up
		/// that peer and reads the virtual property, so a subclass override supplies the long
		/// returned to Java.
		/// </summary>
		static long n_GetLastUninstallTimestamp (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the reference to the Java object belongs to the
			// calling JNI frame, not to this handler.
			global::Com.Evvador.Android.Sdk.DB.DBAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.DB.DBAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.LastUninstallTimestamp;
		}
#pragma warning restore 0169

		/// <summary>
		/// Property form of the Java getter. The value comes from the Java method on every read,
		/// and nothing is cached on the managed side.
		/// </summary>
		public virtual unsafe long LastUninstallTimestamp {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter']/method[@name='getLastUninstallTimestamp' and count(parameter)=0]"
			[Register ("getLastUninstallTimestamp", "()J", "GetGetLastUninstallTimestampHandler")]
			get {
				// Joins the Java method name and its JNI signature with a dot. _members uses this
				// key to look up and cache the method ID, so it must match the Java declaration
				// exactly.
				const string __id = "getLastUninstallTimestamp.()J";
				try {
					// Invoked virtually, so an override in a Java subclass is honoured. Null is
					// passed because the method takes no arguments.
					var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for callbacks to deleteMessageForId.
		/// </summary>
		static Delegate? cb_deleteMessageForId_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute of DeleteMessageForId. The runtime asks it for the
		/// callback when a managed subclass overrides that method.
		/// </summary>
		static Delegate GetDeleteMessageForId_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_deleteMessageForId_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_deleteMessageForId_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_DeleteMessageForId_Ljava_lang_String_Ljava_lang_String_);
			return cb_deleteMessageForId_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts both borrowed Java strings to managed strings, calls the virtual method and
		/// returns its bool to Java.
		/// </summary>
		static bool n_DeleteMessageForId_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_messageId, IntPtr native_userId)
		{
			global::Com.Evvador.Android.Sdk.DB.DBAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.DB.DBAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? messageId = JNIEnv.GetString (native_messageId, JniHandleOwnership.DoNotTransfer)!;
			string? userId = JNIEnv.GetString (native_userId, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __this.DeleteMessageForId (messageId, userId);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter']/method[@name='deleteMessageForId' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("deleteMessageForId", "(Ljava/lang/String;Ljava/lang/String;)Z", "GetDeleteMessageForId_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe bool DeleteMessageForId (string? messageId, string? userId)
		{
			const string __id = "deleteMessageForId.(Ljava/lang/String;Ljava/lang/String;)Z";
			// Each managed string becomes a new Java string held as a local reference. A null
			// string gives a null reference.
			var native_messageId = JNIEnv.NewString (messageId);
			var native_userId = JNIEnv.NewString (userId);
			// The try block starts only after both strings exist. Its finally deletes both local
			// references whether the Java call returns or throws.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_messageId);
				__args [1] = new JniArgumentValue (native_userId);
				// The Java boolean result is returned unchanged.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Local references are a limited per-thread resource, so each one created here is
				// released at once rather than left to pile up during a long-running thread.
				JNIEnv.DeleteLocalRef (native_messageId);
				JNIEnv.DeleteLocalRef (native_userId);
			}
		}

		/// <summary>
		/// Delegate cache for callbacks to doesPushNotificationIdExist.
		/// </summary>
		static Delegate? cb_doesPushNotificationIdExist_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetDoesPushNotificationIdExist_Ljava_lang_String_Handler ()
		{
			if (cb_doesPushNotificationIdExist_Ljava_lang_String_ == null)
				cb_doesPushNotificationIdExist_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_DoesPushNotificationIdExist_Ljava_lang_String_);
			return cb_doesPushNotificationIdExist_Ljava_lang_String_;
		}

		/// <summary>
		/// Forwards a Java call to the virtual method, with the id converted to a managed string.
		/// </summary>
		static bool n_DoesPushNotificationIdExist_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_id)
		{
			global::Com.Evvador.Android.Sdk.DB.DBAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.DB.DBAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? id = JNIEnv.GetString (native_id, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __this.DoesPushNotificationIdExist (id);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter']/method[@name='doesPushNotificationIdExist' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("doesPushNotificationIdExist", "(Ljava/lang/String;)Z", "GetDoesPushNotificationIdExist_Ljava_lang_String_Handler")]
		public virtual unsafe bool DoesPushNotificationIdExist (string? id)
		{
			const string __id = "doesPushNotificationIdExist.(Ljava/lang/String;)Z";
			// The id is passed as a fresh local Java string, which the finally block releases.
			var native_id = JNIEnv.NewString (id);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_id);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_id);
			}
		}

		/// <summary>
		/// Delegate cache for callbacks to fetchPushNotificationIds.
		/// </summary>
		static Delegate? cb_fetchPushNotificationIds;
#pragma warning disable 0169
		static Delegate GetFetchPushNotificationIdsHandler ()
		{
			if (cb_fetchPushNotificationIds == null)
				cb_fetchPushNotificationIds = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_FetchPushNotificationIds);
			return cb_fetchPushNotificationIds;
		}

		/// <summary>
		/// Calls the virtual method and converts its managed string array into a new Java String[].
		/// The resulting local reference is handed back to the Java caller.
		/// </summary>
		static IntPtr n_FetchPushNotificationIds (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evvador.Android.Sdk.DB.DBAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.DB.DBAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewArray (__this.FetchPushNotificationIds ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter']/method[@name='fetchPushNotificationIds' and count(parameter)=0]"
		[Register ("fetchPushNotificationIds", "()[Ljava/lang/String;", "GetFetchPushNotificationIdsHandler")]
		public virtual unsafe string?[]? FetchPushNotificationIds ()
		{
			const string __id = "fetchPushNotificationIds.()[Ljava/lang/String;";
			try {
				// Null stands in for the argument array because the method takes no arguments.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetArray copies the Java String[] into a managed array and, because of
				// TransferLocalRef, releases the returned reference. A null Java array yields
				// null. For example, a Java array holding two ids becomes a managed string array
				// of length 2.
				return (string?[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (string));
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for callbacks to fetchUserProfileById.
		/// </summary>
		static Delegate? cb_fetchUserProfileById_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetFetchUserProfileById_Ljava_lang_String_Handler ()
		{
			if (cb_fetchUserProfileById_Ljava_lang_String_ == null)
				cb_fetchUserProfileById_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_FetchUserProfileById_Ljava_lang_String_);
			return cb_fetchUserProfileById_Ljava_lang_String_;
		}

		/// <summary>
		/// Returns the virtual method's JSONObject to Java as a new local reference. If the method
		/// returns null, Java receives a null reference.
		/// </summary>
		static IntPtr n_FetchUserProfileById_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_id)
		{
			global::Com.Evvador.Android.Sdk.DB.DBAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.DB.DBAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? id = JNIEnv.GetString (native_id, JniHandleOwnership.DoNotTransfer)!;
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.FetchUserProfileById (id));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter']/method[@name='fetchUserProfileById' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("fetchUserProfileById", "(Ljava/lang/String;)Lorg/json/JSONObject;", "GetFetchUserProfileById_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.Json.JSONObject? FetchUserProfileById (string? id)
		{
			const string __id = "fetchUserProfileById.(Ljava/lang/String;)Lorg/json/JSONObject;";
			var native_id = JNIEnv.NewString (id);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_id);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// GetObject takes over the returned reference and yields a JSONObject wrapper, or
				// null when Java returned null.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_id);
			}
		}

		/// <summary>
		/// Delegate cache for callbacks to getMessages.
		/// </summary>
		static Delegate? cb_getMessages_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetMessages_Ljava_lang_String_Handler ()
		{
			if (cb_getMessages_Ljava_lang_String_ == null)
				cb_getMessages_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetMessages_Ljava_lang_String_);
			return cb_getMessages_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the managed list returned by the virtual method into a Java list reference for
		/// the caller.
		/// </summary>
		static IntPtr n_GetMessages_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_userId)
		{
			global::Com.Evvador.Android.Sdk.DB.DBAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.DB.DBAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? userId = JNIEnv.GetString (native_userId, JniHandleOwnership.DoNotTransfer)!;
			IntPtr __ret = JavaList<global::Com.Evvador.Android.Sdk.Inbox.CTMessageDAO>.ToLocalJniHandle (__this.GetMessages (userId));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter']/method[@name='getMessages' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getMessages", "(Ljava/lang/String;)Ljava/util/ArrayList;", "GetGetMessages_Ljava_lang_String_Handler")]
		public virtual unsafe IList<global::Com.Evvador.Android.Sdk.Inbox.CTMessageDAO> GetMessages (string? userId)
		{
			const string __id = "getMessages.(Ljava/lang/String;)Ljava/util/ArrayList;";
			var native_userId = JNIEnv.NewString (userId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_userId);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// FromJniHandle wraps the returned Java ArrayList as a managed IList of
				// CTMessageDAO and takes over its reference.
				return JavaList<global::Com.Evvador.Android.Sdk.Inbox.CTMessageDAO>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				JNIEnv.DeleteLocalRef (native_userId);
			}
		}

		/// <summary>
		/// Delegate cache for callbacks to markReadMessageForId.
		/// </summary>
		static Delegate? cb_markReadMessageForId_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetMarkReadMessageForId_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_markReadMessageForId_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_markReadMessageForId_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_MarkReadMessageForId_Ljava_lang_String_Ljava_lang_String_);
			return cb_markReadMessageForId_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Handles arguments the same way as the deleteMessageForId handler: two borrowed Java
		/// strings go in and the virtual method's bool comes out.
		/// </summary>
		static bool n_MarkReadMessageForId_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_messageId, IntPtr native_userId)
		{
			global::Com.Evvador.Android.Sdk.DB.DBAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.DB.DBAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? messageId = JNIEnv.GetString (native_messageId, JniHandleOwnership.DoNotTransfer)!;
			string? userId = JNIEnv.GetString (native_userId, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __this.MarkReadMessageForId (messageId, userId);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter']/method[@name='markReadMessageForId' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("markReadMessageForId", "(Ljava/lang/String;Ljava/lang/String;)Z", "GetMarkReadMessageForId_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe bool MarkReadMessageForId (string? messageId, string? userId)
		{
			const string __id = "markReadMessageForId.(Ljava/lang/String;Ljava/lang/String;)Z";
			// The arguments go in messageId, userId order to match the Java signature. Swapping
			// them would still compile, but Java would receive the ids reversed.
			var native_messageId = JNIEnv.NewString (messageId);
			var native_userId = JNIEnv.NewString (userId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_messageId);
				__args [1] = new JniArgumentValue (native_userId);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Both strings are deleted in the finally block, as in DeleteMessageForId.
				JNIEnv.DeleteLocalRef (native_messageId);
				JNIEnv.DeleteLocalRef (native_userId);
			}
		}

		/// <summary>
		/// Delegate cache for callbacks to removeUserProfile.
		/// </summary>
		static Delegate? cb_removeUserProfile_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetRemoveUserProfile_Ljava_lang_String_Handler ()
		{
			if (cb_removeUserProfile_Ljava_lang_String_ == null)
				cb_removeUserProfile_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RemoveUserProfile_Ljava_lang_String_);
			return cb_removeUserProfile_Ljava_lang_String_;
		}

		/// <summary>
		/// Void callback: it converts the id and calls the virtual method, and returns nothing to
		/// Java.
		/// </summary>
		static void n_RemoveUserProfile_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_id)
		{
			global::Com.Evvador.Android.Sdk.DB.DBAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.DB.DBAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? id = JNIEnv.GetString (native_id, JniHandleOwnership.DoNotTransfer)!;
			__this.RemoveUserProfile (id);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter']/method[@name='removeUserProfile' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("removeUserProfile", "(Ljava/lang/String;)V", "GetRemoveUserProfile_Ljava_lang_String_Handler")]
		public virtual unsafe void RemoveUserProfile (string? id)
		{
			const string __id = "removeUserProfile.(Ljava/lang/String;)V";
			var native_id = JNIEnv.NewString (id);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_id);
				// Nothing is returned. An exception raised by the Java method reaches the caller
				// only after the finally block has released the id.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_id);
			}
		}

		/// <summary>
		/// Delegate cache for callbacks to storePushNotificationId.
		/// </summary>
		static Delegate? cb_storePushNotificationId_Ljava_lang_String_J;
#pragma warning disable 0169
		static Delegate GetStorePushNotificationId_Ljava_lang_String_JHandler ()
		{
			if (cb_storePushNotificationId_Ljava_lang_String_J == null)
				cb_storePushNotificationId_Ljava_lang_String_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLJ_V) n_StorePushNotificationId_Ljava_lang_String_J);
			return cb_storePushNotificationId_Ljava_lang_String_J;
		}

		/// <summary>
		/// The long ttl arrives as a primitive, so only the id needs converting before the virtual
		/// method is called.
		/// </summary>
		static void n_StorePushNotificationId_Ljava_lang_String_J (IntPtr jnienv, IntPtr native__this, IntPtr native_id, long ttl)
		{
			global::Com.Evvador.Android.Sdk.DB.DBAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.DB.DBAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? id = JNIEnv.GetString (native_id, JniHandleOwnership.DoNotTransfer)!;
			__this.StorePushNotificationId (id, ttl);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter']/method[@name='storePushNotificationId' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long']]"
		[Register ("storePushNotificationId", "(Ljava/lang/String;J)V", "GetStorePushNotificationId_Ljava_lang_String_JHandler")]
		public virtual unsafe void StorePushNotificationId (string? id, long ttl)
		{
			const string __id = "storePushNotificationId.(Ljava/lang/String;J)V";
			var native_id = JNIEnv.NewString (id);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_id);
				// ttl is passed as a Java long with no conversion or range check. For example,
				// 3600 reaches Java as 3600.
				__args [1] = new JniArgumentValue (ttl);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Only the string needs releasing, because the primitive ttl holds no reference.
				JNIEnv.DeleteLocalRef (native_id);
			}
		}

		/// <summary>
		/// Delegate cache for callbacks to storeUninstallTimestamp.
		/// </summary>
		static Delegate? cb_storeUninstallTimestamp;
#pragma warning disable 0169
		static Delegate GetStoreUninstallTimestampHandler ()
		{
			if (cb_storeUninstallTimestamp == null)
				cb_storeUninstallTimestamp = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_StoreUninstallTimestamp);
			return cb_storeUninstallTimestamp;
		}

		/// <summary>
		/// Calls the virtual method with no arguments.
		/// </summary>
		static void n_StoreUninstallTimestamp (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evvador.Android.Sdk.DB.DBAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.DB.DBAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.StoreUninstallTimestamp ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter']/method[@name='storeUninstallTimestamp' and count(parameter)=0]"
		[Register ("storeUninstallTimestamp", "()V", "GetStoreUninstallTimestampHandler")]
		public virtual unsafe void StoreUninstallTimestamp ()
		{
			const string __id = "storeUninstallTimestamp.()V";
			try {
				// Managed code passes no value here, so everything the Java method needs comes
				// from the Java side.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for callbacks to storeUserProfile.
		/// </summary>
		static Delegate? cb_storeUserProfile_Ljava_lang_String_Lorg_json_JSONObject_;
#pragma warning disable 0169
		static Delegate GetStoreUserProfile_Ljava_lang_String_Lorg_json_JSONObject_Handler ()
		{
			if (cb_storeUserProfile_Ljava_lang_String_Lorg_json_JSONObject_ == null)
				cb_storeUserProfile_Ljava_lang_String_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_J) n_StoreUserProfile_Ljava_lang_String_Lorg_json_JSONObject_);
			return cb_storeUserProfile_Ljava_lang_String_Lorg_json_JSONObject_;
		}

		/// <summary>
		/// Wraps the borrowed JSONObject reference without taking ownership and returns the virtual
		/// method's long result to Java.
		/// </summary>
		static long n_StoreUserProfile_Ljava_lang_String_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_id, IntPtr native_obj)
		{
			global::Com.Evvador.Android.Sdk.DB.DBAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.DB.DBAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? id = JNIEnv.GetString (native_id, JniHandleOwnership.DoNotTransfer)!;
			var obj = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_obj, JniHandleOwnership.DoNotTransfer)!;
			long __ret = __this.StoreUserProfile (id, obj);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter']/method[@name='storeUserProfile' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject']]"
		[Register ("storeUserProfile", "(Ljava/lang/String;Lorg/json/JSONObject;)J", "GetStoreUserProfile_Ljava_lang_String_Lorg_json_JSONObject_Handler")]
		public virtual unsafe long StoreUserProfile (string? id, global::Org.Json.JSONObject? obj)
		{
			const string __id = "storeUserProfile.(Ljava/lang/String;Lorg/json/JSONObject;)J";
			var native_id = JNIEnv.NewString (id);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_id);
				// The JSONObject is passed by its existing handle, so no new local reference is
				// created for it and none is deleted. A null object becomes a null reference.
				__args [1] = new JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				// The long result of the Java method is returned unchanged.
				var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_id);
				// Keeps the JSONObject wrapper alive through the call so its handle is not
				// released while Java is still using it.
				global::System.GC.KeepAlive (obj);
			}
		}

		/// <summary>
		/// Delegate cache for callbacks to updatePushNotificationIds.
		/// </summary>
		static Delegate? cb_updatePushNotificationIds_arrayLjava_lang_String_;
#pragma warning disable 0169
		static Delegate GetUpdatePushNotificationIds_arrayLjava_lang_String_Handler ()
		{
			if (cb_updatePushNotificationIds_arrayLjava_lang_String_ == null)
				cb_updatePushNotificationIds_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UpdatePushNotificationIds_arrayLjava_lang_String_);
			return cb_updatePushNotificationIds_arrayLjava_lang_String_;
		}

		/// <summary>
		/// Java arrays are passed by reference. The handler therefore copies the array into managed
		/// form, lets the virtual method change it, then writes the elements back into the Java
		/// array so the Java caller sees the changes.
		/// </summary>
		static void n_UpdatePushNotificationIds_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ids)
		{
			global::Com.Evvador.Android.Sdk.DB.DBAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.DB.DBAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string?[]? ids = (string?[]?) JNIEnv.GetArray (native_ids, JniHandleOwnership.DoNotTransfer, typeof (string));
			__this.UpdatePushNotificationIds (ids);
			// Skipped when Java passed a null array, since there is nothing to write back.
			if (ids != null) JNIEnv.CopyArray (ids, native_ids);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter']/method[@name='updatePushNotificationIds' and count(parameter)=1 and parameter[1][@type='java.lang.String[]']]"
		[Register ("updatePushNotificationIds", "([Ljava/lang/String;)V", "GetUpdatePushNotificationIds_arrayLjava_lang_String_Handler")]
		public virtual unsafe void UpdatePushNotificationIds (string?[]? ids)
		{
			const string __id = "updatePushNotificationIds.([Ljava/lang/String;)V";
			// Creates a new Java String[] that holds the managed elements.
			var native_ids = JNIEnv.NewArray (ids);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_ids);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// For a non-null array, elements changed by the Java method are copied back into
				// ids before the local reference is deleted. For example, if Java sets element 0
				// to a new id, ids[0] holds that id after the call.
				if (ids != null) {
					JNIEnv.CopyArray (native_ids, ids);
					JNIEnv.DeleteLocalRef (native_ids);
				}
				// Keeps ids reachable until the copy-back has finished.
				global::System.GC.KeepAlive (ids);
			}
		}

		/// <summary>
		/// Delegate cache for callbacks to upsertMessages.
		/// </summary>
		static Delegate? cb_upsertMessages_Ljava_util_ArrayList_;
#pragma warning disable 0169
		static Delegate GetUpsertMessages_Ljava_util_ArrayList_Handler ()
		{
			if (cb_upsertMessages_Ljava_util_ArrayList_ == null)
				cb_upsertMessages_Ljava_util_ArrayList_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UpsertMessages_Ljava_util_ArrayList_);
			return cb_upsertMessages_Ljava_util_ArrayList_;
		}

		/// <summary>
		/// Wraps the borrowed Java ArrayList as a managed list and passes it to the virtual method.
		/// FromJniHandle gives null for a null reference, and that null is passed on as is.
		/// </summary>
		static void n_UpsertMessages_Ljava_util_ArrayList_ (IntPtr jnienv, IntPtr native__this, IntPtr native_inboxMessages)
		{
			global::Com.Evvador.Android.Sdk.DB.DBAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.DB.DBAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			IList<global::Com.Evvador.Android.Sdk.Inbox.CTMessageDAO>? inboxMessages = JavaList<global::Com.Evvador.Android.Sdk.Inbox.CTMessageDAO>.FromJniHandle (native_inboxMessages, JniHandleOwnership.DoNotTransfer);
			__this.UpsertMessages (inboxMessages!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter']/method[@name='upsertMessages' and count(parameter)=1 and parameter[1][@type='java.util.ArrayList']]"
		[Register ("upsertMessages", "(Ljava/util/ArrayList;)V", "GetUpsertMessages_Ljava_util_ArrayList_Handler")]
		public virtual unsafe void UpsertMessages (global::System.Collections.Generic.IList<global::Com.Evvador.Android.Sdk.Inbox.CTMessageDAO> inboxMessages)
		{
			const string __id = "upsertMessages.(Ljava/util/ArrayList;)V";
			// Converts the managed list into a local reference to a Java list that holds its
			// elements.
			var native_inboxMessages = JavaList<global::Com.Evvador.Android.Sdk.Inbox.CTMessageDAO>.ToLocalJniHandle (inboxMessages);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_inboxMessages);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Releases that local reference and keeps the managed list alive until the call
				// has finished.
				JNIEnv.DeleteLocalRef (native_inboxMessages);
				global::System.GC.KeepAlive (inboxMessages);
			}
		}

		/// <summary>
		/// Shared JNI lookup cache for the Java class named here, and every __id key above resolves
		/// through it. This class name must match the one in the type's Register attribute.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/db/DBAdapter", typeof (DBAdapter));

		// Metadata.xml XPath class reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter.Table']"
		[global::Android.Runtime.Register ("com/evvador/android/sdk/db/DBAdapter$Table", DoNotGenerateAcw=true)]
		public sealed class Table : global::Java.Lang.Enum {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter.Table']/field[@name='EVENTS']"
			[global::Android.Runtime.Register ("EVENTS")]
			public static global::Com.Evvador.Android.Sdk.DB.DBAdapter.Table Events {
				// Every read fetches the Java static field again and wraps the returned reference.
				// No managed copy of the constant is kept, so code in a hot loop can hold the
				// value in a local instead.
				get {
					const string __id = "EVENTS.Lcom/evvador/android/sdk/db/DBAdapter$Table;";
					// Looks the field up by a key that joins the Java field name with its type
					// descriptor.
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.DB.DBAdapter.Table> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter.Table']/field[@name='INBOX_MESSAGES']"
			[global::Android.Runtime.Register ("INBOX_MESSAGES")]
			public static global::Com.Evvador.Android.Sdk.DB.DBAdapter.Table InboxMessages {
				// Same lookup as Events, for the INBOX_MESSAGES constant.
				get {
					const string __id = "INBOX_MESSAGES.Lcom/evvador/android/sdk/db/DBAdapter$Table;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.DB.DBAdapter.Table> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter.Table']/field[@name='PROFILE_EVENTS']"
			[global::Android.Runtime.Register ("PROFILE_EVENTS")]
			public static global::Com.Evvador.Android.Sdk.DB.DBAdapter.Table ProfileEvents {
				// Same lookup, for PROFILE_EVENTS.
				get {
					const string __id = "PROFILE_EVENTS.Lcom/evvador/android/sdk/db/DBAdapter$Table;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.DB.DBAdapter.Table> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter.Table']/field[@name='PUSH_NOTIFICATIONS']"
			[global::Android.Runtime.Register ("PUSH_NOTIFICATIONS")]
			public static global::Com.Evvador.Android.Sdk.DB.DBAdapter.Table PushNotifications {
				// Same lookup, for PUSH_NOTIFICATIONS.
				get {
					const string __id = "PUSH_NOTIFICATIONS.Lcom/evvador/android/sdk/db/DBAdapter$Table;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.DB.DBAdapter.Table> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter.Table']/field[@name='PUSH_NOTIFICATION_VIEWED']"
			[global::Android.Runtime.Register ("PUSH_NOTIFICATION_VIEWED")]
			public static global::Com.Evvador.Android.Sdk.DB.DBAdapter.Table PushNotificationViewed {
				// Same lookup, for PUSH_NOTIFICATION_VIEWED.
				get {
					const string __id = "PUSH_NOTIFICATION_VIEWED.Lcom/evvador/android/sdk/db/DBAdapter$Table;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.DB.DBAdapter.Table> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter.Table']/field[@name='UNINSTALL_TS']"
			[global::Android.Runtime.Register ("UNINSTALL_TS")]
			public static global::Com.Evvador.Android.Sdk.DB.DBAdapter.Table UninstallTs {
				// Reads UNINSTALL_TS in the same way. The field name and descriptor in __id must
				// match the Java enum exactly, or the lookup fails at run time.
				get {
					const string __id = "UNINSTALL_TS.Lcom/evvador/android/sdk/db/DBAdapter$Table;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.DB.DBAdapter.Table> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter.Table']/field[@name='USER_PROFILES']"
			[global::Android.Runtime.Register ("USER_PROFILES")]
			public static global::Com.Evvador.Android.Sdk.DB.DBAdapter.Table UserProfiles {
				// Same lookup, for USER_PROFILES.
				get {
					const string __id = "USER_PROFILES.Lcom/evvador/android/sdk/db/DBAdapter$Table;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.DB.DBAdapter.Table> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Java class handle of the enum. It comes from the enum's own peer-members cache, not
			/// the outer class's.
			/// </summary>
			internal new static IntPtr class_ref {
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
			/// Used by the runtime to wrap Java enum constants. Being internal, it stops code
			/// outside this assembly from creating new constants.
			/// </summary>
			internal Table (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			public unsafe string Name {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter.Table']/method[@name='getName' and count(parameter)=0]"
				[Register ("getName", "()Ljava/lang/String;", "")]
				get {
					const string __id = "getName.()Ljava/lang/String;";
					try {
						// getName is invoked on the Java object on every read. The result is
						// converted to a managed string, and the returned reference is released.
						var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
						return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
					} finally {
					}
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter.Table']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/evvador/android/sdk/db/DBAdapter$Table;", "")]
			public static unsafe global::Com.Evvador.Android.Sdk.DB.DBAdapter.Table? ValueOf (string? name)
			{
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/evvador/android/sdk/db/DBAdapter$Table;";
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// valueOf is static, so it goes through StaticMethods with no instance. As
					// with any Java enum, a name that matches no constant makes Java throw instead
					// of returning null.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.DB.DBAdapter.Table> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.db']/class[@name='DBAdapter.Table']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/evvador/android/sdk/db/DBAdapter$Table;", "")]
			public static unsafe global::Com.Evvador.Android.Sdk.DB.DBAdapter.Table[] Values ()
			{
				const string __id = "values.()[Lcom/evvador/android/sdk/db/DBAdapter$Table;";
				try {
					// Java's values() builds a new array on every call, and GetArray copies it
					// into a new managed array. Changing the returned array therefore does not
					// affect later calls.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return (global::Com.Evvador.Android.Sdk.DB.DBAdapter.Table[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Evvador.Android.Sdk.DB.DBAdapter.Table));
				} finally {
				}
			}

			/// <summary>
			/// Peer-members cache for the nested enum, keyed by its Java binary name with the $
			/// separator.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/db/DBAdapter$Table", typeof (Table));
		}
	}
}
