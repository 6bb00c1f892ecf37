namespace Com.Evvador.Android.Sdk {
	using System;

	using System.Collections.Generic;

	/// <summary>
	/// EventArgs container for EvvaDor.IInAppNotificationButtonListener.OnInAppButtonClick event.
	/// </summary>
	public class InAppNotificationButtonEventArgs : System.EventArgs {
		private System.Collections.Generic.IDictionary<string, string> p0;
		/// <summary>
		/// Initializes a new instance of type InAppNotificationButtonEventArgs
		/// </summary>
		public InAppNotificationButtonEventArgs (System.Collections.Generic.IDictionary<string, string> p0)
		{
			// Stored by reference without copying or a null check, so P0 may be null and changes
			// are shared by every handler.
			this.p0 = p0;
		}

		/// <summary>
		/// The arguments as defined by EvvaDor.IInAppNotificationButtonListener.OnInAppButtonClick() listener
		/// </summary>
		public System.Collections.Generic.IDictionary<string, string> P0 {
			get {
				return p0;
			}
		}
	}
}
