/*
 * Shows the saved money transfer beneficiaries in a list, or an empty-state layout when there are
 * none, and offers a button that starts a new transfer. Controls are found first, then given
 * localized text and the list's layout manager and decorations. Each time bindings are applied or
 * the view model raises a change for Beneficiaries, UpdateBeneficiaries switches between the two
 * layouts and installs a fresh adapter holding the list and the view model's delete command. The
 * send button starts the navigation command without awaiting it.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.EditBeneficiaries;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.EditBeneficiaries
{
	public class EditBeneficiariesMoneyTransferFragment : FragmentBase<EditBeneficiariesMoneyTransferViewModel>
	{
		#region Private Variables
		private ConstraintLayout _emptyConstraintLayout;
		private LinearLayout _notEmptyLinearLayout;
		private RecyclerView _beneficiariesRecyclerView;
		/// <summary>
		/// Both decorations are held in fields so the null checks in SetupBeneficiariesRecyclerView
		/// create and add each one at most once per fragment instance.
		/// </summary>
		private OffsetDecorator _beneficiariesOffsetDecorator;
		private TextView _beneficiaryTitleLabel;
		private TextView _noBeneficiaryTitleLabel;
		private TextView _noBeneficiarySubitleLabel;
		private ButtonWithSpinner _sendMoneyButton;
		
		private MainMenuBottomOffsetDecorator _scrollDecorator;
		#endregion

		#region Properties
		protected override bool ManualStart => true;

		protected override int LayoutId => Resource.Layout.fragment_edit_beneficiaries;
		#endregion

		#region Methods

		protected override void FindControls(View view)
		{
			base.FindControls(view);
			
			_beneficiariesRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.beneficiariesV2RecyclerView);
			_beneficiaryTitleLabel = view.FindViewById<TextView>(Resource.Id.titleTextView);
			_noBeneficiaryTitleLabel = view.FindViewById<TextView>(Resource.Id.noBeneficiaryTitleLabel);
			_noBeneficiarySubitleLabel = view.FindViewById<TextView>(Resource.Id.noBeneficiarySubitleLabel);
			_sendMoneyButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.sendMoneyButton);
			_notEmptyLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.notEmptyLinearLayout);
			_emptyConstraintLayout = view.FindViewById<ConstraintLayout>(Resource.Id.emptyConstraintLayout);
			
		}

		protected override void SetupControls(View view)
		{
			base.SetupControls(view);

			_noBeneficiaryTitleLabel.SetText(LocalizationHelpers.GetString("Empty_Beneficiary_Title"));
			// The subtitle ends with the send button's label in double quotes, built from the same
			// MainMenu_SendMoney key the button uses, so the quoted text always matches the
			// button.
			_noBeneficiarySubitleLabel.SetText(LocalizationHelpers.GetString("Empty_Beneficiary_Subtitle") + "\"" +
											   LocalizationHelpers.GetString("MainMenu_SendMoney") + "\"");
			
			_beneficiaryTitleLabel.SetText(LocalizationHelpers.GetString("Select_Beneficiary_Title"));
			
			_sendMoneyButton.SetText(LocalizationHelpers.GetString("MainMenu_SendMoney"));

			SetupBeneficiariesRecyclerView();

		}

		protected override void OnViewModelPropertyChanged(string propertyName)
		{
			base.OnViewModelPropertyChanged(propertyName);

			switch (propertyName)
			{
				case nameof(EditBeneficiariesMoneyTransferViewModel.Beneficiaries):
					UpdateBeneficiaries();
					break;
			}
		}

		protected override void UpdateBindings()
		{
			base.UpdateBindings();
			
			// Renders whatever list the view model already holds, rather than waiting for a
			// Beneficiaries change notification.
			UpdateBeneficiaries();
		}

		protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();
			
			if (_sendMoneyButton != null)
			{
				_sendMoneyButton.Click += SendMoneyButtonClick;
			}
		}

		protected override void UnsubscribeFromViewEvents()
		{
			if (_sendMoneyButton != null)
			{
				// Removes the handler before base teardown, the reverse of the subscription order.
				_sendMoneyButton.Click -= SendMoneyButtonClick;
			}

			base.UnsubscribeFromViewEvents();
		}

		private void SendMoneyButtonClick(object sender, EventArgs e)
		{
			// The ?. chain skips the whole call, FireAndForgetSafeAsync included, when the view
			// model or its command is null; otherwise the task is started without awaiting from
			// this void click handler.
			ViewModel?.NavigateToMoneyTransferCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
		}

		private void SetupBeneficiariesRecyclerView()
		{
			if (_beneficiariesRecyclerView == null)
			{
				return;
			}

			LinearLayoutManager layoutManager = new LinearLayoutManager(Activity);
			_beneficiariesRecyclerView.SetLayoutManager(layoutManager);

			if (_beneficiariesOffsetDecorator == null)
			{
				_beneficiariesOffsetDecorator = new OffsetDecorator(Activity, 3);
				_beneficiariesRecyclerView.AddItemDecoration(_beneficiariesOffsetDecorator);
			}

			if (_scrollDecorator == null)
			{
				_scrollDecorator = new MainMenuBottomOffsetDecorator(Activity);
				_beneficiariesRecyclerView.AddItemDecoration(_scrollDecorator);
			}
		}

		private void UpdateBeneficiaries()
		{
			// A missing view model or list counts as zero, so null and empty both show the empty
			// layout; e.g. three items show the list layout and hide the empty one.
			int numberOfBeneficiaries = ViewModel?.Beneficiaries?.Count ?? 0;
			
			_notEmptyLinearLayout.SetVisible(numberOfBeneficiaries > 0);
            _emptyConstraintLayout.SetVisible(numberOfBeneficiaries == 0);

			if (numberOfBeneficiaries == 0 || _beneficiariesRecyclerView == null)
			{
				return;
			}

			// A new adapter is built on every call instead of refreshing the old one, pairing the
			// current list with the current delete command.
			var adapter = new MoneyTransferEditBeneficiariesAdapter(Activity);
			adapter.SetData(ViewModel?.Beneficiaries, ViewModel?.DeleteBeneficiaryAsyncCommand);
			_beneficiariesRecyclerView.SetAdapter(adapter);
		}
			#endregion
		}
}
