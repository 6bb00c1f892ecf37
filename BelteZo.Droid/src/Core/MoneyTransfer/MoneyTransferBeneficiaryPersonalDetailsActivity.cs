/*
 * Runs the screen where a money-transfer beneficiary's personal details are entered. The view
 * model's Details list is shown as rows in a recycler view. When the user is in the cash-pickup
 * experiment and the country's Code2 is NP, that list is hidden and replaced by one full-name
 * field with an example image; text typed there is written into the first detail. Changes to the
 * view model's Details and Country properties drive these updates. A global-layout listener on the
 * recycler view shows a one-time guided-walkthrough tooltip once the anchor views exist; its audio
 * pauses on pause, and the tooltip is dismissed on stop and cleanup.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using JetBrains.Annotations;

using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Control.InputFields;
using BelteZo.Droid.Controls.Tooltip.Helpers;
using BelteZo.Droid.Controls.Tooltip.Settings;
using BelteZo.Droid.Controls.Tooltip;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;

using System;
using System.Collections.Generic;
using ResourceHelpers = BelteZo.Droid.Helpers.ResourceHelpers;
using StringsHelpers = BelteZo.Base.Services.Helpers.StringsHelpers;

namespace BelteZo.Droid.Core.MoneyTransfer;

/// <summary>
/// Locked to portrait orientation; the generic argument ties the activity to its view model, whose
/// property changes arrive in OnViewModelPropertyChanged.
/// </summary>
[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
public class MoneyTransferBeneficiaryPersonalDetailsActivity : ActivityBase<MoneyTransferBeneficiaryPersonalDetailsViewModel>,
    ViewTreeObserver.IOnGlobalLayoutListener,
    IOnCloseListener
{
    /// <summary>
    /// Holds the dynamic detail rows and is also the view whose layout passes trigger the
    /// walkthrough overlay.
    /// </summary>
    private NestedRecyclerView? _detailsRecyclerView;
    /// <summary>
    /// Kept so the decoration and the layout listener are added only once, even if
    /// SetupDetailsRecyclerView runs again.
    /// </summary>
    private OffsetDecorator? _offsetDecorator;
    private TextView? _subtitleTextView;
    private TextView? _changeCountryTextView;
    private AppCompatImageView? _changeCountryImageView;
    private View? _changeCountryView;
    private AppCompatImageView? _fullNameExampleImageView;
    private TextInputLayoutEx? _fullNameInputField;
    /// <summary>
    /// Non-null only while a walkthrough tooltip exists; it also stops a second overlay from being
    /// built, and is reset to null on stop and cleanup.
    /// </summary>
    private Tooltip? _tooltip;

    protected override int StatusBarColorResourceId => Resource.Color.background;

    protected override int LayoutId => Resource.Layout.activity_money_transfer_beneficiary_personal_details;

    #region Interface: ViewTreeObserver.IOnGlobalLayoutListener

    /// <summary>
    /// Fires on every layout pass after registration in SetupDetailsRecyclerView; the overlay
    /// method returns early until the anchor rows are laid out, and removes the listener once it
    /// has shown the tooltip.
    /// </summary>
    public void OnGlobalLayout()
    {
        ShowGuidedWalkthroughOverlay();
    }

    #endregion

    protected override void FindControls()
    {
        base.FindControls();

        _detailsRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.detailsRecyclerView);
        _subtitleTextView = FindViewById<TextView>(Resource.Id.subtitleTextView);
        _changeCountryTextView = FindViewById<TextView>(Resource.Id.mtBeneficiaryPDChangeCountryText);
        _changeCountryImageView = FindViewById<AppCompatImageView>(Resource.Id.mtBeneficiaryPDCountryImageView);
        _changeCountryView = FindViewById<View>(Resource.Id.mtBeneficiaryPDChangeCountryButton);
        _fullNameExampleImageView = FindViewById<AppCompatImageView>(Resource.Id.personalDetailsFullNameExampleImageView);
        _fullNameInputField = FindViewById<TextInputLayoutEx>(Resource.Id.fullNameInputField);
    }

    protected override void SetupControls()
    {
        base.SetupControls();

        SetupDetailsRecyclerView();

        // Both full-name widgets start hidden; only UpdateInputFields shows them, and only in the
        // experiment case.
        _subtitleTextView.SetText(LocalizationHelpers.GetString("Personal_Details"));
        _fullNameExampleImageView.SetVisible(false);
        _fullNameInputField.SetVisible(false);
    }

    protected override void OnViewModelPropertyChanged(string? propertyName)
    {
        base.OnViewModelPropertyChanged(propertyName);

        // A new Details list rebuilds the adapter and, in the experiment case, refills the
        // full-name field; a new Country refreshes the code text, the flag and which inputs are
        // visible.
        if (propertyName == nameof(MoneyTransferBeneficiaryPersonalDetailsViewModel.Details))
        {
            UpdateDetails();
            UpdateFullNameInputField();
        }
        else if (propertyName == nameof(MoneyTransferBeneficiaryPersonalDetailsViewModel.Country))
        {
            UpdateCountry();
        }
    }

    protected override void SubscribeToViewEvents()
    {
        base.SubscribeToViewEvents();

        _changeCountryView?.BindClick(OnChangeCountryViewClick);

        SubscribeToEditTextEvents();
    }

    protected override void UnsubscribeFromViewEvents()
    {
        // Detaches the same handler bound in SubscribeToViewEvents, and calls the base last,
        // reversing the subscribe order.
        _changeCountryView?.UnbindClick(OnChangeCountryViewClick);

        UnsubscribeFromEditTextEvents();

        base.UnsubscribeFromViewEvents();
    }

    private void OnChangeCountryViewClick(object? sender, EventArgs e)
    {
        // Does nothing when there is no view model or command; the task is not awaited, and its
        // errors go to the view model's ErrorHandler.
        var changeCountry = ViewModel?.ChangeCountryAsyncCommand;
        if (changeCountry is null)
        {
            return;
        }

        var task = changeCountry.ExecuteAsync();
        task.FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
    }

    private void UpdateCountry()
    {
        // The label shows the three-letter code, while the flag lookup uses the two-letter code.
        _changeCountryTextView?.SetText(ViewModel?.Country?.Code3);

        var resourceId = this.GetCountryFlagResourceId(ViewModel?.Country?.Code2);
        _changeCountryImageView?.SetImageResourceEx(this, resourceId);

        // A missing view model counts as not in the experiment; UpdateInputFields also requires
        // Code2 NP before it switches the inputs.
        var isEligibleForCashPickupExperiment = ViewModel?.IsInCashpickupExperiment ?? false;
        UpdateInputFields(isEligibleForCashPickupExperiment);
    }

    protected override void OnPause()
    {
        // Only the tooltip's audio is paused here; the tooltip itself stays until OnStop.
        _tooltip?.GetAudioPlayer().Pause();
        base.OnPause();
    }

    protected override void OnStop()
    {
        // Because IsShownInPersonalDetailsScreen was already set when it was shown, a dismissed
        // tooltip is not rebuilt when the screen returns.
        _tooltip?.Dismiss();
        _tooltip = null;
        base.OnStop();
    }

    protected override void Cleanup()
    {
        _tooltip?.Dismiss();
        _tooltip = null;

        // UnsubscribeFromEditTextEvents checks for null, so once the field reference is cleared
        // below, any later call does nothing.
        UnsubscribeFromEditTextEvents();

        _fullNameInputField = null;

        base.Cleanup();
    }

    #region Interface: IOnCloseListener

    /// <summary>
    /// Called when the user closes the tooltip. It logs a cancel event with the NavigationKey
    /// (empty if missing) and updates the walkthrough status through the helper without awaiting
    /// it.
    /// </summary>
    public void OnClose(Tooltip? tooltip)
    {
        var values = new Dictionary<string, string>
            {
                { "CancelSource", ViewModel?.NavigationKey ?? string.Empty },
            };
        ViewModel?.EventTracker?.Log("v2_transfer_gw_cancel", values);

        GuidedWalkthroughHelpers.UpdateMTGuidedWalkthroughStatus(false, true).FireAndForgetSafeAsync();
    }

    #endregion

    private void SetupDetailsRecyclerView()
    {
        if (_detailsRecyclerView is null)
        {
            return;
        }

        // The layout manager is set on every call; the decoration and the layout listener are
        // added only on the first call, so offsets and listeners do not stack up.
        var layoutManager = new LinearLayoutManager(this);
        _detailsRecyclerView.SetLayoutManager(layoutManager);

        if (_offsetDecorator is not null)
        {
            return;
        }

        _offsetDecorator = new OffsetDecorator(this, 3);
        _detailsRecyclerView.AddItemDecoration(_offsetDecorator);
        _detailsRecyclerView.ViewTreeObserver?.AddOnGlobalLayoutListener(this);
    }

    private void UpdateDetails()
    {
        if (ViewModel is null)
        {
            return;
        }

        var countryCode2 = ViewModel.Country?.Code2 ?? string.Empty;
        // In the experiment case for NP the rows are hidden, and UpdateFullNameInputField fills
        // the single field instead, so no adapter is built here.
        if (ViewModel.IsInCashpickupExperiment && StringsHelpers.EqualsCI(countryCode2, "NP"))
        {
            return;
        }

        // Outside the walkthrough the adapter gets true; inside it, the adapter gets whether the
        // overlay has already been shown.
        var isGuidedWalkthroughPersonalDetailsScreen = NavigationServiceParameters.MoneyTransfer.IsInMTGuidedWalkthrough
            ? Globals.GuidedWalkthrough.IsShownInPersonalDetailsScreen
            : true;

        // A new adapter is built on each Details change and replaces the previous rows.
        var currentAdapter = new InputFieldsRecyclerViewAdapter(this, ViewModel.Details, isGuidedWalkthroughPersonalDetailsScreen);
        _detailsRecyclerView?.SetAdapter(currentAdapter);
    }

    private void ShowGuidedWalkthroughOverlay()
    {
        // Allows at most one tooltip, only during the walkthrough, only while the global flag says
        // it has not been shown yet, and only with a view model.
        if (_tooltip is not null || !NavigationServiceParameters.MoneyTransfer.IsInMTGuidedWalkthrough || Globals.GuidedWalkthrough.IsShownInPersonalDetailsScreen || ViewModel is null)
        {
            return;
        }

        // Goes on only when the selected country's Code3 matches the walkthrough country, compared
        // without regard to case.
        var isIndiaAndCashPickUpSelected = StringsHelpers.EqualsCI(ViewModel.Country?.Code3, NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry);
        if (!isIndiaAndCashPickUpSelected)
        {
            return;
        }

        var countryCode3 = ViewModel.Country?.Code3;
        var isIndiaSelected = StringsHelpers.EqualsCI(countryCode3, "IND");
        // The experiment branch checks the Code3 value NPL, while the visibility methods test the
        // Code2 value NP.
        var isCashPickupExperimentEligibleUser = ViewModel.IsInCashpickupExperiment && StringsHelpers.EqualsCI(countryCode3, "NPL");
        // Null means the needed rows are not laid out yet; the method returns while the listener
        // stays registered, so the next layout pass tries again.
        var anchorViews = GetAnchorViews(isIndiaSelected, isCashPickupExperimentEligibleUser);
        if (anchorViews is null)
        {
            return;
        }

        string? audioUrl;
        string? hintDescription;
        if (isCashPickupExperimentEligibleUser)
        {
            // First yields null when no multimedia entry carries this identifier, so the URL falls
            // back to empty.
            audioUrl = NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughMultimedia?.First(x => x.Identifier == "AddBeneficiary_PersonalDetail_Experiment")?.Url ?? string.Empty;
            hintDescription = GuidedWalkthroughHelpers.GetHintDescriptionText("AddBeneficiary_PersonalDetail_Experiment", NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry);
        }
        else
        {
            audioUrl = NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughMultimedia?.First(x => x.Identifier == "AddBeneficiary_PersonalDetail")?.Url ?? string.Empty;
            hintDescription = GuidedWalkthroughHelpers.GetHintDescriptionText("AddBeneficiary_PersonalDetail", NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry);
        }
        var hintText = GuidedWalkthroughHelpers.GetHintText("AddBeneficiary_PersonalDetail", NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry);
        // The value is one less than the number of anchors GetAnchorViews returns: 2 for the
        // three-anchor cases and 3 for the four-anchor case.
        var counter = isIndiaSelected || isCashPickupExperimentEligibleUser ? 2 : 3;

        // Setup may still yield null even though the builder steps are null-forgiven, hence the
        // null-conditional Show below.
        _tooltip = Tooltip.Make(this, anchorViews, hintText, hintDescription, counter)!
            .WithAudio(audioUrl)
            .WithCustomSettings(new TooltipSettings
            {
                TextColor = Android.Graphics.Color.White,
                Gravity = GravityFlags.Bottom
            })!
            .WithOverlay(new OverlaySettings
            {
                HighlightRadius = 8,
                HighlightShape = HighlightShapes.RectangularRounded,
                IsMatchParent = true,
                Offset = 0,
                WindowBackgroundColor = Android.Graphics.Color.Black
            })!
            .WithIndicator(new IndicatorSettings
            {
                Color = Android.Graphics.Color.Black,
                Type = IndicatorType.ArrowHeadPopup
            })!
            .WithAnimation()
            .WithCloseButton(true)
            .WithDismiss()
            .WithExternalCloseListener(this)
            .Setup();

        _tooltip?.Show();
        // The flag is set right after showing, and the listener is then removed, so later layout
        // passes and later visits skip the overlay.
        Globals.GuidedWalkthrough.IsShownInPersonalDetailsScreen = true;

        _detailsRecyclerView.RemoveOnGlobalLayoutListener(this);

        var values = new Dictionary<string, string>
        {
            { "Source", ViewModel.NavigationKey ?? string.Empty },
        };
        // Logs the seen event with the NavigationKey as its Source, mirroring the cancel event
        // logged in OnClose.
        ViewModel!.EventTracker?.Log("v2_transfer_gw_seen", values);
    }

    /// <summary>
    /// Returns the views in the order they are passed to the tooltip. The experiment case uses the
    /// full-name widgets with no layout check. Otherwise it uses adapter rows plus ContinueButton,
    /// or returns null if a needed row is not laid out.
    /// </summary>
    private View?[]? GetAnchorViews(bool isIndiaSelected, bool isCashPickupExperimentEligibleUser)
    {
        if (isCashPickupExperimentEligibleUser)
        {
            return
            [
                _fullNameExampleImageView,
                _fullNameInputField,
                ContinueButton,
            ];
        }

        // FindViewByPosition returns null for a position not currently laid out. For IND it needs
        // rows 0 and 1; for other countries it needs rows 0 and 2 here, and row 1 below.
        var positionFirst = _detailsRecyclerView?.GetLayoutManager()?.FindViewByPosition(0);
        var positionSecond = _detailsRecyclerView?.GetLayoutManager()?.FindViewByPosition(isIndiaSelected ? 1 : 2);
        if (positionFirst is null || positionSecond is null)
        {
            return null;
        }

        if (isIndiaSelected)
        {
            return
            [
                positionFirst,
                positionSecond,
                ContinueButton,
            ];
        }

        // In this case positionSecond holds row 2 and positionThree holds row 1, so the array
        // comes out in row order 0, 1, 2, then ContinueButton.
        var positionThree = _detailsRecyclerView?.GetLayoutManager()?.FindViewByPosition(1);
        if (positionThree is null)
        {
            return null;
        }

        return
        [
            positionFirst,
            positionThree,
            positionSecond,
            ContinueButton,
        ];
    }

    private void SubscribeToEditTextEvents()
    {
        if (_fullNameInputField is null)
        {
            return;
        }

        // The field's own view events are hooked up before its TextChanged handler;
        // UnsubscribeFromEditTextEvents undoes these two steps in reverse order.
        _fullNameInputField.SubscribeToViewEvents();
        _fullNameInputField.TextChanged += OnEditTextChanged;
    }

    private void UnsubscribeFromEditTextEvents()
    {
        if (_fullNameInputField is not null)
        {
            _fullNameInputField.TextChanged -= OnEditTextChanged;
            _fullNameInputField.UnsubscribeFromViewEvents();
        }
    }

    private void OnEditTextChanged(object? sender, string? e)
    {
        // Typed text is copied only in the experiment, when this field stands in for the hidden
        // adapter rows.
        if (ViewModel is null || !ViewModel.IsInCashpickupExperiment)
        {
            return;
        }

        // The full-name field writes into the first detail, so Details is expected to start with
        // the full-name entry; First returns null on an empty list, and the handler then returns.
        var firstInputDetail = ViewModel.Details?.First();
        if (firstInputDetail is null)
        {
            return;
        }

        // The trimmed text, or empty if there is none, is stored in the first detail, and that
        // detail's Listener is told about the new value.
        var newValue = _fullNameInputField!.EditText?.Text?.Trim() ?? string.Empty;
        firstInputDetail.Value = newValue;
        firstInputDetail.Listener?.OnValueChanged(firstInputDetail);
    }

    private void UpdateInputFields(bool isEligibleForCashPickupExperiment)
    {
        if (ViewModel is null)
        {
            return;
        }

        // Eligibility is forced off unless Code2 is NP. For example, in the experiment with IN,
        // the list shows and the full-name widgets hide; with np (case-insensitive), the list
        // hides and the widgets show.
        var countryCode2 = ViewModel.Country?.Code2 ?? string.Empty;
        if (!StringsHelpers.EqualsCI(countryCode2, "NP"))
        {
            isEligibleForCashPickupExperiment = false;
        }

        var isVisible = !isEligibleForCashPickupExperiment;
        _detailsRecyclerView.SetVisible(isVisible, false);

        _fullNameExampleImageView.SetVisible(isEligibleForCashPickupExperiment);
        _fullNameInputField.SetVisible(isEligibleForCashPickupExperiment);
    }

    private void UpdateFullNameInputField()
    {
        if (ViewModel is null)
        {
            return;
        }

        var countryCode2 = ViewModel.Country?.Code2 ?? string.Empty;
        // This is the same condition under which UpdateDetails skips building the adapter, so for
        // a given view model exactly one of the two methods fills the screen.
        var shouldApplyCashpickupExperiment = ViewModel.IsInCashpickupExperiment
                                              && StringsHelpers.EqualsCI(countryCode2, "NP");
        if (!shouldApplyCashpickupExperiment)
        {
            return;
        }

        UpdateInputFields(ViewModel.IsInCashpickupExperiment);

        var firstInputDetail = ViewModel.Details?.First();
        if (firstInputDetail is null || _fullNameInputField is null)
        {
            return;
        }

        // The field takes its settings from the first detail: the mandatory flag, a hint from
        // MoneyTransferHelpers that falls back to the raw Type, and a focused hint that falls back
        // to Placeholder.
        _fullNameInputField.SetIsMandatory(firstInputDetail.IsMandatory);

        var hint = MoneyTransferHelpers.GetHint(firstInputDetail.Type);
        if (string.IsNullOrWhiteSpace(hint))
        {
            hint = firstInputDetail.Type;
        }
        var hintWhenFocused = MoneyTransferHelpers.GetHintWhenFocused(firstInputDetail);
        if (string.IsNullOrWhiteSpace(hintWhenFocused))
        {
            hintWhenFocused = firstInputDetail.Placeholder;
        }

        _fullNameInputField.SetHint(hint);
        _fullNameInputField.SetHintWhenFocused(hintWhenFocused);
        // Fills the field with the detail's current value before the keyboard opens for it.
        _fullNameInputField.SetText(firstInputDetail.Value);
        _fullNameInputField.ShowKeyboard();
    }
}
