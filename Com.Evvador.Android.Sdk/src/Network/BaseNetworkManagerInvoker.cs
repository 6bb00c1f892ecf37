/*
 * Gives BaseNetworkManager a concrete managed form for Java objects that have no managed subclass
 * behind them. Each override packs its arguments as JNI values and calls the matching Java method
 * through JNI, so behavior comes from the Java implementation. The result comes back unchanged.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evvador.Android.Sdk.Network {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evvador.android.sdk.network']/class[@name='BaseNetworkManager']"
	[global::Android.Runtime.Register ("com/evvador/android/sdk/network/BaseNetworkManager", DoNotGenerateAcw=true)]
	internal partial class BaseNetworkManagerInvoker : global::Com.Evvador.Android.Sdk.Network.BaseNetworkManager {
		/// <summary>
		/// Only this handle-wrapping constructor exists, so an instance always wraps an existing
		/// Java object and never creates one.
		/// </summary>
		public BaseNetworkManagerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// A separate peer-members table keyed to the invoker type, so method lookups and
		/// ThresholdType report BaseNetworkManagerInvoker rather than the abstract base.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/network/BaseNetworkManager", typeof (BaseNetworkManagerInvoker));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// ThresholdClass is not overridden here, so it still returns the base class's Java
			// class handle.
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.network']/class[@name='BaseNetworkManager']/method[@name='getDelayFrequency' and count(parameter)=0]"
		public override unsafe int DelayFrequency {
			[global::Android.Runtime.Register ("getDelayFrequency", "()I", "GetGetDelayFrequencyHandler")]
			get {
				// The lookup key is method name, a dot, then the JNI signature; it must match the
				// Java declaration exactly or the method ID lookup fails.
				const string __id = "getDelayFrequency.()I";
				try {
					// Makes a virtual Java call on this object's handle, so the Java subclass's
					// getDelayFrequency runs.
					var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.network']/class[@name='BaseNetworkManager']/method[@name='flushDBQueue' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.evvador.android.sdk.events.EventGroup']]"
		[global::Android.Runtime.Register ("flushDBQueue", "(Landroid/content/Context;Lcom/evvador/android/sdk/events/EventGroup;)V", "GetFlushDBQueue_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_Handler")]
		public override unsafe void FlushDBQueue (global::Android.Content.Context? p0, global::Com.Evvador.Android.Sdk.Events.EventGroup? p1)
		{
			const string __id = "flushDBQueue.(Landroid/content/Context;Lcom/evvador/android/sdk/events/EventGroup;)V";
			try {
				// The argument array lives on the stack for this call only, one slot per Java
				// parameter in declaration order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A C# null is passed as a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the argument wrappers reachable until the Java call returns, so their JNI
				// handles are not released while Java is still using them.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.network']/class[@name='BaseNetworkManager']/method[@name='initHandshake' and count(parameter)=2 and parameter[1][@type='com.evvador.android.sdk.events.EventGroup'] and parameter[2][@type='java.lang.Runnable']]"
		[global::Android.Runtime.Register ("initHandshake", "(Lcom/evvador/android/sdk/events/EventGroup;Ljava/lang/Runnable;)V", "GetInitHandshake_Lcom_evvador_android_sdk_events_EventGroup_Ljava_lang_Runnable_Handler")]
		public override unsafe void InitHandshake (global::Com.Evvador.Android.Sdk.Events.EventGroup? p0, global::Java.Lang.IRunnable? p1)
		{
			const string __id = "initHandshake.(Lcom/evvador/android/sdk/events/EventGroup;Ljava/lang/Runnable;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// Runs the Java object's initHandshake with the event group and runnable handles
				// packed above.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.network']/class[@name='BaseNetworkManager']/method[@name='needsHandshakeForDomain' and count(parameter)=1 and parameter[1][@type='com.evvador.android.sdk.events.EventGroup']]"
		[global::Android.Runtime.Register ("needsHandshakeForDomain", "(Lcom/evvador/android/sdk/events/EventGroup;)Z", "GetNeedsHandshakeForDomain_Lcom_evvador_android_sdk_events_EventGroup_Handler")]
		public override unsafe bool NeedsHandshakeForDomain (global::Com.Evvador.Android.Sdk.Events.EventGroup? p0)
		{
			const string __id = "needsHandshakeForDomain.(Lcom/evvador/android/sdk/events/EventGroup;)Z";
			try {
				// A single slot, since needsHandshakeForDomain takes only the EventGroup.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The Java boolean result is returned as a C# bool. A null argument is still
				// passed to Java, which decides how to handle it.
				bool __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}
	}
}
