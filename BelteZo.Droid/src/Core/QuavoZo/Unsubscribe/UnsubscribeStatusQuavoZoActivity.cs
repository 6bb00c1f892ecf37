/*
 * Shows the outcome of a cancellation attempt, chosen by a navigation type read from
 * NavigationServiceParameters when the activity is constructed. Setup does anything only when the
 * wizard flow is "UnSubscribeStatusQuavoZo". On success it lists previous subscriptions, if there
 * are any, and shows a success image, a title and a description that includes the next billing
 * value. Every other case hides the list and divider, and two named failures also set their own
 * image and text. Every path inside that flow ends with the continue button enabled and labelled
 * with the dashboard text.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Helpers;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Core.Modules.QuavoZo;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;

namespace BelteZo.Droid.Core.QuavoZo.Unsubscribe;

[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
public class UnsubscribeStatusQuavoZoActivity : ActivityBase<UnsubscribeStatusQuavoZoViewModel>
{
    View _dividerView;
    RecyclerView _recyclerView;
    AppCompatImageView _statusImageView;
    TextView _subTitleTextView;
    TextView _titleTextView;
    /// <summary>
    /// Read once, when the instance is constructed, so later changes to the navigation parameters
    /// do not affect this screen.
    /// </summary>
    private readonly QuavoZoStatusNavigationType? _statusNavigationType = NavigationServiceParameters.QuavoZo.NavigationType;

    #region LifeCycles

    protected override int LayoutId => Resource.Layout.activity_unsibscribe_status_quavozo;

    protected override void FindControls()
    {
        base.FindControls();

        _statusImageView = FindViewById<AppCompatImageView>(Resource.Id.unsubscribe_status_c3_plus_image_view);
        _titleTextView = FindViewById<TextView>(Resource.Id.unsubscribe_quavozo_title_text_view);
        _subTitleTextView = FindViewById<TextView>(Resource.Id.unsubscribe_quavozo_subtitle_text_view);
        _dividerView = FindViewById<View>(Resource.Id.dividerView);
        _recyclerView = FindViewById<RecyclerView>(Resource.Id.unsubscribe_status_c3_plus_recycler_view);
    }

    protected override void SetupControls()
    {
        base.SetupControls();

        // For any other wizard flow the layout keeps its defaults and no case below runs.
        if (NavigationServiceParameters.WizardFlow == "UnSubscribeStatusQuavoZo")
        {
            switch (_statusNavigationType)
            {
                case QuavoZoStatusNavigationType.CancellationSuccess:
                    // The button is enabled here and again by SetContinueButtonText at the end of
                    // UpdateRecyclerViewDetails.
                    ContinueButton?.SetEnabled(true);
                    // The layout manager is set before UpdateRecyclerViewDetails attaches the
                    // adapter, because a RecyclerView with no layout manager shows no rows.
                    SetupValuePropsRecyclerView();
                    UpdateRecyclerViewDetails();
                    break;
                // The title is left as laid out; only the image and subtitle change.
                case QuavoZoStatusNavigationType.CancellationFailedNoPreviousSubscription:
                    HideListOfItems();
                    _statusImageView.SetImageResourceEx(this, Resource.Drawable.img_unsubscribe_failed, 0, 0);
                    _subTitleTextView.SetText(LocalizationHelpers.GetString("QuavoZo_UnSubscribe_Cancellation_Screen_Description_No_Previous_Plans"));
                    SetContinueButtonText();
                    break;
                case QuavoZoStatusNavigationType.CancellationFailedSystemError:
                    HideListOfItems();
                    _statusImageView.SetImageResourceEx(this, Resource.Drawable.img_unsubscribe_error, 0, 0);
                    _titleTextView.SetText(LocalizationHelpers.GetString("QuavoZo_UnSubscribe_Cancellation_Screen_Error_Title"));
                    _subTitleTextView.SetText(LocalizationHelpers.GetString("QuavoZo_UnSubscribe_Cancellation_Screen_Error_SubTitle"));
                    SetContinueButtonText();
                    break;
                // Any other type, including null, keeps the image, title and subtitle from the
                // layout.
                default:
                    HideListOfItems();
                    SetContinueButtonText();
                    break;
            }
        }
    }


    void SetContinueButtonText()
    {
        ContinueButton.Enabled = true;
        ContinueButton.SetText(LocalizationHelpers.GetString("GoToDashboard"));
    }

    void UpdateRecyclerViewDetails()
    {
        var previousSubscriptions = NavigationServiceParameters.QuavoZo.UnSubscribeResponseQuavoZo.Data.PreviousSubscriptions;

        // With no previous subscriptions, the list and divider keep the visibility set in the
        // layout. The success image and text below are still applied.
        if (previousSubscriptions != null && previousSubscriptions.Count > 0)
        {
            _recyclerView.Visibility = ViewStates.Visible;

            _dividerView.Visibility = ViewStates.Visible;

            var valueProps = new UnsubscribeFeatureListAdapter(this);

            valueProps.SetData(previousSubscriptions);

            _recyclerView.SetAdapter(valueProps);

        }

        _statusImageView.SetImageResourceEx(this, Resource.Drawable.img_unsubscribe_success, 0, 0);

        _titleTextView.SetText(LocalizationHelpers.GetString("QuavoZo_UnSubscribe_Cancellation_Screen_Title"));

        // The localized template receives NextBilling as its first format argument. A null
        // response or null data formats as an empty string.
        var descriptionFormattedText = string.Format(LocalizationHelpers.GetString("QuavoZo_UnSubscribe_Cancellation_Screen_Description"), NavigationServiceParameters.QuavoZo.ValuePropsResponse?.Data?.NextBilling);

        var formattedText = SpannableHelpers.GetFormattedText(this, Resource.Font.font_medium, descriptionFormattedText, Resource.Color.text_color_gray_stripe_Size_18, 18);

        _subTitleTextView.SetTextFormatted(formattedText);

        SetContinueButtonText();
    }

    void SetupValuePropsRecyclerView()
    {
        if (_recyclerView == null)
        {
            return;
        }

        var linearLayoutManager = new LinearLayoutManager(this);

        _recyclerView.SetLayoutManager(linearLayoutManager);

    }

    /// <summary>
    /// Gone rather than Invisible, so the list and divider take up no space.
    /// </summary>
    void HideListOfItems() { 
        _recyclerView.Visibility = ViewStates.Gone;
        _dividerView.Visibility = ViewStates.Gone;
    }


    #endregion
}
