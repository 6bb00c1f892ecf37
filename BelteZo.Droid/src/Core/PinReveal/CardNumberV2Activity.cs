/*
 * Shows the card-number step of the number wizard through the hooks of
 * NumberWizardStepActivityBase. FindControls looks up the card picture and title, SetupControls
 * sets the title and prepares the shared EditText for 16 characters, and UpdateBindings picks the
 * card picture. Both the toolbar layout and the card picture depend on values read from
 * NavigationServiceParameters, so they follow whatever flow and plastic type were set before this
 * screen opened.
 */
using Android.App;
using Android.Content.PM;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using Com.UXCam;
using BelteZo.Core.Modules;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;

namespace BelteZo.Droid.Core.PinReveal
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class CardNumberV2Activity : NumberWizardStepActivityBase<CardNumberV2ViewModel>
    {
        private AppCompatImageView _cardImageView;
        private Android.Widget.TextView _titleTextView;

        protected override int LayoutId => Resource.Layout.activity_card_number_v2;

        /// <summary>
        /// Not marked sensitive, unlike the security-code step, although SetupControls still hides
        /// the entry field from UXCam recording.
        /// </summary>
        protected override bool IsSensitiveData => false;

        public CardNumberV2Activity()
        {

        }
        public CardNumberV2Activity(System.IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {

        }

        protected override int GetToolbarLayoutId()
        {

            // Only the "SignUp" flow gets the minimal toolbar with a close action; any other
            // value, null included, matches no case and falls through to the base layout.
            switch (NavigationServiceParameters.WizardFlow)
            {
                case "SignUp":
                    return Resource.Layout.minimal_toolbar_with_close;
            }

            return base.GetToolbarLayoutId();
        }

        protected override void FindControls()
        {
            base.FindControls();
            _cardImageView = FindViewById<AppCompatImageView>(Resource.Id.cardImageView);
            _titleTextView = FindViewById<Android.Widget.TextView>(Resource.Id.titleTextView);
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            SetCardType();
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            UIHelpers.SetText(_titleTextView, LocalizationHelpers.GetString("CreateAccount_AddCardNumber"));
            // 16 is passed both as the length-filter cap and as the length given to Setup, so
            // typing stops at sixteen characters.
            SetupEditText(16);
            UXCam.OccludeSensitiveView(EditText);
        }

        private void SetCardType()
        {
            int resImg;
            // BlackV1 and WarningRed have their own artwork; every other plastic type shows the
            // white card.
            switch (NavigationServiceParameters.CardPlasticType)
            {
                case CardPlasticType.BlackV1:
                    resImg = Resource.Drawable.card_black;
                    break;
                case CardPlasticType.WarningRed:
                    resImg = Resource.Drawable.card_debit_overlimited;
                    break;
                default:
                    resImg = Resource.Drawable.card_white;
                    break;
            }

            var imageView = _cardImageView;
            // If the layout has no cardImageView, the drawable is chosen but never applied.
            if (imageView is null)
            {
                return;
            }

            ImageHelpers.SetImageResourceEx(imageView, this, resImg);
        }

        private void SetupEditText(int numberLength)
        {

            if (EditText is null)
            {
                return;
            }

            // The filter is added before Setup and focus is requested last, so the keyboard opens
            // on a field already limited to numberLength characters.
            EditText.TextSize = 20;
            UIHelpers.AddFilters(EditText, new Android.Text.InputFilterLengthFilter(numberLength));
            EditText.Setup(numberLength, null, Resource.Font.font_medium, Resource.Color.secondary_blue_trans);
            EditText.FocusAndShowKeyboard();
        }
    }
}
