/*
 * Shows a gold-incentive card with an animated image chosen from the view model's UserNationality.
 * For GoldIncentiveExperimentGroup "B" it also shows a countdown to GoldIncentiveExpiryDate. A
 * C3Timer rewrites that countdown on each tick. The timer is restarted from SetupControls and
 * UpdateBindings, stopped in OnStop, and stopped and dropped in Cleanup. The image is reloaded
 * whenever the view model reports a UserNationality change. Tapping the root layout runs
 * ContinueAsyncCommand, with errors sent to the view model's ErrorHandler.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using System;

using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;

using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.Dashboard.Cards;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.Dashboard.Cards
{
    public class GoldIncentiveCardFragment : FragmentBase<GoldIncentiveCardViewModel>
    {
        #region Private Variables

        private LinearLayout _goldIncentiveCardRootLayout;
        private AppCompatImageView _goldIncentiveImageView;
        private TextView _goldIncentiveTimerTextView;

        /// <summary>
        /// Created lazily by UpdateGoldIncentiveExpiryTimer and reused until Cleanup sets it back
        /// to null.
        /// </summary>
        private C3Timer _expiryTimer;

        #endregion

        #region Protected Fields

        protected override int LayoutId => Resource.Layout.GoldIncentiveCardFragment;

        #endregion

        #region Constructors

        public GoldIncentiveCardFragment()
        {
        }

        #endregion

        #region Overrride

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _goldIncentiveCardRootLayout = view.FindViewById<LinearLayout>(Resource.Id.goldIncentiveCardRootLayout);
            _goldIncentiveTimerTextView = view.FindViewById<TextView>(Resource.Id.goldIncentiveTimerTextView);
            _goldIncentiveImageView = view.FindViewById<AppCompatImageView>(Resource.Id.goldIncentiveImageView);
          
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);
            // The image is loaded once here and again only when UserNationality changes.
            LoadGoldIncentiveImageView();
            UpdateGoldIncentiveExpiryTimer();
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            // Re-run on each binding update, so the group is read again and an existing timer is
            // stopped and started again.
            UpdateGoldIncentiveExpiryTimer();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            UIHelpers.BindClick(_goldIncentiveCardRootLayout, OnGoldIncentiveRootLayoutClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            base.UnsubscribeFromViewEvents();

            UIHelpers.UnbindClick(_goldIncentiveCardRootLayout, OnGoldIncentiveRootLayoutClick);
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Only UserNationality triggers an image reload; other property names are handled by
            // the base alone.
            if (propertyName == nameof(ViewModel.UserNationality))
            {
                LoadGoldIncentiveImageView();
            }
        }

        public override void OnStop()
        {
            // Stopping without nulling lets the same timer instance be started again by the next
            // SetupControls or UpdateBindings call.
            _expiryTimer?.Stop();

            base.OnStop();
        }

        /// <summary>
        /// Clean-up all the view dependencies, called when the OnDestroyView is executed
        /// </summary>
        public override void Cleanup()
        {
            // Nulling after stopping means the next view builds a new timer on its first
            // UpdateGoldIncentiveExpiryTimer call.
            _expiryTimer?.Stop();
            _expiryTimer = null;
            base.Cleanup();
        }

        #endregion

        #region Private Methods

        private void OnGoldIncentiveRootLayoutClick(object sender, EventArgs e)
        {
            // The command's task is handed to FireAndForgetSafeAsync with the view model's
            // ErrorHandler; with no view model or command nothing runs.
            ViewModel?.ContinueAsyncCommand?.ExecuteAsync()?.FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        private void UpdateGoldIncentiveExpiryTimer()
        {
            // The timer text is hidden for any group other than "B" (case-insensitive), and in
            // that case no timer is created or started below.
            _goldIncentiveTimerTextView.SetVisible(StringsHelpers.EqualsCI(Globals.MoneyTransfer.GoldIncentiveExperimentGroup, "B"));

            if (StringsHelpers.EqualsCI(Globals.MoneyTransfer.GoldIncentiveExperimentGroup, "B"))
            {
                // Stopping first and creating only when null means repeated calls reuse one timer
                // instance, which is started again below.
                _expiryTimer?.Stop();

                if (_expiryTimer == null)
                {
                    // Not started here; once started below it refreshes the text every second.
                    _expiryTimer = new C3Timer(elapsedDelegate: () =>
                    {
                        UpdateGoldIncentiveExpiryTimerText();
                    },
                        interval: 1000,
                        autoStart: false);
                }

                _expiryTimer?.Start();
            }
        }

        private void UpdateGoldIncentiveExpiryTimerText()
        {
            // Both checks run on every tick, so with no expiry date, or a group that is no longer
            // "B", a tick leaves the text unchanged.
            if (Globals.MoneyTransfer.GoldIncentiveExpiryDate.HasValue && StringsHelpers.EqualsCI(Globals.MoneyTransfer.GoldIncentiveExperimentGroup, "B"))
            {
                // The remaining time is measured against local DateTime.Now, with the stored
                // expiry date subtracted as it is.
                TimeSpan timeSpan = Globals.MoneyTransfer.GoldIncentiveExpiryDate.Value - DateTime.Now;

                // Example: 2 days 3 h 4 min 5 s left gives Days = 2 and "03:04:05"; hh holds only
                // the hours within a day, so whole days appear only through the first format
                // argument.
                string text = string.Format(LocalizationHelpers.GetString("FreeTransferTimerText"), timeSpan.Days, timeSpan.ToString(@"hh\:mm\:ss"));

                if (!string.IsNullOrWhiteSpace(text))
                {
                    _goldIncentiveTimerTextView.SetText(text);
                }
            }
        }

        private void LoadGoldIncentiveImageView()
        {
            string nationality = ViewModel?.UserNationality;

            // Matching is case-insensitive: "PAK" and "NPL" each pick their own GIF, and any other
            // value, including null, falls through to IqamaINDGI2.
            if (StringsHelpers.EqualsCI(nationality, "PAK"))
            {
                _goldIncentiveImageView?.LoadGIF(Context, Resource.Drawable.IqamaPKGI2, null);
            }
            else if (StringsHelpers.EqualsCI(nationality, "NPL"))
            {
                _goldIncentiveImageView?.LoadGIF(Context, Resource.Drawable.IqamaNPLGI2, null);
            }
            else
            {
                _goldIncentiveImageView?.LoadGIF(Context, Resource.Drawable.IqamaINDGI2, null);
            }
        }

        #endregion
    }
}
