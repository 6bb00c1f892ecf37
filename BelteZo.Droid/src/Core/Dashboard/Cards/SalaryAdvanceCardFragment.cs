/*
 * Shows the salary advance dashboard card with a localized title and CTA, an image set through
 * ImageHelpers, and a tap on the root layout that runs TakeLoanAsyncCommand. While the busy state
 * is true, the CTA text is cleared and the loading indicator is told to show. When busy ends, both
 * are restored. The CTA string is set in SetupControls and again in SetIsBusyViewState, so both
 * places must use the same localization key.
 */
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.Dashboard.Cards;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using System;

namespace BelteZo.Droid.Core.Dashboard.Cards
{
    public class SalaryAdvanceCardFragment : FragmentBase<SalaryAdvanceCardViewModel>
    {
        private ButtonWithSpinner _takeLoanButton;
        private TextView _titleTextView;
        private AppCompatImageView _imageView;
        private ElriFen _progressBar;
        private ConstraintLayout _salaryAdvanceCardRootLayout;

        protected override Int32 LayoutId => Resource.Layout.fragment_salary_advance_card;

        public SalaryAdvanceCardFragment() : base()
        {
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _takeLoanButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.cta);
            _titleTextView = view.FindViewById<TextView>(Resource.Id.title);
            _imageView = view.FindViewById<AppCompatImageView>(Resource.Id.imageview);
            _progressBar = view.FindViewById<ElriFen>(Resource.Id.loadingIndicator);
            _salaryAdvanceCardRootLayout = view.FindViewById<ConstraintLayout>(Resource.Id.rootLayout);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            UIHelpers.SetText(_takeLoanButton, LocalizationHelpers.GetString("EWA_Dashboard_Card_Cta"));
            UIHelpers.SetText(_titleTextView, LocalizationHelpers.GetString("EWA_Dashboard_Card_Title"));

            ImageHelpers.SetImageResourceEx(_imageView, Activity, Resource.Mipmap.imagecard_ewa);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            UIHelpers.BindClick(_salaryAdvanceCardRootLayout, RootLayoutOnClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            UIHelpers.UnbindClick(_salaryAdvanceCardRootLayout, RootLayoutOnClick);

            base.UnsubscribeFromViewEvents();
        }

        protected override void SetIsBusyViewState(Boolean? isBusy)
        {
            base.SetIsBusyViewState(isBusy);

            // Null counts as not busy. With isBusy null or false, resolvedIsBusy is false, so the
            // button shows the CTA text and Show receives false. Only true clears the label and
            // passes true to Show.
            var resolvedIsBusy = isBusy == true;

            UIHelpers.SetText(_takeLoanButton, resolvedIsBusy ? string.Empty : LocalizationHelpers.GetString("EWA_Dashboard_Card_Cta"));

            _progressBar?.Show(resolvedIsBusy);
        }

        private void RootLayoutOnClick(Object sender, EventArgs e)
        {
            // This short-circuits entirely when ViewModel or the command is null. Otherwise the
            // returned task is handed off with ErrorHandler instead of being awaited.
            ViewModel?.TakeLoanAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }
    }
}
