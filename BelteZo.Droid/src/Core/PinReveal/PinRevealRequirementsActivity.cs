/*
 * Sets up a portrait screen with a localized title, a picture of a card, a Close button and a Next
 * button. FindControls looks up the views, and SetupControls then fills in their texts and picks
 * the card drawable from NavigationServiceParameters.CardPlasticType. The Close button runs the
 * view model's CloseAsyncCommand. SubscribeToViewEvents and UnsubscribeFromViewEvents attach and
 * detach that click handler as a pair, each on top of the base class's own wiring. Cleanup drops
 * the view references.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;

namespace BelteZo.Droid.Core.PinReveal
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class PinRevealRequirementsActivity : ActivityBase<PinRevealRequirementsViewModel>
    {
        #region Fields

        private TextView _stepTitleTextView;
        private AppCompatImageView _cardImageView;
        private ButtonWithSpinner _closeButton;

        #endregion

        #region Properties

        protected override int LayoutId => Resource.Layout.screen_pinreveal_requirements;

        #endregion

        #region Ctors

        /// <summary>
        /// Android uses the parameterless constructor when it creates the activity. The
        /// Xamarin.Android runtime uses the (IntPtr, JniHandleOwnership) constructor when it wraps
        /// an existing Java instance.
        /// </summary>
        public PinRevealRequirementsActivity()
        {
        }

        public PinRevealRequirementsActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// The base lookups run first. Any view missing from the layout leaves its field null, and
        /// the null-conditional calls in SetupControls tolerate that. The close button is the view
        /// with id buttonPrimary.
        /// </summary>
        protected override void FindControls()
        {
            base.FindControls();
            _stepTitleTextView = FindViewById<TextView>(Resource.Id.textViewStepTitle);
            _cardImageView = FindViewById<AppCompatImageView>(Resource.Id.imageViewCard);
            _closeButton = FindViewById<ButtonWithSpinner>(Resource.Id.buttonPrimary);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            // Texts come from localization keys, so the visible wording depends on the current
            // language resources.
            _stepTitleTextView?.SetText(LocalizationHelpers.GetString("PinRevealInfo_Title"));
            _closeButton?.SetText(LocalizationHelpers.GetString("Close"));
            ContinueButton?.SetText(LocalizationHelpers.GetString("Next"));
            UpdateCardImage();
        }

        /// <summary>
        /// The references are cleared before the base cleanup runs.
        /// </summary>
        protected override void Cleanup()
        {
            _stepTitleTextView = null;
            _cardImageView = null;
            base.Cleanup();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            if (_closeButton != null)
            {
                _closeButton.Click += CloseButtonClick;
            }
        }

        /// <summary>
        /// Detaching runs in the reverse order of SubscribeToViewEvents: this class's handler is
        /// removed first, then the base wiring is torn down.
        /// </summary>
        protected override void UnsubscribeFromViewEvents()
        {
            if (_closeButton != null)
            {
                _closeButton.Click -= CloseButtonClick;
            }

            base.UnsubscribeFromViewEvents();
        }

        #endregion

        #region Event Handlers

        private void CloseButtonClick(object sender, EventArgs e)
        {
            // The command's task is handed to FireAndForgetSafeAsync with the view model's
            // ErrorHandler, so the click handler returns without awaiting it. If ViewModel or the
            // command is null, the click does nothing.
            ViewModel?.CloseAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        #endregion

        /// <summary>
        /// The gold drawable is the default. Copper, CantoTeal and NaviMint each swap in their own
        /// drawable, and any other plastic type keeps gold. For example, CardPlasticType.Copper
        /// ends up showing air_card_copper.
        /// </summary>
        private void UpdateCardImage()
        {
            var cardImageResourceId = Resource.Drawable.air_card_gold;
            if (NavigationServiceParameters.CardPlasticType == CardPlasticType.Copper)
            {
                cardImageResourceId = Resource.Drawable.air_card_copper;
            }
            else if (NavigationServiceParameters.CardPlasticType == CardPlasticType.CantoTeal)
            {
                cardImageResourceId = Resource.Drawable.air_card_canto_teal;
            }
            else if (NavigationServiceParameters.CardPlasticType == CardPlasticType.NaviMint)
            {
                cardImageResourceId = Resource.Drawable.air_card_navi_mint;
            }

            _cardImageView?.SetImageResourceEx(this, cardImageResourceId);

        }
    }
}
