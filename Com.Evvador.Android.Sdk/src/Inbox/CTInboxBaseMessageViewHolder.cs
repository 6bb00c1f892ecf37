/*
 * Lets C# use a Java inbox message view holder through JNI, and lets managed subclasses override
 * its methods. Each public or protected method looks up its Java counterpart in the shared
 * _members cache by a name-plus-signature string, then invokes it on the Java object. Each
 * overridable method also has a lazily built static delegate and an n_ callback, which Java uses
 * to reach a managed override. The ReadDot property reads and writes a Java field the same way.
 * Calls need a Java peer, which the handle constructor supplies.
 */
using System;
using Android.Runtime;
using Android.Widget;
using Com.Evvador.Android.Sdk;
using Com.Evvador.Android.Sdk.Inbox;
using Java.Interop;
using Java.Lang;
using AndroidX.RecyclerView.Widget;


namespace Com.Evvador.Android.Sdk.Inbox
{
    // Namespace=com.evvador.android.sdk.inbox
    [global::Android.Runtime.RegisterAttribute ("com/evvador/android/sdk/inbox/CTInboxBaseMessageViewHolder", DoNotGenerateAcw=true)]
    public class CTInboxBaseMessageViewHolder : RecyclerView.ViewHolder
    {
        /// <summary>
        /// Per-class cache of JNI class, method and field lookups for the Java class named here.
        /// Every member below resolves its Java counterpart through it, keyed by strings of the
        /// form name.signature.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/inbox/CTInboxBaseMessageViewHolder", typeof (CTInboxBaseMessageViewHolder));

        /// <summary>
        /// Raw handle of the Java class object. The new modifier hides the base view holder's
        /// member of the same name, so this type reports its own Java class.
        /// </summary>
        internal new static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Hands the runtime this class's lookup cache rather than the base class's, so member
        /// lookups target the right Java class.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                return _members;
            }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType name the Java class and managed type this wrapper
        /// represents. The runtime compares them with the instance's actual type when it decides
        /// how to dispatch calls.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// The runtime uses this constructor to wrap a Java object that already exists; transfer
        /// says whether the wrapper takes over the given JNI reference or leaves it with the
        /// caller.
        /// </summary>
        protected CTInboxBaseMessageViewHolder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Cached delegate for the Java-to-managed markItemAsRead callback, built on first request
        /// and reused afterwards.
        /// </summary>
        static Delegate? cb_markItemAsRead_Lcom_evvador_android_sdk_inbox_CTInboxMessage_I;
#pragma warning disable 0169
        /// <summary>
        /// Named in the Register attribute on MarkItemAsRead; the runtime asks for it when a
        /// managed subclass overrides that method, to get the function Java will call.
        /// </summary>
        static Delegate GetMarkItemAsRead_Lcom_evvador_android_sdk_inbox_CTInboxMessage_IHandler ()
        {
            if (cb_markItemAsRead_Lcom_evvador_android_sdk_inbox_CTInboxMessage_I == null)
                cb_markItemAsRead_Lcom_evvador_android_sdk_inbox_CTInboxMessage_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_MarkItemAsRead_Lcom_evvador_android_sdk_inbox_CTInboxMessage_I);
            return cb_markItemAsRead_Lcom_evvador_android_sdk_inbox_CTInboxMessage_I;
        }

        /// <summary>
        /// Entry point Java calls: it maps the native receiver and message handles back to managed
        /// wrappers and forwards them to the virtual method, so a subclass override runs.
        /// </summary>
        static void n_MarkItemAsRead_Lcom_evvador_android_sdk_inbox_CTInboxMessage_I (IntPtr jnienv, IntPtr native__this, IntPtr native_inboxMessage, int position)
        {
            // DoNotTransfer leaves the JNI local references with the calling Java frame; the
            // null-forgiving mark assumes the receiver handle is never null.
            var __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.Inbox.CTInboxBaseMessageViewHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The message is forwarded as is, so the override must accept null.
            var inboxMessage = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.Inbox.CTInboxMessage> (native_inboxMessage, JniHandleOwnership.DoNotTransfer);
            __this.MarkItemAsRead (inboxMessage, position);
        }
#pragma warning restore 0169

        // Metadata.xml XPath field reference: path="/api/package[@name='com.evvador.android.sdk.inbox']/class[@name='CTInboxBaseMessageViewHolder']/field[@name='readDot']"
        [Register ("readDot")]
        protected global::Android.Widget.ImageView ReadDot {
            get {
                // The field key is the Java field name joined to its JNI type signature, which is
                // how the member cache identifies the field.
                const string __id = "readDot.Landroid/widget/ImageView;";
                var __v = _members.InstanceFields.GetObjectValue (__id, this);
                // TransferLocalRef gives the local reference from the field read to the wrapper,
                // so no local reference is left open after the getter returns.
                return global::Java.Lang.Object.GetObject<global::Android.Widget.ImageView> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
            set {
                const string __id = "readDot.Landroid/widget/ImageView;";
                // The setter makes its own local reference for the value and deletes it in
                // finally, whether or not the field write throws.
                IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }


        // Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inbox']/class[@name='CTInboxBaseMessageViewHolder']/method[@name='markItemAsRead' and count(parameter)=2 and parameter[1][@type='com.evvador.android.sdk.inbox.CTInboxMessage'] and parameter[2][@type='int']]"
        [Register ("markItemAsRead", "(Lcom/evvador/android/sdk/inbox/CTInboxMessage;I)V", "GetMarkItemAsRead_Lcom_evvador_android_sdk_inbox_CTInboxMessage_IHandler")]
        protected virtual unsafe void MarkItemAsRead (global::Com.Evvador.Android.Sdk.Inbox.CTInboxMessage? inboxMessage, int position)
        {
            const string __id = "markItemAsRead.(Lcom/evvador/android/sdk/inbox/CTInboxMessage;I)V";
            try {
                // Two stack slots in signature order: slot 0 is the message handle, or zero when
                // the message is null, and slot 1 is the position unchanged.
                var __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue ((inboxMessage == null) ? IntPtr.Zero : ((global::Java.Lang.Object) inboxMessage).Handle);
                __args [1] = new JniArgumentValue (position);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Keeps the message wrapper reachable, so its handle stays valid until the Java
                // call has returned.
                GC.KeepAlive (inboxMessage);
            }
        }

        /// <summary>
        /// Callback cache for needsMediaPlayer, filled lazily like the one above.
        /// </summary>
        static Delegate? cb_needsMediaPlayer;
#pragma warning disable 0169
        static Delegate GetNeedsMediaPlayerHandler ()
        {
            if (cb_needsMediaPlayer == null)
                cb_needsMediaPlayer = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_NeedsMediaPlayer);
            return cb_needsMediaPlayer;
        }

        /// <summary>
        /// Returns the managed override's boolean straight back to Java.
        /// </summary>
        static bool n_NeedsMediaPlayer (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.Inbox.CTInboxBaseMessageViewHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.NeedsMediaPlayer ();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inbox']/class[@name='CTInboxBaseMessageViewHolder']/method[@name='needsMediaPlayer' and count(parameter)=0]"
        [Register ("needsMediaPlayer", "()Z", "GetNeedsMediaPlayerHandler")]
        public virtual unsafe bool NeedsMediaPlayer ()
        {
            const string __id = "needsMediaPlayer.()Z";
            try {
                // A method with no arguments, so null goes in place of an argument buffer and
                // Java's boolean is returned unchanged.
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
                return __rm;
            } finally {
            }
        }

        /// <summary>
        /// Callback cache for playerBuffering; Java reaches a managed override through
        /// n_PlayerBuffering.
        /// </summary>
        static Delegate? cb_playerBuffering;
#pragma warning disable 0169
        static Delegate GetPlayerBufferingHandler ()
        {
            if (cb_playerBuffering == null)
                cb_playerBuffering = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PlayerBuffering);
            return cb_playerBuffering;
        }

        static void n_PlayerBuffering (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.Inbox.CTInboxBaseMessageViewHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.PlayerBuffering ();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inbox']/class[@name='CTInboxBaseMessageViewHolder']/method[@name='playerBuffering' and count(parameter)=0]"
        [Register ("playerBuffering", "()V", "GetPlayerBufferingHandler")]
        public virtual unsafe void PlayerBuffering ()
        {
            const string __id = "playerBuffering.()V";
            try {
                // Void call with no arguments into the Java playerBuffering.
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
            } finally {
            }
        }

        /// <summary>
        /// Callback cache for playerReady, built the first time the runtime asks for it.
        /// </summary>
        static Delegate? cb_playerReady;
#pragma warning disable 0169
        static Delegate GetPlayerReadyHandler ()
        {
            if (cb_playerReady == null)
                cb_playerReady = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PlayerReady);
            return cb_playerReady;
        }

        static void n_PlayerReady (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.Inbox.CTInboxBaseMessageViewHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.PlayerReady ();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inbox']/class[@name='CTInboxBaseMessageViewHolder']/method[@name='playerReady' and count(parameter)=0]"
        [Register ("playerReady", "()V", "GetPlayerReadyHandler")]
        public virtual unsafe void PlayerReady ()
        {
            const string __id = "playerReady.()V";
            try {
                // Void call with no arguments into the Java playerReady.
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
            } finally {
            }
        }

        /// <summary>
        /// Callback cache for playerRemoved, built the first time the runtime asks for it.
        /// </summary>
        static Delegate? cb_playerRemoved;
#pragma warning disable 0169
        static Delegate GetPlayerRemovedHandler ()
        {
            if (cb_playerRemoved == null)
                cb_playerRemoved = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PlayerRemoved);
            return cb_playerRemoved;
        }

        static void n_PlayerRemoved (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.Inbox.CTInboxBaseMessageViewHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.PlayerRemoved ();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inbox']/class[@name='CTInboxBaseMessageViewHolder']/method[@name='playerRemoved' and count(parameter)=0]"
        [Register ("playerRemoved", "()V", "GetPlayerRemovedHandler")]
        public virtual unsafe void PlayerRemoved ()
        {
            const string __id = "playerRemoved.()V";
            try {
                // Void call with no arguments into the Java playerRemoved.
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
            } finally {
            }
        }

        /// <summary>
        /// Callback cache for shouldAutoPlay; n_ShouldAutoPlay passes the override's boolean back
        /// to Java.
        /// </summary>
        static Delegate? cb_shouldAutoPlay;
#pragma warning disable 0169
        static Delegate GetShouldAutoPlayHandler ()
        {
            if (cb_shouldAutoPlay == null)
                cb_shouldAutoPlay = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_ShouldAutoPlay);
            return cb_shouldAutoPlay;
        }

        static bool n_ShouldAutoPlay (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.Inbox.CTInboxBaseMessageViewHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.ShouldAutoPlay ();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inbox']/class[@name='CTInboxBaseMessageViewHolder']/method[@name='shouldAutoPlay' and count(parameter)=0]"
        [Register ("shouldAutoPlay", "()Z", "GetShouldAutoPlayHandler")]
        public virtual unsafe bool ShouldAutoPlay ()
        {
            const string __id = "shouldAutoPlay.()Z";
            try {
                // Returns Java's boolean as is; the managed side applies no default.
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
                return __rm;
            } finally {
            }
        }

    }
}
