/*
 * Gives C# a wrapper for a Java inbox list fragment built on the AndroidX Fragment. It has a
 * constructor that creates a new Java object and one that wraps an existing Java object, and adds
 * no methods of its own.
 */
using System;
using AndroidX.Fragment.App;
using Android.Runtime;
using Com.Evvador.Android.Sdk.Inbox;
using Java.Interop;
using Java.Lang;
using Java.Util;

namespace Com.Evvador.Android.Sdk.Inbox
{
    // Namespace=com.evvador.android.sdk.inbox
    [global::Android.Runtime.RegisterAttribute ("com/evvador/android/sdk/inbox/CTInboxListViewFragment", DoNotGenerateAcw=true)]
    public class CTInboxListViewFragment : global::AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// Lookup cache for the Java fragment class, which both constructors use.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/inbox/CTInboxListViewFragment", typeof (CTInboxListViewFragment));

        internal new static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                return _members;
            }
        }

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
        /// Wraps a Java fragment that already exists; the runtime uses this constructor, for
        /// example when Java hands back a fragment it created.
        /// </summary>
        protected CTInboxListViewFragment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.evvador.android.sdk.inbox']/class[@name='CTInboxListViewFragment']/constructor[@name='CTInboxListViewFragment' and count(parameter)=0]"
        [Register (".ctor", "()V", "")]
        public unsafe CTInboxListViewFragment () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Skips creation when the runtime has already attached a Java peer to this instance.
            if (Handle != IntPtr.Zero) {
                return;
            }

            try {
                // Calls the no-argument Java constructor. GetType() lets a managed subclass get
                // its own Java peer class, and the handle is set before FinishCreateInstance runs.
                var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            } finally {
            }
        }

    }
}
