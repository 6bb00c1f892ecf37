/*
 * Fills a dashboard card with three localized strings and a buy-now button whose click runs the
 * view model's product-list command. SetupControls and the event hooks use the fields without null
 * checks, so FindControls must already have run on a view that contains all three ids.
 */
using System;
using Android.Views;
using Android.Widget;
using BelteZo.Core.Modules.BNPL;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using Android.OS;
using Android.Runtime;

namespace BelteZo.Droid.Core.Dashboard.Cards
{
	public class BNPLCardFragment: FragmentBase<BNPLDashboardCardViewModel>
	{
		TextView _buyMobileNowTextView;
		TextView _noInterestTextView;
		ButtonWithSpinner _buyNowButton;

		protected override int LayoutId => Resource.Layout.control_bnpl_card;

		protected override void FindControls(View view)
		{
			base.FindControls(view);

			_buyMobileNowTextView = view.FindViewById<TextView>(Resource.Id.buyMobileNowTextView);
			_noInterestTextView = view.FindViewById<TextView>(Resource.Id.noInterestTextView);
			_buyNowButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.buyNowButton);
		}

		protected override void SetIsBusyViewState(bool? isBusy)
		{
			base.SetIsBusyViewState(isBusy);

			// A null busy state counts as busy, so the button stays in its busy state until a
			// definite false arrives.
			_buyNowButton?.SetIsBusy(isBusy ?? true);
		}

		protected override void SetupControls(View view)
		{
			base.SetupControls(view);

			_buyMobileNowTextView.SetText(LocalizationHelpers.GetString("BNPL_BuyMobileNow"));
			_noInterestTextView.SetText(LocalizationHelpers.GetString("BNPL_NoInterest"));
			_buyNowButton.SetText(LocalizationHelpers.GetString("BNPL_BuyNow"));
		}

		protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();
			
			_buyNowButton.BindClick(BuyNowButtonOnClick);
		}

		protected override void UnsubscribeFromViewEvents()
		{
			// Unbinding happens before the base teardown, the reverse of the order used when
			// subscribing.
			_buyNowButton.UnbindClick(BuyNowButtonOnClick);

			base.UnsubscribeFromViewEvents();
		}

		void BuyNowButtonOnClick(object sender, EventArgs e)
		{
			// The returned task is not awaited, so the click returns at once; with no view model
			// nothing runs.
			ViewModel?.ShowProductsListAsyncCommand.ExecuteAsync();
		}
	}

}
