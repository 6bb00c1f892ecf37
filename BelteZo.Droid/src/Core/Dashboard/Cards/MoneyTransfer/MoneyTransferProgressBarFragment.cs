/*
 * Shows a dashboard card with a two-step progress indicator for money transfer; its icons, bar
 * segments, backgrounds, message and call-to-action button change with the profile's
 * RmtProfileStatus and with whether the user already has a beneficiary. FindControls caches the
 * widgets from the inflated layout, and SetupControls hides the card until data arrives. A change
 * to any of four view-model properties re-runs SetupMoneyTransferProgressBarView. That method
 * reveals the card and sends each known status to its own setup method, which then splits on the
 * beneficiary flag. The widgets are shared across these redraws, and each branch overwrites only
 * what it sets, so settings a branch skips stay as the previous call left them. The close and
 * call-to-action buttons forward to view-model commands without awaiting them.
 */
using System;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using Android.Graphics;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.Dashboard.Cards;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Droid.Base;
using Android.Views;
using Android.Widget;

namespace BelteZo.Droid.Core.Dashboard.Cards.MoneyTransfer
{
    /// <summary>
    /// From its view model the fragment reads UserProfile, RecentBeneficiary, UserCountry,
    /// UserHasMoneyTransferBeneficiary, the two async commands and ErrorHandler; CountriesList is
    /// used only as a redraw trigger.
    /// </summary>
    public class MoneyTransferProgressBarFragment : FragmentBase<MoneyTransferProgressBarBannerViewModel>
    {
        /// <summary>
        /// These widget references are filled by FindControls. Many later calls use ?. and skip a
        /// widget whose ID was not found. The visibility calls on the root, progress-bar and
        /// free-gift layouts dereference directly, so those three views must exist in the layout.
        /// </summary>
        private ConstraintLayout _moneyTransferProgressBarRootLayout;
        private LinearLayout _topProgressBarLayout;
        /// <summary>
        /// These are the four segment images of the progress bar, two per step. Every branch
        /// recolours all four, except the Created-with-beneficiary branch, which hides the whole
        /// progress bar layout instead.
        /// </summary>
        private AppCompatImageView _step1ProgressBar50;
        private AppCompatImageView _step1ProgressBar100;
        private AppCompatImageView _step2ProgressBar50;
        private AppCompatImageView _step2ProgressBar100;
        /// <summary>
        /// The second step's icon differs by branch: a user image with or without ID, or the
        /// pending icon when a Pending profile already has a beneficiary.
        /// </summary>
        private AppCompatImageView _secondStepImageView;
        private AppCompatImageView _firstStepImageView;
        /// <summary>
        /// This gift image sits inside the progress bar and is set by every branch except
        /// Created-with-beneficiary. That branch sets _freeGiftImageView instead and shows the
        /// separate free-gift layout.
        /// </summary>
        private AppCompatImageView _freeTransferGiftImageView;
        private TextView _descriptionTextView;
        private ButtonWithSpinner _enterTransferDetailsButton;
        private AppCompatImageButton _closeImageButton;
        private AppCompatImageView _freeGiftImageView;
        private LinearLayout _progressBarLayout;
        private LinearLayout _freeGiftLayout;
        
        /// <summary>
        /// FindViewById returns null for an ID that is missing from this layout, so every ID looked
        /// up below has to be present in it.
        /// </summary>
        protected override int LayoutId => Resource.Layout.generic_progress_bar_view;

        protected override void FindControls(View view)
        {
            // The base lookup runs first so that anything the base class binds exists before this
            // fragment's own views are resolved.
            base.FindControls(view);
            
            _moneyTransferProgressBarRootLayout = view.FindViewById<ConstraintLayout>(Resource.Id.transfer_progress_bar_root_layout);
            _topProgressBarLayout = view.FindViewById<LinearLayout>(Resource.Id.top_step_progress_bar_layout);
            _step1ProgressBar50 = view.FindViewById<AppCompatImageView>(Resource.Id.step_1_progress_bar_50);
            _step1ProgressBar100 = view.FindViewById<AppCompatImageView>(Resource.Id.step_1_progress_bar_100);
            _step2ProgressBar50 = view.FindViewById<AppCompatImageView>(Resource.Id.step_2_progress_bar_50);
            _step2ProgressBar100 = view.FindViewById<AppCompatImageView>(Resource.Id.step_2_progress_bar_100);
            _secondStepImageView = view.FindViewById<AppCompatImageView>(Resource.Id.transfer_modal_second_step_image_view);
            _firstStepImageView = view.FindViewById<AppCompatImageView>(Resource.Id.first_step_image_view);
            _freeTransferGiftImageView = view.FindViewById<AppCompatImageView>(Resource.Id.transfer_modal_gift_second_step_image_view);
            _descriptionTextView = view.FindViewById<TextView>(Resource.Id.message_text_view);
            _enterTransferDetailsButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.cta_button);
            _closeImageButton = view.FindViewById<AppCompatImageButton>(Resource.Id.close_image_button);
            _freeGiftImageView = view.FindViewById<AppCompatImageView>(Resource.Id.transfer_modal_gift_image_view);
            _progressBarLayout = view.FindViewById<LinearLayout>(Resource.Id.progress_bar_layout);
            _freeGiftLayout = view.FindViewById<LinearLayout>(Resource.Id.free_gift_layout);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            // The card starts hidden, with the progress bar shown and the free-gift panel hidden.
            // SetupMoneyTransferProgressBarView shows the card once a usable status arrives, and
            // only the Created-with-beneficiary branch swaps the two panels afterwards.
            _freeGiftLayout.SetVisible(false);
            _moneyTransferProgressBarRootLayout.SetVisible(false);
            _progressBarLayout.SetVisible(true);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            // The handlers bind only when the views were found. Method groups are used so that
            // UnsubscribeFromViewEvents can remove the same handlers.
            _closeImageButton?.BindClick(CloseButtonClick);
            _enterTransferDetailsButton?.BindClick(EnterTransferDetailClick);
        }
        
        protected override void UnsubscribeFromViewEvents()
        {
            // The handlers are unbound in the reverse order of binding: this fragment's handlers
            // first, then the base class's.
            _closeImageButton?.UnbindClick(CloseButtonClick);
            _enterTransferDetailsButton?.UnbindClick(EnterTransferDetailClick);
            
            base.UnsubscribeFromViewEvents();
        }
        
        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            
            // Any of these four properties triggers a full rebuild, so several changes in a row
            // each redraw the whole card from the current view-model values.
            switch (propertyName)
            {
                case nameof(ViewModel.UserProfile):
                case nameof(ViewModel.RecentBeneficiary):
                case nameof(ViewModel.UserCountry):
                case nameof(ViewModel.CountriesList):
                    SetupMoneyTransferProgressBarView();
                    break;
            }
        }

        private void SetupMoneyTransferProgressBarView()
        {
            // Without a view model or profile there is nothing to show. An earlier redraw's
            // contents and visibility are left unchanged.
            if (ViewModel == null || ViewModel?.UserProfile == null)
            {
                return;
            }

            // A null, empty or whitespace status returns before the card is made visible, so a
            // card still hidden from SetupControls stays hidden.
            if (string.IsNullOrWhiteSpace(ViewModel?.UserProfile?.RmtProfileStatus))
            {
                return;
            }

            // The card is shown before the status is matched. A status other than the three cases
            // below therefore shows the card with whatever SetupControls or a previous redraw left
            // in it.
            _moneyTransferProgressBarRootLayout.SetVisible(true);

            // This is an ordinal, case-sensitive match, so a value such as "pending" in lower case
            // matches no case.
            switch (ViewModel.UserProfile.RmtProfileStatus)
            {
                case "Missing":
                    SetupProgressBarForMissingProfile();
                    break;

                case "Created":
                    SetupProgressBarForCreatedProfile();
                    break;

                case "Pending":
                    SetupProgressBarForPendingProfile();
                    break;
            }
        }

        /// <summary>
        /// This handles the Pending status. Both branches hide the action button, give the root a
        /// bottom-rounded background and add bottom padding. Neither branch sets the message's
        /// alignment or gravity, so those keep the values an earlier branch set.
        /// </summary>
        private void SetupProgressBarForPendingProfile()
        {
            // The else-if below tests the same flag again, so the two branches together cover
            // false and true.
            if (ViewModel.UserHasMoneyTransferBeneficiary.Equals(false))
            {
                _moneyTransferProgressBarRootLayout?.SetBackgroundResource(Resource.Drawable.content_bg_shape_bottom_rounded);
                _topProgressBarLayout?.SetBackgroundResource(Resource.Drawable.content_bg_shape_square);
                
                var firstStepImageRes = Resource.Drawable.icon_pending_circle_box;
                _firstStepImageView?.SetImageResourceEx(Activity, firstStepImageRes);
            
                var secondStepImageRes = Resource.Drawable.image_user_with_id;
                _secondStepImageView?.SetImageResourceEx(Activity, secondStepImageRes);
            
                var stepImageRes = Resource.Drawable.giftCircleDashboard;
                _freeTransferGiftImageView?.SetImageResourceEx(Activity, stepImageRes);
            
                // Here the message is set as plain localized text. The beneficiary branch sets the
                // same key through the styled spannable helper at size 14.
                _descriptionTextView?.SetText(LocalizationHelpers.GetString("MoneyTransfer_DashboardCard_EmiratesIDPendingApproval"));
                
                _enterTransferDetailsButton?.SetVisible(false);
            
                var progressSecondStepImageRes = Resource.Drawable.rounded_box_backround_cyan;
                // All four segments get the cyan drawable in this case.
                _step1ProgressBar50?.SetImageResourceEx(Activity, progressSecondStepImageRes);
                
                var progressFirstStepImageRes = Resource.Drawable.rounded_box_backround_cyan;
                _step1ProgressBar100?.SetImageResourceEx(Activity, progressFirstStepImageRes);
                _step2ProgressBar100?.SetImageResourceEx(Activity, progressFirstStepImageRes);
                _step2ProgressBar50?.SetImageResourceEx(Activity, progressFirstStepImageRes);

                // SetPadding takes pixel values. Only the Pending branches set this bottom
                // padding, and no other branch resets it.
                _moneyTransferProgressBarRootLayout?.SetPadding(0,0,0, 16);
            }
            else if (ViewModel.UserHasMoneyTransferBeneficiary)
            {
                _moneyTransferProgressBarRootLayout?.SetBackgroundResource(Resource.Drawable.content_bg_shape_bottom_rounded);
                _topProgressBarLayout?.SetBackgroundResource(Resource.Drawable.content_bg_shape_square);

                var firstStepImageRes = Resource.Drawable.icon_pending_circle_box;
                _firstStepImageView?.SetImageResourceEx(Activity, firstStepImageRes);
                _secondStepImageView?.SetImageResourceEx(Activity, firstStepImageRes);

                var underImageRes = Resource.Drawable.giftCircleDashboard;
                _freeTransferGiftImageView?.SetImageResourceEx(Activity, underImageRes);

                // The ?? "" passes an empty string to the formatter if the localized lookup yields
                // null.
                var detailsIdText =
                    SpannableHelpers.GetFormattedText(
                        Activity,
                        Resource.Style.BelteZo_Dashboard_MailTransfer_Progress_TextView,
                        LocalizationHelpers.GetString("MoneyTransfer_DashboardCard_EmiratesIDPendingApproval") ?? "",
                        Resource.Color.textColorBrandSecondary,
                        textSize: 14);

                _descriptionTextView?.SetTextFormatted(SpannableHelpers.Concat(detailsIdText));

                _enterTransferDetailsButton?.SetVisible(false);
                
                // The first step's two segments get the light-blue drawable and the second step's
                // two get cyan.
                var progressFirstStepImageRes = Resource.Drawable.rounded_box_background_lightblue;
                var progressSecondStepImageRes = Resource.Drawable.rounded_box_backround_cyan;
                _step1ProgressBar50?.SetImageResourceEx(Activity, progressFirstStepImageRes);
                _step1ProgressBar100?.SetImageResourceEx(Activity, progressFirstStepImageRes);
                _step2ProgressBar50?.SetImageResourceEx(Activity, progressSecondStepImageRes);
                
                var progressThirdStepImageRes = Resource.Drawable.rounded_box_backround_cyan;
                _step2ProgressBar100?.SetImageResourceEx(Activity, progressThirdStepImageRes);

                _moneyTransferProgressBarRootLayout?.SetPadding(0,0,0, 16);
            }
        }

        /// <summary>
        /// This handles the Created status. Without a beneficiary the user is asked to enter
        /// transfer details. With one, the progress bar is replaced by the free-gift panel, and the
        /// send-money prompt uses the most recent beneficiary's name.
        /// </summary>
        private void SetupProgressBarForCreatedProfile()
        {
            if (ViewModel.UserHasMoneyTransferBeneficiary.Equals(false))
            {
                _moneyTransferProgressBarRootLayout?.SetBackgroundResource(Resource.Drawable.content_bg_shape_bottom_top_square);
                _topProgressBarLayout?.SetBackgroundResource(Resource.Drawable.content_bg_shape_semi_rounded_top);

                var firstStepImageRes = Resource.Drawable.icon_pending_circle_box;
                _firstStepImageView?.SetImageResourceEx(Activity, firstStepImageRes);

                var secondStepImageRes = Resource.Drawable.image_user_without_id;
                _secondStepImageView?.SetImageResourceEx(Activity, secondStepImageRes);
                
                var stepImageRes = Resource.Drawable.giftCircleDashboard;
                _freeTransferGiftImageView?.SetImageResourceEx(Activity, stepImageRes);
                
                // The message block is guarded once because several calls inside it dereference
                // _descriptionTextView directly.
                if (_descriptionTextView != null)
                {
                    // The user's country name fills the localized template's placeholder. When
                    // UserCountry is null an empty string is used, so the placeholder prints
                    // blank.
                    var detailsText =
                        SpannableHelpers.GetFormattedText(
                            Activity,
                            Resource.Style.BelteZo_Dashboard_MailTransfer_Progress_TextView,
                            string.Format(LocalizationHelpers.GetString("MoneyTransfer_DashboardCard_EnterTransferDetails"), ViewModel?.UserCountry?.Name ?? string.Empty),
                            Resource.Color.textColorBrandSecondary,
                            textSize: 14);

                    // A second span of " " + the localized free word + "!" is built at size 16,
                    // against 14 for the main text, and appended by Concat.
                    var freeText =
                        SpannableHelpers.GetFormattedText(
                            Activity,
                            Resource.Style.BelteZo_Dashboard_MailTransfer_Progress_TextView,
                            " " + LocalizationHelpers.GetString("MobileRecharge_free") + "!",
                            Resource.Color.textColorBrandSecondary,
                            textSize: 16);

                    _descriptionTextView.SetTextFormatted(SpannableHelpers.Concat(detailsText, freeText));
                    // The start alignment and left gravity are set explicitly because the
                    // Created-with-beneficiary branch centres this same view.
                    _descriptionTextView.TextAlignment = TextAlignment.ViewStart;
                    _descriptionTextView.Gravity = GravityFlags.Left;
                }
                
                // The button becomes visible here because the Pending branches hide it and the
                // widget is shared across redraws.
                _enterTransferDetailsButton?.SetVisible(true);
                _enterTransferDetailsButton?.SetText(LocalizationHelpers.GetString("EnterTransferDetails"));
                
                var progressFirstStepImageRes = Resource.Drawable.rounded_box_background_lightblue;
                var progressSecondStepImageRes = Resource.Drawable.rounded_box_backround_cyan;
                
                // The first three segments get the light-blue drawable and only step2_100 gets
                // cyan.
                _step1ProgressBar50?.SetImageResourceEx(Activity, progressFirstStepImageRes);
                _step1ProgressBar100?.SetImageResourceEx(Activity, progressFirstStepImageRes);
                _step2ProgressBar50?.SetImageResourceEx(Activity, progressFirstStepImageRes);
                _step2ProgressBar100?.SetImageResourceEx(Activity, progressSecondStepImageRes);
            }
            else if (ViewModel.UserHasMoneyTransferBeneficiary)
            {
                // The gradient background covers the whole card, and the top strip is made
                // transparent so the gradient shows through.
                _moneyTransferProgressBarRootLayout?.SetBackgroundResource(Resource.Drawable.card_round_top_rounded_bottom_gradient_background);
            
                _topProgressBarLayout?.SetBackgroundColor(Color.Transparent);
                
                var stepImageRes = Resource.Drawable.giftCircleDashboard;
                // This is the only branch that uses _freeGiftImageView, the gift image in the
                // separate free-gift layout.
                _freeGiftImageView?.SetImageResourceEx(Activity, stepImageRes);
            
                if (_descriptionTextView != null)
                {
                    // The congratulations heading is built at size 18 and followed by a newline.
                    // The size-16 send-money line therefore starts on the next line.
                    var detailText =
                        SpannableHelpers.GetFormattedText(
                            Activity,
                            Resource.Style.BelteZo_Dashboard_MailTransfer_Progress_TextView,
                            $"{LocalizationHelpers.GetString("CreateAccount_Congratulations")} {System.Environment.NewLine} ",
                            Resource.Color.textColorBrandSecondary,
                            textSize: 18);

                    // The recent beneficiary's first name fills the template, with an empty string
                    // when there is no beneficiary.
                    var details2Text =
                        SpannableHelpers.GetFormattedText(
                            Activity,
                            Resource.Style.BelteZo_Dashboard_MailTransfer_Progress_TextView,
                            string.Format(LocalizationHelpers.GetString("MoneyTransfer_DashboardCard_SendMoneyForFree"), ViewModel?.RecentBeneficiary?.FirstName ?? "") ?? "",
                            Resource.Color.textColorBrandSecondary,
                            textSize: 16);

                    _descriptionTextView?.SetTextFormatted(SpannableHelpers.Concat(detailText, details2Text));
                    // Centre alignment is used only in this branch. Other branches that redraw
                    // later reset it to start/left, but the Pending branches do not.
                    _descriptionTextView.TextAlignment = TextAlignment.Center;
                    _descriptionTextView.Gravity = GravityFlags.CenterHorizontal;
                }
            
                _enterTransferDetailsButton?.SetVisible(true);
                // This label differs from the other branches, but EnterTransferDetailClick runs
                // the same SendMoneyAsyncCommand whatever the label says.
                _enterTransferDetailsButton?.SetText(LocalizationHelpers.GetString("MoneyTransfer_SendMoney"));
                // The free-gift panel replaces the progress bar. Nothing outside SetupControls
                // switches them back.
                _freeGiftLayout.SetVisible(true);
                _progressBarLayout.SetVisible(false);
            }
        }

        /// <summary>
        /// This handles the Missing status. Both branches show the button labelled with the
        /// CTA_AddEmiratesId key. The branches differ in the first-step icon, the second-step
        /// image, the message template and its argument, and the segment colours.
        /// </summary>
        private void SetupProgressBarForMissingProfile()
        {
            if (ViewModel.UserHasMoneyTransferBeneficiary.Equals(false))
            {
                _moneyTransferProgressBarRootLayout?.SetBackgroundResource(Resource.Drawable.content_bg_shape_bottom_top_square);
                _topProgressBarLayout?.SetBackgroundResource(Resource.Drawable.content_bg_shape_semi_rounded_top);

                // The red error icon is used for the first step only in this branch.
                var firstStepImageRes = Resource.Drawable.icon_error_circle_red;
                _firstStepImageView?.SetImageResourceEx(Activity, firstStepImageRes);
                
                var secondStepImageRes = Resource.Drawable.image_user_with_id;
                _secondStepImageView?.SetImageResourceEx(Activity, secondStepImageRes);
                
                var underImageRes = Resource.Drawable.giftCircleDashboard;
                _freeTransferGiftImageView?.SetImageResourceEx(Activity, underImageRes);
                
                if (_descriptionTextView != null)
                {
                    var detailsText =
                        SpannableHelpers.GetFormattedText(
                            Activity,
                            Resource.Style.BelteZo_Dashboard_MailTransfer_Progress_TextView,
                            string.Format(LocalizationHelpers.GetString("MoneyTransfer_DashboardCard_AddEmiratesID"), ViewModel?.UserCountry?.Name ?? string.Empty),
                            Resource.Color.textColorBrandSecondary,
                            textSize: 14);

                    var freeText =
                        SpannableHelpers.GetFormattedText(
                            Activity,
                            Resource.Style.BelteZo_Dashboard_MailTransfer_Progress_TextView,
                            " " + LocalizationHelpers.GetString("MobileRecharge_free") + "!",
                            Resource.Color.textColorBrandSecondary,
                            textSize: 16);

                    _descriptionTextView.SetTextFormatted(SpannableHelpers.Concat(detailsText, freeText));
                    _descriptionTextView.TextAlignment = TextAlignment.ViewStart;
                    _descriptionTextView.Gravity = GravityFlags.Left;
                }
                
                _enterTransferDetailsButton?.SetVisible(true);
                // The CTA_AddEmiratesId label is also used in the beneficiary branch below, and
                // the click still runs SendMoneyAsyncCommand.
                _enterTransferDetailsButton?.SetText(LocalizationHelpers.GetString("CTA_AddEmiratesId"));
                
                var progressFirstStepImageRes = Resource.Drawable.rounded_box_background_lightblue;
                var progressSecondStepImageRes = Resource.Drawable.rounded_box_backround_cyan;
                
                // Only step1_50 gets the light-blue drawable, and the other three segments get
                // cyan.
                _step1ProgressBar50?.SetImageResourceEx(Activity, progressFirstStepImageRes);
                _step1ProgressBar100?.SetImageResourceEx(Activity, progressSecondStepImageRes);
                _step2ProgressBar100?.SetImageResourceEx(Activity, progressSecondStepImageRes);
                _step2ProgressBar50?.SetImageResourceEx(Activity, progressSecondStepImageRes);
            }
            else if (ViewModel.UserHasMoneyTransferBeneficiary)
            {
                // The backgrounds are the same as in the no-beneficiary branch, while the icons
                // switch to the pending icon and the user-without-ID image.
                _moneyTransferProgressBarRootLayout?.SetBackgroundResource(Resource.Drawable.content_bg_shape_bottom_top_square);
                _topProgressBarLayout?.SetBackgroundResource(Resource.Drawable.content_bg_shape_semi_rounded_top);
                
                var firstStepImageRes = Resource.Drawable.icon_pending_circle_box;
                _firstStepImageView?.SetImageResourceEx(Activity, firstStepImageRes);

                var secondStepImageRes = Resource.Drawable.image_user_without_id;
                _secondStepImageView?.SetImageResourceEx(Activity, secondStepImageRes);
                
                var underImageRes = Resource.Drawable.giftCircleDashboard;
                _freeTransferGiftImageView?.SetImageResourceEx(Activity, underImageRes);
                
                if (_descriptionTextView != null)
                {
                    // This template is filled with the recent beneficiary's first name rather than
                    // the country name used in the branch above.
                    var detailsText =
                        SpannableHelpers.GetFormattedText(
                            Activity,
                            Resource.Style.BelteZo_Dashboard_MailTransfer_Progress_TextView,
                            string.Format(LocalizationHelpers.GetString("MoneyTransfer_DashboardCard_AddIDwithExistingBeneficiary"), ViewModel?.RecentBeneficiary?.FirstName  ?? ""),
                            Resource.Color.textColorBrandSecondary,
                            textSize: 14);

                    var freeText =
                        SpannableHelpers.GetFormattedText(
                            Activity,
                            Resource.Style.BelteZo_Dashboard_MailTransfer_Progress_TextView,
                            " " + LocalizationHelpers.GetString("MobileRecharge_free") + "!",
                            Resource.Color.textColorBrandSecondary,
                            textSize: 16);

                    _descriptionTextView.SetTextFormatted(SpannableHelpers.Concat(detailsText, freeText));
                    _descriptionTextView.TextAlignment = TextAlignment.ViewStart;
                    _descriptionTextView.Gravity = GravityFlags.Left;
                }
                
                _enterTransferDetailsButton?.SetVisible(true);
                _enterTransferDetailsButton?.SetText(LocalizationHelpers.GetString("CTA_AddEmiratesId"));
                
                var progressFirstStepImageRes = Resource.Drawable.rounded_box_background_lightblue;
                var progressSecondStepImageRes = Resource.Drawable.rounded_box_backround_cyan;
                
                // The segments follow the Created-without-beneficiary pattern: three light-blue,
                // with step2_100 cyan.
                _step1ProgressBar50?.SetImageResourceEx(Activity, progressFirstStepImageRes);
                _step1ProgressBar100?.SetImageResourceEx(Activity, progressFirstStepImageRes);
                _step2ProgressBar50?.SetImageResourceEx(Activity, progressFirstStepImageRes);
                _step2ProgressBar100?.SetImageResourceEx(Activity, progressSecondStepImageRes);
            }
        }

        /// <summary>
        /// The card is dismissed locally as well as through the view model.
        /// </summary>
        private void CloseButtonClick(object sender, EventArgs e)
        {
            // The ?. chain short-circuits, so with no view model or no command neither
            // ExecuteAsync nor FireAndForgetSafeAsync is called. Otherwise the task goes to
            // FireAndForgetSafeAsync with ErrorHandler, and the handler returns without awaiting
            // it.
            ViewModel?.CloseButtonAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
            // The card is hidden straight away, before the command completes and whether or not it
            // succeeds.
            _moneyTransferProgressBarRootLayout?.SetVisible(false);
        }

        /// <summary>
        /// Whichever label the button shows, every branch routes the click here to
        /// SendMoneyAsyncCommand, which is fired the same way as the close command.
        /// </summary>
        private void EnterTransferDetailClick(object sender, EventArgs e)
        {
            ViewModel?.SendMoneyAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }
    }
}
