/*
 * Dashboard card for the subscription whose code equals "T", ignoring case. Starting loads the
 * user's subscriptions while the busy counter is raised and keeps the matching one. Any exception
 * is reported and clears the card. The subscribe command does nothing while busy or without a
 * subscription. Otherwise it logs an event, stores the subscription as a navigation parameter and
 * navigates to a destination read from remote configuration. That destination defaults to
 * "SubscriptionDetails" when the value is blank. The manage command opens "ManageSubscriptions".
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Subscriptions;
using BelteZo.Models.Api.Subscriptions;

namespace BelteZo.Core.Modules.Dashboard.Cards
{
	public class SmsServicesCardViewModel : ViewModelBase
	{
		private readonly ISubscriptionsService _subscriptionsService;
		private readonly IRemoteConfigurationService _remoteConfigurationService;

		private Subscription _subscription;
		public Subscription Subscription
		{
			get => _subscription;
			private set => Set(ref _subscription, value);
		}

		public override string NavigationKey => "DashboardCardsSmsServices";

		/// <summary>
		/// string.Join treats null items as empty. Fee "10" with FeeIteration "monthly" gives "10
		/// monthly", and a null Subscription gives a single space. This property raises no change
		/// of its own.
		/// </summary>
		public string FeeWithIteration => string.Join(" ", Subscription?.Fee, Subscription?.FeeIteration);

		public IAsyncCommand SubscribeAsyncCommand { get; }

		public IAsyncCommand ManageSubscriptionsAsyncCommand { get; }
			
		public SmsServicesCardViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService, ISubscriptionsService subscriptionsService, IRemoteConfigurationService remoteConfigurationService)
			:base(taskManagerFactory, navigationService)
		{
			_subscriptionsService = subscriptionsService;
			
			SubscribeAsyncCommand = Command.Async(ExecuteSubscribeCommandAsync);
			ManageSubscriptionsAsyncCommand = Command.Async(ExecuteManageSubscriptionsCommandAsync);

			_remoteConfigurationService = remoteConfigurationService;
		}

		protected override async Task StartAsync(CancellationToken cancellationToken)
		{
			await base.StartAsync(cancellationToken);
			try
			{
				IncrementBusyCounter();
				var subscriptions = await _subscriptionsService.GetUserSubscriptionsAsync(cancellationToken);
				
				// Writes the field, not the property, so no change notification fires here; the
				// finally block raises it once for both success and failure. First returns null
				// when no subscription has code "T", which clears the card without an error.
				_subscription = subscriptions.First(sub => StringsHelpers.EqualsCI(sub.Code, "T"));
			}
			catch (Exception exception)
			{
				await ErrorHandler.HandleErrorAsync(exception, cancellationToken);
				_subscription = null;
			}
			finally
			{
				RaisePropertyChanged(nameof(Subscription));
				DecrementBusyCounter();
			}
		}

		private async Task ExecuteSubscribeCommandAsync()
		{
			if (IsBusy || Subscription == null)
				return;

			EventTracker?.Log("v2_dashboard_security_alerts");
			// This default only covers a blank configuration value. If the remote configuration
			// call throws, the catch only logs the error and no navigation takes place.
			var destination = "SubscriptionDetails";
			try
			{
				var key = FirebaseRemoteConfiguration.GetKey("sec_alerts_nav_key");
				destination = await _remoteConfigurationService?.GetStringAsync(key);

				// The subscription is added as a parameter before navigation, whichever
				// destination is finally chosen.
				NavigationService.AddParameter("Subscription", Subscription);
				if (string.IsNullOrWhiteSpace(destination))
				{
					destination = "SubscriptionDetails";
				}

				await NavigateToAsync(destination);
			}
			catch (Exception exception)
			{
				await EventTracker.ErrorAsync(exception);
			}
		}

		private Task ExecuteManageSubscriptionsCommandAsync()
		{
			return NavigateToAsync("ManageSubscriptions");
		}
	}
}
