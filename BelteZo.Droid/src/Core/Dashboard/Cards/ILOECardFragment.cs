/*
 * Shows an unemployment-insurance card with localized texts and an underlined get-insurance label,
 * and a tap on the main layout starts the view model's get-insurance command. SetIsBusyViewState
 * passes the busy state to the ElriFen. The command runs without being awaited, and any failure is
 * reported to the view model's error handler.
 */
using System;
using System.Threading;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.Dashboard.Cards;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.Dashboard.Cards
{
	public class ILOECardFragment: FragmentBase<ILOECardViewModel>
	{
		AppCompatImageView _bannerImageView;
		TextView _titleTextView;
		AppCompatImageView _dubaiInsuranceImageView;
		TextView _subTitleTextView;
		TextView _getInsuranceTextView;
		AppCompatImageView _getInsuranceImageView;
		ConstraintLayout _mainLayout;
		ElriFen _busySpinner;

		protected override int LayoutId => Resource.Layout.control_ilore_card;

		protected override void FindControls(View view)
		{
			base.FindControls(view);

			_bannerImageView = view.FindViewById<AppCompatImageView>(Resource.Id.bannerImageView);
			_titleTextView = view.FindViewById<TextView>(Resource.Id.titleTextView);
			_dubaiInsuranceImageView = view.FindViewById<AppCompatImageView>(Resource.Id.dubaiInsuranceImageView);
			_subTitleTextView = view.FindViewById<TextView>(Resource.Id.subTitleTextView);
			_getInsuranceTextView = view.FindViewById<TextView>(Resource.Id.getInsuranceTextView);
			_getInsuranceImageView = view.FindViewById<AppCompatImageView>(Resource.Id.getInsuranceImageView);
			_mainLayout = view.FindViewById<ConstraintLayout>(Resource.Id.mainLayout);
			_busySpinner = view.FindViewById<ElriFen>(Resource.Id.busySpinner);
		}

		protected override void SetupControls(View view)
		{
			base.SetupControls(view);

			_titleTextView.SetText(LocalizationHelpers.GetString("ILOE_UnemploymentInsurance"));
			_subTitleTextView.SetText(LocalizationHelpers.GetString("ILOE_Card_SubTitle"));
			_getInsuranceTextView.SetText(LocalizationHelpers.GetString("ILOE_Card_GetInsurance"));
			if (_getInsuranceTextView != null)
			{
				// OR-ing in the underline flag keeps the paint flags already set and only adds
				// underlining.
				_getInsuranceTextView.PaintFlags = _getInsuranceTextView.PaintFlags | PaintFlags.UnderlineText;
			}
		}

		protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();

			// The whole main layout is the click target, so a tap outside the get-insurance text
			// also starts the command.
			_mainLayout.BindClick(MainLayoutClick);
		}

		protected override void UnsubscribeFromViewEvents()
		{
			base.UnsubscribeFromViewEvents();

			_mainLayout.UnbindClick(MainLayoutClick);
		}

        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);

            // The nullable state is passed through unchanged, so Show decides how null is treated.
            _busySpinner?.Show(isBusy);
        }

		void MainLayoutClick(object sender, EventArgs e)
		{
			// No cancellation token is given, so the started command cannot be cancelled from
			// here, and the handler returns at once.
			ViewModel?.GetInsuranceAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler, default(CancellationToken));
		}
    }
}
