namespace Com.Evvador.Android.Sdk {
	using System;

	using System.Collections.Generic;

	/// <summary>
	/// EventArgs container for the inbox message button click event.
	/// </summary>
	public class InboxMessageButtonEventArgs : System.EventArgs {
		private System.Collections.Generic.IDictionary<string, string> p0;
		/// <summary>
		/// Initializes a new instance of type InboxMessageButtonEventArgs
		/// </summary>
		public InboxMessageButtonEventArgs (System.Collections.Generic.IDictionary<string, string> p0)
		{
			// Kept by reference without copying or a null check; P0 returns this same instance,
			// possibly null.
			this.p0 = p0;
		}

		/// <summary>
		/// The arguments passed with the inbox message button click
		/// </summary>
		public System.Collections.Generic.IDictionary<string, string> P0 {
			get {
				return p0;
			}
		}
	}
}
