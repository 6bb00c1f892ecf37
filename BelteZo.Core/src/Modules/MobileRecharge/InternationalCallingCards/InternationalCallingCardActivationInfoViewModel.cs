/*
 * After a calling-card purchase, this screen shows the card PIN, activation tips and the number to
 * call to activate the card. StartAsync reads the selected operator and PIN from navigation
 * parameters before clearing the recharge parameters, so those reads must come first. Going back
 * and continuing share one exit path: it checks whether the in-app rating can be shown and opens
 * it, otherwise it returns to the recharge main screen on the History tab. The call command dials
 * a number, except for local calling cards, and arranges a return to the recharge main screen.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Services.InAppRating;
using BelteZo.Droid.Core.Recharge;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using BelteZo.Models.InAppRating;
using Xamarin.Essentials;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using StringsHelpers = BelteZo.Base.Services.Helpers.StringsHelpers;

namespace BelteZo.Core.Modules.MobileRecharge.InternationalCallingCards
{
	public class InternationalCallingCardActivationInfoViewModel : ViewModelBase
	{
        private readonly IPlatformService _platformService;
        private readonly IInAppRatingService _ratingService;

        public override string NavigationKey => "InternationalCallingCardActivationInfo";

        private IList<InstructionTip> _tips;

        public IList<InstructionTip> Tips
        {
            get => _tips;
            set => Set(ref _tips, value);
        }

        public string SecretCode
        {
            get => _secretCode;
            private set => Set(ref _secretCode, value);
        }

	    private string _secretCode;

        public string ActivationPhoneNumber { get;  private set; }
		public IAsyncCommand<string> CallToRechargeCommandAsync { get; }
		/// <summary>
		/// Set once when the view model is constructed, from the static MethodType parameter,
		/// compared case-insensitively. A later change to MethodType does not update it.
		/// </summary>
		public bool IsLocalCallingCardRecharge = StringsHelpers.EqualsCI(NavigationServiceParameters.MobileRecharge.MethodType, "LocalCallingCards");

		public InternationalCallingCardActivationInfoViewModel(
            IPlatformService platformService, 
            ITaskManagerFactory taskManagerFactory,
            IInAppRatingService ratingService,
            INavigationService navigationService)
            :base(taskManagerFactory, navigationService)
        {
            _platformService = platformService;
            _ratingService = ratingService;

            CallToRechargeCommandAsync = Command<string>.Async(ExecuteCallToRechargeCommandAsync);
        }

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("MobileRecharge_Congratulations_Message");
        }

		protected override async Task StartAsync(CancellationToken cancellationToken)
		{
			await base.StartAsync(cancellationToken);

		
		    // A missing parameter or a null operator becomes Unknown, which matches neither
		    // branch, so ActivationPhoneNumber stays unset unless the local-card case below
		    // applies.
		    var selectedOperator = NavigationService.GetParameter<MobileOperator>("SelectedMobileOperator")?.Operator ?? MobileOperators.Unknown;

			if(selectedOperator == MobileOperators.Du)
			{
				ActivationPhoneNumber = LocalizationHelpers.GetString("InternationalCallingCard_Tip_Number_Hello");
			}
			else if (selectedOperator == MobileOperators.Etisalat)
			{
				ActivationPhoneNumber = LocalizationHelpers.GetString("InternationalCallingCard_Tip_Number_Five");
			}

			// Checked after the operator branches, so for local calling cards this number replaces
			// any operator-specific one.
			if (IsLocalCallingCardRecharge)
			{
				ActivationPhoneNumber = LocalizationHelpers.GetString("LocalCallingCard_Tip_1");
			}

			SecretCode = NavigationService.GetParameter<string>("InternationalCallingCardPin");
			Tips = MobileRechargeHelpers.GetCallingCardActivationTips(IsLocalCallingCardRecharge);
			CanContinue = true;

			// The operator and PIN have already been read above; after this call they are no
			// longer available from the navigation service.
			NavigationHelpersCore.ClearMobileRechargeNavigationParameters(NavigationService); 

		}

        /// <summary>
        /// Resets the rating flow first so a value left from an earlier flow cannot leak into the
        /// rating screen. If the rating lookup fails, or returns null, or reports that it cannot be
        /// shown, the user is sent to the recharge main screen instead. The busy counter is
        /// released in every case.
        /// </summary>
        protected override async Task ExecuteGoBackCommandAsync()
        {
            try
            {
                IncrementBusyCounter();

                NavigationServiceParameters.InAppRatingFlow = InAppRatingFlows.Unknown;

                var showRating = await TaskManager.ExecuteWithCancellationToken(_ratingService.GetShowRatingAsync);

                // A null rating result counts as "cannot show".
                if (showRating?.CanShowInApp ?? false)
                {
                    NavigationServiceParameters.InAppRatingFlow = InAppRatingFlows.VirtualCards;

                    await NavigateToAsync("InAppRating", NavigationLink.Root);

                    return;
                }

                await ContinueWithoutRatingAsync();
            }
            catch (Exception exception)
            {
                await EventTracker.ErrorAsync(exception);

                await ContinueWithoutRatingAsync();
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        protected override Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            return ExecuteGoBackCommandAsync();
        }

        private async Task ExecuteCallToRechargeCommandAsync(string phoneNumber)
        {
            // Local calling cards do nothing when the call command runs.
            if (IsLocalCallingCardRecharge)
                return;

            NavigationHelpersCore.ClearMobileRechargeNavigationParameters(NavigationService);

            NavigationServiceParameters.MobileRecharge.SelectedTopTab = MobileRechargeMainTabs.History;

			// On Android only the resume key is set, so the navigation happens when the app comes
			// back from the dialer. On iOS the app navigates before dialing. Other platforms do
			// neither.
			if (Globals.DevicePlatform == DevicePlatform.Android)
			{
				NavigationServiceParameters.ResumeToNavigationKey = "MobileRechargeMain";
			}
			else if (Globals.DevicePlatform == DevicePlatform.iOS)
			{
				await NavigateToAsync("MobileRechargeMain", NavigationLink.Root);
			}


            // A null, empty or whitespace-only number is replaced by the fixed number in this
            // line.
            await _platformService.DialPhoneNumberAsync(string.IsNullOrWhiteSpace(phoneNumber) ? "+971 0000 00000" : phoneNumber);
        }

        private async Task ContinueWithoutRatingAsync()
        {
            NavigationHelpersCore.ClearMobileRechargeNavigationParameters(NavigationService);

            NavigationServiceParameters.MobileRecharge.SelectedTopTab = MobileRechargeMainTabs.History;

            await NavigateToAsync("MobileRechargeMain", NavigationLink.Root);
        }
    }
}
