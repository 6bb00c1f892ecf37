/*
 * Shows the referral programme screen: a fixed image, localized invite and reward texts, and two
 * buttons. Controls are found in FindControls and filled in SetupControls; the continue button
 * comes from the base activity and only its label is set here. The second button is bound in
 * SubscribeToViewEvents and unbound in UnsubscribeFromViewEvents, and a tap runs the view model's
 * transfer status command.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class MoneyTransferReferralProgramActivity : ActivityBase<MoneyTransferReferralProgramViewModel>
    {
        #region Fields

        private AppCompatImageView _loyaltyProgramImageView;
        private TextView _inviteFriendTextView, _getTextView;
        private ButtonWithSpinner _viewAllTransactionsButton;

        #endregion

        #region Override Properties

        protected override int LayoutId => Resource.Layout.MoneyTransferReferralProgramActivity;

        #endregion

        #region Override Methods

        protected override void FindControls()
        {
            base.FindControls();

            _loyaltyProgramImageView = FindViewById<AppCompatImageView>(Resource.Id.loyaltyProgramImageView);
            _inviteFriendTextView = FindViewById<TextView>(Resource.Id.inviteFriendTextView);
            _getTextView = FindViewById<TextView>(Resource.Id.getTextView);
            _viewAllTransactionsButton = FindViewById<ButtonWithSpinner>(Resource.Id.viewAllTransactionsButton);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            _loyaltyProgramImageView?.SetImageResourceEx(this, Resource.Drawable.channel_referral);
            // A full stop is appended to each localized string, so the resource text itself
            // carries none.
            _inviteFriendTextView?.SetText($"{LocalizationHelpers.GetString("CTA_InviteFriends")}.");
            _getTextView?.SetText($"{LocalizationHelpers.GetString("MT_ReferralProgram_Reward")}.");
            // ContinueButton belongs to the base activity; only its text changes here.
            ContinueButton?.SetText(LocalizationHelpers.GetString("RP_ReferralProfileTitle"));
            _viewAllTransactionsButton.SetText(LocalizationHelpers.GetString("MT_ReferralProgram_TransferStatus"));
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // The same method group is passed to BindClick and UnbindClick, so the unbind matches
            // the handler that was bound.
            _viewAllTransactionsButton?.BindClick(ViewAllTransactionsClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            base.UnsubscribeFromViewEvents();

            _viewAllTransactionsButton?.UnbindClick(ViewAllTransactionsClick);
        }

        private void ViewAllTransactionsClick(object sender, System.EventArgs e)
        {
            // The returned task is not awaited; if the view model or command is null the tap does
            // nothing.
            ViewModel?.CheckTransferStatusCommand?.ExecuteAsync();    
        }

        #endregion
    }
}
