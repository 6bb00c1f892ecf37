/*
 * Shows the user's ticket for a gold incentive raffle: ticket number, name and phone number, the
 * next raffle date, and the last winner's picture, raffle date and name. Labels, a pointer graphic
 * and a styled continue button are set up once in SetupControls. The ticket data is filled only
 * when the view model reports a non-null GoldIncentiveDetails through OnViewModelPropertyChanged,
 * which calls SetupGoldTicket.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls.Tooltip;
using BelteZo.Droid.Controls.Tooltip.Helpers;
using BelteZo.Droid.Core.MoneyTransfer.DirectTransfer;
using BelteZo.Droid.Core.Recharge;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Buttons;
using BelteZo.Models.Consts;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class MoneyTransferAcquisitionGoldTicketActivity : ActivityBase<BelteZo.Core.Modules.MoneyTransfer.MoneyTransferAcquisitionGoldTicketViewModel>
    {
        /// <summary>
        /// Each placeholder label is paired with a value view; the labels are filled in
        /// SetupControls and the values in SetupGoldTicket.
        /// </summary>
        private TextView _goldTitle;
        private TextView _ticketPlaceHolderTextView;
        private TextView _ticketNumberTextView;
        private TextView _namePlaceHolderTextView;
        private TextView _nameTextView;
        private TextView _mobileNoPlaceHolderTextView;
        private TextView _mobileNoTextView;
        private AppCompatImageView _rewardDateLayoutIndicator;
        private TextView _checkGoldTextView;
        private TextView _checkGoldDateTextView;
        private AppCompatImageView _winnerImageView;
        private TextView _lastRaffleDateTextView;
        private TextView _lastWinnerTextView;

        protected override int LayoutId => Resource.Layout.activity_money_transfer_aquisition_gold_ticket;

        /// <summary>
        /// The status bar and the navigation bar both use the common background color.
        /// </summary>
        protected override int StatusBarColorResourceId => Resource.Color.backgroundCommon;
        protected override int NavigationColorResourceId => Resource.Color.backgroundCommon;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);  

            // After the base setup, the decor view's system UI visibility is set to Visible; the
            // null checks cover a missing window or decor view.
            if (Window != null && Window.DecorView != null)
            {
                Window.DecorView.SystemUiVisibility = StatusBarVisibility.Visible;
            }


        }

        protected override void FindControls()
        {
            base.FindControls();

            _goldTitle = FindViewById<TextView>(Resource.Id.goldTitle);
            _ticketPlaceHolderTextView = FindViewById<TextView>(Resource.Id.ticketPlaceHolderTextView);
            _ticketNumberTextView = FindViewById<TextView>(Resource.Id.ticketNumberTextView);
            _namePlaceHolderTextView = FindViewById<TextView>(Resource.Id.namePlaceHolderTextView);
            _nameTextView = FindViewById<TextView>(Resource.Id.nameTextView);
            _mobileNoPlaceHolderTextView = FindViewById<TextView>(Resource.Id.mobileNoPlaceHolderTextView);
            _mobileNoTextView = FindViewById<TextView>(Resource.Id.mobileNoTextView);
            _rewardDateLayoutIndicator = FindViewById<AppCompatImageView>(Resource.Id.rewardDateLayoutIndicator);
            _checkGoldTextView = FindViewById<TextView>(Resource.Id.checkGoldTextView);
            _checkGoldDateTextView = FindViewById<TextView>(Resource.Id.checkGoldDateTextView); 
            _winnerImageView = FindViewById<AppCompatImageView>(Resource.Id.winnerImageView);
            _lastRaffleDateTextView = FindViewById<TextView>(Resource.Id.lastRaffleDateTextView);
            _lastWinnerTextView = FindViewById<TextView>(Resource.Id.lastWinnerTextView);

        }

        protected override void SetupControls()
        {
            base.SetupControls();

            UIHelpers.SetText(_goldTitle, LocalizationHelpers.GetString("Your_Ticket"));
            UIHelpers.SetText(_ticketPlaceHolderTextView, LocalizationHelpers.GetString("QuavoZo_Ticket_Title"));
            UIHelpers.SetText(_namePlaceHolderTextView, LocalizationHelpers.GetString("MoneyTransferSummary_Name"));
            UIHelpers.SetText(_mobileNoPlaceHolderTextView, LocalizationHelpers.GetString("Transfer_Details_MobileNumber"));
            // A white pointer facing up is drawn into the indicator image above the raffle date
            // area.
            var htmlDrawable = new PointerDrawable(this,
                      Color.White,
                      IndicatorDirection.Top);
            _rewardDateLayoutIndicator.SetImageDrawable(htmlDrawable);
            UIHelpers.SetText(_checkGoldTextView, LocalizationHelpers.GetString("GoldCoinCheckWinner"));


            // The continue button label is the localized "Next" text in the bold font, the action
            // text color and size 16.
            var buttonText = SpannableHelpers.GetFormattedText(this,
                Resource.Font.bold, LocalizationHelpers.GetString("Next"), Resource.Color.textColorAction,
                    16, false);

            // The inherited continue button is restyled: green, with a forward arrow on the right,
            // centered, and a label that wraps its content.
            UIHelpers.SetTextFormatted(ContinueButton, buttonText);
            ContinueButton.SetRightDrawable(Resource.Drawable.forward_ic);
            ContinueButton.SetStyleProperty(ButtonStyleProperty.Color, Resource.Color.green);
            ContinueButton.SetButtonLayoutGravity(GravityFlags.Center);
            ContinueButton.SetButtonLabelWidthParams(Android.Views.ViewGroup.LayoutParams.WrapContent);
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            // Only a non-null GoldIncentiveDetails update fills the ticket; other property changes
            // leave this screen untouched.
            if (propertyName == nameof(ViewModel.GoldIncentiveDetails) &&
                ViewModel.GoldIncentiveDetails != null)
            {
                SetupGoldTicket();
            }
        }

        private void SetupGoldTicket()
        {
            if (ViewModel?.GoldIncentiveDetails == null)
                return;
            // Ticket fields are written only when a ticket is present; without one, the views keep
            // whatever text they already had.
            if(ViewModel.GoldIncentiveDetails.Ticket != null)
            {
                UIHelpers.SetText(_ticketNumberTextView, ViewModel.GoldIncentiveDetails.Ticket.Number);
                UIHelpers.SetText(_nameTextView, ViewModel.GoldIncentiveDetails.Ticket.Name);
                UIHelpers.SetText(_mobileNoTextView, ViewModel.GoldIncentiveDetails.Ticket.PhoneNumber);
            }
            // The raffle date is set even when there is no ticket or last winner.
            UIHelpers.SetText(_checkGoldDateTextView, ViewModel.GoldIncentiveDetails.RaffleDate);

            // The winner's image is loaded from a URL, and the raffle date and combined name and
            // ticket text are shown, only when a last winner exists.
            if (ViewModel.GoldIncentiveDetails.LastWinner != null)
            {
                ImageHelpers.SetImageResourceEx(_winnerImageView, this, ViewModel.GoldIncentiveDetails.LastWinner.ImageUrl, ImageUrlTypes.Url, 0, 0);
                UIHelpers.SetText(_lastRaffleDateTextView, ViewModel.GoldIncentiveDetails.LastWinner.LastRaffleDate);
                UIHelpers.SetText(_lastWinnerTextView, ViewModel.GoldIncentiveDetails.LastWinner.NameAndTicketNumber);

            }


        }

    }
}
