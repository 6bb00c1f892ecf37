/*
 * Shows the outcome of an ILOE subscription request as an image, title, subtitle, description,
 * info text and buttons chosen by status. On setup it draws from a status held in the static
 * NavigationServiceParameters.ILOE, which covers only in-progress and pending payment, and then
 * resets that status to None. Later, when the view model raises Subscription, the screen is
 * redrawn from the subscription's own status string, which adds the retrying cases. The subtitle
 * is visible only after such an update, and only for a subscription marked as subscribed by a
 * corporate. The secondary homepage link runs the view model's go-back command.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.ILOE;
using BelteZo.Droid.Helpers;
using BelteZo.Droid.Base;
using BelteZo.Localization;
using BelteZo.Models;
using System.Collections.Generic;
using BelteZo.Models.ILOE;

namespace BelteZo.Droid.Core.ILOE;

[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
public class ILOEPolicyStatusActivity : ActivityBase<ILOEPolicyStatusViewModel>
{
    #region Fields

    private AppCompatImageView? _statusImageView;
    private TextView? _titleTextView;
    private TextView? _subTitleTextView;
    private TextView? _descriptionTextView;
    /// <summary>
    /// Secondary link beside ContinueButton. The worker-not-found retry state sets its text without
    /// changing its visibility; every other status update hides it.
    /// </summary>
    private TextView? _goToHomepageTextView;
    private TextView? _infoTextView;
    private LinearLayout? _infoLayout;

    #endregion Fields

    #region Overriden Methods

    protected override int LayoutId => Resource.Layout.activity_iloe_policy_status;

    protected override void FindControls()
    {
        base.FindControls();
        _statusImageView = FindViewById<AppCompatImageView>(Resource.Id.iloe_policy_status_activity_status_image_view);
        _titleTextView = FindViewById<TextView>(Resource.Id.iloe_policy_status_activity_title_text_view);
        _subTitleTextView = FindViewById<TextView>(Resource.Id.iloe_policy_status_activity_sub_title_text_view);
        _descriptionTextView = FindViewById<TextView>(Resource.Id.iloe_policy_status_activity_description_text_view);
        _goToHomepageTextView = FindViewById<TextView>(Resource.Id.iloe_policy_status_activity_go_to_homepage_text_view);
        _infoTextView = FindViewById<TextView>(Resource.Id.iloe_policy_status_activity_info_text_view);
        _infoLayout = FindViewById<LinearLayout>(Resource.Id.iloe_policy_status_activity_info_layout);
    }

    protected override void SetupControls()
    {
        base.SetupControls();

        // This runs before the subtitle is hidden, so at setup the subtitle ends hidden whatever
        // the status method chose. Only a later Subscription update can show it.
        UpdatePolicyStatusForNewSubscription();

        _subTitleTextView.SetVisible(false);
    }

    protected override void SubscribeToViewEvents()
    {
        base.SubscribeToViewEvents();

        // Bound after the base call and unbound before it in UnsubscribeFromViewEvents, using the
        // same handler.
        _goToHomepageTextView.BindClick(GoToHomePageTextViewClick);
    }

    protected override void UnsubscribeFromViewEvents()
    {
        _goToHomepageTextView.UnbindClick(GoToHomePageTextViewClick);

        base.UnsubscribeFromViewEvents();
    }

    protected override void OnViewModelPropertyChanged(string propertyName)
    {
        base.OnViewModelPropertyChanged(propertyName);

        // Only a Subscription change redraws the screen, and it overwrites what setup drew from
        // the navigation parameter.
        if (propertyName == nameof(ILOEPolicyStatusViewModel.Subscription))
        {
            UpdatePolicyStatusFromExistingSubscription();
        }
    }

    #endregion Overriden Methods

    #region Private Methods

    private void UpdatePolicyStatusForNewSubscription()
    {
        // Both sides are enum names, so only INPROGRESS and PENDINGPAYMENT draw anything here.
        // None or any other value leaves the layout's defaults.
        var status = NavigationServiceParameters.ILOE.SubscriptionStatus.ToString();

        if (StringsHelpers.EqualsCI(status, ILOESubscriptionStatus.INPROGRESS.ToString()))
        {
            UpdatePolicyStatusInProgress();
        }
        else if(StringsHelpers.EqualsCI(status, ILOESubscriptionStatus.PENDINGPAYMENT.ToString()))
		{
			UpdatePolicyStatusPendingPayment();
		}

		// Resetting to None after reading keeps a later opening of this screen from redrawing the
		// same new-subscription status.
		NavigationServiceParameters.ILOE.SubscriptionStatus = ILOESubscriptionStatus.None;
	}

    private void UpdatePolicyStatusFromExistingSubscription()
    {
        // UpdatePolicyStatusRetrying reads Subscription without its own check and relies on this
        // guard.
        if (ViewModel?.Subscription == null) return;

        var status = ViewModel.Subscription.SubscriptionStatus;

        // The subscription's status is a string matched case-insensitively against enum names, so
        // "retrying" selects the retrying view. An unrecognised status changes nothing.
        if (StringsHelpers.EqualsCI(status, ILOESubscriptionStatus.INPROGRESS.ToString()))
        {
            UpdatePolicyStatusInProgress();
        }
        else if (StringsHelpers.EqualsCI(status, ILOESubscriptionStatus.PENDINGPAYMENT.ToString()))
        {
            UpdatePolicyStatusPendingPayment();
        }
        else if (StringsHelpers.EqualsCI(status, ILOESubscriptionStatus.RETRYING.ToString()))
        {
            UpdatePolicyStatusRetrying();
        }
    }

    private void UpdatePolicyStatusInProgress()
    {
        _statusImageView.SetImageResource(Resource.Drawable.mipmap_ilo_warning_img);

        _titleTextView.SetText(LocalizationHelpers.GetString(nameof(Strings.ILOE_Status_Title)));
        _subTitleTextView.SetText(LocalizationHelpers.GetString(nameof(Strings.ILOE_Status_SubTitle)));

        ContinueButton.SetText(LocalizationHelpers.GetString(nameof(Strings.CTA_GoToHomepage)));

        // Start gravity is set only in this state, for the bulleted list; the other states do not
        // reset it.
        _descriptionTextView.Gravity = GravityFlags.Start;
        // The two pending description strings are joined into one bulleted spannable, which is why
        // the Spannable buffer type is passed.
        _descriptionTextView.SetText(SpannableHelpers.GetBulletedString(new List<string>
        {
            Strings.ILOE_Status_Description_Pending_1,
            Strings.ILOE_Status_Description_Pending_2
        }), TextView.BufferType.Spannable);

        // This state hides the info block. The pending-payment state fills the info text but
        // leaves the block's visibility as it was.
        _infoLayout.SetVisible(false, false);
        _goToHomepageTextView.SetVisible(false, false);

        // Before a subscription is loaded, the subtitle visibility is left as it is.
        if (ViewModel != null && ViewModel.Subscription != null)
        {
            _subTitleTextView.SetVisible(ViewModel.Subscription.IsSubscribedByCorporate);
        }
    }

    private void UpdatePolicyStatusPendingPayment()
    {
        _statusImageView.SetImageResource(Resource.Drawable.mipmap_ilo_warning_img);

        _titleTextView.SetText(LocalizationHelpers.GetString(nameof(Strings.ILOE_Status_Title_InsufficientBalance)));
        _subTitleTextView.SetText(LocalizationHelpers.GetString(nameof(Strings.ILOE_Status_SubTitle)));
        _descriptionTextView.SetText(LocalizationHelpers.GetString(nameof(Strings.ILOE_Status_Description_InsufficientBalance)));

        ContinueButton.SetText(LocalizationHelpers.GetString(nameof(Strings.CTA_GoToHomepage)));

        _infoTextView.SetText(LocalizationHelpers.GetString(nameof(Strings.ILOE_Status_Info_InsufficientBalance)));
        _goToHomepageTextView.SetVisible(false, false);

        if (ViewModel != null && ViewModel.Subscription != null)
        {
            _subTitleTextView.SetVisible(ViewModel.Subscription.IsSubscribedByCorporate);
        }
    }

    private void UpdatePolicyStatusRetrying()
    {
        // A worker-not-found reason, matched ignoring case, switches the continue button to an
        // update-information action and sets the homepage link text. Any other or blank retry
        // reason shows the generic request-failed texts and hides that link.
        if (!string.IsNullOrWhiteSpace(ViewModel.Subscription.RetryReason) && StringsHelpers.EqualsCI(ViewModel.Subscription.RetryReason, RetryReason.WORKERNOTFOUND.ToString()))
        {
            _statusImageView.SetImageResource(Resource.Drawable.mipmap_ilo_error_img);

            _titleTextView.SetText(LocalizationHelpers.GetString(nameof(Strings.ILOE_Status_Title_Failed)));
            _subTitleTextView.SetText(LocalizationHelpers.GetString(nameof(Strings.ILOE_Status_SubTitle)));
            _descriptionTextView.SetText(LocalizationHelpers.GetString(nameof(Strings.ILOE_Status_Description_WorkerDetailsNotFound)));

            ContinueButton.SetText(LocalizationHelpers.GetString(nameof(Strings.CTA_UpdateInformation)));
            _goToHomepageTextView.SetText(LocalizationHelpers.GetString(nameof(Strings.CTA_GoToHomepage)));

            _infoTextView.SetText(LocalizationHelpers.GetString(nameof(Strings.ILOE_Status_Info_WorkerDetailsNotFound)));

            _subTitleTextView.SetVisible(ViewModel.Subscription.IsSubscribedByCorporate);
        }
        else
        {
            _statusImageView.SetImageResource(Resource.Drawable.mipmap_ilo_error_img);

            _titleTextView.SetText(LocalizationHelpers.GetString(nameof(Strings.ILOE_Status_Title_Failed)));
            _subTitleTextView.SetText(LocalizationHelpers.GetString(nameof(Strings.ILOE_Status_SubTitle)));
            _descriptionTextView.SetText(LocalizationHelpers.GetString(nameof(Strings.ILOE_Status_Description_RequestFailed)));

            ContinueButton.SetText(LocalizationHelpers.GetString(nameof(Strings.CTA_GoToHomepage)));

            _infoTextView.SetText(LocalizationHelpers.GetString(nameof(Strings.ILOE_Status_Info_RequestFailed)));
            _goToHomepageTextView.SetVisible(false, false);

            _subTitleTextView.SetVisible(ViewModel.Subscription.IsSubscribedByCorporate);
        }
    }

    private void GoToHomePageTextViewClick(object sender, EventArgs e)
    {
        // The go-back command is not awaited; failures go to the view model's error handler.
        ViewModel?
            .GoBackAsyncCommand?
            .ExecuteAsync()
            .FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
    }

    #endregion Private Methods
}
