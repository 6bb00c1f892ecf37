/*
 * Screen where the user picks a money transfer method for a chosen country. When the stories flag
 * is set, the activity uses a custom toolbar that holds the change-country control and a help
 * icon; otherwise the change-country control sits in the content layout and the help icon is
 * hidden. When the view model's TransferTypes changes, the method list is rebuilt. When Country
 * changes, the country code and flag are refreshed. After the list lays out, a global layout
 * callback may show a guided walkthrough tooltip with audio. The tooltip logs seen and cancel
 * events and is paused or dismissed as the activity pauses or stops.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Controls.Tooltip;
using BelteZo.Droid.Controls.Tooltip.Helpers;
using BelteZo.Droid.Controls.Tooltip.Settings;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class MoneyTransferSelectMethodActivity : ActivityBase<MoneyTransferSelectMethodViewModel>, ViewTreeObserver.IOnGlobalLayoutListener, IOnCloseListener
    {
        #region Fields

        private TextView _titleTextView;
        private NestedRecyclerView _transferMethodsRecyclerView;
        private OffsetDecorator _offsetDecorator;
        private Tooltip _tooltip;
        private TextView _changeCountryTextView;
        private AppCompatImageView _changeCountryImageView;
        private View _changeCountryView;
        private View _changeCountryToolbarView;
        private AppCompatImageView _helpImageView;

        #endregion

        #region Properties

        protected override int StatusBarColorResourceId => Resource.Color.white;

        protected override int LayoutId => Resource.Layout.MoneyTransferSelectMethodActivity;

        #endregion

        #region Ctor

        public MoneyTransferSelectMethodActivity()
        {
        }

        public MoneyTransferSelectMethodActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #endregion

        #region Life Cycle

        /// <summary>
        /// Called on each layout pass of the method list while this listener is registered.
        /// ShowGuidedWalkthroughOverlay removes the listener once the tooltip is shown.
        /// </summary>
        public void OnGlobalLayout()
        {
            ShowGuidedWalkthroughOverlay();
        }

        /// <summary>
        /// The stories flag chooses the toolbar layout. FindControls and SetupToolbarControls
        /// branch on the same flag, so they look for their views in the matching place.
        /// </summary>
        protected override int GetToolbarLayoutId()
        {
            if (NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled)
                return BelteZo.Droid.Resource.Layout.MoneyTransferToolbar;
            else
                return base.GetToolbarLayoutId();
        }

        protected override void FindToolbarControls()
        {
            base.FindToolbarControls();
            _helpImageView = Toolbar?.FindViewById<AppCompatImageView>(Resource.Id.actionbar_help_imageview);
        }

        protected override void SetupToolbarControls()
        {
            base.SetupToolbarControls();
            if (NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled)
            {
                UIHelpers.SetVisible(_changeCountryView, false);
                UIHelpers.SetVisible(_helpImageView, true);
                ImageHelpers.LoadGIF(_helpImageView, this, Resource.Drawable.ic_help);
                // The custom toolbar's height is set explicitly from the toolbar_height dimension
                // whenever the toolbar has layout parameters.
                if (Toolbar?.LayoutParameters != null)
                    Toolbar.LayoutParameters.Height = (int)this.Resources.GetDimension(Resource.Dimension.toolbar_height);
            }
            else
            {
                UIHelpers.SetVisible(_changeCountryView, true);
                UIHelpers.SetVisible(_helpImageView, false);
            }
        }

        protected override void FindControls()
        {
            base.FindControls();
            _titleTextView = FindViewById<TextView>(Resource.Id.title_textview);
            _transferMethodsRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.transfer_method_recyclerview);
            _changeCountryView = FindViewById<View>(Resource.Id.change_country_view);
            // In stories mode the country views are looked up inside the toolbar, and the
            // toolbar's clickable container is found too. Otherwise that container stays null, and
            // the null-conditional bind and unbind calls skip it.
            if (NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled)
            {
                _changeCountryToolbarView = Toolbar?.FindViewById<View>(Resource.Id.change_country_toolbar_view);
                _changeCountryTextView = Toolbar?.FindViewById<TextView>(Resource.Id.change_country_textview);
                _changeCountryImageView = Toolbar?.FindViewById<AppCompatImageView>(Resource.Id.change_country_imageview);
            }
            else
            {
                _changeCountryTextView = FindViewById<TextView>(Resource.Id.change_country_textview);
                _changeCountryImageView = FindViewById<AppCompatImageView>(Resource.Id.change_country_imageview);
            }

        }

        protected override void SetupControls()
        {
            base.SetupControls();
            UIHelpers.SetText(_titleTextView, LocalizationHelpers.GetString("MoneyTransferMethod"));
            SetupMethodsRecyclerView();
        }

        #endregion

        #region ViewModel Callbacks

        /// <summary>
        /// A new TransferTypes list rebuilds the adapter. A new Country only refreshes the code
        /// text and flag.
        /// </summary>
        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(MoneyTransferSelectMethodViewModel.TransferTypes):
                    SetupMethodsRecyclerView();
                    break;
                case nameof(MoneyTransferSelectMethodViewModel.Country):
                    UpdateCountry();
                    break;
            }
        }

        #endregion

        protected override void OnPause()
        {
            // Pauses the tooltip's audio so playback does not continue while the screen is not in
            // the foreground.
            _tooltip?.GetAudioPlayer().Pause();
            base.OnPause();
        }

        protected override void OnStop()
        {
            // Dismissing and clearing the tooltip here means the _tooltip null check in
            // ShowGuidedWalkthroughOverlay no longer blocks on a stale instance.
            _tooltip?.Dismiss();
            _tooltip = null;
            base.OnStop();
        }

        protected override void OnGoBack()
        {
            // Clearing the flag on back navigation lets the walkthrough pass its "already shown"
            // check on a later visit to this screen.
            if (NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled)
                Globals.GuidedWalkthrough.IsShownInSelectMethodScreen = false;
            base.OnGoBack();
        }

        protected override void Cleanup()
        {
            _tooltip?.Dismiss();
            _tooltip = null;
            base.Cleanup();
        }

        /// <summary>
        /// Called when the user closes the walkthrough tooltip. It logs a cancel event tagged with
        /// the navigation key, or an empty string when there is none, and records the walkthrough
        /// as done without waiting for the update.
        /// </summary>
        public void OnClose(Tooltip tooltip)
        {
            ViewModel?.EventTracker?.Log(
                @event: "v2_transfer_gw_cancel",
                optionalParams: new Dictionary<string, string>
                {
                    ["CancelSource"] = ViewModel?.NavigationKey ?? string.Empty
                });
            TaskUtilities.FireAndForgetSafeAsync(
                GuidedWalkthroughHelpers.UpdateMTGuidedWalkthroughStatus(false, isMTGuidedWalkthroughDone: true));
        }

        #region Methods

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // Both change-country views share one handler, so only one of them exists in each
            // toolbar mode.
            _changeCountryView?.BindClick(OnChangeCountryViewClick);
            _changeCountryToolbarView?.BindClick(OnChangeCountryViewClick);
            // The help view is null when the default toolbar layout is in use; BindClick then does
            // nothing.
            _helpImageView.BindClick(OnHelpImageViewClicked);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _changeCountryView?.UnbindClick(OnChangeCountryViewClick);
            _changeCountryToolbarView?.UnbindClick(OnChangeCountryViewClick);
            _helpImageView.UnbindClick(OnHelpImageViewClicked);
            base.UnsubscribeFromViewEvents();
        }

        private void OnChangeCountryViewClick(object sender, EventArgs e)
        {
            // Errors from the fire-and-forget command are passed to the view model's error
            // handler.
            TaskUtilities.FireAndForgetSafeAsync(ViewModel?.ChangeCountryAsyncCommand?.ExecuteAsync(), ViewModel?.ErrorHandler);
        }

        /// <summary>
        /// The text shows the three-letter country code. The flag drawable is resolved from the
        /// two-letter code.
        /// </summary>
        private void UpdateCountry()
        {
            UIHelpers.SetText(_changeCountryTextView, ViewModel?.Country?.Code3);
            var countryDrawable = ResourceHelpers.GetCountryFlagResourceId(this, ViewModel?.Country?.Code2);
            _changeCountryImageView?.SetImageResourceEx(this, countryDrawable);
        }

        /// <summary>
        /// Builds a fresh adapter and layout manager on every call. The item decoration and the
        /// global layout listener are added only on the first call, guarded by _offsetDecorator, so
        /// repeated list updates do not stack spacing or listeners.
        /// </summary>
        private void SetupMethodsRecyclerView()
        {
            if (_transferMethodsRecyclerView == null)
                return;

            var adapter = new MoneyTransferMethodAdapter();
            adapter.SetData(this, ViewModel?.TransferTypes, ViewModel?.SelectMethodAsyncCommand, ViewModel?.NavigateToPickUpLocationsAsyncCommand);
            _transferMethodsRecyclerView.SetAdapter(adapter);

            var layoutManager = new LinearLayoutManager(this);
            _transferMethodsRecyclerView.SetLayoutManager(layoutManager);

            if (_offsetDecorator != null)
                return;

            _offsetDecorator = new OffsetDecorator(this, 3);
            _transferMethodsRecyclerView.AddItemDecoration(_offsetDecorator);
            _transferMethodsRecyclerView.ViewTreeObserver?.AddOnGlobalLayoutListener(this);
        }

        /// <summary>
        /// The tooltip shows only when all of these hold: none is already displayed, this screen
        /// has not been marked as shown, a view model exists with no international beneficiaries,
        /// the list view exists, and the guided walkthrough is active.
        /// </summary>
        private void ShowGuidedWalkthroughOverlay()
        {
            if (_tooltip is not null ||
                Globals.GuidedWalkthrough.IsShownInSelectMethodScreen ||
                ViewModel is null || ViewModel.MTInternationalBeneficiaryCount > 0)
                return;
            if (_transferMethodsRecyclerView == null || _tooltip is not null ||
                !NavigationServiceParameters.MoneyTransfer.IsInMTGuidedWalkthrough ||
                Globals.GuidedWalkthrough.IsShownInSelectMethodScreen)
                return;

            // The selected country's three-letter code must match the walkthrough country,
            // compared case-insensitively. A null country or code makes the comparison null, and
            // == true turns that into false.
            var isSelectedCountryAvailableInGuidedWalkthrough = ViewModel?.SelectedCountry?.Code3.EqualsCI(
                value: NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry) == true;

            if (!isSelectedCountryAvailableInGuidedWalkthrough)
                return;

            // A null list or a missing entry for this identifier falls back to an empty audio URL.
            var audioUrl = NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughMultimedia
                ?.First(x => x.Identifier == "AddBeneficiary_SelectMethod")
                ?.Url ?? string.Empty;

            // The heading and description come from the same identifier and walkthrough country as
            // the audio clip, so all three describe the same step.
            var hintText = GuidedWalkthroughHelpers.GetHintText(
                identifier: "AddBeneficiary_SelectMethod",
                countryCode3: NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry);

            var hintDescription = GuidedWalkthroughHelpers.GetHintDescriptionText(
                identifier: "AddBeneficiary_SelectMethod",
                countryCode3: NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry);

            // Anchors a tooltip above the method list, with autoplaying audio, a dark overlay
            // whose rounded highlight matches the list, an arrow indicator, a close button, and
            // this activity as the close listener.
            _tooltip = Tooltip.Make(this, new View[] { _transferMethodsRecyclerView }, hintText, hintDescription, 0)
                .WithAudio(audioUrl, true, true)
                .WithCustomSettings(new TooltipSettings
                {
                    TextColor = Android.Graphics.Color.White,
                    Gravity = GravityFlags.Top
                })
                .WithOverlay(new OverlaySettings
                {
                    HighlightRadius = 8,
                    HighlightShape = HighlightShapes.RectangularRounded,
                    IsMatchParent = true,
                    Offset = 0,
                    WindowBackgroundColor = Android.Graphics.Color.Black,
                })
                .WithIndicator(new IndicatorSettings
                {
                    Color = Android.Graphics.Color.Black,
                    Type = IndicatorType.Arrow,
                })
                .WithAnimation()
                .WithCloseButton(true)
                .WithDismiss(false, false,
                    true)
                .WithExternalCloseListener(this)
                .Setup();

            _tooltip?.Show();
            // In the no-banner experiment the shown flag is not set, so its check never stops a
            // later showing.
            if (!Globals.GuidedWalkthrough.IsInGwWithoutBannerExperiment)
                Globals.GuidedWalkthrough.IsShownInSelectMethodScreen = true;

            // Unregisters the layout callback so further layout passes stop calling this method.
            TooltipHelpers.RemoveOnGlobalLayoutListener(_transferMethodsRecyclerView, this);

            // Logs that the walkthrough was seen, tagged with the navigation key or an empty
            // string.
            ViewModel?.EventTracker?.Log(
                @event: "v2_transfer_gw_seen",
                optionalParams: new Dictionary<string, string>
                {
                    ["Source"] = ViewModel?.NavigationKey ?? string.Empty
                });
        }

        private void OnHelpImageViewClicked(object sender, EventArgs e)
        {
            if(ViewModel is null) 
                return;
            // This key is passed to the video help navigation command to select the help content
            // for this screen.
            var helpLink = "AddBeneficiary_SelectMethod_Help";
            TaskUtilities.FireAndForgetSafeAsync(
                ViewModel.NavigateToVideoHelpPageAsyncCommand.ExecuteAsync(helpLink), ViewModel.ErrorHandler);
        }

        #endregion

    }
}
