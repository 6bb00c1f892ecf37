/*
 * Lets managed code read and write the fields of a Java executor-holder object and call its
 * task-producing methods through JNI, and lets Java reach managed overrides of those methods. Each
 * property finds its Java field, and each method its Java method, by a name-plus-signature id in
 * the shared static `_members` table, which is bound to one Java class and one managed type. Each
 * method has two paths. The public virtual method calls from managed code into Java. The static
 * `n_` method is the entry point Java calls when a managed subclass overrides that method; its
 * `Get...Handler` connector hands it over. Strings sent to Java become local references that are
 * freed in `finally` blocks, and object results come back as local references owned by the new
 * wrapper.
 */
#pragma warning disable 1591

using System;

namespace Com.Evvador.Android.Sdk.Task {
	/// <summary>
	/// Binds this class to an existing Java class name; `DoNotGenerateAcw=true` means no Java
	/// wrapper class is produced for it, so the Java class must already be in the app.
	/// </summary>
	[global::Android.Runtime.Register ("com/evvador/android/sdk/task/CTExecutors", DoNotGenerateAcw=true)]
	public class CTExecutors : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evvador.android.sdk.task']/class[@name='CTExecutors']/field[@name='config']"
		[global::Android.Runtime.Register ("config")]
		protected global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig Config {
			// `GetObjectValue` returns a fresh local reference to the field's object.
			// `TransferLocalRef` makes the wrapper take over and release that reference, and a
			// null field comes back as null.
			get {
				// The part after the dot is the field's JNI type descriptor; it must match the
				// Java declaration exactly or the field lookup fails at runtime.
				const string __id = "config.Lcom/evvador/android/sdk/EvvaDorInstanceConfig;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.EvvaDorInstanceConfig> (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			// Only this instance's Java field changes; the managed wrapper is not stored anywhere
			// on the managed side.
			set {
				const string __id = "config.Lcom/evvador/android/sdk/EvvaDorInstanceConfig;";
				// A null value becomes a zero handle, which writes null into the Java field.
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new global::Java.Interop.JniObjectReference (native_value));
				} finally {
					// Runs even when `SetValue` throws, so a failed write still releases the
					// temporary local reference and does not fill the thread's local reference
					// table.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evvador.android.sdk.task']/class[@name='CTExecutors']/field[@name='DEFAULT_CALLBACK_EXECUTOR']"
		[global::Android.Runtime.Register ("DEFAULT_CALLBACK_EXECUTOR")]
		public global::Com.Evvador.Android.Sdk.Task.MainThreadExecutor DefaultCallbackExecutor {
			// Same read pattern as `Config`, but the field's descriptor is `MainThreadExecutor`;
			// this field is separate from the one behind `MainExecutor` even though both have that
			// type.
			get {
				const string __id = "DEFAULT_CALLBACK_EXECUTOR.Lcom/evvador/android/sdk/task/MainThreadExecutor;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Task.MainThreadExecutor> (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			// Writing here replaces only this instance's callback-executor field and leaves the
			// field behind `MainExecutor` untouched.
			set {
				const string __id = "DEFAULT_CALLBACK_EXECUTOR.Lcom/evvador/android/sdk/task/MainThreadExecutor;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new global::Java.Interop.JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evvador.android.sdk.task']/class[@name='CTExecutors']/field[@name='IO_EXECUTOR']"
		[global::Android.Runtime.Register ("IO_EXECUTOR")]
		public global::Com.Evvador.Android.Sdk.Task.IOExecutor IoExecutor {
			// The Java field's name is in constant-style capitals, yet it is read through
			// `InstanceFields`, so each `CTExecutors` object has its own value.
			get {
				const string __id = "IO_EXECUTOR.Lcom/evvador/android/sdk/task/IOExecutor;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Task.IOExecutor> (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			// The new executor's handle is wrapped in a temporary local reference just for the
			// `SetValue` call.
			set {
				const string __id = "IO_EXECUTOR.Lcom/evvador/android/sdk/task/IOExecutor;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new global::Java.Interop.JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evvador.android.sdk.task']/class[@name='CTExecutors']/field[@name='MAIN_EXECUTOR']"
		[global::Android.Runtime.Register ("MAIN_EXECUTOR")]
		public global::Com.Evvador.Android.Sdk.Task.MainThreadExecutor MainExecutor {
			// Returns a wrapper over the `MAIN_EXECUTOR` field; which object the caller gets
			// depends on what Java or an earlier setter stored there.
			get {
				const string __id = "MAIN_EXECUTOR.Lcom/evvador/android/sdk/task/MainThreadExecutor;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Task.MainThreadExecutor> (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			// As with the other setters, the local handle lives only for the span of `SetValue`
			// and is deleted in the `finally` block.
			set {
				const string __id = "MAIN_EXECUTOR.Lcom/evvador/android/sdk/task/MainThreadExecutor;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new global::Java.Interop.JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// `new` hides the inherited member, so code that names this type gets the JNI class handle
		/// for this Java class rather than the base class's.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "CQ1004:MarkTypeWithJniMarshalMethods", Justification = "This type does not seem to be registered yet.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returns this type's own table, so base-class machinery that works through
			// `JniPeerMembers` resolves fields and methods against this Java class.
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "CQ1004:MarkTypeWithJniMarshalMethods", Justification = "This type does not seem to be registered yet.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Returns the same class handle as `class_ref`; both come from `_members`, so they
			// always agree.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "CQ1004:MarkTypeWithJniMarshalMethods", Justification = "This type does not seem to be registered yet.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// Reports `typeof(CTExecutors)`, the managed type registered in `_members`, rather
			// than the runtime type of a subclass.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Built once for the type, on first use of the class. Every field and method id string in
		/// this class is resolved through this table against the named Java class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members =  new global::Android.Runtime.XAPeerMembers ("com/evvador/android/sdk/task/CTExecutors", typeof (CTExecutors));

		/// <summary>
		/// The only constructor shown here wraps an existing Java object handle; `transfer` says
		/// whether the wrapper takes over that reference or copies it. Managed code therefore gets
		/// instances by wrapping Java objects, not by creating new ones here.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "CQ1004:MarkTypeWithJniMarshalMethods", Justification = "This type does not seem to be registered yet.")]
		protected CTExecutors (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		/// <summary>
		/// Caches the delegate for `n_IoTask`; it starts out null and is set on the first call to
		/// `GetIoTaskHandler`.
		/// </summary>
		static Delegate cb_ioTask;
#pragma warning disable 0169
		/// <summary>
		/// The connector named in `IoTask`'s `Register` attribute. The runtime calls it when it
		/// registers natives for a managed subclass that overrides `IoTask`, so Java calls to
		/// `ioTask` reach that override.
		/// </summary>
		static Delegate GetIoTaskHandler ()
		{
			if (cb_ioTask == null)
				cb_ioTask = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_IoTask);
			return cb_ioTask;
		}

		/// <summary>
		/// Java calls this static method. `DoNotTransfer` is used because the `this` reference
		/// belongs to the JNI caller and must not be released here.
		/// </summary>
		static IntPtr n_IoTask (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evvador.Android.Sdk.Task.CTExecutors __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Task.CTExecutors> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// `IoTask()` is virtual, so a subclass override runs. Its result is turned into a new
			// local reference, and ownership passes to Java on return; a null task becomes a zero
			// handle.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle( __this.IoTask ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.task']/class[@name='CTExecutors']/method[@name='ioTask' and count(parameter)=0]"
		[global::Android.Runtime.Register ("ioTask", "()Lcom/evvador/android/sdk/task/Task;", "GetIoTaskHandler")]
		[global::Java.Interop.JavaTypeParameters (new global::System.String [] {"TResult"})]
		public virtual unsafe global::Com.Evvador.Android.Sdk.Task.Task IoTask ()
		{
			// Passes null arguments because the Java method takes none, and the descriptor
			// `()L...Task;` says so.
			const string __id = "ioTask.()Lcom/evvador/android/sdk/task/Task;";
			try {
				// Virtual dispatch: if a managed subclass overrode `ioTask` and registered it,
				// Java may call back through `n_IoTask`.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The Java method is generic over `TResult`, as `JavaTypeParameters` records, but
				// the result is wrapped as the plain `Task` type, so the element type is not
				// checked here.
				return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Task.Task> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Caches the delegate for `n_MainTask` after its first creation.
		/// </summary>
		static Delegate cb_mainTask;
#pragma warning disable 0169
		/// <summary>
		/// The connector for `mainTask` overrides; it follows the same lazy-creation pattern as
		/// `GetIoTaskHandler`.
		/// </summary>
		static Delegate GetMainTaskHandler ()
		{
			if (cb_mainTask == null)
				cb_mainTask = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_MainTask);
			return cb_mainTask;
		}

		/// <summary>
		/// Java's entry into a managed `MainTask` override; the JNI caller keeps ownership of the
		/// `this` reference.
		/// </summary>
		static IntPtr n_MainTask (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evvador.Android.Sdk.Task.CTExecutors __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Task.CTExecutors> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle( __this.MainTask ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.task']/class[@name='CTExecutors']/method[@name='mainTask' and count(parameter)=0]"
		[global::Android.Runtime.Register ("mainTask", "()Lcom/evvador/android/sdk/task/Task;", "GetMainTaskHandler")]
		[global::Java.Interop.JavaTypeParameters (new global::System.String [] {"TResult"})]
		public virtual unsafe global::Com.Evvador.Android.Sdk.Task.Task MainTask ()
		{
			// This method differs from `IoTask` only in the Java method name inside the id.
			const string __id = "mainTask.()Lcom/evvador/android/sdk/task/Task;";
			try {
				// No arguments, so the argument pointer is null.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Task.Task> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Caches the delegate for the no-argument `postAsyncSafelyTask`; its name has no signature
		/// suffix, unlike the one for the string overload.
		/// </summary>
		static Delegate cb_postAsyncSafelyTask;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the no-argument overload only. The string overload has its own connector,
		/// so each Java overload maps to a separate callback.
		/// </summary>
		static Delegate GetPostAsyncSafelyTaskHandler ()
		{
			if (cb_postAsyncSafelyTask == null)
				cb_postAsyncSafelyTask = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_PostAsyncSafelyTask);
			return cb_postAsyncSafelyTask;
		}

		/// <summary>
		/// Reached only when Java calls the no-argument overload on an object whose managed class
		/// overrides it.
		/// </summary>
		static IntPtr n_PostAsyncSafelyTask (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evvador.Android.Sdk.Task.CTExecutors __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Task.CTExecutors> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle( __this.PostAsyncSafelyTask ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.task']/class[@name='CTExecutors']/method[@name='postAsyncSafelyTask' and count(parameter)=0]"
		[global::Android.Runtime.Register ("postAsyncSafelyTask", "()Lcom/evvador/android/sdk/task/Task;", "GetPostAsyncSafelyTaskHandler")]
		[global::Java.Interop.JavaTypeParameters (new global::System.String [] {"TResult"})]
		public virtual unsafe global::Com.Evvador.Android.Sdk.Task.Task PostAsyncSafelyTask ()
		{
			// The empty parameter list in this id is what separates it from the overload that
			// takes a string.
			const string __id = "postAsyncSafelyTask.()Lcom/evvador/android/sdk/task/Task;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Task.Task> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Caches the delegate for the overload that takes a string; the `_PPL_L` marshal type
		/// matches one object argument returning an object.
		/// </summary>
		static Delegate cb_postAsyncSafelyTask_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPostAsyncSafelyTask_Ljava_lang_String_Handler ()
		{
			// Built on first request and reused after that.
			if (cb_postAsyncSafelyTask_Ljava_lang_String_ == null)
				cb_postAsyncSafelyTask_Ljava_lang_String_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_PostAsyncSafelyTask_Ljava_lang_String_);
			return cb_postAsyncSafelyTask_Ljava_lang_String_;
		}

		/// <summary>
		/// `native_featureTag` is the Java string argument as a raw handle.
		/// </summary>
		static IntPtr n_PostAsyncSafelyTask_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_featureTag)
		{
			global::Com.Evvador.Android.Sdk.Task.CTExecutors __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Task.CTExecutors> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string without taking ownership of the
			// caller's reference; a zero handle gives null.
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_featureTag, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Calls the overload that takes a string, so an override of the no-argument overload
			// is not reached from here.
			IntPtr __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle( __this.PostAsyncSafelyTask (p0));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.task']/class[@name='CTExecutors']/method[@name='postAsyncSafelyTask' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("postAsyncSafelyTask", "(Ljava/lang/String;)Lcom/evvador/android/sdk/task/Task;", "GetPostAsyncSafelyTask_Ljava_lang_String_Handler")]
		[global::Java.Interop.JavaTypeParameters (new global::System.String [] {"TResult"})]
		public virtual unsafe global::Com.Evvador.Android.Sdk.Task.Task PostAsyncSafelyTask (string featureTag)
		{
			// Must name `java/lang/String` as the parameter type, or the lookup would find no
			// method or the wrong overload.
			const string __id = "postAsyncSafelyTask.(Ljava/lang/String;)Lcom/evvador/android/sdk/task/Task;";
			// Creates a local Java string for the call; a null `featureTag` gives a zero handle,
			// which Java receives as null.
			IntPtr native_featureTag = global::Android.Runtime.JNIEnv.NewString (featureTag);
			try {
				// One stack slot for the single argument; it is valid only inside this call, which
				// suits the synchronous JNI invoke.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_featureTag);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Task.Task> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes only this method's local handle. If the Java method kept the string, its
				// object stays alive through Java's own reference.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_featureTag);
			}
		}

		/// <summary>
		/// Caches the delegate for `taskOnExecutor`; `_PPLL_L` fits two object arguments.
		/// </summary>
		static Delegate cb_taskOnExecutor_Ljava_util_concurrent_Executor_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Connector used when a managed subclass overrides `TaskOnExecutor`.
		/// </summary>
		static Delegate GetTaskOnExecutor_Ljava_util_concurrent_Executor_Ljava_lang_String_Handler ()
		{
			if (cb_taskOnExecutor_Ljava_util_concurrent_Executor_Ljava_lang_String_ == null)
				cb_taskOnExecutor_Ljava_util_concurrent_Executor_Ljava_lang_String_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_TaskOnExecutor_Ljava_util_concurrent_Executor_Ljava_lang_String_);
			return cb_taskOnExecutor_Ljava_util_concurrent_Executor_Ljava_lang_String_;
		}

		static IntPtr n_TaskOnExecutor_Ljava_util_concurrent_Executor_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_taskExecutor, IntPtr native_taskName)
		{
			global::Com.Evvador.Android.Sdk.Task.CTExecutors __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Task.CTExecutors> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Finds or makes a managed wrapper for the Java executor without taking ownership of
			// Java's reference; a zero handle gives null.
			global::Java.Util.Concurrent.IExecutor p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Concurrent.IExecutor> (native_taskExecutor, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Copies the task-name string; the JNI caller keeps ownership of its reference.
			string p1 = global::Android.Runtime.JNIEnv.GetString (native_taskName, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle( __this.TaskOnExecutor (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.task']/class[@name='CTExecutors']/method[@name='taskOnExecutor' and count(parameter)=2 and parameter[1][@type='java.util.concurrent.Executor'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("taskOnExecutor", "(Ljava/util/concurrent/Executor;Ljava/lang/String;)Lcom/evvador/android/sdk/task/Task;", "GetTaskOnExecutor_Ljava_util_concurrent_Executor_Ljava_lang_String_Handler")]
		[global::Java.Interop.JavaTypeParameters (new global::System.String [] {"TResult"})]
		public virtual unsafe global::Com.Evvador.Android.Sdk.Task.Task TaskOnExecutor (global::Java.Util.Concurrent.IExecutor taskExecutor, string taskName)
		{
			// Argument order in the descriptor is executor, then string; the array built below
			// must follow the same order.
			const string __id = "taskOnExecutor.(Ljava/util/concurrent/Executor;Ljava/lang/String;)Lcom/evvador/android/sdk/task/Task;";
			// Only the name needs a new local reference; the executor is passed through its
			// existing handle.
			IntPtr native_taskName = global::Android.Runtime.JNIEnv.NewString (taskName);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// Null gives a zero handle. Otherwise the executor must be a `Java.Lang.Object`,
				// or this cast throws `InvalidCastException` before any call to Java.
				__args [0] = new global::Java.Interop.JniArgumentValue (taskExecutor == null ? IntPtr.Zero : ((global::Java.Lang.Object) taskExecutor).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_taskName);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Task.Task> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the string's local reference is deleted, because the executor's handle
				// belongs to its wrapper.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_taskName);
				// Keeps the executor wrapper reachable until the Java call has returned, so its
				// handle, read above, cannot be released by collection during the call.
				GC.KeepAlive (taskExecutor);
			}
		}

		/// <summary>
		/// Caches the delegate for `taskOnExecutorWithName`; `_PPLLL_L` fits three object
		/// arguments.
		/// </summary>
		static Delegate cb_taskOnExecutorWithName_Ljava_util_concurrent_Executor_Ljava_util_concurrent_Executor_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for overrides of `TaskOnExecutorWithName`; it is created once and then reused.
		/// </summary>
		static Delegate GetTaskOnExecutorWithName_Ljava_util_concurrent_Executor_Ljava_util_concurrent_Executor_Ljava_lang_String_Handler ()
		{
			if (cb_taskOnExecutorWithName_Ljava_util_concurrent_Executor_Ljava_util_concurrent_Executor_Ljava_lang_String_ == null)
				cb_taskOnExecutorWithName_Ljava_util_concurrent_Executor_Ljava_util_concurrent_Executor_Ljava_lang_String_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_TaskOnExecutorWithName_Ljava_util_concurrent_Executor_Ljava_util_concurrent_Executor_Ljava_lang_String_);
			return cb_taskOnExecutorWithName_Ljava_util_concurrent_Executor_Ljava_util_concurrent_Executor_Ljava_lang_String_;
		}

		/// <summary>
		/// The three raw handles arrive in Java parameter order: task executor, callback executor,
		/// task name.
		/// </summary>
		static IntPtr n_TaskOnExecutorWithName_Ljava_util_concurrent_Executor_Ljava_util_concurrent_Executor_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_taskExecutor, IntPtr native_callbackExecutor, IntPtr native_taskName)
		{
			global::Com.Evvador.Android.Sdk.Task.CTExecutors __this = global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Task.CTExecutors> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The two executors are looked up separately; if Java passes the same object for both,
			// both lookups refer to one Java executor.
			global::Java.Util.Concurrent.IExecutor p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Concurrent.IExecutor> (native_taskExecutor, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Java.Util.Concurrent.IExecutor p1 = global::Java.Lang.Object.GetObject<global::Java.Util.Concurrent.IExecutor> (native_callbackExecutor, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p2 = global::Android.Runtime.JNIEnv.GetString (native_taskName, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The converted arguments are passed to the virtual method in the same order they
			// arrived.
			IntPtr __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle( __this.TaskOnExecutorWithName (p0, p1, p2));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.task']/class[@name='CTExecutors']/method[@name='taskOnExecutorWithName' and count(parameter)=3 and parameter[1][@type='java.util.concurrent.Executor'] and parameter[2][@type='java.util.concurrent.Executor'] and parameter[3][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("taskOnExecutorWithName", "(Ljava/util/concurrent/Executor;Ljava/util/concurrent/Executor;Ljava/lang/String;)Lcom/evvador/android/sdk/task/Task;", "GetTaskOnExecutorWithName_Ljava_util_concurrent_Executor_Ljava_util_concurrent_Executor_Ljava_lang_String_Handler")]
		[global::Java.Interop.JavaTypeParameters (new global::System.String [] {"TResult"})]
		public virtual unsafe global::Com.Evvador.Android.Sdk.Task.Task TaskOnExecutorWithName (global::Java.Util.Concurrent.IExecutor taskExecutor, global::Java.Util.Concurrent.IExecutor callbackExecutor, string taskName)
		{
			// The descriptor fixes slot 0 as the task executor, slot 1 as the callback executor
			// and slot 2 as the name. Swapping `__args` entries would hand Java the executors in
			// the wrong roles.
			const string __id = "taskOnExecutorWithName.(Ljava/util/concurrent/Executor;Ljava/util/concurrent/Executor;Ljava/lang/String;)Lcom/evvador/android/sdk/task/Task;";
			// A null `taskName` passes a zero handle; the Java side decides what a null name
			// means.
			IntPtr native_taskName = global::Android.Runtime.JNIEnv.NewString (taskName);
			try {
				// Three stack slots, one for each Java parameter.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue (taskExecutor == null ? IntPtr.Zero : ((global::Java.Lang.Object) taskExecutor).Handle);
				// Same rule as the task executor: a non-null `callbackExecutor` must derive from
				// `Java.Lang.Object`, or the cast throws.
				__args [1] = new global::Java.Interop.JniArgumentValue (callbackExecutor == null ? IntPtr.Zero : ((global::Java.Lang.Object) callbackExecutor).Handle);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_taskName);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Task.Task> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releases the string handle whether the call returns or throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_taskName);
				GC.KeepAlive (taskExecutor);
				// Both executor wrappers are kept alive, since both handles went to Java without
				// new references of their own.
				GC.KeepAlive (callbackExecutor);
			}
		}

	}
}
