/*
 * Shows a ticket screen in portrait mode: the viewer's ticket number, a date line, the last
 * winner's name and ticket, and a styled Next button. After the base OnCreate runs, OnCreate
 * clears the window's system UI visibility flags. FindControls resolves text views through their
 * parent layouts. Nothing is filled in until the view model raises a WinGoldFakeDoor change with a
 * non-null value. SetupGoldTicket then builds each text as a formatted span from a font attribute,
 * a colour resource and a size, taking the values from WinGoldFakeDoor and localized templates.
 */
using Android.App;
using Android.OS;
using AndroidX.VectorDrawable.Graphics.Drawable;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class MoneyTransferGoldTicketActivity : ActivityBase<MoneyTransferGoldTicketViewModel>
    {
        /// <summary>
        /// These views are filled in only by SetupGoldTicket, so they show layout defaults until
        /// WinGoldFakeDoor arrives.
        /// </summary>
        private Android.Widget.TextView _goldTitle;
        private Android.Widget.TextView _ticketNumberTextView;
        private Android.Widget.LinearLayout _ticketLayout;
        private Android.Widget.LinearLayout _rewardDateTextLayout;
        private Android.Widget.LinearLayout _rewardDateLayout;
        private Android.Widget.TextView _checkGoldTextView;
        private Android.Widget.TextView _checkGoldDateTextView;
        private Android.Widget.TextView _winnerTitleTextView;
        private Android.Widget.TextView _winnerTicketNoTextView;
        protected override int LayoutId => Resource.Layout.MoneyTransfer_GoldTicketActivity;
        protected override int StatusBarColorResourceId => Resource.Color.fullScreenVideoBackground;
        protected override int NavigationColorResourceId => Resource.Color.fullScreenVideoBackground;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            //Fix Status bar and navigation colors
            if (Window != null && Window.DecorView != null)
            {
                // Setting the flags to zero clears every system UI flag at once, and because this
                // runs after base.OnCreate it overrides any flags set during that call.
                Window.DecorView.SystemUiVisibility = 0;
            }
        }

        protected override void FindControls()
        {
            base.FindControls();

            //Ticket Title
            _goldTitle = FindViewById<Android.Widget.TextView>(Resource.Id.goldTitle);

            //Your Ticket Number
            _ticketLayout = FindViewById<Android.Widget.LinearLayout>(Resource.Id.ticketLayout);
            // The text view is searched only within _ticketLayout, so the lookup depends on that
            // parent being found first.
            _ticketNumberTextView = _ticketLayout.FindViewById<Android.Widget.TextView>(Resource.Id.ticketNumberTextView);

            //Check Gold Winner Dates
            _rewardDateLayout = FindViewById<Android.Widget.LinearLayout>(Resource.Id.rewardDateLayout);
            // A two-level lookup: the date text layout sits inside rewardDateLayout, and both date
            // text views sit inside the date text layout.
            _rewardDateTextLayout = _rewardDateLayout.FindViewById<Android.Widget.LinearLayout>(Resource.Id.rewardDateTextLayout);
            _checkGoldTextView = _rewardDateTextLayout.FindViewById<Android.Widget.TextView>(Resource.Id.checkGoldTextView);
            _checkGoldDateTextView = _rewardDateTextLayout.FindViewById<Android.Widget.TextView>(Resource.Id.checkGoldDateTextView);

            //Winner Details
            _winnerTitleTextView = FindViewById<Android.Widget.TextView>(Resource.Id.winnerTitleTextView);
            // The winner views are looked up from the activity root, not through a parent layout.
            _winnerTicketNoTextView = FindViewById<Android.Widget.TextView>(Resource.Id.winnerTicketNoTextView);
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(ViewModel.WinGoldFakeDoor):
                    // A null value is ignored, which leaves any previously rendered ticket on
                    // screen.
                    if (ViewModel.WinGoldFakeDoor != null)
                    {
                        SetupGoldTicket();
                    }
                    break;
                default:
                    break;
            }
        }

        private void SetupGoldTicket()
        {
            // GetFormattedText takes the activity as context, a font attribute, the text, a colour
            // resource and a size; the title uses the logo colour at size 20.
            var goldTitle = SpannableHelpers.GetFormattedText(this, Resource.Attribute.defaultTextFontFamilyAttribute, LocalizationHelpers.GetString("GoldCoinTicket"), Resource.Color.appLogoColor, 20);
            _goldTitle.SetTextFormatted(goldTitle);

            // string.Format places TicketNumber into the placeholder of the localized
            // "GoldCoinYourTicket" template, and the result is drawn at size 16.
            var ticketNumber = SpannableHelpers.GetFormattedText(this, Resource.Attribute.defaultRegularFontAttribute, string.Format(LocalizationHelpers.GetString("GoldCoinYourTicket"), ViewModel.WinGoldFakeDoor.TicketNumber), Resource.Color.defaultTextFontColor, 16);
            _ticketNumberTextView.SetTextFormatted(ticketNumber);

            var checkWinner = SpannableHelpers.GetFormattedText(this, Resource.Attribute.defaultTextFontFamilyAttribute, LocalizationHelpers.GetString("GoldCoinCheckWinner"), Resource.Color.defaultTextFontColor, 12);
            _checkGoldTextView.SetTextFormatted(checkWinner);

            // RaffleDate is shown exactly as the view model supplies it, with no date formatting
            // applied here.
            var goldWinnerRaffleDate = SpannableHelpers.GetFormattedText(this, Resource.Attribute.defaultRegularFontAttribute, ViewModel.WinGoldFakeDoor.RaffleDate, Resource.Color.defaultTextFontColor, 16);
            _checkGoldDateTextView.SetTextFormatted(goldWinnerRaffleDate);

            // The winner name and the winner ticket share the same colour resource and size 24 so
            // they read as one block; they differ only in font attribute.
            var goldWinner = SpannableHelpers.GetFormattedText(this, Resource.Attribute.defaultRegularFontAttribute, ViewModel.WinGoldFakeDoor.LastWinnerName, Resource.Color.color_7f0602dd, 24);
            _winnerTitleTextView.SetTextFormatted(goldWinner);

            // The last winner's ticket number goes through the localized "GoldCoinTicketPrefix"
            // template in the same way as the viewer's own number.
            var goldWinnerTicketNo = SpannableHelpers.GetFormattedText(this, Resource.Attribute.defaultTextFontFamilyAttribute, string.Format(LocalizationHelpers.GetString("GoldCoinTicketPrefix"), ViewModel.WinGoldFakeDoor.LastWinnerTicketNumber), Resource.Color.color_7f0602dd, 24);
            _winnerTicketNoTextView.SetTextFormatted(goldWinnerTicketNo);

            // The Next button is restyled every time the ticket is set up: white size-16 text, a
            // right-arrow drawable, a blue background, centred layout and a label width that wraps
            // its content.
            var buttonText = SpannableHelpers.GetFormattedText(this, Resource.Attribute.defaultRegularFontAttribute, LocalizationHelpers.GetString("Next"), Resource.Color.white, 16);
            ContinueButton.SetTextFormatted(buttonText);
            ContinueButton.SetRightDrawable(Resource.Drawable.ic_arrow_right);
            ContinueButton.SetStyleProperty(Models.Buttons.ButtonStyleProperty.BackgroundColor, Resource.Color.gradientBlue1Color);
            ContinueButton.SetButtonLayoutGravity(Android.Views.GravityFlags.Center);
            ContinueButton.SetButtonLabelWidthParams(Android.Views.ViewGroup.LayoutParams.WrapContent);
        }
    }
}
