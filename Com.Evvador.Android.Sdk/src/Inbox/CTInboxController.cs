/*
 * Wraps the Java inbox controller so C# can create one and query or change the inbox it holds. The
 * constructor passes the config, guid, database adapter, lock manager, callback manager and video
 * flag to the Java constructor. After that, each member forwards to a matching Java method through
 * the shared _members cache. Message lists come back as Java ArrayLists exposed as IList, and
 * lookup by id returns a message object or null. Counts, delete, mark-read and a JSON-array update
 * are plain calls. Each virtual member also has a cached static callback, so Java can reach a
 * managed override.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Runtime;
using Com.Evvador.Android.Sdk;
using Com.Evvador.Android.Sdk.Inbox;
using Com.Evvador.Android.Sdk.DB;
using Java.Interop;
using Java.Lang;
using Org.Json;

namespace Com.Evvador.Android.Sdk.Inbox
{
    // Namespace=com.evvador.android.sdk.inbox
    [global::Android.Runtime.RegisterAttribute ("com/evvador/android/sdk/inbox/CTInboxController", DoNotGenerateAcw=true)]
    public class CTInboxController : global::Java.Lang.Object
    {
        /// <summary>
        /// Lookup cache for the Java controller class; all constructors, methods and callbacks
        /// below resolve through it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/inbox/CTInboxController", typeof (CTInboxController));

        /// <summary>
        /// Handle of the Java class object, hiding the base member of the same name so that this
        /// type's own class is reported.
        /// </summary>
        internal new static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Gives the runtime this type's lookup cache in place of the base Java.Lang.Object one.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                return _members;
            }
        }

        /// <summary>
        /// These two properties identify the Java class and managed type of this wrapper, for the
        /// runtime's dispatch decisions.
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
        /// Wraps an existing Java controller; used by the runtime, not to create a new one.
        /// </summary>
        protected CTInboxController (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.evvador.android.sdk.inbox']/class[@name='CTInboxController']/constructor[@name='CTInboxController' and count(parameter)=6 and parameter[1][@type='com.evvador.android.sdk.EvvaDorInstanceConfig'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.evvador.android.sdk.db.DBAdapter'] and parameter[4][@type='com.evvador.android.sdk.CTLockManager'] and parameter[5][@type='com.evvador.android.sdk.BaseCallbackManager'] and parameter[6][@type='boolean']]"
        [Register (".ctor", "(Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Ljava/lang/String;Lcom/evvador/android/sdk/db/DBAdapter;Lcom/evvador/android/sdk/CTLockManager;Lcom/evvador/android/sdk/BaseCallbackManager;Z)V", "")]
        public unsafe CTInboxController (global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig config, string guid, global::Com.Evvador.Android.Sdk.DB.DBAdapter? adapter, global::Com.Evvador.Android.Sdk.CTLockManager? ctLockManager, global::Com.Evvador.Android.Sdk.BaseCallbackManager? callbackManager, bool videoSupported) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A nonzero handle means the runtime is already building this object as the peer of an
            // existing Java instance, so no second Java object may be created.
            if (Handle != IntPtr.Zero) {
                return;
            }

            // The guid becomes a new Java string; its local reference is deleted in finally, after
            // the Java constructor has used it.
            IntPtr native_guid = JNIEnv.NewString (guid);
            try {
                // Six argument slots in Java signature order. Each object argument becomes a zero
                // handle when null, config included, even though its parameter is not marked
                // nullable.
                JniArgumentValue* __args = stackalloc JniArgumentValue [6];
                __args [0] = new JniArgumentValue ((config == null) ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
                __args [1] = new JniArgumentValue (native_guid);
                __args [2] = new JniArgumentValue ((adapter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) adapter).Handle);
                __args [3] = new JniArgumentValue ((ctLockManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) ctLockManager).Handle);
                __args [4] = new JniArgumentValue ((callbackManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callbackManager).Handle);
                __args [5] = new JniArgumentValue (videoSupported);
                // StartCreateInstance allocates the Java object; passing GetType() lets a managed
                // subclass get an instance of its own Java peer class rather than the base class.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Ljava/lang/String;Lcom/evvador/android/sdk/db/DBAdapter;Lcom/evvador/android/sdk/CTLockManager;Lcom/evvador/android/sdk/BaseCallbackManager;Z)V", GetType (), __args);
                // The handle is stored before FinishCreateInstance runs the Java constructor, so
                // callbacks made during that constructor can already find this wrapper.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Lcom/evvador/android/sdk/EvvaDorInstanceConfig;Ljava/lang/String;Lcom/evvador/android/sdk/db/DBAdapter;Lcom/evvador/android/sdk/CTLockManager;Lcom/evvador/android/sdk/BaseCallbackManager;Z)V", this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_guid);
                // These KeepAlive calls keep the argument wrappers reachable until the Java
                // constructor has returned.
                GC.KeepAlive (config);
                GC.KeepAlive (adapter);
                GC.KeepAlive (ctLockManager);
                GC.KeepAlive (callbackManager);
            }
        }

        /// <summary>
        /// Callback cache for getMessages; Java uses it when a managed subclass overrides the
        /// Messages property.
        /// </summary>
        static Delegate? cb_getMessages;
#pragma warning disable 0169
        static Delegate GetGetMessagesHandler ()
        {
            if (cb_getMessages == null)
                cb_getMessages = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetMessages);
            return cb_getMessages;
        }

        static IntPtr n_GetMessages (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.Inbox.CTInboxController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The managed list is converted to a new Java list local reference, which becomes
            // Java's return value.
            return global::Android.Runtime.JavaList<global::Com.Evvador.Android.Sdk.Inbox.CTMessageDAO>.ToLocalJniHandle (__this.Messages);
        }
#pragma warning restore 0169

        /// <summary>
        /// Callback cache for getUnreadMessages, serving an override of UnreadMessages.
        /// </summary>
        static Delegate? cb_getUnreadMessages;
#pragma warning disable 0169
        static Delegate GetGetUnreadMessagesHandler ()
        {
            if (cb_getUnreadMessages == null)
                cb_getUnreadMessages = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetUnreadMessages);
            return cb_getUnreadMessages;
        }

        static IntPtr n_GetUnreadMessages (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.Inbox.CTInboxController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Same conversion as for Messages: the override's list goes back to Java as a local
            // reference.
            return global::Android.Runtime.JavaList<global::Com.Evvador.Android.Sdk.Inbox.CTMessageDAO>.ToLocalJniHandle (__this.UnreadMessages);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inbox']/class[@name='CTInboxController']/method[@name='getMessages' and count(parameter)=0]"
        public virtual unsafe global::System.Collections.Generic.IList<global::Com.Evvador.Android.Sdk.Inbox.CTMessageDAO> Messages {
            // Register sits on the getter because the Java getter is exposed as a C# property.
            [Register ("getMessages", "()Ljava/util/ArrayList;", "GetGetMessagesHandler")]
            get {
                const string __id = "getMessages.()Ljava/util/ArrayList;";
                try {
                    // Each read makes a fresh Java call and wraps the returned ArrayList.
                    // TransferLocalRef gives the returned local reference to the wrapper.
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                    return global::Android.Runtime.JavaList<global::Com.Evvador.Android.Sdk.Inbox.CTMessageDAO>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inbox']/class[@name='CTInboxController']/method[@name='getUnreadMessages' and count(parameter)=0]"
        public virtual unsafe global::System.Collections.Generic.IList<global::Com.Evvador.Android.Sdk.Inbox.CTMessageDAO> UnreadMessages {
            [Register ("getUnreadMessages", "()Ljava/util/ArrayList;", "GetGetUnreadMessagesHandler")]
            get {
                const string __id = "getUnreadMessages.()Ljava/util/ArrayList;";
                try {
                    // Same call shape as Messages, using the getUnreadMessages signature.
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                    return global::Android.Runtime.JavaList<global::Com.Evvador.Android.Sdk.Inbox.CTMessageDAO>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
        }

        /// <summary>
        /// Callback cache for count; n_Count hands the override's int back to Java.
        /// </summary>
        static Delegate? cb_count;
#pragma warning disable 0169
        static Delegate GetCountHandler ()
        {
            if (cb_count == null)
                cb_count = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Count);
            return cb_count;
        }

        static int n_Count (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.Inbox.CTInboxController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.Count ();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inbox']/class[@name='CTInboxController']/method[@name='count' and count(parameter)=0]"
        [Register ("count", "()I", "GetCountHandler")]
        public virtual unsafe int Count ()
        {
            const string __id = "count.()I";
            try {
                // Java's int is returned unchanged, with no check on the managed side.
                var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
                return __rm;
            } finally {
            }
        }

        /// <summary>
        /// Callback cache for deleteInboxMessage; the n_ method forwards the Java message, which
        /// may be null, to DeleteInboxMessage.
        /// </summary>
        static Delegate? cb_deleteInboxMessage_Lcom_evvador_android_sdk_inbox_CTInboxMessage_;
#pragma warning disable 0169
        static Delegate GetDeleteInboxMessage_Lcom_evvador_android_sdk_inbox_CTInboxMessage_Handler ()
        {
            if (cb_deleteInboxMessage_Lcom_evvador_android_sdk_inbox_CTInboxMessage_ == null)
                cb_deleteInboxMessage_Lcom_evvador_android_sdk_inbox_CTInboxMessage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_DeleteInboxMessage_Lcom_evvador_android_sdk_inbox_CTInboxMessage_);
            return cb_deleteInboxMessage_Lcom_evvador_android_sdk_inbox_CTInboxMessage_;
        }

        static void n_DeleteInboxMessage_Lcom_evvador_android_sdk_inbox_CTInboxMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_message)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.Inbox.CTInboxController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var message = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.Inbox.CTInboxMessage> (native_message, JniHandleOwnership.DoNotTransfer);
            __this.DeleteInboxMessage (message);
        }
#pragma warning restore 0169

        /// <summary>
        /// Callback cache for getMessageForId; the n_ method converts between Java and managed
        /// strings and objects.
        /// </summary>
        static Delegate? cb_getMessageForId_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetGetMessageForId_Ljava_lang_String_Handler ()
        {
            if (cb_getMessageForId_Ljava_lang_String_ == null)
                cb_getMessageForId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetMessageForId_Ljava_lang_String_);
            return cb_getMessageForId_Ljava_lang_String_;
        }

        static IntPtr n_GetMessageForId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_messageId)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.Inbox.CTInboxController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Copies the Java id string into a managed string; DoNotTransfer leaves the Java
            // reference with the caller.
            var messageId = JNIEnv.GetString (native_messageId, JniHandleOwnership.DoNotTransfer)!;
            // The managed result becomes a new local reference, which Java receives as the return
            // value.
            IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetMessageForId (messageId));
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Callback cache for markReadInboxMessage, which forwards the Java message to
        /// MarkReadInboxMessage.
        /// </summary>
        static Delegate? cb_markReadInboxMessage_Lcom_evvador_android_sdk_inbox_CTInboxMessage_;
#pragma warning disable 0169
        static Delegate GetMarkReadInboxMessage_Lcom_evvador_android_sdk_inbox_CTInboxMessage_Handler ()
        {
            if (cb_markReadInboxMessage_Lcom_evvador_android_sdk_inbox_CTInboxMessage_ == null)
                cb_markReadInboxMessage_Lcom_evvador_android_sdk_inbox_CTInboxMessage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_MarkReadInboxMessage_Lcom_evvador_android_sdk_inbox_CTInboxMessage_);
            return cb_markReadInboxMessage_Lcom_evvador_android_sdk_inbox_CTInboxMessage_;
        }

        static void n_MarkReadInboxMessage_Lcom_evvador_android_sdk_inbox_CTInboxMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_message)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.Inbox.CTInboxController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var message = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.Inbox.CTInboxMessage> (native_message, JniHandleOwnership.DoNotTransfer);
            __this.MarkReadInboxMessage (message);
        }
#pragma warning restore 0169

        /// <summary>
        /// Callback cache for unreadCount, returning the override's int to Java.
        /// </summary>
        static Delegate? cb_unreadCount;
#pragma warning disable 0169
        static Delegate GetUnreadCountHandler ()
        {
            if (cb_unreadCount == null)
                cb_unreadCount = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_UnreadCount);
            return cb_unreadCount;
        }

        static int n_UnreadCount (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.Inbox.CTInboxController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.UnreadCount ();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inbox']/class[@name='CTInboxController']/method[@name='deleteInboxMessage' and count(parameter)=1 and parameter[1][@type='com.evvador.android.sdk.inbox.CTInboxMessage']]"
        [Register ("deleteInboxMessage", "(Lcom/evvador/android/sdk/inbox/CTInboxMessage;)V", "GetDeleteInboxMessage_Lcom_evvador_android_sdk_inbox_CTInboxMessage_Handler")]
        public virtual unsafe void DeleteInboxMessage (global::Com.Evvador.Android.Sdk.Inbox.CTInboxMessage? message)
        {
            const string __id = "deleteInboxMessage.(Lcom/evvador/android/sdk/inbox/CTInboxMessage;)V";
            try {
                var __args = stackalloc JniArgumentValue [1];
                // A null message is sent to Java as a zero handle.
                __args [0] = new JniArgumentValue ((message == null) ? IntPtr.Zero : ((global::Java.Lang.Object) message).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Keeps the message wrapper alive while Java still holds its raw handle.
                GC.KeepAlive (message);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inbox']/class[@name='CTInboxController']/method[@name='getMessageForId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("getMessageForId", "(Ljava/lang/String;)Lcom/evvador/android/sdk/inbox/CTMessageDAO;", "GetGetMessageForId_Ljava_lang_String_Handler")]
        public virtual unsafe global::Com.Evvador.Android.Sdk.Inbox.CTMessageDAO? GetMessageForId (string? messageId)
        {
            const string __id = "getMessageForId.(Ljava/lang/String;)Lcom/evvador/android/sdk/inbox/CTMessageDAO;";
            // The id is turned into a Java string for the call, and that local reference is
            // deleted in finally whatever the outcome.
            IntPtr native_messageId = JNIEnv.NewString (messageId);
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_messageId);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                // Null when Java returns no object, as the nullable return type allows; otherwise
                // a wrapper that owns the returned reference.
                return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Inbox.CTMessageDAO> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                JNIEnv.DeleteLocalRef (native_messageId);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inbox']/class[@name='CTInboxController']/method[@name='markReadInboxMessage' and count(parameter)=1 and parameter[1][@type='com.evvador.android.sdk.inbox.CTInboxMessage']]"
        [Register ("markReadInboxMessage", "(Lcom/evvador/android/sdk/inbox/CTInboxMessage;)V", "GetMarkReadInboxMessage_Lcom_evvador_android_sdk_inbox_CTInboxMessage_Handler")]
        public virtual unsafe void MarkReadInboxMessage (global::Com.Evvador.Android.Sdk.Inbox.CTInboxMessage? message)
        {
            const string __id = "markReadInboxMessage.(Lcom/evvador/android/sdk/inbox/CTInboxMessage;)V";
            try {
                var __args = stackalloc JniArgumentValue [1];
                // A null message is passed as a zero handle, the same as in DeleteInboxMessage.
                __args [0] = new JniArgumentValue ((message == null) ? IntPtr.Zero : ((global::Java.Lang.Object) message).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                GC.KeepAlive (message);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inbox']/class[@name='CTInboxController']/method[@name='unreadCount' and count(parameter)=0]"
        [Register ("unreadCount", "()I", "GetUnreadCountHandler")]
        public virtual unsafe int UnreadCount ()
        {
            const string __id = "unreadCount.()I";
            try {
                // Java's int is returned as is.
                var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
                return __rm;
            } finally {
            }
        }

        /// <summary>
        /// Callback cache for updateMessages, taking a JSON array and returning a boolean.
        /// </summary>
        static Delegate? cb_updateMessages_Lorg_json_JSONArray_;
#pragma warning disable 0169
        static Delegate GetUpdateMessages_Lorg_json_JSONArray_Handler ()
        {
            if (cb_updateMessages_Lorg_json_JSONArray_ == null)
                cb_updateMessages_Lorg_json_JSONArray_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_UpdateMessages_Lorg_json_JSONArray_);
            return cb_updateMessages_Lorg_json_JSONArray_;
        }

        /// <summary>
        /// Forwards Java's JSONArray to the managed override and hands its boolean back to Java.
        /// </summary>
        static bool n_UpdateMessages_Lorg_json_JSONArray_ (IntPtr jnienv, IntPtr native__this, IntPtr native_inboxMessages)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Evvador.Android.Sdk.Inbox.CTInboxController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var inboxMessages = global::Java.Lang.Object.GetObject<Org.Json.JSONArray> (native_inboxMessages, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.UpdateMessages (inboxMessages);
            return __ret;
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.inbox']/class[@name='CTInboxController']/method[@name='updateMessages' and count(parameter)=1 and parameter[1][@type='org.json.JSONArray']]"
        [Register ("updateMessages", "(Lorg/json/JSONArray;)Z", "GetUpdateMessages_Lorg_json_JSONArray_Handler")]
        public virtual unsafe bool UpdateMessages (global::Org.Json.JSONArray? inboxMessages)
        {
            const string __id = "updateMessages.(Lorg/json/JSONArray;)Z";
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((inboxMessages == null) ? IntPtr.Zero : ((global::Java.Lang.Object) inboxMessages).Handle);
                // Returns the Java updateMessages boolean unchanged; the array wrapper is kept
                // alive in finally until the call ends.
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
                return __rm;
            } finally {
                GC.KeepAlive (inboxMessages);
            }
        }

    }
}
