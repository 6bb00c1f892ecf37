/*
 * Runs a portrait rating screen with three colored face buttons, a comment box and a submit
 * button. Picking a face dims the other two, shows a comment title for that color and the hidden
 * controls, then sends the choice to the view model's command. Each edit to the comment box is cut
 * to 250 characters and passed on to the view model. The title is built from the navigation flow
 * parameter, and the close button runs the view model's close command. Handlers are attached in
 * SubscribeToViewEvents and detached in UnsubscribeFromViewEvents using the same method
 * references.
 */
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.InAppRating;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using BelteZo.Models.InAppRating;
using static BelteZo.Droid.Helpers.UIHelpers;

namespace BelteZo.Droid.Core.InAppRating
{
    /// <summary>
    /// Portrait is fixed in the attribute, so the layout is only laid out for that orientation.
    /// </summary>
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class InAppRatingActivity : ActivityBase<InAppRatingViewModel>
    {
        #region Private Fields

        /// <summary>
        /// ImageAlpha range is 0 to 255: the chosen face is fully opaque, the others at 64, about a
        /// quarter.
        /// </summary>
        private const int OPAQUE = 255;
        private const int SEMITRANSPARENT = 64;

        private ImageButton? _closeButton;
        private TextView? _ratingTitleTextView;

        /// <summary>
        /// The three face buttons double as the selection indicator: their ImageAlpha, set in
        /// UpdateRatingButtonSelection, is the only visible mark of which rating is chosen.
        /// </summary>
        private ImageButton? _redRatingButton;
        private ImageButton? _orangeRatingButton;
        private ImageButton? _greenRatingButton;

        private TextView? _commentsTitleTextView;
        /// <summary>
        /// Stays hidden until a rating is picked, and its text is kept to at most 250 characters by
        /// OnCommentsTextChanged.
        /// </summary>
        private AutoFocusEditText? _commentsEditText;

        #endregion

        #region Properties

        protected override int LayoutId => Resource.Layout.in_app_rating_activity;

        #endregion

        #region Constructors

        public InAppRatingActivity()
        {
        }

        /// <summary>
        /// The Xamarin.Android constructor used when the runtime wraps an existing Java instance;
        /// it passes the handle and ownership straight to the base class.
        /// </summary>
        public InAppRatingActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Assigns every field that the later setup and event methods read; any view missing from
        /// the layout leaves its field null, which is why the other methods mostly use
        /// null-conditional access.
        /// </summary>
        protected override void FindControls()
        {
            base.FindControls();

            _ratingTitleTextView = FindViewById<TextView>(Resource.Id.ratingTitleTextView);
            _redRatingButton = FindViewById<ImageButton>(Resource.Id.redRatingButton);
            _orangeRatingButton = FindViewById<ImageButton>(Resource.Id.orangeRatingButton);
            _greenRatingButton = FindViewById<ImageButton>(Resource.Id.greenRatingButton);
            _commentsTitleTextView = FindViewById<TextView>(Resource.Id.commentsTitleTextView);
            _commentsEditText = FindViewById<AutoFocusEditText>(Resource.Id.commentsEditText);
            _closeButton = FindViewById<ImageButton>(Resource.Id.closeButton);
        }

        /// <summary>
        /// Uses _ratingTitleTextView, so FindControls must already have run for the title to be
        /// set.
        /// </summary>
        protected override void SetupControls()
        {
            base.SetupControls();

            // Submit stays hidden until a rating is picked; each rating handler reveals it along
            // with the comment box.
            ContinueButton.SetVisible(false);
            ContinueButton?.SetText(LocalizationHelpers.GetString(Strings.Submit));

            // An unknown flow gives an empty title.
            _ratingTitleTextView.SetText(GetInAppRatingFlow());
        }

        /// <summary>
        /// Binds method groups rather than lambdas so UnsubscribeFromViewEvents can remove exactly
        /// the same delegates.
        /// </summary>
        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            _redRatingButton?.BindClick(RedRatingButtonClick);
            _orangeRatingButton?.BindClick(OrangeRatingButtonClick);
            _greenRatingButton?.BindClick(GreenRatingButtonClick);
            _closeButton?.BindClick(CloseButtonClick);

            if (_commentsEditText != null)
                _commentsEditText.TextChanged += OnCommentsTextChanged;
        }

        /// <summary>
        /// Removes the comment listener first, then the click bindings, mirroring
        /// SubscribeToViewEvents so no handler stays attached to the views.
        /// </summary>
        protected override void UnsubscribeFromViewEvents()
        {
            base.UnsubscribeFromViewEvents();

            if (_commentsEditText != null)
                _commentsEditText.TextChanged -= OnCommentsTextChanged;

            _redRatingButton?.UnbindClick(RedRatingButtonClick);
            _orangeRatingButton?.UnbindClick(OrangeRatingButtonClick);
            _greenRatingButton?.UnbindClick(GreenRatingButtonClick);
            _closeButton?.UnbindClick(CloseButtonClick);
        }

        #endregion

        #region Events

        /// <summary>
        /// Any failure of the close command goes to the view model's error handler instead of being
        /// raised on the UI thread.
        /// </summary>
        private void CloseButtonClick(object? sender, System.EventArgs e)
        {
            ViewModel?.CloseRatingCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        /// <summary>
        /// Marks red as chosen, shows the red comment title with the comment box and submit button,
        /// focuses the box with the keyboard, and then runs the selection command.
        /// </summary>
        private void RedRatingButtonClick(object? sender, System.EventArgs e)
        {
            UpdateRatingButtonSelection(RatingButtonType.Red);

            _commentsTitleTextView?.SetVisible();
            _commentsTitleTextView?.SetText(LocalizationHelpers.GetString("InAppRating_RedRating_CommentsTitle"));
            _commentsEditText?.SetVisible();
            ContinueButton?.SetVisible();
            _commentsEditText?.FocusAndShowKeyboard();

            // The view is updated before the command runs so the selection shows at once even if
            // the command fails or is slow.
            ViewModel?.SelectRatingAsyncCommand?.ExecuteAsync(RatingButtonType.Red)?.FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        /// <summary>
        /// Same steps as the red handler, with the orange title and rating value.
        /// </summary>
        private void OrangeRatingButtonClick(object? sender, System.EventArgs e)
        {
            UpdateRatingButtonSelection(RatingButtonType.Orange);

            _commentsTitleTextView?.SetVisible();
            _commentsTitleTextView?.SetText(LocalizationHelpers.GetString("InAppRating_OrangeRating_CommentsTitle"));
            _commentsEditText?.SetVisible();
            ContinueButton?.SetVisible();
            _commentsEditText?.FocusAndShowKeyboard();

            ViewModel?.SelectRatingAsyncCommand?.ExecuteAsync(RatingButtonType.Orange)?.FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        /// <summary>
        /// Same result as the other handlers, with the green title and rating value.
        /// </summary>
        private void GreenRatingButtonClick(object? sender, System.EventArgs e)
        {
            UpdateRatingButtonSelection(RatingButtonType.Green);

            // Here focus comes before the field is made visible, unlike the red and orange
            // handlers.
            _commentsEditText?.FocusAndShowKeyboard();
            _commentsTitleTextView?.SetVisible();
            _commentsTitleTextView?.SetText(LocalizationHelpers.GetString("InAppRating_GreenRating_CommentsTitle"));
            _commentsEditText?.SetVisible();
            ContinueButton?.SetVisible();

            ViewModel?.SelectRatingAsyncCommand?.ExecuteAsync(RatingButtonType.Green)?.FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Gives only the chosen button full alpha; for Orange, red and green get 64 and orange
        /// gets 255, so repeated taps simply move the highlight.
        /// </summary>
        private void UpdateRatingButtonSelection(RatingButtonType type)
        {
            if (_redRatingButton != null)
                _redRatingButton.ImageAlpha = type == RatingButtonType.Red ? OPAQUE : SEMITRANSPARENT;

            if (_orangeRatingButton != null)
                _orangeRatingButton.ImageAlpha = type == RatingButtonType.Orange ? OPAQUE : SEMITRANSPARENT;

            if (_greenRatingButton != null)
                _greenRatingButton.ImageAlpha = type == RatingButtonType.Green ? OPAQUE : SEMITRANSPARENT;
        }

        /// <summary>
        /// Fills the shared rate-product format string with a product label chosen by the flow; for
        /// C3ToC3 the InAppRating_C3ToC3 string goes into the format, and two flows can share one
        /// label.
        /// </summary>
        private string GetInAppRatingFlow()
        {
            switch (NavigationServiceParameters.InAppRatingFlow)
            {
                case InAppRatingFlows.NavigateToMobileRecharge:
                case InAppRatingFlows.VirtualCards:
                    return string.Format(LocalizationHelpers.GetString("InAppRating_RateProduct"), LocalizationHelpers.GetString("InAppRating_MobileRecharge"));
                case InAppRatingFlows.C3ToC3:
                    return string.Format(LocalizationHelpers.GetString("InAppRating_RateProduct"), LocalizationHelpers.GetString("InAppRating_C3ToC3"));
                case InAppRatingFlows.MoneyTransfer:
                    return string.Format(LocalizationHelpers.GetString("InAppRating_RateProduct"), LocalizationHelpers.GetString("InAppRating_MoneyTransfer"));
                case InAppRatingFlows.InAppRating_BillPayment:
                    return string.Format(LocalizationHelpers.GetString("InAppRating_RateProduct"), LocalizationHelpers.GetString("InAppRating_BillPayments"));
                // Both advance flows share the salary advance label.
                case InAppRatingFlows.SalaryAdvanceFlow:
                case InAppRatingFlows.AirtimeAdvance:
                    return string.Format(LocalizationHelpers.GetString("InAppRating_RateProduct"), LocalizationHelpers.GetString("InAppRating_SalaryAdvance"));
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Runs on every text change, including each keystroke, so the view model receives the
        /// current comment text each time.
        /// </summary>
        private void OnCommentsTextChanged(object? sender, TextChangedEventArgs e)
        {
            try
            {
                var commentsText = _commentsEditText?.Text;
                // A null Text counts as length 0, so the trim is skipped and null is passed on.
                var length = commentsText?.Length ?? 0;

                // Comments are capped at 250 characters; pasting 300 keeps the first 250 and puts
                // the cursor at the end.
                if (_commentsEditText != null && length > 250)
                {
                    // Detached while setting Text, which would otherwise re-enter this handler.
                    _commentsEditText.TextChanged -= OnCommentsTextChanged;
                    commentsText = commentsText.Substring(0, 250);
                    _commentsEditText.Text = commentsText;
                    _commentsEditText.SetSelection(_commentsEditText.Text.Length);
                    _commentsEditText.TextChanged += OnCommentsTextChanged;
                }

                // The trimmed text is what reaches the view model, so it never holds more than 250
                // characters.
                ViewModel?.UpdateRatingCommentsAsyncCommand?.ExecuteAsync(commentsText).FireAndForgetSafeAsync();
            }
            catch
            {
                // Any exception in this handler is swallowed, so a failing text update does not
                // bring down the activity.
                return;
            }
        }

        #endregion
    }
}
