/*
 * Wraps a Java class so C# can create it from four collaborator objects and call its session
 * methods, each forwarded over JNI by a name-plus-signature id through the shared _members table.
 * Each member pairs a managed wrapper that calls into Java with an n_ callback, a cached delegate
 * and a handler factory that route Java calls back into managed overrides. An instance has to
 * exist first, built by the public constructor or by the runtime wrapping an existing reference,
 * because every member call needs the Java handle set there. AppLastSeen is the only writable
 * property.
 */
using System;
using Android.Content;
using Android.Runtime;
using Com.Evvador.Android.Sdk.Validation;
using Java.Interop;
using Java.Lang;

namespace Com.Evvador.Android.Sdk {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='SessionManager']"
	[Register ("com/evvador/android/sdk/SessionManager", DoNotGenerateAcw=true)]
	public class SessionManager : global::Java.Lang.Object {

		/// <summary>
		/// Shared JNI member table for this Java class; the constructor and all instance wrappers
		/// resolve their Java methods through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/SessionManager", typeof (SessionManager));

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
		/// Used when the runtime wraps an existing Java object instead of creating a new one.
		/// </summary>
		protected SessionManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "(Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/CoreMetaData;Lcom/evvador/android/sdk/validation/Validator;Lcom/evvador/android/sdk/LocalDataStore;)V", "")]
		public unsafe SessionManager (global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig config, global::Com.Evvador.Android.Sdk.CoreMetaData coreMetaData, Com.Evvador.Android.Sdk.Validation.Validator validator, global::Com.Evvador.Android.Sdk.LocalDataStore localDataStore) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Constructor id: only the JNI signature, four object parameters and a void result, in
			// the same order as the slots of __args.
			const string __id = "(Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/CoreMetaData;Lcom/evvador/android/sdk/validation/Validator;Lcom/evvador/android/sdk/LocalDataStore;)V";

			// A handle is already set when the runtime attached a Java object before running this
			// constructor, as it does when Java itself creates the instance; going on would create
			// a second Java object.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				var __args = stackalloc JniArgumentValue [4];
				// Null arguments are sent to Java as null; nothing here checks them despite the
				// non-nullable parameter types.
				__args [0] = new JniArgumentValue ((config == null) ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
				__args [1] = new JniArgumentValue ((coreMetaData == null) ? IntPtr.Zero : ((global::Java.Lang.Object) coreMetaData).Handle);
				__args [2] = new JniArgumentValue ((validator == null) ? IntPtr.Zero : ((global::Java.Lang.Object) validator).Handle);
				__args [3] = new JniArgumentValue ((localDataStore == null) ? IntPtr.Zero : ((global::Java.Lang.Object) localDataStore).Handle);
				// Passing GetType() lets the call use this Java class for an exact SessionManager,
				// and the subclass's own Java type for a managed subclass.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				// Adopts the returned local reference as this wrapper's handle; it has to be set
				// before FinishCreateInstance, which works on this.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction, running the Java constructor on the object when the
				// previous step only allocated it.
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// All four arguments stay reachable until Java has read the raw handles taken from
				// them.
				global::System.GC.KeepAlive (config);
				global::System.GC.KeepAlive (coreMetaData);
				global::System.GC.KeepAlive (validator);
				global::System.GC.KeepAlive (localDataStore);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='SessionManager']/method[@name='getAppLastSeen' and count(parameter)=0]"
		static Delegate? cb_getAppLastSeen;
		/// <summary>
		/// Cached factory the runtime uses when a managed subclass overrides the AppLastSeen
		/// getter.
		/// </summary>
		static Delegate GetGetAppLastSeenHandler ()
		{
			if (cb_getAppLastSeen == null)
				cb_getAppLastSeen = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_J (n_GetAppLastSeen));
			return cb_getAppLastSeen;
		}

		static long n_GetAppLastSeen (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.SessionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads through the managed property so an override's getter runs; the 64-bit value
			// crosses JNI unchanged.
			return __this.AppLastSeen;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='SessionManager']/method[@name='setAppLastSeen' and count(parameter)=1 and parameter[1][@type='long']]"
		static Delegate? cb_setAppLastSeen_J;
		static Delegate GetSetAppLastSeen_JHandler ()
		{
			if (cb_setAppLastSeen_J == null)
				cb_setAppLastSeen_J = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPJ_V (n_SetAppLastSeen_J));
			return cb_setAppLastSeen_J;
		}

		static void n_SetAppLastSeen_J (IntPtr jnienv, IntPtr native__this, long appLastSeen)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.SessionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Stores the value Java passed through the managed property, so an override's setter
			// runs.
			__this.AppLastSeen = appLastSeen;
		}

		/// <summary>
		/// J is the JNI 64-bit long, so the whole C# long range passes through getAppLastSeen and
		/// setAppLastSeen without truncation.
		/// </summary>
		public virtual unsafe long AppLastSeen {
			[global::Android.Runtime.Register ("getAppLastSeen", "()J", "GetGetAppLastSeenHandler")]
			get {
				const string __id = "getAppLastSeen.()J";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setAppLastSeen", "(J)V", "GetSetAppLastSeen_JHandler")]
			set {
				const string __id = "setAppLastSeen.(J)V";
				try {
					// One-slot argument block holding the long passed to setAppLastSeen.
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='SessionManager']/method[@name='checkTimeoutSession' and count(parameter)=0]"
		static Delegate? cb_checkTimeoutSession;
		static Delegate GetCheckTimeoutSessionHandler ()
		{
			if (cb_checkTimeoutSession == null)
				cb_checkTimeoutSession = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_V (n_CheckTimeoutSession));
			return cb_checkTimeoutSession;
		}

		static void n_CheckTimeoutSession (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.SessionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Java-to-managed path: runs the possibly overridden CheckTimeoutSession on the
			// resolved managed object.
			__this.CheckTimeoutSession ();
		}

		[global::Android.Runtime.Register ("checkTimeoutSession", "()V", "GetCheckTimeoutSessionHandler")]
		public virtual unsafe void CheckTimeoutSession ()
		{
			const string __id = "checkTimeoutSession.()V";
			try {
				// No arguments and no result; any effect of the call stays in the Java object's
				// own state.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='SessionManager']/method[@name='destroySession' and count(parameter)=0]"
		static Delegate? cb_destroySession;
		static Delegate GetDestroySessionHandler ()
		{
			if (cb_destroySession == null)
				cb_destroySession = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_V (n_DestroySession));
			return cb_destroySession;
		}

		static void n_DestroySession (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.SessionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.DestroySession ();
		}

		[global::Android.Runtime.Register ("destroySession", "()V", "GetDestroySessionHandler")]
		public virtual unsafe void DestroySession ()
		{
			const string __id = "destroySession.()V";
			try {
				// Calls Java destroySession virtually with no arguments; nothing is returned to
				// check.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='SessionManager']/method[@name='getLastVisitTime' and count(parameter)=0]"
		static Delegate? cb_getLastVisitTime;
		static Delegate GetGetLastVisitTimeHandler ()
		{
			if (cb_getLastVisitTime == null)
				cb_getLastVisitTime = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_I (n_GetLastVisitTime));
			return cb_getLastVisitTime;
		}

		static int n_GetLastVisitTime (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.SessionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.LastVisitTime;
		}

		/// <summary>
		/// Read-only and a 32-bit int (signature ()I), unlike the 64-bit AppLastSeen, so mixing the
		/// two needs an explicit cast.
		/// </summary>
		public virtual unsafe int LastVisitTime {
			[global::Android.Runtime.Register ("getLastVisitTime", "()I", "GetGetLastVisitTimeHandler")]
			get {
				const string __id = "getLastVisitTime.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk']/class[@name='SessionManager']/method[@name='lazyCreateSession' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		static Delegate? cb_lazyCreateSession_Landroid_content_Context_;
		static Delegate GetLazyCreateSession_Landroid_content_Context_Handler ()
		{
			if (cb_lazyCreateSession_Landroid_content_Context_ == null)
				cb_lazyCreateSession_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPL_V (n_LazyCreateSession_Landroid_content_Context_));
			return cb_lazyCreateSession_Landroid_content_Context_;
		}

		static void n_LazyCreateSession_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.SessionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The context is resolved without taking over its reference and is null when Java
			// passed null.
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			__this.LazyCreateSession (context);
		}

		[global::Android.Runtime.Register ("lazyCreateSession", "(Landroid/content/Context;)V", "GetLazyCreateSession_Landroid_content_Context_Handler")]
		public virtual unsafe void LazyCreateSession (global::Android.Content.Context? context)
		{
			const string __id = "lazyCreateSession.(Landroid/content/Context;)V";
			try {
				var __args = stackalloc JniArgumentValue [1];
				// A null context is passed on to Java as null.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps context reachable until Java has used the raw handle taken from it.
				global::System.GC.KeepAlive (context);
			}
		}
	}
}
