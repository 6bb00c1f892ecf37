namespace Com.Evvador.Android.Sdk {
	using System;

	using System.Collections.Generic;
	using Java.Lang;

	/// <summary>
	/// EventArgs container for EvvaDor.IInAppNotificationListener.BeforeShow event.
	/// </summary>
	public class BeforeShowEventArgs : System.EventArgs {
		bool handled;
		private System.Collections.Generic.IDictionary<string, Java.Lang.Object> p0;
		/// <summary>
		/// Settable so a handler can change the flag after construction; its starting value comes
		/// from the constructor's handled argument.
		/// </summary>
		public bool Handled {
			get { return handled; }
			set { handled = value; }
		}
		/// <summary>
		/// Initializes a new instance of type BeforeShowEventArgs
		/// </summary>
		public BeforeShowEventArgs (bool handled, System.Collections.Generic.IDictionary<string, Java.Lang.Object> p0)
		{
			this.handled = handled;
			// Kept by reference without copying or a null check, so P0 may be null.
			this.p0 = p0;
		}

		/// <summary>
		/// The arguments as defined by EvvaDor.IInAppNotificationListener.BeforeShow() listener
		/// </summary>
		public System.Collections.Generic.IDictionary<string, Java.Lang.Object> P0 {
			get {
				return p0;
			}
		}
	}
}
