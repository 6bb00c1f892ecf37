/*
 * Backs the screen that lists direct-transfer beneficiaries and lets the user add, pick or delete
 * one. On start it loads beneficiaries from the money transfer service, logs how many there are,
 * and shows instruction tips only when the list is empty. Add and select each read the cached user
 * profile for an event log, clear the leftover phone number and OTP reason from navigation state,
 * then move to the next screen. Add first asks the service again and stops at 20 saved
 * beneficiaries. Delete confirms with a dialog, deletes through the service, then drops the item
 * from the local list.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.Users;
using BelteZo.Droid.Core.Recharge;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Consts;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Models.Navigation;

namespace BelteZo.Core.Modules.MoneyTransfer.DirectTransfer
{
    public class DirectTransferBeneficiariesViewModel : ViewModelBase
    {
		#region Private and Protected Fields

		private readonly IMoneyTransferService _moneyTransferService;
		private readonly IDialogService _dialogService;
		private readonly IUsersService _usersService;

		/// <summary>
		/// Filled by GetBeneficiariesAsync, which writes the field directly, so the view is told
		/// about it by an explicit RaisePropertyChanged rather than by Set.
		/// </summary>
		private List<MoneyTransferBeneficiary> _beneficiaries;	
		private IList<InstructionTip> _tips;
		#endregion

		#region Properties
		public List<MoneyTransferBeneficiary> Beneficiaries
		{
			get => _beneficiaries;
			private set => Set(ref _beneficiaries, value);
		}

		/// <summary>
		/// Holds every value of MoneyTransferBeneficiaryOptionType and is rebuilt on each load,
		/// even when loading fails.
		/// </summary>
		public List<MoneyTransferBeneficiaryOptionType> BeneficiaryOptions { get; private set; }

		public IList<InstructionTip> Tips
		{
			get => _tips;
			set => Set(ref _tips, value);
		}

		public IAsyncCommand<MoneyTransferBeneficiaryOptionType> AddBeneficiaryAsyncCommand { get; }

		public IAsyncCommand<MoneyTransferBeneficiary> SelectBeneficiaryAsyncCommand { get; }

		public IAsyncCommand<MoneyTransferBeneficiary> DeleteBeneficiaryAsyncCommand { get; }

		public override string NavigationKey => NavigationKeys.DirectTransferMain;
		#endregion

		public DirectTransferBeneficiariesViewModel(ITaskManagerFactory taskManagerFactory,
													INavigationService navigationService,
													IMoneyTransferService moneyTransferService,
													IDialogService dialogService,
													IUsersService usersService) : base(taskManagerFactory, navigationService)
		{
			_moneyTransferService = moneyTransferService;
			_dialogService = dialogService;
			_usersService = usersService;
			AddBeneficiaryAsyncCommand = Command<MoneyTransferBeneficiaryOptionType>.Async(ExecuteAddBeneficiaryCommandAsync);
			SelectBeneficiaryAsyncCommand = Command<MoneyTransferBeneficiary>.Async(ExecuteSelectBeneficiaryCommandAsync);
			DeleteBeneficiaryAsyncCommand = Command<MoneyTransferBeneficiary>.Async(ExecuteDeleteBeneficiaryCommandAsync);
		}


		#region Lifecycle Methods
		protected override async Task StartAsync(CancellationToken cancellationToken)
		{
			await base.StartAsync(cancellationToken);

			// Loading must finish before the event log and SetupTips, since both read
			// Beneficiaries; a failed load leaves an empty list, so the logged count is 0 and the
			// tips show.
			await GetBeneficiariesAsync(cancellationToken);

			EventTracker?.Log("c3toc3_select_benef_screen_open",
			new Dictionary<string, string>
			{
				{"Beneficiaries Count", (Beneficiaries?.Count ?? 0).ToString()},
			});
			SetupTips();
		}

		#endregion

		#region API Calls

		private async Task GetBeneficiariesAsync(CancellationToken cancellationToken)
		{
			try
			{
				// A fresh list is assigned before the service call, so an exception still leaves
				// Beneficiaries empty rather than null or holding the previous load.
				_beneficiaries = new List<MoneyTransferBeneficiary>();
				{
					// Only the first 20 returned items are looked at, and the filter below runs
					// after that cut: if 25 are returned and 2 of the first 20 are null, 18 are
					// kept.
					var list = EnumerableHelpers.Take(await _moneyTransferService.GetMoneyTransferBeneficiariesAsync(cancellationToken, "DIRECTTRANSFER"), 20);
					if (EnumerableHelpers.Any(list))
					{
						foreach (var item in list)
						{
							// Null entries and entries whose TransferMethod differs, compared
							// case-insensitively, are skipped.
							if (item != null && StringsHelpers.EqualsCI(item.TransferMethod, "DIRECTTRANSFER"))
							{
								_beneficiaries.Add(item);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// The error goes to the shared handler and is not rethrown, so StartAsync carries
				// on with whatever was added before the failure.
				await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
			}
			finally
			{
				BeneficiaryOptions = new List<MoneyTransferBeneficiaryOptionType>();
				foreach (MoneyTransferBeneficiaryOptionType optionType in Enum.GetValues(typeof(MoneyTransferBeneficiaryOptionType)))
				{
					BeneficiaryOptions.Add(optionType);
				}
				// Needed because _beneficiaries was set without Set; it runs in finally so the
				// view refreshes after a failure too.
				RaisePropertyChanged(nameof(Beneficiaries));
			}
		}
		#endregion

		#region Private functions

		private void SetupTips()
		{
			// Example: with 0 beneficiaries, or a null list, Tips gets three localized tips
			// indexed 1 to 3; with 1 or more, Tips is set to null.
			Tips = (Beneficiaries?.Count ?? 0) <= 0 ? new List<InstructionTip>
			{
				new InstructionTip { Index = 1, Description = LocalizationHelpers.GetString("C3ToC3SendMoneyInstruction1") },
				new InstructionTip { Index = 2, Description = LocalizationHelpers.GetString("C3ToC3SendMoneyInstruction2") },
				new InstructionTip { Index = 3, Description = LocalizationHelpers.GetString("C3ToC3SendMoneyInstruction3") }
			} : null;
		}

		#endregion

		#region Command Implementations

		/// <summary>
		/// The option argument is ignored; the work runs through TaskManager in the
		/// CancellationToken overload below.
		/// </summary>
		private async Task ExecuteAddBeneficiaryCommandAsync(MoneyTransferBeneficiaryOptionType _)
		{
			await TaskManager.ExecuteWithCancellationToken(ExecuteAddBeneficiaryCommandAsync);
		}

		/// <summary>
		/// Called before both add and select navigation, so the PhoneNumber parameter and OTP
		/// reason left by an earlier flow are removed.
		/// </summary>
		private void ClearOldBeneficiaryDetails()
		{
			NavigationService.DeleteParameter("PhoneNumber");
			NavigationServiceParameters.OTPReason = string.Empty;
		}

		/// <summary>
		/// Fetches the list again instead of using Beneficiaries and counts every returned item
		/// without the display filter; a null result counts as 0. Example: 20 items gives true, 19
		/// gives false.
		/// </summary>
		private async Task<bool> CheckIfBeneficiariesLimitReachedAsync(CancellationToken cancellationToken)
		{
			var beneficiaries = await _moneyTransferService.GetMoneyTransferBeneficiariesAsync(cancellationToken, "DIRECTTRANSFER");
			int count = beneficiaries?.Count ?? 0;
			bool limitReached = count >= 20;

			if (limitReached)
			{
				// The ok button carries the not-now text and the cancel button carries the delete
				// text, so Cancel means the user chose to delete and is taken to the edit screen;
				// either way the method returns true.
				var dialogResponse = await _dialogService.ShowAsync(
							null,
							LocalizationHelpers.GetError("MoneyTransfer_AddBeneficiary_LimitReached"),
							ok: LocalizationHelpers.GetString("CTA_NotNow"),
							cancel: LocalizationHelpers.GetString("CTA_Delete"),
							isDestructive: false,
							ct: cancellationToken);
				if (dialogResponse == DialogResponse.Cancel)
				{
					await NavigateToAsync(NavigationKeys.EditBeneficiaries, NavigationLink.Simple);
				}
			}

			return limitReached;
		}

		private async Task ExecuteSelectBeneficiaryCommandAsync(MoneyTransferBeneficiary beneficiary)
		{
			// The lambda lets TaskManager supply the cancellation token to the overload that does
			// the work.
			await TaskManager.ExecuteWithCancellationToken(ct => ExecuteSelectBeneficiaryCommandAsync(beneficiary, ct));
		}

		private async Task ExecuteDeleteBeneficiaryCommandAsync(MoneyTransferBeneficiary beneficiary)
		{
			// A null argument does nothing: no dialog is shown and the busy counter is untouched.
			if (beneficiary is null)
			{
				return;
			}

			try
			{
				// Paired with DecrementBusyCounter in finally, so the busy state ends even when
				// the dialog or the delete throws.
				IncrementBusyCounter();

				var buttonResponse = await _dialogService.ShowAsync(string.Empty, LocalizationHelpers.GetString("Beneficiary_Delete_Confirm"), LocalizationHelpers.GetString("CTA_No_Cancel"),
					LocalizationHelpers.GetString("CTA_Yes_Delete"), false, CancellationToken.None);

				// The confirm-delete text is passed as the ok button, so Ok means the user
				// confirmed deletion.
				if (buttonResponse == DialogResponse.Ok)
				{
					EventTracker?.Log("c3toc3_benef_confirm_delete",null);
					await TaskManager.ExecuteWithCancellationToken(
						ct => _moneyTransferService.DeleteMoneyTransferBeneficiaryAsync(beneficiary.Id, ct));

					// The local list changes only after the delete call completes without
					// throwing, and List.Remove does not notify the view, so the property change
					// is raised by hand.
					Beneficiaries.Remove(beneficiary);
					RaisePropertyChanged(nameof(Beneficiaries));
				}
			}
			catch (Exception ex)
			{
				// The error handler also runs through TaskManager, which provides its token.
				await TaskManager.ExecuteWithCancellationToken(ct => ErrorHandler.HandleErrorAsync(ex, ct));
			}
			finally
			{
				DecrementBusyCounter();
			}
		}

		#endregion

		#region Other

		/// <summary>
		/// The limit check comes after the old details are cleared and before WizardFlow is set, so
		/// a blocked add returns early and leaves WizardFlow as it was.
		/// </summary>
		private async Task ExecuteAddBeneficiaryCommandAsync(CancellationToken cancellationToken)
		{
			var userDetail = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
			EventTracker?.Log("c3toc3_add_benef",
			new Dictionary<string, string>
			{
				{ "RMT Profile Status", userDetail?.RmtProfileStatus },
				{ "MarketingPlatformName", Globals.MarketingPlatformName }
			});

			ClearOldBeneficiaryDetails();

			bool limitReached = await CheckIfBeneficiariesLimitReachedAsync(cancellationToken);
			if (limitReached)
			{
				return;
			}

			// These shared navigation parameters are set just before navigating, so the mobile
			// recharge beneficiary details screen opens under the C3ToC3AddBeneficiary flow with
			// MethodType set to None.
			NavigationServiceParameters.WizardFlow = WizardFlow.C3ToC3AddBeneficiary;
			NavigationServiceParameters.MobileRecharge.MethodType = "None";
			await NavigateToAsync(NavigationKeys.MobileRechargeBeneficiaryDetails, NavigationLink.Simple);
		}

		private async Task ExecuteSelectBeneficiaryCommandAsync(MoneyTransferBeneficiary beneficiary, CancellationToken cancellationToken)
		{
			var userDetail = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
			EventTracker?.Log("c3toc3_select_benef",
			new Dictionary<string, string>
			{
				{ "RMT Profile Status", userDetail?.RmtProfileStatus }
			});

			ClearOldBeneficiaryDetails();
			// The chosen beneficiary goes to the amount screen as a navigation parameter under the
			// MoneyTransfer SelectedBeneficiary key.
			NavigationService.AddParameter(NavigationServiceParameters.MoneyTransfer.SelectedBeneficiary, beneficiary);
			await NavigateToAsync(NavigationKeys.DirectTransferAmount, NavigationLink.Simple);
		}
		#endregion
	}
}
