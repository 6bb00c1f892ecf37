/*
 * Shows the add-beneficiary choice between entering an IFSC code and selecting a bank; each option
 * is a tappable layout that runs the matching view-model command. SetupControls fills all the
 * labels with localized strings, and clicks are bound and unbound together with the base class's
 * view events. OnCreate may show a guided-walkthrough tooltip over both options, with audio that
 * pauses with the activity. OnStop and Cleanup dismiss the tooltip and drop the reference. Closing
 * the tooltip logs a cancel event and updates the walkthrough status.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls.Tooltip;
using BelteZo.Droid.Controls.Tooltip.Helpers;
using BelteZo.Droid.Controls.Tooltip.Settings;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using Color = Android.Graphics.Color;

namespace BelteZo.Droid.Core.MoneyTransfer.AddBeneficiary
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class MoneyTransferBeneficiarySelectOptionActivity : ActivityBase<MoneyTransferBeneficiarySelectOptionViewModel>, IOnCloseListener
    {
        // Private

        private TextView _chooseOptionTextView;
        private TextView _enterIFSCTextView;
        private TextView _iFSCExampleTextView;
        private TextView _selectBankTextView;
        private TextView _bankDetailsTextView;
        private LinearLayout _iFSCLayout;
        private LinearLayout _selectBankLayout;
        /// <summary>
        /// Built only in OnCreate. Once OnStop clears it, this instance does not show it again,
        /// even if the activity resumes.
        /// </summary>
        private Tooltip _tooltip;

        public MoneyTransferBeneficiarySelectOptionActivity() { }

        public MoneyTransferBeneficiarySelectOptionActivity(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer) { }

        // Controls

        protected override int LayoutId => Resource.Layout.MoneyTransferBeneficiarySelectOption;
        protected override int StatusBarColorResourceId => Resource.Color.dark_blue_background;

        // Setup

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Unlike the review screen, this check has no tooltip-field guard, since OnCreate runs
            // once per instance. A null ViewModel or SelectedCountry makes the country check null
            // rather than false, so the tooltip is still shown.
            if (NavigationServiceParameters.MoneyTransfer.IsInMTGuidedWalkthrough is false ||
                Globals.GuidedWalkthrough.IsShownInSelectOptionScreen ||
                ViewModel?.SelectedCountry?.Code3.EqualsCI(NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry) is false)
                return;

            // First returns null when the list has no entry for this id, so that, like a null
            // list, falls back to an empty URL.
            var url = NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughMultimedia?.First(x => x.Identifier == GuidedWalkthroughMultimediaIdentifiers.AddBeneficiarySelectOption)?.Url ?? string.Empty;
            // The hint title and description come from this screen's identifier and the
            // walkthrough country.
            var hintText = GuidedWalkthroughHelpers.GetHintText(GuidedWalkthroughMultimediaIdentifiers.AddBeneficiarySelectOption, NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry);
            var hintDescriptionText = GuidedWalkthroughHelpers.GetHintDescriptionText(GuidedWalkthroughMultimediaIdentifiers.AddBeneficiarySelectOption, NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry);
            
            // Highlights both option layouts at once under a black overlay with an arrow
            // indicator; this activity is registered to receive OnClose.
            _tooltip = Tooltip.Make(this, new View[] { _iFSCLayout, _selectBankLayout }, hintText, hintDescriptionText)
                              .WithAudio(url)
                              .WithCustomSettings(new TooltipSettings {
                                  TextColor = Color.White,
                                  Gravity = GravityFlags.Bottom
                              })
                              .WithOverlay(new OverlaySettings()
                              {
                                  HighlightRadius = 8,
                                  HighlightShape = HighlightShapes.RectangularRounded,
                                  IsMatchParent = true,
                                  Offset = 0f,
                                  WindowBackgroundColor = Color.Black
                              })
                              .WithIndicator(new IndicatorSettings()
                              {
                                  Color = Color.Black,
                                  Type = IndicatorType.ArrowHeadPopup
                              })
                              .WithAnimation()
                              .WithCloseButton()
                              .WithDismiss(false,true)
                              .WithExternalCloseListener(this)
                              .Setup();

            _tooltip?.Show();
            // Set every time the tooltip is shown, with no experiment exception, so later
            // instances of this screen skip the walkthrough.
            Globals.GuidedWalkthrough.IsShownInSelectOptionScreen = true;
            var parameters = new Dictionary<string, string>() {
                {"Source", ViewModel?.NavigationKey ?? string.Empty}
            };
            // Logs the "seen" event with the navigation key as its source, or an empty string
            // without a view model.
            ViewModel?.EventTracker?.Log("v2_transfer_gw_seen", parameters);
        }

        protected override void FindControls()
        {
            base.FindControls();

            _chooseOptionTextView = FindViewById<TextView>(Resource.Id.chooseOptionTextView);
            _enterIFSCTextView = FindViewById<TextView>(Resource.Id.enterIFSCTextView);
            _iFSCExampleTextView = FindViewById<TextView>(Resource.Id.iFSCExampleTextView);
            _selectBankTextView = FindViewById<TextView>(Resource.Id.selectBankTextView);
            _bankDetailsTextView = FindViewById<TextView>(Resource.Id.bankDetailsTextView);
            _iFSCLayout = FindViewById<LinearLayout>(Resource.Id.iFSCLayout);
            _selectBankLayout = FindViewById<LinearLayout>(Resource.Id.selectBankLayout);
        }
        
        protected override void SetupControls()
        {
            base.SetupControls();

            SetupTextViews();
        }

        /// <summary>
        /// Each label is set through ?., so a view missing from the layout is skipped instead of
        /// failing.
        /// </summary>
        private void SetupTextViews() {
            _chooseOptionTextView?.SetText(LocalizationHelpers.GetString("MoneyTransfer_AddBeneficiary_SelectOption"));
            _enterIFSCTextView?.SetText(LocalizationHelpers.GetString("MoneyTransfer_AddBeneficiary_EnterIFSC"));
            _iFSCExampleTextView?.SetText(LocalizationHelpers.GetString("MoneyTransfer_AddBeneficiary_ExampleIFSC"));
            _selectBankTextView?.SetText(LocalizationHelpers.GetString("MoneyTransfer_AddBeneficiary_SelectBank"));
            _bankDetailsTextView?.SetText(LocalizationHelpers.GetString("MoneyTransfer_AddBeneficiary_Description"));
        }

        // Action

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // Bound with ?., like the unbinding in UnsubscribeFromViewEvents, so a missing layout
            // gets no handler.
            _selectBankLayout?.BindClick(OnSelectBankLayoutClick);
            _iFSCLayout?.BindClick(OnSelectIFSCLayoutClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _selectBankLayout?.UnbindClick(OnSelectBankLayoutClick);
            _iFSCLayout?.UnbindClick(OnSelectIFSCLayoutClick);

            base.UnsubscribeFromViewEvents();
        }

        // Tear down

        protected override void OnPause()
        {
            // Pauses hint audio while the activity is in the background.
            _tooltip?.GetAudioPlayer().Pause();
            base.OnPause();
        }

        protected override void OnStop()
        {
            // The reference is cleared here, so after a stop the dismiss in Cleanup finds nothing
            // to do.
            _tooltip?.Dismiss();
            _tooltip = null;
            base.OnStop();

        }
        protected override void Cleanup()
        {
            _tooltip?.Dismiss();
            _tooltip = null;
            base.Cleanup();
        }

        /// <summary>
        /// Called through WithExternalCloseListener when the user closes the tooltip; it logs a
        /// cancel event and starts the walkthrough status update without awaiting it.
        /// </summary>
        public void OnClose(Tooltip tooltip)
        {
            var parameters = new Dictionary<string, string>() {
                {"CancelSource", ViewModel?.NavigationKey ?? string.Empty}
            };
            ViewModel?.EventTracker?.Log("v2_transfer_gw_cancel", parameters);
            TaskUtilities.FireAndForgetSafeAsync(GuidedWalkthroughHelpers.UpdateMTGuidedWalkthroughStatus(false, true));
        }

        private void OnSelectBankLayoutClick(object sender, EventArgs e)
        {
            // Does nothing without a view model or command; otherwise runs the bank-selection
            // command unawaited, with errors going to the view model's error handler.
            var asyncCommand = ViewModel?.SelectBankAsyncCommand;
            if (asyncCommand is null) return;

            TaskUtilities.FireAndForgetSafeAsync(asyncCommand.ExecuteAsync(), ViewModel?.ErrorHandler);
        }

        private void OnSelectIFSCLayoutClick(object sender, EventArgs e)
        {
            // Same pattern as the bank option, using the IFSC entry command.
            var asyncCommand = ViewModel?.EnterIFSCCodeAsyncCommand;
            if (asyncCommand is null) return;

            TaskUtilities.FireAndForgetSafeAsync(asyncCommand.ExecuteAsync(), ViewModel?.ErrorHandler);
        }
    }
}
