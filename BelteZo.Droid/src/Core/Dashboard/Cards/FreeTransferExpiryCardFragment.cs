/*
 * Shows a free-transfer card whose texts depend on FreeTransferExpiryExperimentGroup in
 * Globals.MoneyTransfer. For group "A", compared case-insensitively, a C3Timer repeatedly writes a
 * countdown from MoneyTransferHelpers into the timer text. For any other group the timer text is a
 * fixed localized string. The timer is started or restarted from SetupControls and UpdateBindings,
 * stopped in OnStop, and stopped and dropped in Cleanup. Tapping the root layout runs the view
 * model's ContinueAsyncCommand, with errors sent to its ErrorHandler.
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
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.Dashboard.Cards
{
    public class FreeTransferExpiryCardFragment : FragmentBase<FreeTransferExpiryCardViewModel>
    {
        #region Private Variables

        private ConstraintLayout _freeTransferExpiryRootLayout;
        private TextView _freeTransferOfferEndsTextView;
        private TextView _freeTransferTimerTextView;
        private TextView _sendMoneyTextView;
        private AppCompatImageView _sendMoneyImageView;

        /// <summary>
        /// Created lazily by UpdateFreeTransferExpiryTimer and reused across calls until Cleanup
        /// sets it back to null.
        /// </summary>
        private C3Timer _expiryTimer;

        #endregion

        #region Protected Fields

        protected override int LayoutId => Resource.Layout.FreeTransferExpiryCardFragment;

        #endregion

        #region Constructors

        public FreeTransferExpiryCardFragment()
        {
        }

        #endregion

        #region Overrride

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _freeTransferExpiryRootLayout = view.FindViewById<ConstraintLayout>(Resource.Id.freeTransferExpiryRootLayout);
            _freeTransferOfferEndsTextView = view.FindViewById<TextView>(Resource.Id.freeTransferOfferEndsTextView);
            _freeTransferTimerTextView = view.FindViewById<TextView>(Resource.Id.freeTransferTimerTextView);
            _sendMoneyTextView = view.FindViewById<TextView>(Resource.Id.sendMoneyTextView);
            _sendMoneyImageView = view.FindViewById<AppCompatImageView>(Resource.Id.sendMoneyImageView);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            // Tints the send-money image white; SrcIn keeps the image's opaque shape and replaces
            // its colours with the filter colour.
            _sendMoneyImageView?.SetColorFilter(ResourceHelpers.GetColor(Context,Resource.Color.white), PorterDuff.Mode.SrcIn);

            // For a blank experiment group this receives null from the helper below.
            _freeTransferOfferEndsTextView.SetText(GetFreeTransferOfferTextBasedOnExperimentGroup());
            _sendMoneyTextView.SetText(LocalizationHelpers.GetString("MoneyTransfer_SendMoney"));
            UpdateFreeTransferExpiryTimer();
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            // Re-run on each binding update, so the group is read again and an existing timer is
            // stopped and started again.
            UpdateFreeTransferExpiryTimer();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            UIHelpers.BindClick(_freeTransferExpiryRootLayout, OnFreeTransferExpiryRootLayoutClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            base.UnsubscribeFromViewEvents();

            UIHelpers.UnbindClick(_freeTransferExpiryRootLayout, OnFreeTransferExpiryRootLayoutClick);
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
            // UpdateFreeTransferExpiryTimer call.
            _expiryTimer?.Stop();
            _expiryTimer = null;
            base.Cleanup();
        }

        #endregion

        #region Private Methods

        private void OnFreeTransferExpiryRootLayoutClick(object sender, EventArgs e)
        {
            // The command's task is handed to FireAndForgetSafeAsync with the view model's
            // ErrorHandler rather than awaited; with no view model or command nothing runs.
            ViewModel?.ContinueAsyncCommand?.ExecuteAsync()?.FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        private void UpdateFreeTransferExpiryTimer()
        {
            if (StringsHelpers.EqualsCI(Globals.MoneyTransfer.FreeTransferExpiryExperimentGroup, "A"))
            {
                // Stopping first and creating only when the field is null means repeated calls
                // keep reusing one timer instance, which is started again below.
                _expiryTimer?.Stop();

                if (_expiryTimer == null)
                {
                    // Not started here; once started below it refreshes the text every second.
                    _expiryTimer = new C3Timer(elapsedDelegate: () =>
                    {
                        UpdateFreeTranferExpiryTimerText();},
                        interval: 1000,
                        autoStart: false);
                }

                _expiryTimer?.Start();
            }
            else
            {
                // Outside group "A" no timer is created or started, and the timer text shows the
                // fixed FreeTransfer string instead of a countdown.
                _freeTransferTimerTextView.SetText(LocalizationHelpers.GetString("FreeTransfer"));
            }
        }

        private void UpdateFreeTranferExpiryTimerText()
        {
            string text = MoneyTransferHelpers.GetFreeTransferExpiryTimerText();

            // A blank result leaves the previous timer text in place rather than clearing it.
            if (!string.IsNullOrWhiteSpace(text))
            {
                _freeTransferTimerTextView.SetText(text);
            }
        }

        private string GetFreeTransferOfferTextBasedOnExperimentGroup()
        {
            // A blank group skips the localization lookup and returns null.
            if (string.IsNullOrWhiteSpace(Globals.MoneyTransfer.FreeTransferExpiryExperimentGroup))
            {
                return null;
            }

            // Example: group "a" matches "A" case-insensitively and picks FreeTransferEndsIn;
            // group "B" or any other non-blank value picks GiftForYou.
            string localizationKey = StringsHelpers.EqualsCI(Globals.MoneyTransfer.FreeTransferExpiryExperimentGroup, "A") ? "FreeTransferEndsIn" : "GiftForYou";

            return LocalizationHelpers.GetString(localizationKey);
        }

        #endregion
    }
}
