/*
 * Shows a lucky draw ticket card. SetupControls sets the fixed labels and the cup image once.
 * UpdateLuckyDrawCardDetails copies the prize, name and ticket number from LuckyDrawDetails on
 * each binding refresh and on each change to that property. Tapping the call-to-action layout runs
 * the show-winner command. Its click handler is bound in SubscribeToViewEvents and removed in
 * UnsubscribeFromViewEvents, and the two must stay paired. Each override calls its base method
 * first, except UnsubscribeFromViewEvents, which unbinds before calling base.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Core.Modules.QuavoZo;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.QuavoZo.Onboarding
{
    public class LuckyDrawQuavoZoFragment : FragmentBase<LuckyDrawCardViewModel>
    {
        #region Private Data Members

        private AppCompatImageView _bannerImageView;
        private TextView _ticketNumberTitleTextView;
        private TextView _tickerNumberDescriptionTextView;
        private TextView _ticketNameTitleTextView;
        private TextView _ticketNameDescriptionTextView;
        private TextView _luckyDrawIconTitleTextView;
        private TextView _luckyDrawCTATextView;
        private View _luckyDrawLineView;
        private AppCompatImageView _goldenCupImageView;
        private LinearLayout _luckyDrawCTAButtonLinearLayout;

        #endregion

        #region Properties

        protected override int LayoutId => Resource.Layout.fragmnet_lucky_draw_c3pp;

        #endregion

        #region Protected Methods

        /// <summary>
        /// The base lookup runs first, then every card view is cached by its layout id.
        /// </summary>
        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _ticketNumberTitleTextView = view.FindViewById<TextView>(Resource.Id.LuckyDrawQuavoZoFragment_ticketNumberTitleTextView);
            _tickerNumberDescriptionTextView = view.FindViewById<TextView>(Resource.Id.LuckyDrawQuavoZoFragment_ticketNumberDescriptionTextView);
            _luckyDrawLineView = view.FindViewById<View>(Resource.Id.LuckyDrawQuavoZoFragment_lineView);
            _ticketNameTitleTextView = view.FindViewById<TextView>(Resource.Id.LuckyDrawQuavoZoFragment_ticketNameTitleTextView);
            _ticketNameDescriptionTextView = view.FindViewById<TextView>(Resource.Id.LuckyDrawQuavoZoFragment_ticketNameDescriptionTextView);
            _bannerImageView = view.FindViewById<AppCompatImageView>(Resource.Id.LuckyDrawQuavoZoFragment_bannerImageView);
            _goldenCupImageView = view.FindViewById<AppCompatImageView>(Resource.Id.LuckyDrawQuavoZoFragment_goldenCupImageView);
            _luckyDrawIconTitleTextView = view.FindViewById<TextView>(Resource.Id.LuckyDrawQuavoZoFragment_luckyDrawIconTitleTextView);
            _luckyDrawCTATextView = view.FindViewById<TextView>(Resource.Id.LuckyDrawQuavoZoFragment_luckyDrawCtaTextView);
            _luckyDrawCTAButtonLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.luckyDrawQuavoZoFragment_luckyDrawCtaButtonLinearLayout);
        }

        /// <summary>
        /// Only static text and the cup image are set here; the values that depend on data wait for
        /// UpdateLuckyDrawCardDetails.
        /// </summary>
        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            _ticketNumberTitleTextView?.SetText(LocalizationHelpers.GetString("QuavoZo_Ticket_Title"));
            // The name label reuses a bill payments localization key rather than a QuavoZo one.
            _ticketNameTitleTextView?.SetText(LocalizationHelpers.GetString("BillPayments_Details_Name"));
            _luckyDrawCTATextView?.SetText(LocalizationHelpers.GetString("QuavoZo_Tap_Reveal_Winner_CTA_Title"));
            _goldenCupImageView?.SetImageResource(Resource.Drawable.golden_cup_icon);
        }

        /// <summary>
        /// Fills the ticket fields right after the base refresh, so a view model that already holds
        /// details shows them without waiting for a change event.
        /// </summary>
        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            UpdateLuckyDrawCardDetails();
        }

        /// <summary>
        /// The base handler always runs; the card is redrawn only for LuckyDrawDetails.
        /// </summary>
        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            if(propertyName == nameof(ViewModel.LuckyDrawDetails))
            {
                UpdateLuckyDrawCardDetails();
            }
        }

        /// <summary>
        /// Each value is passed straight through, so a missing view model or missing details passes
        /// null to all three text views.
        /// </summary>
        private void UpdateLuckyDrawCardDetails()
        {
            _luckyDrawIconTitleTextView?.SetText(ViewModel?.LuckyDrawDetails?.Prize);
            _ticketNameDescriptionTextView?.SetText(ViewModel?.LuckyDrawDetails?.Name);
            _tickerNumberDescriptionTextView?.SetText(ViewModel?.LuckyDrawDetails?.TicketNumber);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // Uses the method group, so the UnbindClick call in UnsubscribeFromViewEvents can
            // remove the same handler.
            _luckyDrawCTAButtonLinearLayout.BindClick(LuckyDrawCtaButtonClicked);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            // Unbinds before the base teardown, the reverse of the subscribe order.
            _luckyDrawCTAButtonLinearLayout.UnbindClick(LuckyDrawCtaButtonClicked);

            base.UnsubscribeFromViewEvents();
        }

        private void LuckyDrawCtaButtonClicked(object sender, EventArgs e)
        {
            // Starts the show-winner command without awaiting it and hands the view model's
            // ErrorHandler to FireAndForgetSafeAsync.
            ViewModel?.ShowLuckyDrawWinnerAsyncCommand.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }
        #endregion
    }
}
