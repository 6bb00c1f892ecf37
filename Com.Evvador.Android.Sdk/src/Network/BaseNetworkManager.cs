/*
 * Binds an abstract Java network-manager class so that .NET code can subclass it and Java code can
 * call into those subclasses. Each abstract member carries a Register attribute naming a Java
 * method, its JNI signature and a static connector method. The runtime calls the connector to get
 * a delegate, and Java calls that delegate when it invokes the method. The delegate wraps an n_
 * method that finds the managed peer for the incoming JNI handle and calls the C# override.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evvador.Android.Sdk.Network {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evvador.android.sdk.network']/class[@name='BaseNetworkManager']"
	[global::Android.Runtime.Register ("com/evvador/android/sdk/network/BaseNetworkManager", DoNotGenerateAcw=true)]
	public abstract partial class BaseNetworkManager : global::Java.Lang.Object {
		/// <summary>
		/// Java calls to getDelayFrequency ("()I", no arguments, returns int) reach the override
		/// through GetGetDelayFrequencyHandler and n_GetDelayFrequency.
		/// </summary>
		public abstract int DelayFrequency {
			[global::Android.Runtime.Register ("getDelayFrequency", "()I", "GetGetDelayFrequencyHandler")]
			get;
		}

		/// <summary>
		/// The third Register string must match the name of a static connector method in this
		/// class, because the runtime looks it up by that name to bind the Java method to a managed
		/// delegate.
		/// </summary>
		[global::Android.Runtime.Register ("flushDBQueue", "(Landroid/content/Context;Lcom/evvador/android/sdk/events/EventGroup;)V", "GetFlushDBQueue_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_Handler")]
		public abstract void FlushDBQueue (global::Android.Content.Context p0, global::Com.Evvador.Android.Sdk.Events.EventGroup p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.network']/class[@name='BaseNetworkManager']/method[@name='initHandshake' and count(parameter)=2 and parameter[1][@type='com.evvador.android.sdk.events.EventGroup'] and parameter[2][@type='java.lang.Runnable']]"
		[global::Android.Runtime.Register ("initHandshake", "(Lcom/evvador/android/sdk/events/EventGroup;Ljava/lang/Runnable;)V", "GetInitHandshake_Lcom_evvador_android_sdk_events_EventGroup_Ljava_lang_Runnable_Handler")]
		public abstract void InitHandshake (global::Com.Evvador.Android.Sdk.Events.EventGroup p0, global::Java.Lang.IRunnable p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.network']/class[@name='BaseNetworkManager']/method[@name='needsHandshakeForDomain' and count(parameter)=1 and parameter[1][@type='com.evvador.android.sdk.events.EventGroup']]"
		[global::Android.Runtime.Register ("needsHandshakeForDomain", "(Lcom/evvador/android/sdk/events/EventGroup;)Z", "GetNeedsHandshakeForDomain_Lcom_evvador_android_sdk_events_EventGroup_Handler")]
		public abstract bool NeedsHandshakeForDomain (global::Com.Evvador.Android.Sdk.Events.EventGroup p0);

		/// <summary>
		/// Holds the JNI class reference for the Java class named here, tied to this managed type.
		/// The constructor and the Threshold properties read it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/network/BaseNetworkManager", typeof (BaseNetworkManager));

		/// <summary>
		/// Each cb_ field caches the delegate its connector builds, so that delegate is created
		/// only on the first request and reused afterwards.
		/// </summary>
		static Delegate? cb_getDelayFrequency;
		static Delegate? cb_flushDBQueue_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_;
		static Delegate? cb_initHandshake_Lcom_evvador_android_sdk_events_EventGroup_Ljava_lang_Runnable_;
		static Delegate? cb_needsHandshakeForDomain_Lcom_evvador_android_sdk_events_EventGroup_;
		/// <summary>
		/// The raw JNI handle of the Java class, read from the same peer type that ThresholdClass
		/// returns.
		/// </summary>
		internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:UnrecognizedReflectionPattern", Justification = "Trimming is turned off for Mono.Android so this type won't get trimmed. https://github.com/dotnet/android/issues/7608")]
		protected override IntPtr ThresholdClass {
			// Gives the runtime the Java class handle and, below, the managed type that it
			// associates with calls dispatched through this binding.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when a Java object already exists and only a managed wrapper is needed; transfer
		/// says whether the wrapper takes ownership of the given reference.
		/// </summary>
		protected BaseNetworkManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evvador.android.sdk.network']/class[@name='BaseNetworkManager']/constructor[@name='BaseNetworkManager' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:UnrecognizedReflectionPattern", Justification = "Trimming is turned off for Mono.Android so this type won't get trimmed. https://github.com/dotnet/android/issues/7608")]
		public unsafe BaseNetworkManager () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When the handle is already set during base construction, a Java object is already
			// bound to this instance, and creating a second one must be skipped.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero) {
				return;
			}
			try {
				// Passing this.GetType() lets a managed subclass be created as its own Java class
				// rather than as the abstract base, which Java could not instantiate.
				JniObjectReference peerReference = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				// TransferLocalRef hands the new local reference to this wrapper, which takes over
				// releasing it. The handle has to be set before the next step so the Java
				// constructor runs against this instance's object.
				SetHandle (peerReference.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java no-argument constructor "()V" on the object whose handle was just
				// set.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// The cast names the native shape of the callback: _JniMarshal_PP_I takes two pointers,
		/// the JNI environment and the Java this, and returns an int, which matches "()I".
		/// </summary>
		static Delegate? GetGetDelayFrequencyHandler ()
		{
			if (cb_getDelayFrequency == null) {
				cb_getDelayFrequency = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetDelayFrequency);
			}
			return cb_getDelayFrequency;
		}

		/// <summary>
		/// Java calls this with its own this reference. The method looks up the managed subclass
		/// instance and returns whatever its DelayFrequency override yields.
		/// </summary>
		static int n_GetDelayFrequency (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves the caller's JNI reference untouched. The ! asserts that a peer
			// exists, since Java only calls this on an object bound to a managed instance.
			global::Com.Evvador.Android.Sdk.Network.BaseNetworkManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Network.BaseNetworkManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			int __ret = __this.DelayFrequency;
			return __ret;
		}

		static Delegate? GetFlushDBQueue_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_Handler ()
		{
			if (cb_flushDBQueue_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_ == null) {
				cb_flushDBQueue_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_FlushDBQueue_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_);
			}
			return cb_flushDBQueue_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_;
		}

		static void n_FlushDBQueue_Landroid_content_Context_Lcom_evvador_android_sdk_events_EventGroup_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Evvador.Android.Sdk.Network.BaseNetworkManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Network.BaseNetworkManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A Java null arrives as a zero handle and becomes a C# null, so the override can
			// receive null for either argument.
			global::Android.Content.Context? p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Evvador.Android.Sdk.Events.EventGroup? p1 = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Events.EventGroup> (native_p1, JniHandleOwnership.DoNotTransfer);
			// Any exception thrown here passes back through the JNI wrapper delegate rather than
			// being handled in this method.
			__this.FlushDBQueue (p0, p1);
		}

		static Delegate? GetInitHandshake_Lcom_evvador_android_sdk_events_EventGroup_Ljava_lang_Runnable_Handler ()
		{
			if (cb_initHandshake_Lcom_evvador_android_sdk_events_EventGroup_Ljava_lang_Runnable_ == null) {
				// _JniMarshal_PPLL_V is environment, this and two object references with no return
				// value, matching the EventGroup and Runnable parameters of initHandshake.
				cb_initHandshake_Lcom_evvador_android_sdk_events_EventGroup_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_InitHandshake_Lcom_evvador_android_sdk_events_EventGroup_Ljava_lang_Runnable_);
			}
			return cb_initHandshake_Lcom_evvador_android_sdk_events_EventGroup_Ljava_lang_Runnable_;
		}

		static void n_InitHandshake_Lcom_evvador_android_sdk_events_EventGroup_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Evvador.Android.Sdk.Network.BaseNetworkManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Network.BaseNetworkManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Evvador.Android.Sdk.Events.EventGroup? p0 = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Events.EventGroup> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The Runnable is surfaced as an IRunnable wrapper, so the override can call Run on it
			// to reach the Java object.
			global::Java.Lang.IRunnable? p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.InitHandshake (p0, p1);
		}

		static Delegate? GetNeedsHandshakeForDomain_Lcom_evvador_android_sdk_events_EventGroup_Handler ()
		{
			if (cb_needsHandshakeForDomain_Lcom_evvador_android_sdk_events_EventGroup_ == null) {
				// _JniMarshal_PPL_Z has one object parameter and a boolean result, matching
				// "(...EventGroup;)Z".
				cb_needsHandshakeForDomain_Lcom_evvador_android_sdk_events_EventGroup_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_NeedsHandshakeForDomain_Lcom_evvador_android_sdk_events_EventGroup_);
			}
			return cb_needsHandshakeForDomain_Lcom_evvador_android_sdk_events_EventGroup_;
		}

		static bool n_NeedsHandshakeForDomain_Lcom_evvador_android_sdk_events_EventGroup_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evvador.Android.Sdk.Network.BaseNetworkManager __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Network.BaseNetworkManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Evvador.Android.Sdk.Events.EventGroup? p0 = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Events.EventGroup> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The bool from the override is returned directly to Java as the method's boolean
			// result.
			bool __ret = __this.NeedsHandshakeForDomain (p0);
			return __ret;
		}

	}
}
