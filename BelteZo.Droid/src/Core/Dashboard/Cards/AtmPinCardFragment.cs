/*
 * Fills a dashboard card with a localized title and a warning not to share the PIN. A tap anywhere
 * on its root layout runs the view model's SeeAtmPinAsyncCommand. FindControls stores the views
 * that SetupControls and the subscribe and unsubscribe overrides use later.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.Dashboard.Cards;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using System;

namespace BelteZo.Droid.Core.Dashboard.Cards
{
    public class AtmPinCardFragment : FragmentBase<AtmPinCardViewModel>
    {
        private TextView _atmPinTitle;
        private TextView _atmPinSubtitle;
        private LinearLayout _atmPinRootLayout;

        protected override int LayoutId => Resource.Layout.fragment_atm_pin_card;

        public AtmPinCardFragment() : base()
        {
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _atmPinTitle = view.FindViewById<TextView>(Resource.Id.tvAtmPinTitle);
            _atmPinSubtitle = view.FindViewById<TextView>(Resource.Id.tvAtmPinSubtitle);
            _atmPinRootLayout = view.FindViewById<LinearLayout>(Resource.Id.llAtmPinRootLayout);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);
            
            UIHelpers.SetText(_atmPinTitle, LocalizationHelpers.GetString("SeeYourAtmPin"));
            UIHelpers.SetText(_atmPinSubtitle, LocalizationHelpers.GetString("NeverSharePin"));
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // The layout may lack this view, so the handler is attached only when the view was
            // found. The unsubscribe override uses the same check, so the handler is removed
            // exactly when it was added.
            if (_atmPinRootLayout != null)
            {
                _atmPinRootLayout.Click += RootLayoutOnClick;
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            base.UnsubscribeFromViewEvents();

            if (_atmPinRootLayout != null)
            {
                _atmPinRootLayout.Click -= RootLayoutOnClick;
            }
        }

        private void RootLayoutOnClick(Object sender, EventArgs e)
        {
            // The null-conditional chain short-circuits as a whole: if ViewModel or the command is
            // null, neither ExecuteAsync nor FireAndForgetSafeAsync runs. The task is not awaited.
            // It is handed off together with the view model's ErrorHandler.
            ViewModel?.SeeAtmPinAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }
    }
}
