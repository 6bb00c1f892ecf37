/*
 * Drives the screen where a user reviews a subscription and can cancel or renew it. Controls are
 * found and styled at setup, and the value-props list gets a linear layout manager; the content is
 * filled in later, as the view model raises property changes. A change to ValuePropsQuavoZo
 * redraws the subtitle, background, benefit list and lucky-draw card, while a change to
 * SubscriptionAmount rewrites the title. The continue and back buttons start view model commands
 * without waiting for them, and errors go to the view model's handler.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Core.Helpers;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Modules.QuavoZo;
using BelteZo.Localization;
using System;

namespace BelteZo.Droid.Core.QuavoZo.Unsubscribe;

[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
public class UnsubscribeQuavoZoActivity : ActivityBase<QuavoZoUnsubscribeViewModel>
{
    ConstraintLayout _mainBackground;
    TextView _titleTextView;
    TextView _subtitleTextView;
    RecyclerView _quavoZoValuePropsRecyclerView;
    TextView _plusTextView;
    AppCompatImageView _luckyDrawIconImageView;
    LinearLayout _luckyDrawLinearLayout;
    LinearLayout _topBackButton;
    TextView _luckyDrawTitleTextView;
    TextView _luckyDrawSubTitleTextView;
    ButtonWithSpinner _continueButton;
    #region LifeCycles

    protected override int LayoutId => Resource.Layout.activity_unsibscribe_quavozo;

    protected override void FindControls()
    {
        base.FindControls();

        _mainBackground = FindViewById<ConstraintLayout>(Resource.Id.unsubscribe_quavozo_linear_layout);

        _titleTextView = FindViewById<TextView>(Resource.Id.unsubscribe_quavozo_title_text_view);

        _subtitleTextView = FindViewById<TextView>(Resource.Id.unsubscribe_quavozo_subtitle_text_view);

        _quavoZoValuePropsRecyclerView = FindViewById<RecyclerView>(Resource.Id.unsubscribe_quavozo_values_props_recyclerview);

        _luckyDrawTitleTextView = FindViewById<TextView>(Resource.Id.unsubscribe_c3_lucky_draw_title_text_view);

        _luckyDrawSubTitleTextView = FindViewById<TextView>(Resource.Id.unsubscribe_c3_lucky_draw_subtitle_text_view);

        _luckyDrawIconImageView = FindViewById<AppCompatImageView>(Resource.Id.unsubscribe_c3_lucky_draw_icon_image_view);

        _luckyDrawLinearLayout = FindViewById<LinearLayout>(Resource.Id.unsubscribe_c3_lucky_draw_linear_layout);

        _topBackButton = FindViewById<LinearLayout>(Resource.Id.unsubscribe_quavozo_top_back_button);

        _plusTextView = FindViewById<TextView>(Resource.Id.unsubscribe_c3_lucky_draw_plus_text_view);

        _continueButton = FindViewById<ButtonWithSpinner>(Resource.Id.unsubscribe_c3_plus_continue_button);
    }


    protected override void SetupControls()
    {
        base.SetupControls();

        // Any exception during styling is swallowed, so a failure keeps whatever was applied
        // before it.
        try
        {
            var horizontalPadding = (int)Resources.GetDimension(Resource.Dimension.constraint_view_padding);

            // Side padding comes from a dimension resource, and the bottom padding equals the
            // navigation bar height.
            _mainBackground?.SetPadding(horizontalPadding, 0, horizontalPadding, ThemeHelpers.GetNavigationBarHeight(this));

            GradientHelper.SetQuavoZoOnboardingHeaderGradient(_mainBackground, Resource.Color.c3_plus_page_layout_gradient_start, Resource.Color.c3_plus_page_layout_gradient_end, 0);

            ThemeHelpers.SetQuavoZoMainGradient(this, Resource.Color.c3_plus_main_gradient_start, Resource.Color.c3_plus_main_gradient_end);
            
            // Only the layout manager is set here. UpdateValuePropsDetails attaches the adapter
            // once the benefit data arrives.
            SetupValuePropsRecyclerView();
        }
        catch (Exception _)
        {
            // Do nothing
        }
    }
    
    protected override void SubscribeToViewEvents()
    {
        base.SubscribeToViewEvents();

        UIHelpers.BindClick(_continueButton, OnContinueButtonClick);

        UIHelpers.BindClick(_topBackButton, OnBackButtonClick);
    }

    void OnBackButtonClick(object sender, EventArgs e)
    {
        // FireAndForgetSafeAsync starts the command without awaiting it, so the click handler
        // returns at once. Failures are passed to the view model's ErrorHandler.
        TaskUtilities.FireAndForgetSafeAsync(ViewModel.GoBackAsyncCommand.ExecuteAsync(), ViewModel?.ErrorHandler);
    }

    void OnContinueButtonClick(object sender, EventArgs e)
    {
        TaskUtilities.FireAndForgetSafeAsync(ViewModel.SubscribeAsyncCommand.ExecuteAsync(), ViewModel?.ErrorHandler);
    }

    protected override void OnViewModelPropertyChanged(string propertyName)
    {
        base.OnViewModelPropertyChanged(propertyName);

        switch (propertyName)
        {
            // All four updates read the same ValuePropsQuavoZo data, so they run together whenever
            // that data is replaced.
            case nameof(ViewModel.ValuePropsQuavoZo):
                UpdateTitles();
                UpdateMainBackGround();
                UpdateValuePropsDetails();
                UpdateLuckyDrawCardStyleAndDetails();
                break;
            case nameof(ViewModel.SubscriptionAmount):
                UpdateSubscriptionAmountTitle();
                break;
        }
    }

    void UpdateSubscriptionAmountTitle()
    {
        var termsPaymentInterval = LocalizationHelpers.GetString("QuavoZo_UnSubscribe_Monthly");
        // The amount and the localized interval are joined with a single space.
        _titleTextView.SetText(ViewModel.SubscriptionAmount + " " + termsPaymentInterval);
    }


    /// <summary>
    /// Declared async void only so the catch can await the error report; everything else runs
    /// synchronously. Only the subtitle and the button are set here, not the title.
    /// </summary>
    async void UpdateTitles()
    {
        try
        {
            var isSubscriptionEnding = ViewModel.ValuePropsQuavoZo.Data.UserHasCanceled;

            var isSubscriptionActive = ViewModel.ValuePropsQuavoZo.Data.IsActive;

            var nextBillingString = LocalizationHelpers.GetString("QuavoZo_UnSubscribe_Next_Billing");

            var renewExpiresOnString = LocalizationHelpers.GetString("QuavoZo_UnSubscribe_Renew_Expires_on");

            // The comparison is with == true, so only true selects the expires-on wording. Both
            // false and null show the next-billing wording.
            var subtitle = isSubscriptionEnding == true ? renewExpiresOnString : nextBillingString;

            _subtitleTextView.SetText($"{subtitle} {ViewModel.ValuePropsQuavoZo.Data.NextBilling}");

            // An ending subscription gets the highlight color; every other state gets white.
            var subtitleColor = isSubscriptionEnding == true ? Resource.Color.exchange_rate_change_color : Resource.Color.white;

            _subtitleTextView.SetTextColor(ResourceHelpers.GetColor(this, subtitleColor));

            SetupCTAButton(isSubscriptionEnding, isSubscriptionActive);
        }
        catch (Exception ex)
        {
            await MonitoringHelpers.ErrorAsync(ex);
        }
    }


    /// <summary>
    /// Button style and text follow the subscription state. Example: when ending is true, the
    /// button is outlined and reads Renew Now. When ending is false and the subscription is active,
    /// the button is filled and reads Cancel in white. When ending is false and the subscription is
    /// inactive, or when ending is null, the button is filled and reads Renew Now.
    /// </summary>
    void SetupCTAButton(bool? isSubscriptionEnding, bool isSubscriptionActive)
    {
        _continueButton?.SetButtonType(isSubscriptionEnding == true ? Models.Buttons.ButtonStyleType.PrimaryOutlined : Models.Buttons.ButtonStyleType.Primary);

        if (_continueButton != null)
        {
            _continueButton.Enabled = true;
        }

        var renewString = LocalizationHelpers.GetString("QuavoZo_UnSubscribe_Renew_Now");
        var cancelString = LocalizationHelpers.GetString("QuavoZo_UnSubscribe_Cancel");

        var buttonText = renewString;
        var buttonColor = Resource.Color.button_primary_filled_text_color;

        if (isSubscriptionEnding == false)
        {
            if (isSubscriptionActive)
            {
                buttonText = cancelString;
                buttonColor = Resource.Color.white;
            }
        }

        var formattedButtonText = SpannableHelpers.GetFormattedText(this, Resource.Font.font_semibold, buttonText, buttonColor, 16);
        _continueButton.SetTextFormatted(formattedButtonText);
    }

    void UpdateLuckyDrawCardStyleAndDetails()
    {
        try
        {
            // The card and its plus label are made visible before the lookup, so they stay shown
            // even if filling them fails.
            _luckyDrawLinearLayout.SetVisible();

            _plusTextView.SetVisible();

            // Only benefits with BenefitId 5 are taken, and the first match supplies both the
            // title and the subtitle.
            var benefitsAsList = ViewModel.ValuePropsQuavoZo?.Data.Benefits?.Where(x => x.BenefitId == 5).ToList();

            _luckyDrawIconImageView?.SetImageResourceEx(this, Resource.Drawable.ic_lucky_draw_banner, 0, 0);

            _luckyDrawTitleTextView?.SetText(benefitsAsList[0]?.Title);

            _luckyDrawSubTitleTextView?.SetText(benefitsAsList[0]?.Subtitle);
        }
        catch(Exception _)
        {
            // Do nothing
        }
    }


    void UpdateMainBackGround()
    {
        try
        {
            GradientHelper.SetQuavoZoLayoutBackgroundGradient(_mainBackground, Resource.Color.c3_plus_main_gradient_start, Resource.Color.c3_plus_main_gradient_end);

            ThemeHelpers.SetQuavoZoMainGradient(this, Resource.Color.c3_plus_main_gradient_start, Resource.Color.c3_plus_main_gradient_end);
        }
        catch (Exception _)
        {
            // Do nothing
        }

    }

    void SetupValuePropsRecyclerView()
    {
        if (_quavoZoValuePropsRecyclerView == null)
        {
            return;
        }

        var linearLayoutManager = new LinearLayoutManager(this);

        _quavoZoValuePropsRecyclerView.SetLayoutManager(linearLayoutManager);

    }

    /// <summary>
    /// Uses whatever list QuavoZoHelper.GetValuePropsWithoutLuckyDrawItem returns. A null result
    /// leaves the existing adapter and height in place.
    /// </summary>
    void UpdateValuePropsDetails()
    {
        var benefitsAsListWithoutLuckDrawItem = QuavoZoHelper.GetValuePropsWithoutLuckyDrawItem(ViewModel?.ValuePropsQuavoZo?.Data.Benefits);

        if (benefitsAsListWithoutLuckDrawItem != null)
        {
            // A new adapter is built on each data change rather than reusing the old one.
            var valueProps = new ValuePropsQuavoZoAdapter(this);

            valueProps.SetData(benefitsAsListWithoutLuckDrawItem);

            _quavoZoValuePropsRecyclerView.SetAdapter(valueProps);

            // Every row is counted as 88 dp, so the list is sized to fit all of its rows.
            SetRecyclerViewHeightBasedOnItemCount(_quavoZoValuePropsRecyclerView, 88, valueProps.ItemCount);
        }

    }

    /// <summary>
    /// Converts a row height in dp to pixels, then sets the view's height to rows times that value
    /// plus the top and bottom padding. Example: 88 dp at density 2.75 is (int)242.0 = 242 px, so
    /// three rows give 726 px plus padding. Truncation happens per row, before multiplying.
    /// </summary>
    public static void SetRecyclerViewHeightBasedOnItemCount(RecyclerView recyclerView, int itemHeightDp, int itemCount)
    {

        float density = recyclerView.Context.Resources.DisplayMetrics.Density;

        int itemHeightPx = (int)(itemHeightDp * density);

        int totalHeight = itemHeightPx * itemCount;

        totalHeight += recyclerView.PaddingTop + recyclerView.PaddingBottom;

        var layoutParams = recyclerView.LayoutParameters;

        // The existing params object is changed and assigned back, so its other settings are kept.
        layoutParams.Height = totalHeight;

        recyclerView.LayoutParameters = layoutParams;

        // RequestLayout makes the new height take effect on the next layout pass.
        recyclerView.RequestLayout();
    }

    #endregion
}
