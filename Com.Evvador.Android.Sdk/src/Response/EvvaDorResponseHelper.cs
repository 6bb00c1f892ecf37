/*
 * Exposes a concrete Java subclass of EvvaDorResponse that is built with no arguments and adds no
 * bound methods. ProcessResponse calls on it go through the inherited EvvaDorResponse method,
 * while class lookups use this type's own static _members. The public constructor either attaches
 * to a Java object that already exists or creates a new one.
 */
using System;
using System.ComponentModel;
using Android.Runtime;
using Java.Interop;

namespace Com.Evvador.Android.Sdk.Response {

	/// <summary>
	///   Primary Class used for handling Network Call Response from EvvaDor's servers
	/// </summary>
	[global::Android.Runtime.Register ("com/evvador/android/sdk/response/EvvaDorResponseHelper", DoNotGenerateAcw=true)]
	public class EvvaDorResponseHelper : global::Com.Evvador.Android.Sdk.Response.EvvaDorResponse {

		/// <summary>
		/// No processResponse binding is declared here; calls use the inherited
		/// EvvaDorResponse.ProcessResponse.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evvador/android/sdk/response/EvvaDorResponseHelper", typeof (EvvaDorResponseHelper));

		/// <summary>
		/// Hides the parent's class_ref so this type reports its own Java class handle.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Conditional compilation for performance.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Overridden so member lookups for instances of this type use its own Java class.
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Conditional compilation for performance.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Conditional compilation for performance.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Used with ThresholdClass to decide whether inherited bound calls are dispatched
			// virtually.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object of this class.
		/// </summary>
		protected EvvaDorResponseHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe EvvaDorResponseHelper () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A set handle means Java already created the object, so only the managed peer is
			// attached.
			if (Handle != IntPtr.Zero)
				return;

			try {
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The handle is attached before the no-argument Java constructor runs, so
				// callbacks from it can find this peer.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

	}
}
