/*
 * Shows a verification-pending screen with a localized title, a help message split into two styled
 * parts, and an image that follows the user's identity-document status. SetupControls sets a
 * question-mark image at first. UpdateIdImage may replace it each time the view model reports a
 * new UserProfile. Tapping close or the second part of the help message runs a view-model command
 * without awaiting it.
 */
using System;
using Android.App;
using Android.Content.PM;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.PinReveal;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Consts;

namespace BelteZo.Droid.Core.PinReveal
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class PinRevealCongratulationsActivity : ActivityBase<PinRevealCongratulationsViewModel>
    {
        private Android.Widget.TextView _titleTextView;
        private Android.Widget.TextView _infoTextView;
        private Android.Widget.TextView _callTextView;
        private AppCompatImageView _infoImage;
        private ButtonWithSpinner _closeButton;

        protected override int LayoutId => Resource.Layout.activity_pin_congratulations;

        protected override void FindControls()
        {
            base.FindControls();
            _titleTextView = FindViewById<Android.Widget.TextView>(Resource.Id.pinRevealTitleTextView);
            _infoTextView = FindViewById<Android.Widget.TextView>(Resource.Id.pinRevealInfoTextView);
            _callTextView = FindViewById<Android.Widget.TextView>(Resource.Id.callTextView);
            _infoImage = FindViewById<AppCompatImageView>(Resource.Id.infoImage);
            _closeButton = FindViewById<ButtonWithSpinner>(Resource.Id.pinRevealCloseButton);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            // The split text is applied only if the info view was found; otherwise both text views
            // keep the text from the layout.
            if (_infoTextView != null)
            {
                // Splits the localized text at "Whatsapp", ignoring case. If a translation lacks
                // that word, the whole text goes in the first part and the second is empty.
                var text = LocalizationHelpers.GetString("IfYouNeedPinUrgently");
                int whatsappIndex = text.IndexOf("Whatsapp", StringComparison.OrdinalIgnoreCase);
                if (whatsappIndex < 0) whatsappIndex = text.Length;
                string part1 = text.Substring(0, whatsappIndex);
                string part2 = text.Substring(whatsappIndex);
                // The part before the word goes to the info view in link colour, and the part from
                // the word onward goes underlined to the call view. For example, "Contact us on
                // Whatsapp" gives "Contact us on " and "Whatsapp".
                var colored = SpannableHelpers.GetFormattedText(this, Resource.Font.font_medium, part1, Resource.Color.textview_color_link, 13, false);
                var underline = SpannableHelpers.GetFormattedText(this, Resource.Font.font_medium, part2, Resource.Color.grey_dark, 13, true);

                UIHelpers.SetTextFormatted(_infoTextView, colored);
                UIHelpers.SetTextFormatted(_callTextView, underline);
            }

            UIHelpers.SetText(_titleTextView, LocalizationHelpers.GetString("VerifyingWait24Hours"));
            ImageHelpers.SetImageResourceEx(_infoImage, this, Resource.Drawable.ic_question_mark_holded);
            UIHelpers.SetText(_closeButton, LocalizationHelpers.GetString("Close"));
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            UIHelpers.BindClick(_closeButton, CloseButtonOnClick);
            // The call view holds the second half of the split message, so tapping it runs the
            // call command.
            UIHelpers.BindClick(_callTextView, CallTextViewOnClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            UIHelpers.UnbindClick(_closeButton, CloseButtonOnClick);
            UIHelpers.UnbindClick(_callTextView, CallTextViewOnClick);
            base.UnsubscribeFromViewEvents();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            switch (propertyName)
            {
                // The image is refreshed only when UserProfile changes, not on binding updates.
                case nameof(PinRevealCongratulationsViewModel.UserProfile):
                    UpdateIdImage();
                    break;
            }
        }

        private void CallTextViewOnClick(object sender, EventArgs e)
        {
            ViewModel?.CallAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        private void CloseButtonOnClick(object sender, EventArgs e)
        {
            ViewModel?.CloseAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        private void UpdateIdImage()
        {
            // A missing profile or a missing status counts as "Validating".
            string emiratesIdStatus = ViewModel?.UserProfile?.EmiratesIdStatus ?? "Validating";
            string passportStatus = ViewModel?.UserProfile?.PassportStatus ?? "Validating";

            // Case-insensitive checks run in order. A validating Emirates ID keeps the question
            // mark; otherwise a validating passport shows the passport picture. Any other
            // combination leaves the current image unchanged.
            if (StringsHelpers.EqualsCI(emiratesIdStatus, "Validating"))
            {
                ImageHelpers.SetImageResourceEx(_infoImage, this, Resource.Drawable.ic_question_mark_holded);
            }
            else if (StringsHelpers.EqualsCI(passportStatus, "Validating"))
            {
                ImageHelpers.SetImageResourceEx(_infoImage, this, Resource.Drawable.ic_passport);
            }
        }
    }
}
