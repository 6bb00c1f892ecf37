// Generated binding plumbing of this assembly: the listener implementors behind the C# events of
// BaseCallbackManager/CallbackManager, and the EventArgs they raise (normally emitted by the binding
// generator next to each listener interface; only the listeners those events use).
#nullable enable
using System;

namespace Com.Evvador.Android.Sdk.Displayunits {

	/// <summary>EventArgs of IDisplayUnitListener.OnDisplayUnitsLoaded.</summary>
	public partial class DisplayUnitEventArgs : global::System.EventArgs {
		public DisplayUnitEventArgs (global::System.Collections.Generic.IList<global::Com.Evvador.Android.Sdk.Displayunits.Model.EvvaDorDisplayUnit>? p0)
		{
			this.p0 = p0;
		}

		global::System.Collections.Generic.IList<global::Com.Evvador.Android.Sdk.Displayunits.Model.EvvaDorDisplayUnit>? p0;
		public global::System.Collections.Generic.IList<global::Com.Evvador.Android.Sdk.Displayunits.Model.EvvaDorDisplayUnit>? P0 {
			get { return p0; }
		}
	}

	[global::Android.Runtime.Register ("mono/com/evvador/android/sdk/displayunits/DisplayUnitListenerImplementor")]
	internal sealed partial class IDisplayUnitListenerImplementor : global::Java.Lang.Object, IDisplayUnitListener {

		object sender;

		public IDisplayUnitListenerImplementor (object sender)
		{
			this.sender = sender;
		}

		public EventHandler<DisplayUnitEventArgs>? Handler;

		public void OnDisplayUnitsLoaded (global::System.Collections.Generic.IList<global::Com.Evvador.Android.Sdk.Displayunits.Model.EvvaDorDisplayUnit>? p0)
		{
			var __h = Handler;
			if (__h != null)
				__h (sender, new DisplayUnitEventArgs (p0));
		}

		internal static bool __IsEmpty (IDisplayUnitListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}

namespace Com.Evvador.Android.Sdk {

	/// <summary>EventArgs of IFailureFlushListener.FailureFlush.</summary>
	public partial class FailureFlushEventArgs : global::System.EventArgs {
		public FailureFlushEventArgs (global::Android.Content.Context? p0)
		{
			this.p0 = p0;
		}

		global::Android.Content.Context? p0;
		public global::Android.Content.Context? P0 {
			get { return p0; }
		}
	}

	[global::Android.Runtime.Register ("mono/com/evvador/android/sdk/FailureFlushListenerImplementor")]
	internal sealed partial class IFailureFlushListenerImplementor : global::Java.Lang.Object, IFailureFlushListener {

		object sender;

		public IFailureFlushListenerImplementor (object sender)
		{
			this.sender = sender;
		}

		public EventHandler<FailureFlushEventArgs>? Handler;

		public void FailureFlush (global::Android.Content.Context? p0)
		{
			var __h = Handler;
			if (__h != null)
				__h (sender, new FailureFlushEventArgs (p0));
		}

		internal static bool __IsEmpty (IFailureFlushListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}

namespace Com.Evvador.Android.Sdk {

	[global::Android.Runtime.Register ("mono/com/evvador/android/sdk/CTFeatureFlagsListenerImplementor")]
	internal sealed partial class ICTFeatureFlagsListenerImplementor : global::Java.Lang.Object, ICTFeatureFlagsListener {

		object sender;

		public ICTFeatureFlagsListenerImplementor (object sender)
		{
			this.sender = sender;
		}

		public EventHandler? Handler;

		public void OnFeatureFlag ()
		{
			var __h = Handler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		internal static bool __IsEmpty (ICTFeatureFlagsListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}

namespace Com.Evvador.Android.Sdk {

	[global::Android.Runtime.Register ("mono/com/evvador/android/sdk/InAppNotificationButtonListenerImplementor")]
	internal sealed partial class IInAppNotificationButtonListenerImplementor : global::Java.Lang.Object, IInAppNotificationButtonListener {

		object sender;

		public IInAppNotificationButtonListenerImplementor (object sender)
		{
			this.sender = sender;
		}

		public EventHandler<InAppNotificationButtonEventArgs>? Handler;

		public void OnInAppButtonClick (global::System.Collections.Generic.IDictionary<string, string>? p0)
		{
			var __h = Handler;
			if (__h != null)
				__h (sender, new InAppNotificationButtonEventArgs (p0));
		}

		internal static bool __IsEmpty (IInAppNotificationButtonListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}

namespace Com.Evvador.Android.Sdk {

	/// <summary>EventArgs of IInAppNotificationListener.OnDismissed.</summary>
	public partial class DismissedEventArgs : global::System.EventArgs {
		public DismissedEventArgs (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? p0)
		{
			this.p0 = p0;
		}

		global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? p0;
		public global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? P0 {
			get { return p0; }
		}
	}

	[global::Android.Runtime.Register ("mono/com/evvador/android/sdk/InAppNotificationListenerImplementor")]
	internal sealed partial class IInAppNotificationListenerImplementor : global::Java.Lang.Object, IInAppNotificationListener {

		object sender;

		public IInAppNotificationListenerImplementor (object sender)
		{
			this.sender = sender;
		}

		public EventHandler<BeforeShowEventArgs>? BeforeShowHandler;

		public bool BeforeShow (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? p0)
		{
			var __h = BeforeShowHandler;
			if (__h == null)
				return false;
			var __e = new BeforeShowEventArgs (true, p0);
			__h (sender, __e);
			return __e.Handled;
		}

		public EventHandler<DismissedEventArgs>? OnDismissedHandler;

		public void OnDismissed (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? p0)
		{
			var __h = OnDismissedHandler;
			if (__h != null)
				__h (sender, new DismissedEventArgs (p0));
		}

		internal static bool __IsEmpty (IInAppNotificationListenerImplementor value)
		{
			return value.BeforeShowHandler == null && value.OnDismissedHandler == null;
		}
	}
}

namespace Com.Evvador.Android.Sdk {

	[global::Android.Runtime.Register ("mono/com/evvador/android/sdk/CTInboxListenerImplementor")]
	internal sealed partial class ICTInboxListenerImplementor : global::Java.Lang.Object, ICTInboxListener {

		object sender;

		public ICTInboxListenerImplementor (object sender)
		{
			this.sender = sender;
		}

		public EventHandler? InboxDidInitializeHandler;

		public void InboxDidInitialize ()
		{
			var __h = InboxDidInitializeHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		public EventHandler? InboxMessagesDidUpdateHandler;

		public void InboxMessagesDidUpdate ()
		{
			var __h = InboxMessagesDidUpdateHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		internal static bool __IsEmpty (ICTInboxListenerImplementor value)
		{
			return value.InboxDidInitializeHandler == null && value.InboxMessagesDidUpdateHandler == null;
		}
	}
}

namespace Com.Evvador.Android.Sdk {

	/// <summary>EventArgs of ISyncListener.ProfileDataUpdated.</summary>
	public partial class ProfileDataUpdatedEventArgs : global::System.EventArgs {
		public ProfileDataUpdatedEventArgs (global::Org.Json.JSONObject? p0)
		{
			this.p0 = p0;
		}

		global::Org.Json.JSONObject? p0;
		public global::Org.Json.JSONObject? P0 {
			get { return p0; }
		}
	}

	/// <summary>EventArgs of ISyncListener.ProfileDidInitialize.</summary>
	public partial class ProfileDidInitializeEventArgs : global::System.EventArgs {
		public ProfileDidInitializeEventArgs (string? p0)
		{
			this.p0 = p0;
		}

		string? p0;
		public string? P0 {
			get { return p0; }
		}
	}

	[global::Android.Runtime.Register ("mono/com/evvador/android/sdk/SyncListenerImplementor")]
	internal sealed partial class ISyncListenerImplementor : global::Java.Lang.Object, ISyncListener {

		object sender;

		public ISyncListenerImplementor (object sender)
		{
			this.sender = sender;
		}

		public EventHandler<ProfileDataUpdatedEventArgs>? ProfileDataUpdatedHandler;

		public void ProfileDataUpdated (global::Org.Json.JSONObject? p0)
		{
			var __h = ProfileDataUpdatedHandler;
			if (__h != null)
				__h (sender, new ProfileDataUpdatedEventArgs (p0));
		}

		public EventHandler<ProfileDidInitializeEventArgs>? ProfileDidInitializeHandler;

		public void ProfileDidInitialize (string? p0)
		{
			var __h = ProfileDidInitializeHandler;
			if (__h != null)
				__h (sender, new ProfileDidInitializeEventArgs (p0));
		}

		internal static bool __IsEmpty (ISyncListenerImplementor value)
		{
			return value.ProfileDataUpdatedHandler == null && value.ProfileDidInitializeHandler == null;
		}
	}
}

namespace Com.Evvador.Android.Sdk.Interfaces {

	/// <summary>EventArgs of INotificationRenderedListener.OnNotificationRendered.</summary>
	public partial class NotificationRenderedEventArgs : global::System.EventArgs {
		public NotificationRenderedEventArgs (bool p0)
		{
			this.p0 = p0;
		}

		bool p0;
		public bool P0 {
			get { return p0; }
		}
	}

	[global::Android.Runtime.Register ("mono/com/evvador/android/sdk/interfaces/NotificationRenderedListenerImplementor")]
	internal sealed partial class INotificationRenderedListenerImplementor : global::Java.Lang.Object, INotificationRenderedListener {

		object sender;

		public INotificationRenderedListenerImplementor (object sender)
		{
			this.sender = sender;
		}

		public EventHandler<NotificationRenderedEventArgs>? Handler;

		public void OnNotificationRendered (bool p0)
		{
			var __h = Handler;
			if (__h != null)
				__h (sender, new NotificationRenderedEventArgs (p0));
		}

		internal static bool __IsEmpty (INotificationRenderedListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}

namespace Com.Evvador.Android.Sdk.Interfaces {

	/// <summary>EventArgs of IOnInitEvvaDorIDListener.OnInitEvvaDorID.</summary>
	public partial class InitEvvaDorIDEventArgs : global::System.EventArgs {
		public InitEvvaDorIDEventArgs (string p0)
		{
			this.p0 = p0;
		}

		string p0;
		public string P0 {
			get { return p0; }
		}
	}

	[global::Android.Runtime.Register ("mono/com/evvador/android/sdk/interfaces/OnInitEvvaDorIDListenerImplementor")]
	internal sealed partial class IOnInitEvvaDorIDListenerImplementor : global::Java.Lang.Object, IOnInitEvvaDorIDListener {

		object sender;

		public IOnInitEvvaDorIDListenerImplementor (object sender)
		{
			this.sender = sender;
		}

		public EventHandler<InitEvvaDorIDEventArgs>? Handler;

		public void OnInitEvvaDorID (string p0)
		{
			var __h = Handler;
			if (__h != null)
				__h (sender, new InitEvvaDorIDEventArgs (p0));
		}

		internal static bool __IsEmpty (IOnInitEvvaDorIDListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}

namespace Com.Evvador.Android.Sdk.Interfaces {

	/// <summary>EventArgs of ISCDomainListener.OnSCDomainAvailable.</summary>
	public partial class SCDomainAvailableEventArgs : global::System.EventArgs {
		public SCDomainAvailableEventArgs (string? p0)
		{
			this.p0 = p0;
		}

		string? p0;
		public string? P0 {
			get { return p0; }
		}
	}

	[global::Android.Runtime.Register ("mono/com/evvador/android/sdk/interfaces/SCDomainListenerImplementor")]
	internal sealed partial class ISCDomainListenerImplementor : global::Java.Lang.Object, ISCDomainListener {

		object sender;

		public ISCDomainListenerImplementor (object sender)
		{
			this.sender = sender;
		}

		public EventHandler<SCDomainAvailableEventArgs>? OnSCDomainAvailableHandler;

		public void OnSCDomainAvailable (string? p0)
		{
			var __h = OnSCDomainAvailableHandler;
			if (__h != null)
				__h (sender, new SCDomainAvailableEventArgs (p0));
		}

		public EventHandler? OnSCDomainUnavailableHandler;

		public void OnSCDomainUnavailable ()
		{
			var __h = OnSCDomainUnavailableHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		internal static bool __IsEmpty (ISCDomainListenerImplementor value)
		{
			return value.OnSCDomainAvailableHandler == null && value.OnSCDomainUnavailableHandler == null;
		}
	}
}

namespace Com.Evvador.Android.Sdk.Product_config {

	[global::Android.Runtime.Register ("mono/com/evvador/android/sdk/product_config/CTProductConfigListenerImplementor")]
	internal sealed partial class ICTProductConfigListenerImplementor : global::Java.Lang.Object, ICTProductConfigListener {

		object sender;

		public ICTProductConfigListenerImplementor (object sender)
		{
			this.sender = sender;
		}

		public EventHandler? OnActivatedHandler;

		public void OnActivated ()
		{
			var __h = OnActivatedHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		public EventHandler? OnFetchedHandler;

		public void OnFetched ()
		{
			var __h = OnFetchedHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		public EventHandler? OnInitHandler;

		public void OnInit ()
		{
			var __h = OnInitHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		internal static bool __IsEmpty (ICTProductConfigListenerImplementor value)
		{
			return value.OnActivatedHandler == null && value.OnFetchedHandler == null && value.OnInitHandler == null;
		}
	}
}

namespace Com.Evvador.Android.Sdk.Pushnotification {

	/// <summary>EventArgs of ICTPushNotificationListener.OnPushNotification.</summary>
	public partial class CTPushNotificationEventArgs : global::System.EventArgs {
		public CTPushNotificationEventArgs (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? p0)
		{
			this.p0 = p0;
		}

		global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? p0;
		public global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? P0 {
			get { return p0; }
		}
	}

	[global::Android.Runtime.Register ("mono/com/evvador/android/sdk/pushnotification/CTPushNotificationListenerImplementor")]
	internal sealed partial class ICTPushNotificationListenerImplementor : global::Java.Lang.Object, ICTPushNotificationListener {

		object sender;

		public ICTPushNotificationListenerImplementor (object sender)
		{
			this.sender = sender;
		}

		public EventHandler<CTPushNotificationEventArgs>? Handler;

		public void OnPushNotification (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? p0)
		{
			var __h = Handler;
			if (__h != null)
				__h (sender, new CTPushNotificationEventArgs (p0));
		}

		internal static bool __IsEmpty (ICTPushNotificationListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}

namespace Com.Evvador.Android.Sdk.Pushnotification.Amp {

	/// <summary>EventArgs of ICTPushAmpListener.OnPushAmp.</summary>
	public partial class CTPushAmpEventArgs : global::System.EventArgs {
		public CTPushAmpEventArgs (global::Android.OS.Bundle? p0)
		{
			this.p0 = p0;
		}

		global::Android.OS.Bundle? p0;
		public global::Android.OS.Bundle? P0 {
			get { return p0; }
		}
	}

	[global::Android.Runtime.Register ("mono/com/evvador/android/sdk/pushnotification/amp/CTPushAmpListenerImplementor")]
	internal sealed partial class ICTPushAmpListenerImplementor : global::Java.Lang.Object, ICTPushAmpListener {

		object sender;

		public ICTPushAmpListenerImplementor (object sender)
		{
			this.sender = sender;
		}

		public EventHandler<CTPushAmpEventArgs>? Handler;

		public void OnPushAmp (global::Android.OS.Bundle? p0)
		{
			var __h = Handler;
			if (__h != null)
				__h (sender, new CTPushAmpEventArgs (p0));
		}

		internal static bool __IsEmpty (ICTPushAmpListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}
