/*
 * Shows a renewal card whose texts, icon, call-to-action row and background colour come from the
 * view model's CardRenewalInfo. SetupControls and every CardRenewalInfo change both call
 * UpdateCardRenewalDetails and then SetCardStyleByStatus, so the card repaints when the info
 * arrives after setup. A tap anywhere on the main layout runs the renewal-details navigation
 * command. Cleanup drops every view reference before the base cleanup runs.
 */
using System;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using Android.OS;
using Android.Views;
using Android.Widget;
using BelteZo.Core.Modules.Dashboard.Cards;
using static BelteZo.Droid.Helpers.ImageHelpers;
using BelteZo.Base.Services.Helpers;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using static Android.Views.View;

namespace BelteZo.Droid.Core.Dashboard.Cards
{
	public class ExpiringCardRenewalFragment: FragmentBase<ExpiringCardRenewalViewModel>
	{
		AppCompatImageView _cardIconImageView;
		TextView _titleTextView;
		TextView _descriptionTextView;
		TextView _cardStatusCTATextView;
		ConstraintLayout _expiringCardRenewalMainLayout;
		LinearLayout _cardStatusLinearLayout;
		ElriFen _busySpinner;

		protected override int LayoutId => Resource.Layout.control_expiring_card_renewal;

		protected override void FindControls(View view)
		{
			base.FindControls(view);

			_expiringCardRenewalMainLayout = view.FindViewById<ConstraintLayout>(Resource.Id.expiringCardRenewalMainLayout);
			_titleTextView = view.FindViewById<TextView>(Resource.Id.titleTextView);
			_descriptionTextView = view.FindViewById<TextView>(Resource.Id.descriptionTextView);
			_cardStatusLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.cardStatusLinearLayout);
			_busySpinner = view.FindViewById<ElriFen>(Resource.Id.busySpinner);
			_cardStatusCTATextView = view.FindViewById<TextView>(Resource.Id.cardStatusCTATextView);
			_cardIconImageView = view.FindViewById<AppCompatImageView>(Resource.Id.cardIconImageView);
		}

		protected override void SetIsBusyViewState(bool? isBusy)
		{
			base.SetIsBusyViewState(isBusy);

			if (_busySpinner is null)
			{
				return;
			}

			// A null busy state counts as not busy and hides the ElriFen.
			_busySpinner.SetVisible(isBusy ?? false);
		}

		protected override void OnViewModelPropertyChanged(string propertyName)
		{
			base.OnViewModelPropertyChanged(propertyName);

			// Only a CardRenewalInfo change repaints the card; every other property change is left
			// to the base.
			if (propertyName == nameof(ExpiringCardRenewalViewModel.CardRenewalInfo))
			{
				UpdateCardRenewalDetails();
				SetCardStyleByStatus();
			}
		}

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

			// The call-to-action row starts hidden and stays hidden unless the renewal info below
			// asks for it; with no info yet it remains hidden.
			_cardStatusLinearLayout.SetVisible(false);

			UpdateCardRenewalDetails();
			SetCardStyleByStatus();
        }

		void UpdateCardRenewalDetails()
		{
			// Without info, the texts, icon and row visibility stay as they are, and nothing is
			// cleared.
			if (ViewModel?.CardRenewalInfo is null)
			{
				return;
			}

			_titleTextView?.SetText(ViewModel?.CardRenewalInfo.DashboardInfoCard?.Title);
			_descriptionTextView?.SetText(ViewModel?.CardRenewalInfo.DashboardInfoCard?.Description);
			_cardStatusCTATextView?.SetText(ViewModel?.CardRenewalInfo.DashboardInfoCard?.CTAText);
			
			// The icon is replaced only for a non-blank URL, so a blank or missing one keeps
			// whatever image the view already shows.
			if (!string.IsNullOrWhiteSpace(ViewModel?.CardRenewalInfo.DashboardInfoCard?.IconUrl))
			{
				_cardIconImageView?.SetImageResourceEx(Activity, ViewModel?.CardRenewalInfo.DashboardInfoCard?.IconUrl);
			}

			if (_cardStatusLinearLayout != null)
			{
				// Only an explicit true shows the row; false or a missing DashboardInfoCard hides
				// it.
				var showStatusButton = ViewModel?.CardRenewalInfo.DashboardInfoCard?.showCTA == true;
				_cardStatusLinearLayout.SetVisible(showStatusButton);
			}
		}

		void SetCardStyleByStatus()
		{
			// Priority is matched case-insensitively against four names; for example "high"
			// selects the danger background. Any other value, or null, leaves the current
			// background unchanged.
			var status = ViewModel?.CardRenewalInfo?.DashboardInfoCard?.Priority;
			if (_expiringCardRenewalMainLayout != null)
			{
				if (StringsHelpers.EqualsCI(status, "High"))
				{
					// Each branch passes the same border colour and the same two numbers; only the
					// background colour differs.
					_expiringCardRenewalMainLayout.SetLayoutBackgroundOutlineBorder(Resource.Color.cardRenewalBackgroundDanger, 8, Resource.Color.cardRenewalBorder, 0);
				}
				else if (StringsHelpers.EqualsCI(status, "Medium"))
				{
					_expiringCardRenewalMainLayout.SetLayoutBackgroundOutlineBorder(Resource.Color.cardRenewalBackgroundWarning, 8, Resource.Color.cardRenewalBorder, 0);
				}
				else if (StringsHelpers.EqualsCI(status, "Low"))
				{
					_expiringCardRenewalMainLayout.SetLayoutBackgroundOutlineBorder(Resource.Color.BlueNeon, 8, Resource.Color.cardRenewalBorder, 0);

				}
				else if (StringsHelpers.EqualsCI(status, "Normal"))
				{
					_expiringCardRenewalMainLayout.SetLayoutBackgroundOutlineBorder(Resource.Color.cardRenewalBorder, 8, Resource.Color.cardRenewalBorder, 0);
				}
			}
		}

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

			// The whole main layout is the click target, not just the call-to-action row.
			_expiringCardRenewalMainLayout.BindClick(CardStatusLayoutClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
			_expiringCardRenewalMainLayout.UnbindClick(CardStatusLayoutClick);
            base.UnsubscribeFromViewEvents();
        }

        void CardStatusLayoutClick(object sender, EventArgs e)
		{
			// The command is not awaited; with no view model or command nothing runs.
			ViewModel?.NavigateNextToCardRenewalDetailsAsyncCommand?.ExecuteAsync();
		}

		public override void Cleanup()
		{
			// After every view field is cleared, the methods that null-check their views, such as
			// SetIsBusyViewState and UpdateCardRenewalDetails, return early or skip those views.
			_titleTextView = null;
			_descriptionTextView = null;
			_cardStatusCTATextView = null;
			_cardIconImageView = null;
			_expiringCardRenewalMainLayout = null;
			_cardStatusLinearLayout = null;
			_busySpinner = null;
			base.Cleanup();
		}
	}
}
