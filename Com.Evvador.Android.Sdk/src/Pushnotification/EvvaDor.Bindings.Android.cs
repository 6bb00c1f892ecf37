/*
 * Exposes Java push-notification classes and interfaces to .NET on Android through JNI peers, each
 * managed type bound to its Java class by JNI name. Two internal invoker classes wrap Java objects
 * that implement the PushConstants and UnregistrableCTPushProvider interfaces. Each checks the
 * object's class at construction and keeps a global reference to that class until Dispose.
 * LaunchPendingIntentFactory and PushNotificationHandler send static and instance calls through a
 * per-class JniPeerMembers table, with arguments packed into stack-allocated JNI argument arrays.
 * For the three virtual handler methods, static n_ callbacks let Java call managed overrides,
 * turning raw handles into managed objects and strings first.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evvador.Android.Sdk.Pushnotification {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evvador.android.sdk.pushnotification']/interface[@name='PushConstants']"
	[global::Android.Runtime.Register ("com/evvador/android/sdk/pushnotification/PushConstants", DoNotGenerateAcw=true)]
	internal class IPushConstantsInvoker : global::Java.Lang.Object, IPushConstants {
		/// <summary>
		/// Peer table keyed by the Java interface's JNI name; the runtime resolves the Java class
		/// and the managed peer type from it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/evvador/android/sdk/pushnotification/PushConstants", typeof (global::Com.Evvador.Android.Sdk.Pushnotification.IPushConstantsInvoker));
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;
		/// <summary>
		/// Handle of the interface class itself, used only by Validate for the instance check; this
		/// object does not own it and never frees it, unlike class_ref.
		/// </summary>
		static nint java_class_ref => _members.JniPeerType.PeerReference.Handle;
		/// <summary>
		/// Global reference to the wrapped object's concrete runtime class, created in the
		/// constructor and released in Dispose; zero after disposal.
		/// </summary>
		nint class_ref;
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass => class_ref;
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType => _members.ManagedPeerType;
		/// <summary>
		/// Returns the managed peer for a raw JNI handle, reusing one already registered for that
		/// Java object or building a wrapper; transfer decides whether ownership of the caller's
		/// reference passes to the wrapper.
		/// </summary>
		public static IPushConstants GetObject (nint handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Pushnotification.IPushConstants> (handle, transfer)!;
		}

		/// <summary>
		/// Called inside the base-initializer argument, so it runs before the base constructor
		/// takes the handle. A handle whose object does not implement the interface is rejected
		/// with InvalidCastException before any wrapper state exists. The message names the
		/// object's actual class.
		/// </summary>
		static nint Validate (nint handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.evvador.android.sdk.pushnotification.PushConstants"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Frees the global class reference before base disposal. Resetting it to zero means a
			// repeated Dispose skips the delete: the first call frees the reference and stores
			// zero, and the second sees zero and only reaches base.Dispose.
			if (this.class_ref != global::System.IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = global::System.IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate has already run through the base initializer. The body gets the object's class
		/// as a local reference, promotes it to a global one that outlives the current JNI frame,
		/// then deletes the local one so local-reference slots are not leaked.
		/// </summary>
		public IPushConstantsInvoker (nint handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			nint local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evvador.android.sdk.pushnotification']/interface[@name='UnregistrableCTPushProvider']"
	[global::Android.Runtime.Register ("com/evvador/android/sdk/pushnotification/UnregistrableCTPushProvider", DoNotGenerateAcw=true)]
	internal class IUnregistrableCTPushProviderInvoker : global::Java.Lang.Object, IUnregistrableCTPushProvider {
		/// <summary>
		/// Same peer pattern as IPushConstantsInvoker, keyed by the UnregistrableCTPushProvider JNI
		/// name.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/evvador/android/sdk/pushnotification/UnregistrableCTPushProvider", typeof (global::Com.Evvador.Android.Sdk.Pushnotification.IUnregistrableCTPushProviderInvoker));
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;
		static nint java_class_ref => _members.JniPeerType.PeerReference.Handle;
		nint class_ref;
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass => class_ref;
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType => _members.ManagedPeerType;
		public static IUnregistrableCTPushProvider GetObject (nint handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Pushnotification.IUnregistrableCTPushProvider> (handle, transfer)!;
		}

		/// <summary>
		/// Rejects a handle whose object does not implement UnregistrableCTPushProvider, before the
		/// base constructor keeps it.
		/// </summary>
		static nint Validate (nint handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.evvador.android.sdk.pushnotification.UnregistrableCTPushProvider"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Same release-once rule as the other invoker: delete the global class reference, then
			// zero it so a repeated call does nothing.
			if (this.class_ref != global::System.IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = global::System.IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Holds the concrete class as a global reference because UnregisterPush later looks up its
		/// method ID on that class, across calls and frames.
		/// </summary>
		public IUnregistrableCTPushProviderInvoker (nint handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			nint local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Callback delegate, built lazily on first request and reused after that.
		/// </summary>
		static global::System.Delegate? cb_unregisterPush_Landroid_content_Context_;
		/// <summary>
		/// Returns the delegate the runtime binds as Java's entry into managed code for
		/// unregisterPush; JNINativeWrapper.CreateDelegate wraps the static n_ method for native
		/// invocation.
		/// </summary>
		static global::System.Delegate GetUnregisterPush_Landroid_content_Context_Handler ()
		{
			if (cb_unregisterPush_Landroid_content_Context_ is null)
				cb_unregisterPush_Landroid_content_Context_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UnregisterPush_Landroid_content_Context_);
			return cb_unregisterPush_Landroid_content_Context_;
		}

		/// <summary>
		/// Entry called from Java. It wraps the receiver and the Context handle without taking
		/// ownership, because Java still owns both references, then dispatches to the managed
		/// UnregisterPush.
		/// </summary>
		static void n_UnregisterPush_Landroid_content_Context_ (nint jnienv, nint native__this, nint native_p0)
		{
			global::Com.Evvador.Android.Sdk.Pushnotification.IUnregistrableCTPushProvider __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Pushnotification.IUnregistrableCTPushProvider> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Android.Content.Context? p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.UnregisterPush (p0);
		}

#pragma warning disable 0169
		/// <summary>
		/// Method ID for unregisterPush, cached per instance after the first lookup; IntPtr.Zero
		/// means not yet resolved.
		/// </summary>
		IntPtr id_unregisterPush_Landroid_content_Context_;
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.pushnotification']/interface[@name='UnregistrableCTPushProvider']/method[@name='unregisterPush' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		public unsafe void UnregisterPush (global::Android.Content.Context? p0)
		{
			// The lookup uses class_ref, the object's concrete class, so the ID is resolved
			// against its actual Java type; later calls skip the lookup.
			if (id_unregisterPush_Landroid_content_Context_ == IntPtr.Zero)
				id_unregisterPush_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "unregisterPush", "(Landroid/content/Context;)V");
			// One JValue slot for the single Context argument; stack allocation avoids a heap
			// array on each call.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_unregisterPush_Landroid_content_Context_, __args);
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evvador.android.sdk.pushnotification']/class[@name='LaunchPendingIntentFactory']"
	[global::Android.Runtime.Register ("com/evvador/android/sdk/pushnotification/LaunchPendingIntentFactory", DoNotGenerateAcw=true)]
	public class LaunchPendingIntentFactory : global::Java.Lang.Object {
		/// <summary>
		/// Peer table for the Java class. Both static methods below reach Java through its
		/// StaticMethods, keyed by method name and signature.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/pushnotification/LaunchPendingIntentFactory", typeof (LaunchPendingIntentFactory));

		/// <summary>
		/// Hides the inherited class_ref with the handle of this Java class, as resolved by the
		/// peer table.
		/// </summary>
		internal static new nint class_ref {
			get => _members.JniPeerType.PeerReference.Handle;
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get => _members;
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			get => _members.JniPeerType.PeerReference.Handle;
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get => _members.ManagedPeerType;
		}

		[Register (".ctor", "()V", "")]
		public unsafe LaunchPendingIntentFactory ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java instance is already attached, so no second Java
			// object is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The start/finish pair receives GetType(), so a managed subclass can get an
				// instance of its own Java class. SetHandle takes ownership of the returned local
				// reference (TransferLocalRef) before FinishCreateInstance runs the Java
				// no-argument constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Wraps an existing Java object; transfer states who owns javaReference.
		/// </summary>
		protected LaunchPendingIntentFactory (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.pushnotification']/class[@name='LaunchPendingIntentFactory']/method[@name='getActivityIntent' and count(parameter)=2 and parameter[1][@type='android.os.Bundle'] and parameter[2][@type='android.content.Context']]"
		[Register ("getActivityIntent", "(Landroid/os/Bundle;Landroid/content/Context;)Landroid/app/PendingIntent;", "")]
		public static unsafe global::Android.App.PendingIntent? GetActivityIntent (global::Android.OS.Bundle? extras, global::Android.Content.Context? context)
		{
			try {
				 var __args = stackalloc JniArgumentValue [2];
				// Arguments go in JNI signature order, Bundle then Context; swapping them would
				// not match the signature in the lookup key.
				__args [0] = new JniArgumentValue (extras);
				__args [1] = new JniArgumentValue (context);
				// The key is the Java method name and JNI signature joined by a dot, and it must
				// match the Java declaration exactly for the method to be found.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getActivityIntent.(Landroid/os/Bundle;Landroid/content/Context;)Landroid/app/PendingIntent;", __args);
				// The wrapper takes ownership of the returned local reference (TransferLocalRef),
				// so nothing is left to delete here.
				return global::Java.Lang.Object.GetObject<global::Android.App.PendingIntent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// KeepAlive stops the managed wrappers, and the Java references they hold, from
				// being collected while the native call is still using their handles.
				global::System.GC.KeepAlive (extras);
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.pushnotification']/class[@name='LaunchPendingIntentFactory']/method[@name='getLaunchPendingIntent' and count(parameter)=2 and parameter[1][@type='android.os.Bundle'] and parameter[2][@type='android.content.Context']]"
		[Register ("getLaunchPendingIntent", "(Landroid/os/Bundle;Landroid/content/Context;)Landroid/app/PendingIntent;", "")]
		public static unsafe global::Android.App.PendingIntent? GetLaunchPendingIntent (global::Android.OS.Bundle? extras, global::Android.Content.Context? context)
		{
			// Same marshalling as GetActivityIntent; only the invoked Java method differs.
			try {
				 var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (extras);
				__args [1] = new JniArgumentValue (context);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getLaunchPendingIntent.(Landroid/os/Bundle;Landroid/content/Context;)Landroid/app/PendingIntent;", __args);
				return global::Java.Lang.Object.GetObject<global::Android.App.PendingIntent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (extras);
				global::System.GC.KeepAlive (context);
			}
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evvador.android.sdk.pushnotification']/class[@name='PushNotificationHandler']"
	[global::Android.Runtime.Register ("com/evvador/android/sdk/pushnotification/PushNotificationHandler", DoNotGenerateAcw=true)]
	public class PushNotificationHandler : global::Java.Lang.Object, global::Com.Evvador.Android.Sdk.Interfaces.IActionButtonClickHandler, global::Com.Evvador.Android.Sdk.Interfaces.INotificationHandler {
		/// <summary>
		/// Peer table for the handler class; it serves both the static calls and the virtual
		/// instance calls below.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/pushnotification/PushNotificationHandler", typeof (PushNotificationHandler));

		internal static new nint class_ref {
			get => _members.JniPeerType.PeerReference.Handle;
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get => _members;
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			get => _members.JniPeerType.PeerReference.Handle;
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get => _members.ManagedPeerType;
		}

		/// <summary>
		/// Only constructor: managed instances wrap existing Java objects or come from subclasses
		/// that pass a handle through.
		/// </summary>
		protected PushNotificationHandler (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.pushnotification']/class[@name='PushNotificationHandler']/method[@name='getPushNotificationHandler' and count(parameter)=0]"
		[Register ("getPushNotificationHandler", "()Lcom/evvador/android/sdk/interfaces/NotificationHandler;", "")]
		public static unsafe global::Com.Evvador.Android.Sdk.Interfaces.INotificationHandler GetPushNotificationHandler ()
		{
			try {
				// No arguments, so null stands in for the argument array.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getPushNotificationHandler.()Lcom/evvador/android/sdk/interfaces/NotificationHandler;", null);
				// The result is typed as the NotificationHandler interface, and GetObject picks or
				// builds a matching managed peer that takes ownership of the local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Interfaces.INotificationHandler> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.pushnotification']/class[@name='PushNotificationHandler']/method[@name='isForPushTemplates' and count(parameter)=1 and parameter[1][@type='android.os.Bundle']]"
		[Register ("isForPushTemplates", "(Landroid/os/Bundle;)Z", "")]
		public static unsafe bool IsForPushTemplates (global::Android.OS.Bundle? extras)
		{
			try {
				 var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (extras);
				// The Java boolean is returned as is, so no result reference needs releasing; only
				// extras is kept alive.
				var __rm = _members.StaticMethods.InvokeBooleanMethod ("isForPushTemplates.(Landroid/os/Bundle;)Z", __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (extras);
			}
		}

		/// <summary>
		/// Cached callback for onActionButtonClick. The Register attribute on OnActionButtonClick
		/// names the getter below, which lets the runtime fetch it when a managed subclass
		/// overrides the method.
		/// </summary>
		static Delegate? cb_onActionButtonClick_Landroid_content_Context_Landroid_os_Bundle_I;
#pragma warning disable 0169
		static Delegate GetOnActionButtonClick_Landroid_content_Context_Landroid_os_Bundle_IHandler ()
		{
			if (cb_onActionButtonClick_Landroid_content_Context_Landroid_os_Bundle_I is null)
				cb_onActionButtonClick_Landroid_content_Context_Landroid_os_Bundle_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLI_Z) n_OnActionButtonClick_Landroid_content_Context_Landroid_os_Bundle_I);
			return cb_onActionButtonClick_Landroid_content_Context_Landroid_os_Bundle_I;
		}

		/// <summary>
		/// Entry used when Java calls onActionButtonClick on an object whose managed type overrides
		/// it. Receiver, Context and Bundle are wrapped without ownership, notificationId passes
		/// through unchanged, and the override's boolean goes back to Java.
		/// </summary>
		static bool n_OnActionButtonClick_Landroid_content_Context_Landroid_os_Bundle_I (IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_extras, int notificationId)
		{
			global::Com.Evvador.Android.Sdk.Pushnotification.PushNotificationHandler __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Pushnotification.PushNotificationHandler> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Android.Content.Context? context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Android.OS.Bundle? extras = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_extras, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.OnActionButtonClick (context, extras, notificationId);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.pushnotification']/class[@name='PushNotificationHandler']/method[@name='onActionButtonClick' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.os.Bundle'] and parameter[3][@type='int']]"
		[Register ("onActionButtonClick", "(Landroid/content/Context;Landroid/os/Bundle;I)Z", "GetOnActionButtonClick_Landroid_content_Context_Landroid_os_Bundle_IHandler")]
		public virtual unsafe bool OnActionButtonClick (global::Android.Content.Context? context, global::Android.OS.Bundle? extras, int notificationId)
		{
			try {
				 var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (context);
				__args [1] = new JniArgumentValue (extras);
				// The int travels by value; only the two object arguments need KeepAlive below.
				__args [2] = new JniArgumentValue (notificationId);
				// When the runtime type is the bound class itself the call dispatches virtually.
				// For a managed subclass the Java implementation is called non-virtually, so an
				// override that calls base does not loop back into itself.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("onActionButtonClick.(Landroid/content/Context;Landroid/os/Bundle;I)Z", this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (extras);
			}
		}

		/// <summary>
		/// Cached callback for onMessageReceived, fetched through the getter that the Register
		/// attribute on OnMessageReceived names.
		/// </summary>
		static Delegate? cb_onMessageReceived_Landroid_content_Context_Landroid_os_Bundle_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetOnMessageReceived_Landroid_content_Context_Landroid_os_Bundle_Ljava_lang_String_Handler ()
		{
			if (cb_onMessageReceived_Landroid_content_Context_Landroid_os_Bundle_Ljava_lang_String_ is null)
				cb_onMessageReceived_Landroid_content_Context_Landroid_os_Bundle_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_Z) n_OnMessageReceived_Landroid_content_Context_Landroid_os_Bundle_Ljava_lang_String_);
			return cb_onMessageReceived_Landroid_content_Context_Landroid_os_Bundle_Ljava_lang_String_;
		}

		/// <summary>
		/// The pushType jstring is copied into a .NET string; the Java string stays owned by the
		/// caller, so no reference is deleted here.
		/// </summary>
		static bool n_OnMessageReceived_Landroid_content_Context_Landroid_os_Bundle_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_applicationContext, IntPtr native_message, IntPtr native_pushType)
		{
			global::Com.Evvador.Android.Sdk.Pushnotification.PushNotificationHandler __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Pushnotification.PushNotificationHandler> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Android.Content.Context? applicationContext = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_applicationContext, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Android.OS.Bundle? message = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_message, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string? pushType = JNIEnv.GetString (native_pushType, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.OnMessageReceived (applicationContext, message, pushType);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.pushnotification']/class[@name='PushNotificationHandler']/method[@name='onMessageReceived' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.os.Bundle'] and parameter[3][@type='java.lang.String']]"
		[Register ("onMessageReceived", "(Landroid/content/Context;Landroid/os/Bundle;Ljava/lang/String;)Z", "GetOnMessageReceived_Landroid_content_Context_Landroid_os_Bundle_Ljava_lang_String_Handler")]
		public virtual unsafe bool OnMessageReceived (global::Android.Content.Context? applicationContext, global::Android.OS.Bundle? message, string? pushType)
		{
			// The Java string for pushType is created before the try, so the finally releases its
			// local reference on every path, including when the Java call throws.
			IntPtr native_pushType = JNIEnv.NewString (pushType);
			try {
				 var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (applicationContext);
				__args [1] = new JniArgumentValue (message);
				// The raw string handle is passed, not the .NET string; it stays valid until the
				// finally deletes it.
				__args [2] = new JniArgumentValue (native_pushType);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("onMessageReceived.(Landroid/content/Context;Landroid/os/Bundle;Ljava/lang/String;)Z", this, __args);
				return __rm;
			} finally {
				// Deleting the string's local reference keeps repeated calls on a long-lived
				// native thread from piling up local references.
				JNIEnv.DeleteLocalRef (native_pushType);
				global::System.GC.KeepAlive (applicationContext);
				global::System.GC.KeepAlive (message);
			}
		}

		/// <summary>
		/// Cached callback for onNewToken, fetched through the getter that the Register attribute
		/// on OnNewToken names.
		/// </summary>
		static Delegate? cb_onNewToken_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetOnNewToken_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_onNewToken_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_ is null)
				cb_onNewToken_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_Z) n_OnNewToken_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_);
			return cb_onNewToken_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Both jstrings, token then pushType, are copied into .NET strings before the managed
		/// override runs, and Java keeps ownership of the originals.
		/// </summary>
		static bool n_OnNewToken_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_applicationContext, IntPtr native_token, IntPtr native_pushType)
		{
			global::Com.Evvador.Android.Sdk.Pushnotification.PushNotificationHandler __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Pushnotification.PushNotificationHandler> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Android.Content.Context? applicationContext = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_applicationContext, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string? token = JNIEnv.GetString (native_token, JniHandleOwnership.DoNotTransfer);
			string? pushType = JNIEnv.GetString (native_pushType, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.OnNewToken (applicationContext, token, pushType);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.pushnotification']/class[@name='PushNotificationHandler']/method[@name='onNewToken' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register ("onNewToken", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)Z", "GetOnNewToken_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe bool OnNewToken (global::Android.Content.Context? applicationContext, string? token, string? pushType)
		{
			// Both strings become local references before the try, so the finally can release each
			// one; they are passed in signature order, token then pushType.
			IntPtr native_token = JNIEnv.NewString (token);
			IntPtr native_pushType = JNIEnv.NewString (pushType);
			try {
				 var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (applicationContext);
				__args [1] = new JniArgumentValue (native_token);
				__args [2] = new JniArgumentValue (native_pushType);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("onNewToken.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)Z", this, __args);
				return __rm;
			} finally {
				// Frees both string references; applicationContext is a managed wrapper, so it
				// only needs KeepAlive instead.
				JNIEnv.DeleteLocalRef (native_token);
				JNIEnv.DeleteLocalRef (native_pushType);
				global::System.GC.KeepAlive (applicationContext);
			}
		}

	}
}
#pragma warning restore 1591
