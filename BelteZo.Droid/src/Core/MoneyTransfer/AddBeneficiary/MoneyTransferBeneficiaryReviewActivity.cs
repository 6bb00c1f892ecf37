/*
 * Shows the review-and-confirm screen for a new money-transfer beneficiary: a list of the view
 * model's beneficiary details, a fixed heading, a description that depends on the transfer type,
 * and a button that runs the view model's change-purpose command. The base class calls the find,
 * setup, subscribe and cleanup hooks below. View-model property notifications rebuild the list,
 * refresh the description or toggle the change-purpose button. When beneficiary details arrive, a
 * guided-walkthrough tooltip may be shown over the list and the continue button. A toolbar help
 * icon, visible only when the stories flag is on, opens a video help page.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Controls.Tooltip;
using BelteZo.Droid.Controls.Tooltip.Helpers;
using BelteZo.Droid.Controls.Tooltip.Settings;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using Color = Android.Graphics.Color;
using AndroidX.AppCompat.Widget;

namespace BelteZo.Droid.Core.MoneyTransfer.AddBeneficiary
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class MoneyTransferBeneficiaryReviewActivity : ActivityBase<MoneyTransferBeneficiaryReviewViewModel>, IOnCloseListener
    {
        // Private

        private RecyclerView _recyclerView;
        private TextView _titleTextView;
        private TextView _detailsTextView;
        private ButtonWithSpinner _changePurposeButton;
        /// <summary>
        /// Doubles as the "already shown" guard in ShowGuidedWalkthroughOverlay. OnStop only
        /// dismisses it and keeps the reference, so a later BeneficiaryDetails change in the same
        /// instance builds no second tooltip. Only Cleanup clears it.
        /// </summary>
        private Tooltip _tooltip;
        private AppCompatImageView _helpImageView;

        // Controls

        protected override int LayoutId => Resource.Layout.MoneyTransferBeneficiaryReview;
        protected override int StatusBarColorResourceId => Resource.Color.dark_blue_background;

        public MoneyTransferBeneficiaryReviewActivity() { }

        public MoneyTransferBeneficiaryReviewActivity(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer) { }

        // Setup

        protected override int GetToolbarLayoutId()
        {
            // With the stories flag on, the black toolbar layout that contains the toolbarHelp
            // icon is used; otherwise the base layout is used.
            return NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled
                ? Resource.Layout.Toolbar_black_with_help
                : base.GetToolbarLayoutId();
        }

        protected override void FindToolbarControls()
        {
            base.FindToolbarControls();

            // Toolbar is read with ?., so the field stays null when there is no toolbar.
            _helpImageView = Toolbar?.FindViewById<AppCompatImageView>(Resource.Id.toolbarHelp);
        }
        
        protected override void SetupToolbarControls()
        {
            base.SetupToolbarControls();
        
            if (NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled)
            {
                _helpImageView.SetVisible();
                _helpImageView.LoadGIF(this, Resource.Drawable.help_white_animated);
                // The help variant gets a taller toolbar from a dedicated dimension; the height is
                // changed only when the toolbar already has layout parameters.
                if (Toolbar?.LayoutParameters != null) Toolbar.LayoutParameters.Height = (int)Resources.GetDimension(Resource.Dimension.toolbar_height_for_help_option);
            }
            else
            {
                _helpImageView.SetVisible(false);
            }
        }

        protected override void FindControls()
        {
            base.FindControls();

            _recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView);
            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _detailsTextView = FindViewById<TextView>(Resource.Id.detailsTextView);
            _changePurposeButton = FindViewById<ButtonWithSpinner>(Resource.Id.changePurposeButton);
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(ViewModel.TransferType):
                    UpdateTransferDescriptionTextView();
                    break;
                // Details arriving rebuild the list first, so the tooltip that follows has the
                // populated list to highlight.
                case nameof(ViewModel.BeneficiaryDetails):
                    SetupDetailsRecyclerView();
                    ShowGuidedWalkthroughOverlay();
                    break;
                case nameof(ViewModel.HideChangePurpose):
                    // The button is shown when HideChangePurpose is false and hidden when it is
                    // true.
                    _changePurposeButton.SetVisible(!ViewModel.HideChangePurpose);
                    break;
            }
        }

        /// <summary>
        /// Re-applies the list and the description from the view model's current values, without
        /// waiting for a property notification.
        /// </summary>
        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            SetupDetailsRecyclerView();
            UpdateTransferDescriptionTextView();
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            _titleTextView.SetText(LocalizationHelpers.GetString("Review_Confirm"));
            _changePurposeButton.SetText(LocalizationHelpers.GetString("ChangePurposeOfTransfer"));
            // The description stays hidden until UpdateTransferDescriptionTextView has a result to
            // show.
            _detailsTextView.SetVisible(false);
            
            SetupDetailsRecyclerView();
        }

        // Action

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // The button handler is attached only if the view was found; UnsubscribeFromViewEvents
            // mirrors this check when detaching.
            if (_changePurposeButton != null) _changePurposeButton.Click += OnChangePurposeClick;
            _helpImageView.BindClick(OnHelpImageViewClicked);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            if (_changePurposeButton != null) _changePurposeButton.Click -= OnChangePurposeClick;
            _helpImageView.UnbindClick(OnHelpImageViewClicked);

            base.UnsubscribeFromViewEvents();
        }

        // Tear down

        protected override void OnPause()
        {
            // Pauses the hint audio while the activity is not in the foreground; the tooltip
            // itself stays until OnStop.
            _tooltip?.GetAudioPlayer().Pause();
            base.OnPause();
        }

        protected override void OnStop()
        {
            _tooltip?.Dismiss();
            base.OnStop();
        }

        protected override void Cleanup()
        {
            _recyclerView = null;
            _titleTextView = null;
            _detailsTextView = null;
            _changePurposeButton = null;

            // Dismisses any tooltip still showing before the reference is dropped.
            _tooltip?.Dismiss();
            _tooltip = null;

            base.Cleanup();
        }

        /// <summary>
        /// Runs when the user closes the tooltip, because the tooltip registers this activity
        /// through WithExternalCloseListener. It logs a cancel event tagged with the navigation
        /// key, or an empty string without a view model, then starts the walkthrough status update
        /// without awaiting it.
        /// </summary>
        public void OnClose(Tooltip tooltip)
        {
            var parameters = new Dictionary<string, string>() {
                {"CancelSource", ViewModel?.NavigationKey ?? string.Empty}
            };
            ViewModel?.EventTracker?.Log("v2_transfer_gw_cancel", parameters);
            TaskUtilities.FireAndForgetSafeAsync(GuidedWalkthroughHelpers.UpdateMTGuidedWalkthroughStatus(false, true));
        }

        // Private

        private void OnChangePurposeClick(object sender, EventArgs e)
        {
            var asyncCommand = ViewModel?.ChangeMoneyTransferReasonAsyncCommand;
            // Without a view model or command, the click does nothing.
            if (asyncCommand is null) return;

            // Not awaited; errors go to the view model's error handler.
            TaskUtilities.FireAndForgetSafeAsync(asyncCommand.ExecuteAsync(), ViewModel?.ErrorHandler);
        }

        /// <summary>
        /// A new adapter and layout manager are created on every call. SetupControls,
        /// UpdateBindings and each BeneficiaryDetails change all call this, so the list can be
        /// rebuilt several times. Nothing happens until both the list view and the details exist.
        /// </summary>
        private void SetupDetailsRecyclerView()
        {
            var beneficiaryDetails = ViewModel?.BeneficiaryDetails;
            if (_recyclerView is null || beneficiaryDetails is null) return;

            var adapter = new MoneyTransferDetailsAdapter(this, Resource.Layout.MoneyTransferDetails);
            adapter.SetData(beneficiaryDetails);

            _recyclerView.SetAdapter(adapter);
            _recyclerView.SetLayoutManager(new LinearLayoutManager(this));
        }

        private void UpdateTransferDescriptionTextView()
        {
            // The ?. makes this a nullable bool that is null only when ViewModel is null; in that
            // case the text is left as it is. If TransferType matches BankTransfer, the bank
            // description is used; any other value, such as a cash-pickup type, gets the
            // cash-pickup text.
            var isTransferTypeBankAccount = ViewModel?.TransferType.EqualsCI(BelteZo.Models.MoneyTransfer.MoneyTransferMethods.BankTransfer);
            if (isTransferTypeBankAccount.HasValue == false) return;

            _detailsTextView.SetText(isTransferTypeBankAccount.Value
                ? LocalizationHelpers.GetString("Beneficiary_Review_Details")
                : LocalizationHelpers.GetString("Beneficiary_Review_Details_Cashpickup"));

            _detailsTextView.SetVisible();
        }

        private void ShowGuidedWalkthroughOverlay()
        {
            // The method returns unless all of these hold: a walkthrough is active, this screen
            // has not been marked as shown, this instance has no tooltip, and the country check is
            // not false. If ViewModel or SelectedCountry is null, that check yields null rather
            // than false, so the tooltip is still shown.
            if (NavigationServiceParameters.MoneyTransfer.IsInMTGuidedWalkthrough is false || 
                Globals.GuidedWalkthrough.IsShownInReviewScreen ||
                _tooltip is not null ||
                ViewModel?.SelectedCountry?.Code3.EqualsCI(NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry) is false)
                return;

            // First returns null when the multimedia list has no entry for this id, so that, like
            // a null list, falls back to an empty audio URL.
            var url = NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughMultimedia?.First(x => x.Identifier == GuidedWalkthroughMultimediaIdentifiers.AddBeneficiaryReview)?.Url ?? string.Empty;
            // The title and description are looked up by this screen's multimedia identifier and
            // the walkthrough country.
            var hintText = GuidedWalkthroughHelpers.GetHintText(GuidedWalkthroughMultimediaIdentifiers.AddBeneficiaryReview, NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry);
            var hintDescriptionText = GuidedWalkthroughHelpers.GetHintDescriptionText(GuidedWalkthroughMultimediaIdentifiers.AddBeneficiaryReview, NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry);
            
            // Both the details list and the base class's ContinueButton are highlighted under a
            // black overlay with rounded rectangles and an arrow indicator.
            _tooltip = Tooltip.Make(this, new View[] { _recyclerView, ContinueButton }, hintText, hintDescriptionText)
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
                              .WithDismiss(false, true)
                              .WithExternalCloseListener(this)
                              .Setup();

            _tooltip?.Show();
            // In the experiment without a banner, the shown flag is left unset, so later instances
            // of this screen can show the tooltip again; this instance is still guarded by
            // _tooltip.
            if (!Globals.GuidedWalkthrough.IsInGwWithoutBannerExperiment)
            {
                Globals.GuidedWalkthrough.IsShownInReviewScreen = true;
            }
            var parameters = new Dictionary<string, string>() {
                {"Source", ViewModel?.NavigationKey ?? string.Empty}
            };
            // The "seen" event is logged only after Show, on the path where a tooltip was built.
            ViewModel?.EventTracker?.Log("v2_transfer_gw_seen", parameters);
        }
        private void OnHelpImageViewClicked(object sender, EventArgs e)
        {
            if (ViewModel is null) return;

            // This fixed id selects the help video for this screen.
            var helpId = "AddBeneficiary_Review";
            TaskUtilities.FireAndForgetSafeAsync(ViewModel.NavigateToVideoHelpPageAsyncCommand.ExecuteAsync(helpId), ViewModel.ErrorHandler);
        }
    }
}
