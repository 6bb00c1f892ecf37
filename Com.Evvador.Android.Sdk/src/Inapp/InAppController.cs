/*
 * Wraps a Java in-app controller object so managed code can build it, call its methods and
 * override them, with each call passed across JNI to the Java instance. Each public virtual method
 * packs its arguments into a JniArgumentValue buffer and invokes the Java method through the
 * shared _members table. Each one is paired with a static n_ entry point and a cached delegate
 * getter, named in its Register attribute, so Java calls on a managed subclass reach the managed
 * override. The nested InAppState wraps a Java enum with three constants, and
 * NotificationPrepareRunnable wraps an existing Java Runnable whose Run goes straight back to
 * Java.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;
using Com.Evvador.Android.Sdk.Inapp;
using Android.Content;
using Com.Evvador.Android.Sdk.Task;
using Android.OS;
using Android.App;
using Bundle = Android.OS.Bundle;
using Com.Evvador.Android.Sdk;

namespace Com.Evvador.Android.Sdk.Inapp
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evvador.android.sdk.inapp']/class[@name='InAppController']"
	[global::Android.Runtime.Register ("com/evvador/android/sdk/inapp/InAppController", DoNotGenerateAcw=true)]
	public class InAppController : global::Java.Lang.Object, global::Com.Evvador.Android.Sdk.Inapp.IInAppListener
	{
		/// <summary>
		/// Member lookup table bound to the JNI class name and this managed type. Every method,
		/// constructor and field access below goes through it, so a wrong class name or signature
		/// string fails only when that member is first used.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/inapp/InAppController", typeof (global::Com.Evvador.Android.Sdk.Inapp.InAppController));

		/// <summary>
		/// Raw JNI handle of the Java class, read from the same _members table that resolves the
		/// method IDs.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object this class's lookup table, so calls made through base
		/// members resolve against this Java class rather than a parent.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// JNI class handle the runtime compares against when it decides how to dispatch a call on
		/// this type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type paired with ThresholdClass, used by the runtime to tell whether an instance
		/// is exactly this type or a managed subclass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this wrapper takes over
		/// the given reference or only borrows it. The runtime uses it when a Java reference of
		/// this class comes back to managed code.
		/// </summary>
		protected InAppController (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.evvador.android.sdk.inapp']/class[@name='InAppController']/constructor[@name='InAppController' and count(parameter)=7 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.evvador.android.sdk.EvvaDorInstanceConfig'] and parameter[3][@type='com.evvador.android.sdk.task.MainLooperHandler'] and parameter[4][@type='com.evvador.android.sdk.ControllerManager'] and parameter[5][@type='com.evvador.android.sdk.BaseCallbackManager'] and parameter[6][@type='com.evvador.android.sdk.AnalyticsManager'] and parameter[7][@type='com.evvador.android.sdk.CoreMetaData']]"
		[Register (".ctor", "(Landroid/content/Context;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/task/MainLooperHandler;Lcom/evvador/android/sdk/ControllerManager;Lcom/evvador/android/sdk/BaseCallbackManager;Lcom/evvador/android/sdk/AnalyticsManager;Lcom/evvador/android/sdk/CoreMetaData;)V", "")]
		public unsafe InAppController (global::Android.Content.Context context, global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig config, global::Com.Evvador.Android.Sdk.Task.MainLooperHandler mainLooperHandler, global::Com.Evvador.Android.Sdk.ControllerManager controllerManager, global::Com.Evvador.Android.Sdk.BaseCallbackManager callbackManager, global::Com.Evvador.Android.Sdk.AnalyticsManager analyticsManager, global::Com.Evvador.Android.Sdk.CoreMetaData coreMetaData) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when the Java side built this object first and is now
			// activating the managed peer; creating a second Java instance would orphan the first,
			// so the constructor stops here.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// One slot per Java constructor parameter, in the order of the signature string;
				// stackalloc keeps the buffer off the heap for the length of the call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [7];
				// A null managed argument becomes IntPtr.Zero, which Java receives as null; the
				// same mapping holds for all seven arguments.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((config == null) ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
				__args [2] = new JniArgumentValue ((mainLooperHandler == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mainLooperHandler).Handle);
				__args [3] = new JniArgumentValue ((controllerManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) controllerManager).Handle);
				__args [4] = new JniArgumentValue ((callbackManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callbackManager).Handle);
				__args [5] = new JniArgumentValue ((analyticsManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) analyticsManager).Handle);
				__args [6] = new JniArgumentValue ((coreMetaData == null) ? IntPtr.Zero : ((global::Java.Lang.Object) coreMetaData).Handle);
				// GetType() is passed so that for a managed subclass the matching Java subclass is
				// created instead of this exact class; the returned value is a local reference to
				// the new object.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/task/MainLooperHandler;Lcom/evvador/android/sdk/ControllerManager;Lcom/evvador/android/sdk/BaseCallbackManager;Lcom/evvador/android/sdk/AnalyticsManager;Lcom/evvador/android/sdk/CoreMetaData;)V", GetType (), __args);
				// TransferLocalRef makes this wrapper own the local reference from
				// StartCreateInstance and turn it into its own lasting handle, so it must run
				// before FinishCreateInstance, which needs this object's handle.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction with the same signature and arguments, running the Java
				// constructor if StartCreateInstance only allocated the object.
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Lcom/evvador/android/sdk/task/MainLooperHandler;Lcom/evvador/android/sdk/ControllerManager;Lcom/evvador/android/sdk/BaseCallbackManager;Lcom/evvador/android/sdk/AnalyticsManager;Lcom/evvador/android/sdk/CoreMetaData;)V", this, __args);
			} finally {
				// The managed wrappers must stay reachable until the JNI call returns; if one were
				// collected earlier, its Java reference could be released while the constructor
				// still used it.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (config);
				global::System.GC.KeepAlive (mainLooperHandler);
				global::System.GC.KeepAlive (controllerManager);
				global::System.GC.KeepAlive (callbackManager);
				global::System.GC.KeepAlive (analyticsManager);
				global::System.GC.KeepAlive (coreMetaData);
			}
		}
		
		/// <summary>
		/// Cached delegate for the Java-to-managed entry point; null until the handler getter below
		/// first runs, then reused for every later registration.
		/// </summary>
		static Delegate? cb_checkExistingInAppNotifications_Landroid_app_Activity_;
#pragma warning disable 0169
		/// <summary>
		/// Named as the connector in the Register attribute of CheckExistingInAppNotifications; the
		/// runtime calls it when it binds the Java native method of a managed subclass to
		/// n_CheckExistingInAppNotifications_Landroid_app_Activity_.
		/// </summary>
		static Delegate GetCheckExistingInAppNotifications_Landroid_app_Activity_Handler ()
		{
			// Created lazily so the JNI marshalling wrapper is only built if some managed subclass
			// actually needs the callback.
			if (cb_checkExistingInAppNotifications_Landroid_app_Activity_ is null)
				cb_checkExistingInAppNotifications_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_CheckExistingInAppNotifications_Landroid_app_Activity_);
			return cb_checkExistingInAppNotifications_Landroid_app_Activity_;
		}

		/// <summary>
		/// Entry point called from Java with the JNI environment, the Java this and the activity
		/// reference. It finds the managed peer and forwards to the virtual method, so a managed
		/// override runs.
		/// </summary>
		static void n_CheckExistingInAppNotifications_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_activity)
		{
			// DoNotTransfer because the references belong to the Java caller's frame; the wrapper
			// must not delete them.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Inapp.InAppController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A null Java activity comes through here as a null managed reference.
			var activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer)!;
			__this.CheckExistingInAppNotifications (activity);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inapp']/class[@name='InAppController']/method[@name='checkExistingInAppNotifications' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[Register ("checkExistingInAppNotifications", "(Landroid/app/Activity;)V", "GetCheckExistingInAppNotifications_Landroid_app_Activity_Handler")]
		public unsafe virtual void CheckExistingInAppNotifications (global::Android.App.Activity? activity)
		{
			// Calls the Java method on this instance. InvokeVirtualVoidMethod dispatches virtually
			// when the instance is exactly this type, and non-virtually to this class's Java
			// method for a managed subclass, so an override that calls base does not loop back
			// into itself.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("checkExistingInAppNotifications.(Landroid/app/Activity;)V", this, __args);
			} finally {
				// Keeps the activity wrapper alive until the Java call has used its handle.
				global::System.GC.KeepAlive (activity);
			}
		}
		
		static Delegate? cb_checkPendingInAppNotifications_Landroid_app_Activity_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for CheckPendingInAppNotifications; it builds the delegate once and reuses it,
		/// as the getter above does.
		/// </summary>
		static Delegate GetCheckPendingInAppNotifications_Landroid_app_Activity_Handler ()
		{
			if (cb_checkPendingInAppNotifications_Landroid_app_Activity_ is null)
				cb_checkPendingInAppNotifications_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_CheckPendingInAppNotifications_Landroid_app_Activity_);
			return cb_checkPendingInAppNotifications_Landroid_app_Activity_;
		}

		/// <summary>
		/// Java-to-managed entry point for checkPendingInAppNotifications; it maps both references
		/// without taking ownership, then calls the virtual method.
		/// </summary>
		static void n_CheckPendingInAppNotifications_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_activity)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Inapp.InAppController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer)!;
			__this.CheckPendingInAppNotifications (activity);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inapp']/class[@name='InAppController']/method[@name='checkPendingInAppNotifications' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[Register ("checkPendingInAppNotifications", "(Landroid/app/Activity;)V", "GetCheckPendingInAppNotifications_Landroid_app_Activity_Handler")]
		public unsafe virtual void CheckPendingInAppNotifications (global::Android.App.Activity? activity)
		{
			// Same marshalling as CheckExistingInAppNotifications: a one-slot buffer, null mapped
			// to IntPtr.Zero, then a virtual or non-virtual call picked by the runtime type of
			// this object.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("checkPendingInAppNotifications.(Landroid/app/Activity;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (activity);
			}
		}
		
		static Delegate? cb_discardInApps;
#pragma warning disable 0169
		/// <summary>
		/// Connector for DiscardInApps; the delegate type takes only the environment and this
		/// pointers because the Java method has no parameters.
		/// </summary>
		static Delegate GetDiscardInAppsHandler ()
		{
			if (cb_discardInApps is null)
				cb_discardInApps = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_DiscardInApps);
			return cb_discardInApps;
		}

		/// <summary>
		/// Entry point for a Java discardInApps call on a managed subclass; it only resolves the
		/// peer and forwards.
		/// </summary>
		static void n_DiscardInApps (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Inapp.InAppController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.DiscardInApps ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inapp']/class[@name='InAppController']/method[@name='discardInApps' and count(parameter)=0]"
		[Register ("discardInApps", "()V", "GetDiscardInAppsHandler")]
		public unsafe virtual void DiscardInApps ()
		{
			try {
				// With no arguments a null buffer is passed instead of an empty stackalloc, and
				// the finally block has nothing to keep alive.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("discardInApps.()V", this, null);
			} finally {
			}
		}
		
		/// <summary>
		/// Cached delegate for the three-argument click callback; it is filled once by the getter
		/// below.
		/// </summary>
		static Delegate? cb_inAppNotificationDidClick_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_Ljava_util_HashMap_;
#pragma warning disable 0169
		static Delegate GetInAppNotificationDidClick_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_Ljava_util_HashMap_Handler ()
		{
			if (cb_inAppNotificationDidClick_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_Ljava_util_HashMap_ is null)
				cb_inAppNotificationDidClick_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_Ljava_util_HashMap_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_InAppNotificationDidClick_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_Ljava_util_HashMap_);
			return cb_inAppNotificationDidClick_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_Ljava_util_HashMap_;
		}

		/// <summary>
		/// Entry point for inAppNotificationDidClick; it takes three object references after the
		/// environment and this pointers, in the order of the Java signature.
		/// </summary>
		static void n_InAppNotificationDidClick_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_Ljava_util_HashMap_ (IntPtr jnienv, IntPtr native__this, IntPtr native_inAppNotification, IntPtr native_formData, IntPtr native_keyValueMap)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Inapp.InAppController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var inAppNotification = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Inapp.CTInAppNotification> (native_inAppNotification, JniHandleOwnership.DoNotTransfer)!;
			var formData = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_formData, JniHandleOwnership.DoNotTransfer)!;
			// The Java HashMap is exposed as a JavaDictionary view through FromJniHandle instead
			// of GetObject, so the managed override receives an IDictionary of string keys and
			// string values.
			var keyValueMap = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (native_keyValueMap, JniHandleOwnership.DoNotTransfer)!;
			__this.InAppNotificationDidClick (inAppNotification, formData, keyValueMap);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inapp']/class[@name='InAppController']/method[@name='inAppNotificationDidClick' and count(parameter)=3 and parameter[1][@type='com.evvador.android.sdk.inapp.CTInAppNotification'] and parameter[2][@type='android.os.Bundle'] and parameter[3][@type='java.util.HashMap']]"
		[Register ("inAppNotificationDidClick", "(Lcom/evvador/android/sdk/inapp/CTInAppNotification;Landroid/os/Bundle;Ljava/util/HashMap;)V", "GetInAppNotificationDidClick_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_Ljava_util_HashMap_Handler")]
		public unsafe virtual void InAppNotificationDidClick (global::Com.Evvador.Android.Sdk.Inapp.CTInAppNotification? inAppNotification, global::Android.OS.Bundle? formData, global::System.Collections.Generic.IDictionary<string, string>? keyValueMap)
		{
			// Turns the managed dictionary into a local JNI reference to a Java map before the
			// call; this method owns that reference and must free it.
			IntPtr native_keyValueMap = JavaDictionary<string, string>.ToLocalJniHandle (keyValueMap);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((inAppNotification == null) ? IntPtr.Zero : ((global::Java.Lang.Object) inAppNotification).Handle);
				__args [1] = new JniArgumentValue ((formData == null) ? IntPtr.Zero : ((global::Java.Lang.Object) formData).Handle);
				// Unlike the other arguments, this slot holds the converted map handle rather than
				// a wrapper's Handle, so it has no separate null check here.
				__args [2] = new JniArgumentValue (native_keyValueMap);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("inAppNotificationDidClick.(Lcom/evvador/android/sdk/inapp/CTInAppNotification;Landroid/os/Bundle;Ljava/util/HashMap;)V", this, __args);
			} finally {
				// Deletes the local map reference in the finally block so it is freed even if the
				// Java call throws; otherwise repeated clicks from a long-running thread would use
				// up the local reference table.
				JNIEnv.DeleteLocalRef (native_keyValueMap);
				global::System.GC.KeepAlive (inAppNotification);
				global::System.GC.KeepAlive (formData);
				global::System.GC.KeepAlive (keyValueMap);
			}
		}
		
		/// <summary>
		/// Cached delegate for the dismiss callback, filled once by the getter below.
		/// </summary>
		static Delegate? cb_inAppNotificationDidDismiss_Landroid_content_Context_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_;
#pragma warning disable 0169
		static Delegate GetInAppNotificationDidDismiss_Landroid_content_Context_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_Handler ()
		{
			if (cb_inAppNotificationDidDismiss_Landroid_content_Context_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_ is null)
				cb_inAppNotificationDidDismiss_Landroid_content_Context_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_InAppNotificationDidDismiss_Landroid_content_Context_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_);
			return cb_inAppNotificationDidDismiss_Landroid_content_Context_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_;
		}

		/// <summary>
		/// Entry point for inAppNotificationDidDismiss; it maps context, notification and form
		/// bundle in signature order and forwards them to the virtual method.
		/// </summary>
		static void n_InAppNotificationDidDismiss_Landroid_content_Context_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_inAppNotification, IntPtr native_formData)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Inapp.InAppController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
			var inAppNotification = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Inapp.CTInAppNotification> (native_inAppNotification, JniHandleOwnership.DoNotTransfer)!;
			var formData = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_formData, JniHandleOwnership.DoNotTransfer)!;
			__this.InAppNotificationDidDismiss (context, inAppNotification, formData);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inapp']/class[@name='InAppController']/method[@name='inAppNotificationDidDismiss' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.evvador.android.sdk.inapp.CTInAppNotification'] and parameter[3][@type='android.os.Bundle']]"
		[Register ("inAppNotificationDidDismiss", "(Landroid/content/Context;Lcom/evvador/android/sdk/inapp/CTInAppNotification;Landroid/os/Bundle;)V", "GetInAppNotificationDidDismiss_Landroid_content_Context_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_Handler")]
		public unsafe virtual void InAppNotificationDidDismiss (global::Android.Content.Context? context, global::Com.Evvador.Android.Sdk.Inapp.CTInAppNotification? inAppNotification, global::Android.OS.Bundle? formData)
		{
			// Passes context, notification and bundle in the order of the Java signature; swapping
			// two slots would hand Java an object of the wrong type.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((inAppNotification == null) ? IntPtr.Zero : ((global::Java.Lang.Object) inAppNotification).Handle);
				__args [2] = new JniArgumentValue ((formData == null) ? IntPtr.Zero : ((global::Java.Lang.Object) formData).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("inAppNotificationDidDismiss.(Landroid/content/Context;Lcom/evvador/android/sdk/inapp/CTInAppNotification;Landroid/os/Bundle;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (inAppNotification);
				global::System.GC.KeepAlive (formData);
			}
		}
		
		/// <summary>
		/// Cached delegate for the show callback; the two-reference delegate type matches the
		/// notification and bundle parameters.
		/// </summary>
		static Delegate? cb_inAppNotificationDidShow_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_;
#pragma warning disable 0169
		static Delegate GetInAppNotificationDidShow_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_Handler ()
		{
			if (cb_inAppNotificationDidShow_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_ is null)
				cb_inAppNotificationDidShow_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_InAppNotificationDidShow_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_);
			return cb_inAppNotificationDidShow_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_;
		}

		/// <summary>
		/// Entry point for inAppNotificationDidShow; it borrows both references and calls the
		/// managed method.
		/// </summary>
		static void n_InAppNotificationDidShow_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_inAppNotification, IntPtr native_formData)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Inapp.InAppController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var inAppNotification = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Inapp.CTInAppNotification> (native_inAppNotification, JniHandleOwnership.DoNotTransfer)!;
			var formData = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_formData, JniHandleOwnership.DoNotTransfer)!;
			__this.InAppNotificationDidShow (inAppNotification, formData);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inapp']/class[@name='InAppController']/method[@name='inAppNotificationDidShow' and count(parameter)=2 and parameter[1][@type='com.evvador.android.sdk.inapp.CTInAppNotification'] and parameter[2][@type='android.os.Bundle']]"
		[Register ("inAppNotificationDidShow", "(Lcom/evvador/android/sdk/inapp/CTInAppNotification;Landroid/os/Bundle;)V", "GetInAppNotificationDidShow_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Landroid_os_Bundle_Handler")]
		public unsafe virtual void InAppNotificationDidShow (global::Com.Evvador.Android.Sdk.Inapp.CTInAppNotification? inAppNotification, global::Android.OS.Bundle? formData)
		{
			// Two-slot buffer in signature order, notification then bundle; both wrappers are kept
			// alive in finally.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((inAppNotification == null) ? IntPtr.Zero : ((global::Java.Lang.Object) inAppNotification).Handle);
				__args [1] = new JniArgumentValue ((formData == null) ? IntPtr.Zero : ((global::Java.Lang.Object) formData).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("inAppNotificationDidShow.(Lcom/evvador/android/sdk/inapp/CTInAppNotification;Landroid/os/Bundle;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (inAppNotification);
				global::System.GC.KeepAlive (formData);
			}
		}
		
		/// <summary>
		/// Cached delegate for the ready callback, filled once by the getter below.
		/// </summary>
		static Delegate? cb_notificationReady_Lcom_evvador_android_sdk_inapp_CTInAppNotification_;
#pragma warning disable 0169
		static Delegate GetNotificationReady_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Handler ()
		{
			if (cb_notificationReady_Lcom_evvador_android_sdk_inapp_CTInAppNotification_ is null)
				cb_notificationReady_Lcom_evvador_android_sdk_inapp_CTInAppNotification_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_NotificationReady_Lcom_evvador_android_sdk_inapp_CTInAppNotification_);
			return cb_notificationReady_Lcom_evvador_android_sdk_inapp_CTInAppNotification_;
		}

		/// <summary>
		/// Entry point for notificationReady; it maps the single notification reference and
		/// forwards it to the virtual method.
		/// </summary>
		static void n_NotificationReady_Lcom_evvador_android_sdk_inapp_CTInAppNotification_ (IntPtr jnienv, IntPtr native__this, IntPtr native_inAppNotification)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Inapp.InAppController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var inAppNotification = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Inapp.CTInAppNotification> (native_inAppNotification, JniHandleOwnership.DoNotTransfer)!;
			__this.NotificationReady (inAppNotification);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inapp']/class[@name='InAppController']/method[@name='notificationReady' and count(parameter)=1 and parameter[1][@type='com.evvador.android.sdk.inapp.CTInAppNotification']]"
		[Register ("notificationReady", "(Lcom/evvador/android/sdk/inapp/CTInAppNotification;)V", "GetNotificationReady_Lcom_evvador_android_sdk_inapp_CTInAppNotification_Handler")]
		public unsafe virtual void NotificationReady (global::Com.Evvador.Android.Sdk.Inapp.CTInAppNotification? inAppNotification)
		{
			// Passes the notification handle, or Java null, to notificationReady and keeps the
			// wrapper reachable until the call ends.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((inAppNotification == null) ? IntPtr.Zero : ((global::Java.Lang.Object) inAppNotification).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("notificationReady.(Lcom/evvador/android/sdk/inapp/CTInAppNotification;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (inAppNotification);
			}
		}
		
		static Delegate? cb_resumeInApps;
#pragma warning disable 0169
		/// <summary>
		/// Connector for ResumeInApps, built once with the parameterless delegate type.
		/// </summary>
		static Delegate GetResumeInAppsHandler ()
		{
			if (cb_resumeInApps is null)
				cb_resumeInApps = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ResumeInApps);
			return cb_resumeInApps;
		}

		/// <summary>
		/// Entry point for a Java resumeInApps call; it forwards to the managed virtual method.
		/// </summary>
		static void n_ResumeInApps (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Inapp.InAppController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ResumeInApps ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inapp']/class[@name='InAppController']/method[@name='resumeInApps' and count(parameter)=0]"
		[Register ("resumeInApps", "()V", "GetResumeInAppsHandler")]
		public unsafe virtual void ResumeInApps ()
		{
			// No arguments, so a null buffer is passed; dispatch follows the same virtual or
			// non-virtual rule as the other methods.
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("resumeInApps.()V", this, null);
			} finally {
			}
		}
		
		static Delegate? cb_showNotificationIfAvailable_Landroid_content_Context_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for ShowNotificationIfAvailable, built lazily and then reused.
		/// </summary>
		static Delegate GetShowNotificationIfAvailable_Landroid_content_Context_Handler ()
		{
			if (cb_showNotificationIfAvailable_Landroid_content_Context_ is null)
				cb_showNotificationIfAvailable_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_ShowNotificationIfAvailable_Landroid_content_Context_);
			return cb_showNotificationIfAvailable_Landroid_content_Context_;
		}

		/// <summary>
		/// Entry point for showNotificationIfAvailable; it borrows the context reference and calls
		/// the managed method.
		/// </summary>
		static void n_ShowNotificationIfAvailable_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Inapp.InAppController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
			__this.ShowNotificationIfAvailable (context);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inapp']/class[@name='InAppController']/method[@name='showNotificationIfAvailable' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("showNotificationIfAvailable", "(Landroid/content/Context;)V", "GetShowNotificationIfAvailable_Landroid_content_Context_Handler")]
		public unsafe virtual void ShowNotificationIfAvailable (global::Android.Content.Context? context)
		{
			// Passes the context handle, or Java null, and keeps the context wrapper alive until
			// Java returns.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("showNotificationIfAvailable.(Landroid/content/Context;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}
		
		static Delegate? cb_suspendInApps;
#pragma warning disable 0169
		/// <summary>
		/// Connector for SuspendInApps, built once with the parameterless delegate type.
		/// </summary>
		static Delegate GetSuspendInAppsHandler ()
		{
			if (cb_suspendInApps is null)
				cb_suspendInApps = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_SuspendInApps);
			return cb_suspendInApps;
		}

		/// <summary>
		/// Entry point for a Java suspendInApps call; it forwards to the managed virtual method.
		/// </summary>
		static void n_SuspendInApps (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Inapp.InAppController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SuspendInApps ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inapp']/class[@name='InAppController']/method[@name='suspendInApps' and count(parameter)=0]"
		[Register ("suspendInApps", "()V", "GetSuspendInAppsHandler")]
		public unsafe virtual void SuspendInApps ()
		{
			// No arguments, so a null buffer is passed to the Java suspendInApps call.
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("suspendInApps.()V", this, null);
			} finally {
			}
		}
		
		// Metadata.xml XPath class reference: path="/api/package[@name='com.evvador.android.sdk.inapp']/class[@name='InAppController.InAppState']"
		[global::Android.Runtime.Register ("com/evvador/android/sdk/inapp/InAppController$InAppState", DoNotGenerateAcw=true)]
		public sealed class InAppState : global::Java.Lang.Enum {
			
			// Metadata.xml XPath field reference: path="/api/package[@name='com.evvador.android.sdk.inapp']/class[@name='InAppController.InAppState']/field[@name='DISCARDED']"
			[Register ("DISCARDED")]
			public static global::Com.Evvador.Android.Sdk.Inapp.InAppController.InAppState Discarded {
				// Each read fetches the static DISCARDED field from Java again; TransferLocalRef
				// lets the returned wrapper take over the local reference that the field read
				// produced.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Inapp.InAppController.InAppState>(_members.StaticFields.GetObjectValue ("DISCARDED.Lcom/evvador/android/sdk/inapp/InAppController$InAppState;").Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}
			
			// Metadata.xml XPath field reference: path="/api/package[@name='com.evvador.android.sdk.inapp']/class[@name='InAppController.InAppState']/field[@name='RESUMED']"
			[Register ("RESUMED")]
			public static global::Com.Evvador.Android.Sdk.Inapp.InAppController.InAppState Resumed {
				// Reads the static RESUMED field on each access, with the same ownership handling
				// as Discarded.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Inapp.InAppController.InAppState>(_members.StaticFields.GetObjectValue ("RESUMED.Lcom/evvador/android/sdk/inapp/InAppController$InAppState;").Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}
			
			// Metadata.xml XPath field reference: path="/api/package[@name='com.evvador.android.sdk.inapp']/class[@name='InAppController.InAppState']/field[@name='SUSPENDED']"
			[Register ("SUSPENDED")]
			public static global::Com.Evvador.Android.Sdk.Inapp.InAppController.InAppState Suspended {
				// Reads the static SUSPENDED field on each access, with the same ownership
				// handling as Discarded.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Inapp.InAppController.InAppState>(_members.StaticFields.GetObjectValue ("SUSPENDED.Lcom/evvador/android/sdk/inapp/InAppController$InAppState;").Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}
			
			/// <summary>
			/// JNI class handle of the nested Java enum class, from the enum's own lookup table
			/// rather than the outer class's.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points the base class at the enum's lookup table, so base members resolve against
			/// the nested Java class.
			/// </summary>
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
			/// Internal, so outside code cannot create enum values; wrappers only come from the
			/// static properties, ValueOf or Values.
			/// </summary>
			internal InAppState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inapp']/class[@name='InAppController.InAppState']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Ljava/lang/Enum;", "")]
			public static unsafe global::Java.Lang.Enum ValueOf (string name)
			{
				// Converts the managed name to a local Java string; the finally block deletes it
				// whether or not valueOf throws.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// The bound signature returns java.lang.Enum, so the result comes back typed
					// as Enum and a caller needs a cast to use it as InAppState; a name that
					// matches no constant makes the Java method throw.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Ljava/lang/Enum;", __args);
					// TransferLocalRef hands the local result reference to the returned wrapper.
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Enum> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					// Frees the string reference only after the call; deleting it earlier would
					// pass Java a dangling reference.
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inapp']/class[@name='InAppController.InAppState']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/evvador/android/sdk/inapp/InAppController$InAppState;", "")]
			public static unsafe global::Com.Evvador.Android.Sdk.Inapp.InAppController.InAppState[]? Values ()
			{
				try {
					// Calls the static values method with no arguments, so the buffer is null.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/evvador/android/sdk/inapp/InAppController$InAppState;", null);
					// GetArray builds a managed array of InAppState wrappers from the Java array
					// and takes over its local reference; the order is the one the Java method
					// returns.
					return (global::Com.Evvador.Android.Sdk.Inapp.InAppController.InAppState[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Evvador.Android.Sdk.Inapp.InAppController.InAppState));
				} finally {
				}
			}

			/// <summary>
			/// Lookup table for the nested enum class. It is declared after its first use in the
			/// source, but as a static initializer it is set before any member of the type runs.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/inapp/InAppController$InAppState", typeof (global::Com.Evvador.Android.Sdk.Inapp.InAppController.InAppState));
			
		}
		
		// Metadata.xml XPath class reference: path="/api/package[@name='com.evvador.android.sdk.inapp']/class[@name='InAppController.NotificationPrepareRunnable']"
		[global::Android.Runtime.Register ("com/evvador/android/sdk/inapp/InAppController$NotificationPrepareRunnable", DoNotGenerateAcw=true)]
		public sealed class NotificationPrepareRunnable : global::Java.Lang.Object, global::Java.Lang.IRunnable {
			
			/// <summary>
			/// JNI class handle of the nested Java Runnable class, taken from its own lookup table.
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
			/// Internal wrapping constructor only, so managed code cannot create a new Java
			/// runnable; it can only wrap one passed back from Java.
			/// </summary>
			internal NotificationPrepareRunnable (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inapp']/class[@name='InAppController.NotificationPrepareRunnable']/method[@name='run' and count(parameter)=0]"
			[Register ("run", "()V", "")]
			public unsafe void Run ()
			{
				try {
					// InvokeAbstractVoidMethod always dispatches through Java, so Run executes
					// whatever run the Java object defines; the class is sealed and registers no
					// connector, so no managed override takes part.
					_members.InstanceMethods.InvokeAbstractVoidMethod ("run.()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// Lookup table for the nested runnable class; Run and the class handle both resolve
			/// through it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/inapp/InAppController$NotificationPrepareRunnable", typeof (global::Com.Evvador.Android.Sdk.Inapp.InAppController.NotificationPrepareRunnable));
			
		}
	}
}
