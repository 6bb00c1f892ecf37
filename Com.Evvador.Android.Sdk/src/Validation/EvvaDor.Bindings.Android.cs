/*
 * Exposes two Java classes to managed code as thin JNI peers: Validator, with its nested
 * ValidationContext enum, and CTJsonConverter, a set of static helpers. Each wrapper turns managed
 * arguments into JNI values, either new local string or list references or the existing handles of
 * Java peers. It then invokes the Java method named by a "name.signature" key through the class's
 * shared _members and wraps the returned reference in a managed peer, string, list or array that
 * takes ownership of it. Local references created for arguments are deleted in finally blocks, and
 * GC.KeepAlive holds peer arguments reachable until the Java call returns. Validator methods need
 * a constructed Java instance, while the ValidationContext lookups and all CTJsonConverter methods
 * are static.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Evvador.Android.Sdk.Validation {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evvador.android.sdk.validation']/class[@name='Validator']"
	[global::Android.Runtime.Register ("com/evvador/android/sdk/validation/Validator", DoNotGenerateAcw=true)]
	public sealed class Validator : global::Java.Lang.Object {
		/// <summary>
		/// Per-class JNI state shared by every member of Validator: it resolves the Java class from
		/// its internal slash-separated name and caches method and field IDs under the
		/// "name.signature" keys passed to it. Each key must match the Java method's name and JNI
		/// signature exactly, or the lookup fails only when that member is first called.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/evvador/android/sdk/validation/Validator", typeof (Validator));

		/// <summary>
		/// Hides the inherited class_ref so code in this assembly gets the handle of this Java
		/// class rather than the base class's; it reads the same cached peer type that
		/// ThresholdClass uses.
		/// </summary>
		internal static new global::System.IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the shared _members to base-class code, so inherited Java.Lang.Object members
		/// resolve against this class's cache instead of their own.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report this binding's Java class and managed type to
		/// the runtime. Both come from _members, so they cannot disagree with the class used for
		/// invocation.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference instead of creating a new Java object. The transfer
		/// value decides whether this peer takes over, and later releases, the incoming reference
		/// or leaves it with the caller.
		/// </summary>
		internal Validator (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evvador.android.sdk.validation']/class[@name='Validator']/constructor[@name='Validator' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe Validator () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already bound to this peer means a Java object exists for it. Returning
			// here keeps one managed object from ever owning two Java instances.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Construction is three ordered steps. StartCreateInstance obtains a Java instance
				// reference for the runtime type using the no-argument "()V" constructor, and
				// SetHandle binds it to this peer, taking over the local reference.
				// FinishCreateInstance then completes construction, so callbacks made during Java
				// construction can already find this managed object.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evvador.android.sdk.validation']/class[@name='Validator']/field[@name='ADD_VALUES_OPERATION']"
		[global::Android.Runtime.Register ("ADD_VALUES_OPERATION")]
		public const string AddValuesOperation = (string) "multiValuePropertyAddValues";

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.validation']/class[@name='Validator']/method[@name='cleanEventName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("cleanEventName", "(Ljava/lang/String;)Lcom/evvador/android/sdk/validation/ValidationResult;", "")]
		public unsafe global::Com.Evvador.Android.Sdk.Validation.ValidationResult? CleanEventName (string? name)
		{
			// Copies the managed string into a new JNI local string reference. Local references
			// are limited per native frame and are not released until the frame returns, so this
			// one is deleted explicitly in finally.
			var native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				// The arguments live in a stack buffer whose slot count must equal the parameter
				// count in the signature below: one slot for the single String parameter.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Calls the Java instance method through JNI virtual dispatch on the object behind
				// this, looking up the method ID under the combined name and signature key.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("cleanEventName.(Ljava/lang/String;)Lcom/evvador/android/sdk/validation/ValidationResult;", this, __args);
				// GetObject receives the returned local reference with TransferLocalRef, so the
				// resulting ValidationResult peer owns it and the caller has nothing to release.
				return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Validation.ValidationResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs whether the Java call returns or throws, so the argument's local string
				// reference is always released.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.validation']/class[@name='Validator']/method[@name='cleanMultiValuePropertyKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("cleanMultiValuePropertyKey", "(Ljava/lang/String;)Lcom/evvador/android/sdk/validation/ValidationResult;", "")]
		public unsafe global::Com.Evvador.Android.Sdk.Validation.ValidationResult? CleanMultiValuePropertyKey (string? name)
		{
			// Follows the same single-string path as CleanEventName. One local reference is
			// created here and deleted in finally, and only the Java method name in the key
			// differs.
			var native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Same (String) to ValidationResult shape as its neighbours. A wrong method name
				// in this key still compiles and only fails at the first run-time lookup.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("cleanMultiValuePropertyKey.(Ljava/lang/String;)Lcom/evvador/android/sdk/validation/ValidationResult;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Validation.ValidationResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.validation']/class[@name='Validator']/method[@name='cleanMultiValuePropertyValue' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("cleanMultiValuePropertyValue", "(Ljava/lang/String;)Lcom/evvador/android/sdk/validation/ValidationResult;", "")]
		public unsafe global::Com.Evvador.Android.Sdk.Validation.ValidationResult? CleanMultiValuePropertyValue (string? value)
		{
			// The parameter is named value, but it travels to Java exactly as the name strings do
			// in the other single-string methods.
			var native_value = global::Android.Runtime.JNIEnv.NewString (value);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("cleanMultiValuePropertyValue.(Ljava/lang/String;)Lcom/evvador/android/sdk/validation/ValidationResult;", this, __args);
				// The ValidationResult peer takes over the returned local reference, as in the
				// other Validator methods.
				return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Validation.ValidationResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.validation']/class[@name='Validator']/method[@name='cleanObjectKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("cleanObjectKey", "(Ljava/lang/String;)Lcom/evvador/android/sdk/validation/ValidationResult;", "")]
		public unsafe global::Com.Evvador.Android.Sdk.Validation.ValidationResult? CleanObjectKey (string name)
		{
			// Here name is declared non-nullable, which only affects nullable-reference warnings
			// for callers. The marshalling through NewString and DeleteLocalRef is identical to
			// the nullable variants.
			var native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("cleanObjectKey.(Ljava/lang/String;)Lcom/evvador/android/sdk/validation/ValidationResult;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Validation.ValidationResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.validation']/class[@name='Validator']/method[@name='cleanObjectValue' and count(parameter)=2 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='com.evvador.android.sdk.validation.Validator.ValidationContext']]"
		[global::Android.Runtime.Register ("cleanObjectValue", "(Ljava/lang/Object;Lcom/evvador/android/sdk/validation/Validator$ValidationContext;)Lcom/evvador/android/sdk/validation/ValidationResult;", "")]
		public unsafe global::Com.Evvador.Android.Sdk.Validation.ValidationResult? CleanObjectValue (global::Java.Lang.Object? o, global::Com.Evvador.Android.Sdk.Validation.Validator.ValidationContext? validationContext)
		{
			// Creates no local references. Both arguments are existing Java peers whose Handle is
			// passed directly, and a null argument becomes IntPtr.Zero, which Java sees as null.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// The cast to Java.Lang.Object reads the raw JNI handle of the peer. For
				// validationContext this is one of the enum constants obtained from
				// ValidationContext.
				__args [0] = new JniArgumentValue (o == null ? IntPtr.Zero : ((global::Java.Lang.Object) o).Handle);
				__args [1] = new JniArgumentValue (validationContext == null ? IntPtr.Zero : ((global::Java.Lang.Object) validationContext).Handle);
				// The signature pairs a plain java.lang.Object with the nested enum type, written
				// with $ as the JNI binary name of Validator.ValidationContext.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("cleanObjectValue.(Ljava/lang/Object;Lcom/evvador/android/sdk/validation/Validator$ValidationContext;)Lcom/evvador/android/sdk/validation/ValidationResult;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Validation.ValidationResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// KeepAlive holds o and validationContext reachable until after the Java call.
				// Without it the collector could finalize a wrapper once its Handle was read and
				// release the reference Java is still using.
				global::System.GC.KeepAlive (o);
				global::System.GC.KeepAlive (validationContext);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evvador.android.sdk.validation']/class[@name='Validator']/field[@name='REMOVE_VALUES_OPERATION']"
		[global::Android.Runtime.Register ("REMOVE_VALUES_OPERATION")]
		public const string RemoveValuesOperation = (string) "multiValuePropertyRemoveValues";

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.validation']/class[@name='Validator']/method[@name='isEventDiscarded' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("isEventDiscarded", "(Ljava/lang/String;)Lcom/evvador/android/sdk/validation/ValidationResult;", "")]
		public unsafe global::Com.Evvador.Android.Sdk.Validation.ValidationResult? IsEventDiscarded (string? name)
		{
			// Although the name reads like a yes/no check, the Java method returns a
			// ValidationResult object, which is wrapped like every other result here.
			var native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// The key's name part is isEventDiscarded, and the rest is the shared String to
				// ValidationResult signature.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("isEventDiscarded.(Ljava/lang/String;)Lcom/evvador/android/sdk/validation/ValidationResult;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Validation.ValidationResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the local string reference created for name.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.validation']/class[@name='Validator']/method[@name='isRestrictedEventName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("isRestrictedEventName", "(Ljava/lang/String;)Lcom/evvador/android/sdk/validation/ValidationResult;", "")]
		public unsafe global::Com.Evvador.Android.Sdk.Validation.ValidationResult? IsRestrictedEventName (string? name)
		{
			// Also returns a ValidationResult peer rather than a bool. Its marshalling matches
			// IsEventDiscarded apart from the method key.
			var native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("isRestrictedEventName.(Ljava/lang/String;)Lcom/evvador/android/sdk/validation/ValidationResult;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Validation.ValidationResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releases the name's local reference on both the normal and the exception path.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.validation']/class[@name='Validator']/method[@name='mergeMultiValuePropertyForKey' and count(parameter)=4 and parameter[1][@type='org.json.JSONArray'] and parameter[2][@type='org.json.JSONArray'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("mergeMultiValuePropertyForKey", "(Lorg/json/JSONArray;Lorg/json/JSONArray;Ljava/lang/String;Ljava/lang/String;)Lcom/evvador/android/sdk/validation/ValidationResult;", "")]
		public unsafe global::Com.Evvador.Android.Sdk.Validation.ValidationResult? MergeMultiValuePropertyForKey (global::Org.Json.JSONArray? currentValues, global::Org.Json.JSONArray? newValues, string action, string key)
		{
			// The two strings become local references before the try block, and both are deleted
			// in finally. The two JSONArray arguments are existing peers passed by handle, so they
			// only need KeepAlive.
			var native_action = global::Android.Runtime.JNIEnv.NewString (action);
			var native_key = global::Android.Runtime.JNIEnv.NewString (key);
			try {
				// Four slots in the order the JNI signature lists them: current array, new array,
				// action, key. Swapping action and key would still compile and run, but would hand
				// Java the wrong strings.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				// A null array is passed as IntPtr.Zero; otherwise the JSONArray peer's own handle
				// is used without creating a new reference.
				__args [0] = new JniArgumentValue (currentValues == null ? IntPtr.Zero : ((global::Java.Lang.Object) currentValues).Handle);
				__args [1] = new JniArgumentValue (newValues == null ? IntPtr.Zero : ((global::Java.Lang.Object) newValues).Handle);
				__args [2] = new JniArgumentValue (native_action);
				__args [3] = new JniArgumentValue (native_key);
				// The result is wrapped the same way as the single-argument methods and owns the
				// returned local reference.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("mergeMultiValuePropertyForKey.(Lorg/json/JSONArray;Lorg/json/JSONArray;Ljava/lang/String;Ljava/lang/String;)Lcom/evvador/android/sdk/validation/ValidationResult;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Validation.ValidationResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both string references are deleted here, then the array peers are kept alive to
				// this point so their handles stay valid for the whole call.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_action);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				global::System.GC.KeepAlive (currentValues);
				global::System.GC.KeepAlive (newValues);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.validation']/class[@name='Validator']/method[@name='setDiscardedEvents' and count(parameter)=1 and parameter[1][@type='java.util.ArrayList&lt;java.lang.String&gt;']]"
		[global::Android.Runtime.Register ("setDiscardedEvents", "(Ljava/util/ArrayList;)V", "")]
		public unsafe void SetDiscardedEvents (global::System.Collections.Generic.IList<string>? discardedEvents)
		{
			// ToLocalJniHandle converts the managed IList<string> into a Java list and returns a
			// local reference to it. The Java method is declared to take java.util.ArrayList.
			IntPtr native_discardedEvents = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (discardedEvents);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_discardedEvents);
				// A void call, so InvokeAbstractVoidMethod returns no reference and there is
				// nothing to wrap or transfer.
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setDiscardedEvents.(Ljava/util/ArrayList;)V", this, __args);
			} finally {
				// The converted list's local reference is deleted after the call, and KeepAlive
				// holds the managed list reachable until then.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_discardedEvents);
				global::System.GC.KeepAlive (discardedEvents);
			}
		}

		/// <summary>
		/// Managed peer for the Java enum nested in Validator. It exposes the Event and Profile
		/// constants and the enum's static valueOf and values methods, all resolved through its own
		/// _members.
		/// </summary>
		[global::Android.Runtime.Register ("com/evvador/android/sdk/validation/Validator$ValidationContext", DoNotGenerateAcw=true)]
		public sealed class ValidationContext : global::Java.Lang.Enum {
			/// <summary>
			/// Separate from Validator's _members. Static field and method lookups here resolve
			/// against the nested class, whose binary name joins the outer and inner names with $.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/evvador/android/sdk/validation/Validator$ValidationContext", typeof (ValidationContext));
			/// <summary>
			/// Maps this property to the Java enum constant of the same name.
			/// </summary>
			[global::Android.Runtime.Register ("Event")]
			public static global::Com.Evvador.Android.Sdk.Validation.Validator.ValidationContext? Event {
				get {
					// Each read performs a JNI static field access. Nothing is cached on the
					// managed side, so repeated reads repeat the lookup.
					var __id = _members.StaticFields.GetObjectValue ("Event.Lcom/evvador/android/sdk/validation/Validator$ValidationContext;");
					// The field value arrives as a local reference that the returned peer takes
					// over.
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Validation.Validator.ValidationContext> (__id.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Returns the nested enum's class handle, not Validator's, because it reads this
			/// class's own _members.
			/// </summary>
			internal static new global::System.IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// The same peer plumbing as Validator, pointed at the enum's member cache so inherited
			/// code resolves against the nested class.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Reports the enum's Java class handle from the shared cache.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Reports ValidationContext as the managed peer type.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// The only constructor wraps an existing reference. Enum instances come solely from
			/// the Java side, through Event, Profile, ValueOf or Values.
			/// </summary>
			internal ValidationContext (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			/// <summary>
			/// Binds to the enum's static valueOf. For a standard Java enum, a name that matches no
			/// constant makes valueOf throw, and that exception surfaces through this JNI call.
			/// </summary>
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/evvador/android/sdk/validation/Validator$ValidationContext;", "")]
			public static unsafe global::Com.Evvador.Android.Sdk.Validation.Validator.ValidationContext? ValueOf (string? name)
			{
				// The name is marshalled and freed like Validator's string arguments, but the call
				// goes through StaticMethods and passes no instance.
				var native_name = global::Android.Runtime.JNIEnv.NewString (name);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// Static invocation takes only the key and arguments, because there is no
					// receiver object.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/evvador/android/sdk/validation/Validator$ValidationContext;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Validation.Validator.ValidationContext> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
				}
			}
			/// <summary>
			/// Binds to the enum's static values method, which for a standard Java enum returns a
			/// new array of every constant on each call.
			/// </summary>
			[global::Android.Runtime.Register ("values", "()[Lcom/evvador/android/sdk/validation/Validator$ValidationContext;", "")]
			public static unsafe global::Com.Evvador.Android.Sdk.Validation.Validator.ValidationContext?[]? Values ()
			{
				try {
					// Passes null for the arguments because values takes no parameters.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/evvador/android/sdk/validation/Validator$ValidationContext;", null);
					// GetArray copies the Java array's elements into a managed ValidationContext
					// array and takes ownership of the array's local reference.
					return (global::Com.Evvador.Android.Sdk.Validation.Validator.ValidationContext?[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Evvador.Android.Sdk.Validation.Validator.ValidationContext));
				} finally {
				}
			}

			/// <summary>
			/// Registered under the Java constant name Profile.
			/// </summary>
			[global::Android.Runtime.Register ("Profile")]
			public static global::Com.Evvador.Android.Sdk.Validation.Validator.ValidationContext? Profile {
				get {
					// Like Event, this reads the static enum field through JNI on every access.
					var __id = _members.StaticFields.GetObjectValue ("Profile.Lcom/evvador/android/sdk/validation/Validator$ValidationContext;");
					return global::Java.Lang.Object.GetObject<global::Com.Evvador.Android.Sdk.Validation.Validator.ValidationContext> (__id.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

		} // class Validator.ValidationContext

	} // class Validator

} // namespace Com.Evvador.Android.Sdk.Validation

namespace Com.Evvador.Android.Sdk.Utils {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evvador.android.sdk.utils']/class[@name='CTJsonConverter']"
	[global::Android.Runtime.Register ("com/evvador/android/sdk/utils/CTJsonConverter", DoNotGenerateAcw=true)]
	public class CTJsonConverter : global::Java.Lang.Object {
		/// <summary>
		/// CTJsonConverter's own JNI member cache. Every method in this class is static apart from
		/// the constructors, so lookups go through its StaticMethods.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/evvador/android/sdk/utils/CTJsonConverter", typeof (CTJsonConverter));

		/// <summary>
		/// Exposes this class's JNI handle to code in the assembly, shadowing the base class_ref.
		/// </summary>
		internal static new global::System.IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the shared cache so inherited members resolve against CTJsonConverter.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Class handle reported to the runtime, read from the same cache.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type paired with the Java class in the cache.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Protected rather than internal because the class is not sealed: a managed subclass can
		/// wrap an existing Java reference through it.
		/// </summary>
		protected CTJsonConverter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evvador.android.sdk.utils']/class[@name='CTJsonConverter']/constructor[@name='CTJsonConverter' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe CTJsonConverter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a handle is already bound, matching Validator's constructor.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The same start, bind, finish sequence as the Validator constructor. Here
				// GetType() may be a subclass, which is why the runtime type is passed instead of
				// this class.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.utils']/class[@name='CTJsonConverter']/method[@name='displayUnitFromExtras' and count(parameter)=1 and parameter[1][@type='android.os.Bundle']]"
		[global::Android.Runtime.Register ("displayUnitFromExtras", "(Landroid/os/Bundle;)Lorg/json/JSONObject;", "")]
		public unsafe static global::Org.Json.JSONObject? DisplayUnitFromExtras (global::Android.OS.Bundle? extras)
		{
			// The Bundle is passed by handle, so no reference is created and the only cleanup is
			// KeepAlive.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null Bundle becomes IntPtr.Zero for the Java side.
				__args [0] = new JniArgumentValue (extras == null ? IntPtr.Zero : ((global::Java.Lang.Object) extras).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("displayUnitFromExtras.(Landroid/os/Bundle;)Lorg/json/JSONObject;", __args);
				// The returned JSONObject peer owns the local reference handed back by Java.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (extras);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.utils']/class[@name='CTJsonConverter']/method[@name='from' and count(parameter)=4 and parameter[1][@type='com.evvador.android.sdk.DeviceInfo'] and parameter[2][@type='android.location.Location'] and parameter[3][@type='boolean'] and parameter[4][@type='boolean']]"
		[global::Android.Runtime.Register ("from", "(Lcom/evvador/android/sdk/DeviceInfo;Landroid/location/Location;ZZ)Lorg/json/JSONObject;", "")]
		public unsafe static global::Org.Json.JSONObject? From (global::Com.Evvador.Android.Sdk.DeviceInfo? deviceInfo, global::Android.Locations.Location? locationFromUser, bool enableNetworkInfoReporting, bool deviceIsMultiUser)
		{
			// Mixes object handles and booleans. Each bool becomes a JNI boolean matching a Z in
			// the signature, in the same order, and needs no cleanup.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				__args [0] = new JniArgumentValue (deviceInfo == null ? IntPtr.Zero : ((global::Java.Lang.Object) deviceInfo).Handle);
				__args [1] = new JniArgumentValue (locationFromUser == null ? IntPtr.Zero : ((global::Java.Lang.Object) locationFromUser).Handle);
				// The two bools are easy to swap by mistake: slot 2 maps to the first Z and slot 3
				// to the second.
				__args [2] = new JniArgumentValue (enableNetworkInfoReporting);
				__args [3] = new JniArgumentValue (deviceIsMultiUser);
				// Static call keyed by "from" plus a signature naming the DeviceInfo, Location and
				// two boolean parameters.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("from.(Lcom/evvador/android/sdk/DeviceInfo;Landroid/location/Location;ZZ)Lorg/json/JSONObject;", __args);
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the two peer arguments need KeepAlive, because the booleans are passed by
				// value.
				global::System.GC.KeepAlive (deviceInfo);
				global::System.GC.KeepAlive (locationFromUser);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.utils']/class[@name='CTJsonConverter']/method[@name='getErrorObject' and count(parameter)=1 and parameter[1][@type='com.evvador.android.sdk.validation.ValidationResult']]"
		[global::Android.Runtime.Register ("getErrorObject", "(Lcom/evvador/android/sdk/validation/ValidationResult;)Lorg/json/JSONObject;", "")]
		public unsafe static global::Org.Json.JSONObject? GetErrorObject (global::Com.Evvador.Android.Sdk.Validation.ValidationResult? vr)
		{
			// Accepts a ValidationResult such as those returned by Validator's methods and passes
			// it by handle.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (vr == null ? IntPtr.Zero : ((global::Java.Lang.Object) vr).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getErrorObject.(Lcom/evvador/android/sdk/validation/ValidationResult;)Lorg/json/JSONObject;", __args);
				// Wraps the Java JSONObject result as a managed peer that owns the returned
				// reference.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (vr);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.utils']/class[@name='CTJsonConverter']/method[@name='getRenderedTargetList' and count(parameter)=1 and parameter[1][@type='com.evvador.android.sdk.db.DBAdapter']]"
		[global::Android.Runtime.Register ("getRenderedTargetList", "(Lcom/evvador/android/sdk/db/DBAdapter;)Lorg/json/JSONArray;", "")]
		public unsafe static global::Org.Json.JSONArray? GetRenderedTargetList (global::Com.Evvador.Android.Sdk.DB.DBAdapter? dbAdapter)
		{
			// The DBAdapter peer is passed by handle and kept alive until the call returns.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (dbAdapter == null ? IntPtr.Zero : ((global::Java.Lang.Object) dbAdapter).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getRenderedTargetList.(Lcom/evvador/android/sdk/db/DBAdapter;)Lorg/json/JSONArray;", __args);
				// Returns a JSONArray peer owning the local reference.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (dbAdapter);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.utils']/class[@name='CTJsonConverter']/method[@name='getWzrkFields' and count(parameter)=1 and parameter[1][@type='android.os.Bundle']]"
		[global::Android.Runtime.Register ("getWzrkFields", "(Landroid/os/Bundle;)Lorg/json/JSONObject;", "")]
		public unsafe static global::Org.Json.JSONObject? GetWzrkFields (global::Android.OS.Bundle? root)
		{
			// This overload and the next two share the Java name getWzrkFields, and C# picks one
			// by the static argument type. Because all three parameters are reference types, a
			// bare null argument is ambiguous and needs a cast to compile.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (root == null ? IntPtr.Zero : ((global::Java.Lang.Object) root).Handle);
				// The Bundle overload's key differs from the others only in the parameter type
				// inside the signature.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getWzrkFields.(Landroid/os/Bundle;)Lorg/json/JSONObject;", __args);
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (root);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.utils']/class[@name='CTJsonConverter']/method[@name='getWzrkFields' and count(parameter)=1 and parameter[1][@type='com.evvador.android.sdk.inapp.CTInAppNotification']]"
		[global::Android.Runtime.Register ("getWzrkFields", "(Lcom/evvador/android/sdk/inapp/CTInAppNotification;)Lorg/json/JSONObject;", "")]
		public unsafe static global::Org.Json.JSONObject? GetWzrkFields (global::Com.Evvador.Android.Sdk.Inapp.CTInAppNotification? root)
		{
			// Overload taking a CTInAppNotification peer, bound to its own JNI signature.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (root == null ? IntPtr.Zero : ((global::Java.Lang.Object) root).Handle);
				// Key for the CTInAppNotification variant of the same Java method name.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getWzrkFields.(Lcom/evvador/android/sdk/inapp/CTInAppNotification;)Lorg/json/JSONObject;", __args);
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (root);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.utils']/class[@name='CTJsonConverter']/method[@name='getWzrkFields' and count(parameter)=1 and parameter[1][@type='com.evvador.android.sdk.inbox.CTInboxMessage']]"
		[global::Android.Runtime.Register ("getWzrkFields", "(Lcom/evvador/android/sdk/inbox/CTInboxMessage;)Lorg/json/JSONObject;", "")]
		public unsafe static global::Org.Json.JSONObject? GetWzrkFields (global::Com.Evvador.Android.Sdk.Inbox.CTInboxMessage? root)
		{
			// Overload taking a CTInboxMessage peer. Its marshalling is identical to the other
			// two.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (root == null ? IntPtr.Zero : ((global::Java.Lang.Object) root).Handle);
				// Key for the CTInboxMessage variant.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getWzrkFields.(Lcom/evvador/android/sdk/inbox/CTInboxMessage;)Lorg/json/JSONObject;", __args);
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (root);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.utils']/class[@name='CTJsonConverter']/method[@name='toArray' and count(parameter)=1 and parameter[1][@type='org.json.JSONArray']]"
		[global::Android.Runtime.Register ("toArray", "(Lorg/json/JSONArray;)[Ljava/lang/Object;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public unsafe static global::Java.Lang.Object []? ToArray (global::Org.Json.JSONArray? jsonArray)
		{
			// The Java method is generic in T, but its erased return type is Object[], so the
			// elements come back as Java.Lang.Object peers the caller must cast or convert.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (jsonArray == null ? IntPtr.Zero : ((global::Java.Lang.Object) jsonArray).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("toArray.(Lorg/json/JSONArray;)[Ljava/lang/Object;", __args);
				// GetArray builds the managed array from the returned Java array and takes over
				// the array's local reference.
				return (global::Java.Lang.Object []?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Java.Lang.Object));
			} finally {
				global::System.GC.KeepAlive (jsonArray);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.utils']/class[@name='CTJsonConverter']/method[@name='toJsonArray' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;java.lang.Object&gt;']]"
		[global::Android.Runtime.Register ("toJsonArray", "(Ljava/util/List;)Lorg/json/JSONArray;", "")]
		public unsafe static global::Org.Json.JSONArray? ToJsonArray (global::System.Collections.Generic.IList<object>? list)
		{
			// Converts the managed IList<object> into a Java list local reference, which is
			// deleted in finally.
			IntPtr native_list = global::Android.Runtime.JavaList<object>.ToLocalJniHandle (list);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_list);
				// Static call with the converted list as its only argument.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("toJsonArray.(Ljava/util/List;)Lorg/json/JSONArray;", __args);
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The list's local reference is released, and KeepAlive holds the managed list
				// until the call has returned.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_list);
				global::System.GC.KeepAlive (list);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.utils']/class[@name='CTJsonConverter']/method[@name='toJsonObject' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.evvador.android.sdk.Logger'] and parameter[3][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("toJsonObject", "(Ljava/lang/String;Lcom/evvador/android/sdk/Logger;Ljava/lang/String;)Lorg/json/JSONObject;", "")]
		public unsafe static global::Org.Json.JSONObject? ToJsonObject (string json, global::Com.Evvador.Android.Sdk.Logger? logger, string? accountId)
		{
			// json is declared non-nullable and accountId nullable. Both go through NewString and
			// are deleted in finally, while the logger peer is passed by handle and only needs
			// KeepAlive.
			var native_json = global::Android.Runtime.JNIEnv.NewString (json);
			var native_accountId = global::Android.Runtime.JNIEnv.NewString (accountId);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_json);
				// The logger travels as its existing handle, or as a Java null when absent.
				__args [1] = new JniArgumentValue (logger == null ? IntPtr.Zero : ((global::Java.Lang.Object) logger).Handle);
				__args [2] = new JniArgumentValue (native_accountId);
				// Arguments follow the signature order: String, Logger, String.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("toJsonObject.(Ljava/lang/String;Lcom/evvador/android/sdk/Logger;Ljava/lang/String;)Lorg/json/JSONObject;", __args);
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both string references are deleted, even if the Java call throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_json);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_accountId);
				global::System.GC.KeepAlive (logger);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.utils']/class[@name='CTJsonConverter']/method[@name='toJsonString' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("toJsonString", "(Ljava/lang/Object;)Ljava/lang/String;", "")]
		public unsafe static string? ToJsonString (global::Java.Lang.Object? value)
		{
			// The value is passed by handle. Its result is a Java string rather than a peer
			// object.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("toJsonString.(Ljava/lang/Object;)Ljava/lang/String;", __args);
				// GetString copies the returned Java string into a managed string and releases the
				// local reference, so no wrapper object outlives the call.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evvador.android.sdk.utils']/class[@name='CTJsonConverter']/method[@name='toList' and count(parameter)=1 and parameter[1][@type='org.json.JSONArray']]"
		[global::Android.Runtime.Register ("toList", "(Lorg/json/JSONArray;)Ljava/util/ArrayList;", "")]
		public unsafe static global::System.Collections.Generic.IList<object>? ToList (global::Org.Json.JSONArray? array)
		{
			// The array peer is passed by handle and kept alive until the call completes.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (array == null ? IntPtr.Zero : ((global::Java.Lang.Object) array).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("toList.(Lorg/json/JSONArray;)Ljava/util/ArrayList;", __args);
				// FromJniHandle wraps the returned java.util.ArrayList as a managed IList<object>
				// and takes over its local reference.
				return global::Android.Runtime.JavaList<object>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (array);
			}
		}

	} // class CTJsonConverter

} // namespace Com.Evvador.Android.Sdk.Utils
