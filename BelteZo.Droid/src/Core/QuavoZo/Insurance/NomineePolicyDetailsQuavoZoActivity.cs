/*
 * Shows a life insurance policy with its nominee details and lets the user download the policy
 * certificate as a PDF, share it, update the nominee, open help, contact support and read the
 * terms in a bottom sheet. Views are looked up once in FindControls, SetupControls fills the fixed
 * texts, the bottom sheet, the list layout and the terms link, and SubscribeToViewEvents wires the
 * click handlers. After that, view model property changes drive the screen: policy details fill
 * the text fields and the list adapter, and certificate details start a background save that
 * records _filePath. The share button later reads _filePath, and a null value there means nothing
 * has been saved yet.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Utilities;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.QuavoZo;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using Xamarin.Essentials;
using Environment = Android.OS.Environment;
using File = System.IO.File;
using Path = System.IO.Path;
using Uri = Android.Net.Uri;

namespace BelteZo.Droid.Core.QuavoZo.Insurance {
  [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
  public class NomineePolicyDetailsQuavoZoActivity : ActivityBase<NomineePolicyDetailsQuavoZoViewModel> {
    public NomineePolicyDetailsQuavoZoActivity() {
    }

    /// <summary>
    /// The saved file name is the prefix, then the view model's GetFileName(), then the extension;
    /// if GetFileName returned "123", the file would be "LI_123.pdf". The MIME type is only used
    /// for the MediaStore Downloads entry.
    /// </summary>
    const string fileNamePrefix = "LI_";
    const string fileExtensionName = ".pdf";
    const string fileMimeType = "application/pdf";

    TextView? _addNomineeButtonCTATextView;
    TermsAndConditionsQuavoZo? _bottomSheet;
    RelativeLayout? _downloadButtonRelativeLayout;
    ProgressBar? _downloadProgressBar;

    /// <summary>
    /// Full path of the last PDF written to the app-specific downloads folder, or null until a save
    /// has reached Path.Combine. It is set on a thread-pool thread by the save and read by the
    /// share handler when the share button is clicked.
    /// </summary>
    string? _filePath;

    AppCompatImageView? _helpImageView;
    AppCompatImageView? _downloadImageView;
    TextView? _mobileNumberTitle;
    TextView? _mobileNumberValue;
    TextView? _nomineeClaimAmountTitle;
    TextView? _nomineeClaimAmountValue;
    TextView? _nomineeMobileTitle;
    TextView? _nomineeMobileValue;
    TextView? _nomineeNameTitle;
    TextView? _nomineeNameValue;
    RecyclerView? _nomineePolicyDetailsRecyclerView;
    TextView? _nomineePolicyDetailsTitle;
    TextView? _nomineeRelationshipTitle;
    TextView? _nomineeRelationshipValue;
    LinearLayout? _nomineeShareButton;
    LinearLayout? _nomineeUpdateButton;
    TextView? _policyCertificateTitle;
    TextView? _policyNumberTitle;
    TextView? _policyNumberValue;
    TextView? _policyOwnerNameTextView;
    TextView? _shareButtonCTATextView;
    TextView? _termAndConditionTextView;
    TextView? _toContactUsTitleTextView;

    /// <summary>
    /// Alpha 128 of 255 gives a roughly half-transparent dark grey (RGB 50, 50, 50), which is
    /// handed to the terms bottom sheet when it is created.
    /// </summary>
    readonly Color _blurBackgroundColor = Color.Argb(128, 50, 50, 50);

    protected override int LayoutId => Resource.Layout.activity_nominee_policy_details_quavozo;

    protected override int StatusBarColorResourceId => Resource.Color.color_status_bar_color;

    protected override string MainMenuItem => "/quavozo";

    /// <summary>
    /// A view id missing from the layout leaves its field null, so most later uses go through
    /// null-conditional calls and skip that view.
    /// </summary>
    protected override void FindControls() {
      base.FindControls();

      _policyCertificateTitle = FindViewById<TextView>(Resource.Id.textview_policy_certificate_title);
      _policyOwnerNameTextView = FindViewById<TextView>(Resource.Id.policy_owner_name_text_view);
      _policyNumberTitle = FindViewById<TextView>(Resource.Id.policy_number_title_text_view);
      _policyNumberValue = FindViewById<TextView>(Resource.Id.policy_number_value_text_view);
      _mobileNumberTitle = FindViewById<TextView>(Resource.Id.mobile_number_title_text_view);
      _mobileNumberValue = FindViewById<TextView>(Resource.Id.mobile_number_value_text_view);
      _nomineeNameTitle = FindViewById<TextView>(Resource.Id.nominee_name_title_text_view);
      _nomineeNameValue = FindViewById<TextView>(Resource.Id.nominee_name_value_text_view);
      _nomineeMobileTitle = FindViewById<TextView>(Resource.Id.nominee_mobile_title_text_view);
      _nomineeMobileValue = FindViewById<TextView>(Resource.Id.nominee_mobile_value_text_view);
      _nomineeRelationshipTitle = FindViewById<TextView>(Resource.Id.nominee_relationship_title_text_view);
      _nomineeRelationshipValue = FindViewById<TextView>(Resource.Id.nominee_relationship_value_text_view);
      _nomineeClaimAmountTitle = FindViewById<TextView>(Resource.Id.nominee_claim_amount_title_text_view);
      _nomineeClaimAmountValue = FindViewById<TextView>(Resource.Id.nominee_claim_amount_value_text_view);
      _nomineeUpdateButton = FindViewById<LinearLayout>(Resource.Id.update_nominee_linear_layout);
      _nomineeShareButton = FindViewById<LinearLayout>(Resource.Id.share_details_update_nominee_linear_layout);
      _nomineePolicyDetailsTitle = FindViewById<TextView>(Resource.Id.nominee_policy_details_title_text_view);
      _nomineePolicyDetailsRecyclerView = FindViewById<RecyclerView>(Resource.Id.nominee_policy_details_recycler_view);
      _addNomineeButtonCTATextView = FindViewById<TextView>(Resource.Id.add_nominee_textview);
      _shareButtonCTATextView = FindViewById<TextView>(Resource.Id.share_details_to_nominee_textview);
      _termAndConditionTextView = FindViewById<TextView>(Resource.Id.terms_and_condition_text_view);
      _nomineePolicyDetailsRecyclerView = FindViewById<RecyclerView>(Resource.Id.nominee_policy_details_recycler_view);
      _helpImageView = FindViewById<AppCompatImageView>(Resource.Id.help_image_view);
      _toContactUsTitleTextView = FindViewById<TextView>(Resource.Id.to_contact_us_title_text_view);
      _downloadButtonRelativeLayout = FindViewById<RelativeLayout>(Resource.Id.document_download_button_relative_layout);
      _downloadProgressBar = FindViewById<ProgressBar>(Resource.Id.pdf_progress_bar);
      _downloadImageView = FindViewById<AppCompatImageView>(Resource.Id.image_document_download);
    }

    /// <summary>
    /// The RecyclerView gets its layout manager here, before UpdateRecyclerViewDetails attaches an
    /// adapter on a later property change. The bottom sheet is created before the terms span, so
    /// tapping the link has a sheet to show.
    /// </summary>
    protected override void SetupControls() {
      SetTitleTextViews();
      UpdateUpdateBottomSheet();
      SetupValuePropsRecyclerView();
      SetTermsAndConditionTitle();
      base.SetupControls();
    }

    /// <summary>
    /// Every title comes from a localization key, so the displayed wording changes with the string
    /// resources and not with this code.
    /// </summary>
    void SetTitleTextViews() {
      _policyCertificateTitle?.SetText(
        LocalizationHelpers.GetString("QuavoZo_life_insurance_details_policy_certificate_title"));
      _policyNumberTitle?.SetText(
        LocalizationHelpers.GetString("QuavoZo_life_insurance_details_policy_number"));
      _mobileNumberTitle?.SetText(
        LocalizationHelpers.GetString("QuavoZo_life_insurance_details_mobile"));
      _nomineeNameTitle?.SetText(
        LocalizationHelpers.GetString("QuavoZo_life_insurance_nominee_name"));
      _nomineeMobileTitle?.SetText(
        LocalizationHelpers.GetString("QuavoZo_life_insurance_nominee_mobile"));
      _nomineeRelationshipTitle?.SetText(
        LocalizationHelpers.GetString("QuavoZo_life_insurance_nominee_relationship"));
      _nomineeClaimAmountTitle?.SetText(
        LocalizationHelpers.GetString("QuavoZo_life_insurance_nominee_claim_amount"));
      _nomineePolicyDetailsTitle?.SetText(
        LocalizationHelpers.GetString("QuavoZo_life_insurance_nominee_policy_details"));
      _addNomineeButtonCTATextView?.SetText(
        LocalizationHelpers.GetString("QuavoZo_life_insurance_nominee_update"));
      _shareButtonCTATextView?.SetText(
        LocalizationHelpers.GetString("QuavoZo_life_insurance_nominee_share"));
      _helpImageView?.SetImageResourceEx(this, Resource.Drawable.ic_nominee_help_icon);
      _toContactUsTitleTextView?.SetText(
        LocalizationHelpers.GetString("CTA_ContactUs"));
    }

    /// <summary>
    /// The command runs fire-and-forget and its failures go to the view model's ErrorHandler. The
    /// PDF itself arrives later through the LifeInsuranceCertificateDetails property change, not
    /// through this handler.
    /// </summary>
    void OnClickDownloadButton(object sender, EventArgs e) {
      if (ViewModel.DownloadCertificateAsyncCommand != null) {
        TaskUtilities.FireAndForgetSafeAsync(
          ViewModel.DownloadCertificateAsyncCommand.ExecuteAsync(),
          ViewModel.ErrorHandler);
      }
    }

    /// <summary>
    /// Each case refreshes only the views tied to the property that changed, and property names not
    /// listed here are left to the base class.
    /// </summary>
    protected override void OnViewModelPropertyChanged(string propertyName) {
      base.OnViewModelPropertyChanged(propertyName);
      switch (propertyName) {
        case nameof(ViewModel.LifeInsurancePolicyDetails):
          UpdateNomineeDetails();
          UpdateRecyclerViewDetails();
          break;
        case nameof(ViewModel.UserProfile):
          // If formatting the phone number yields null, the field is cleared to an empty string.
          _mobileNumberValue.SetText(ViewModel.UserProfile.PhoneNumber.FormatUserPhoneNumberForDisplay() ?? "");
          break;
        case nameof(ViewModel.LifeInsuranceCertificateDetails):
          // Base64 decoding and the file and stream writes run on a thread-pool thread; the save
          // method itself hops back to the UI thread for navigation and toasts.
          Task.Run(() => SaveDownloadedPdfFileToDeviceStorage());
          break;
        case nameof(ViewModel.IsDownloadPending):
          // The download icon and the progress bar swap places, so exactly one of them is visible
          // for a given IsDownloadPending value.
          _downloadImageView?.SetVisible(!ViewModel.IsDownloadPending);
          _downloadProgressBar?.SetVisible(ViewModel.IsDownloadPending);
          break;
      }
    }

    protected override void SubscribeToViewEvents() {
      base.SubscribeToViewEvents();
      _downloadButtonRelativeLayout?.BindClick(OnClickDownloadButton);
      _nomineeShareButton?.BindClick(OnClickShareButton);
      _nomineeUpdateButton?.BindClick(OnClickNomineeUpdateButton);
      _toContactUsTitleTextView?.BindClick(OnContactUsTextClick);
      // The continue button is bound only if the bottom sheet already exists; otherwise the
      // null-conditional chain skips the binding.
      _bottomSheet?.GetContinueButton()?.BindClick(OnBottomSheetContinueButtonClick);
      _helpImageView?.BindClick(OnHelpImageViewClick);
    }

    void OnClickNomineeUpdateButton(object sender, EventArgs e) {
      if (ViewModel.NavigateToUpdateNomineeAsyncCommand != null)
        TaskUtilities.FireAndForgetSafeAsync(
          ViewModel.NavigateToUpdateNomineeAsyncCommand.ExecuteAsync(),
          ViewModel.ErrorHandler);
    }

    void OnHelpImageViewClick(object sender,  EventArgs e) {
      if (ViewModel.NavigateToHelpVideoAsyncCommand != null)
        TaskUtilities.FireAndForgetSafeAsync(
          ViewModel.NavigateToHelpVideoAsyncCommand.ExecuteAsync(),
          ViewModel.ErrorHandler);
    }

    void OnClickShareButton(object sender, EventArgs e) {
      // _filePath is read when the click happens, so sharing before any successful save passes
      // null and produces the "download first" toast.
      Task.Run(() => SharePdfFile(_filePath));
    }

    void OnBottomSheetContinueButtonClick(object sender, EventArgs e) {
      _bottomSheet?.HideAndResetStatusBarColor();
    }

    /// <summary>
    /// Each handler bound in SubscribeToViewEvents is removed here before the base class runs its
    /// own unsubscription.
    /// </summary>
    protected override void UnsubscribeFromViewEvents() {
      _bottomSheet?.GetContinueButton()?.UnbindClick(OnBottomSheetContinueButtonClick);
      _toContactUsTitleTextView?.UnbindClick(OnContactUsTextClick);
      _downloadButtonRelativeLayout?.UnbindClick(OnClickDownloadButton);
      _nomineeShareButton?.UnbindClick(OnClickShareButton);
      _nomineeUpdateButton?.UnbindClick(OnClickNomineeUpdateButton);
      _bottomSheet?.GetContinueButton()?.UnbindClick(OnBottomSheetContinueButtonClick);
      _helpImageView?.UnbindClick(OnHelpImageViewClick);
      base.UnsubscribeFromViewEvents();
    }

    void OnContactUsTextClick(object? sender, EventArgs e) {
      ViewModel?.ContactUsAsyncCommand?.ExecuteAsync()
        .FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
    }

    /// <summary>
    /// The sheet is created and its views looked up only on the first call; later calls reuse it
    /// and only rerun SetupControls with the "Done" label and the same arguments.
    /// </summary>
    void UpdateUpdateBottomSheet() {
      if (_bottomSheet == null) {
        _bottomSheet = new TermsAndConditionsQuavoZo(this, _blurBackgroundColor);
        _bottomSheet?.FindControls();
      }

      _bottomSheet?.SetupControls(LocalizationHelpers.GetString("Done"), 2f, false);
    }

    void SetTermsAndConditionTitle() {
      var termsAndConditionsMessage = LocalizationHelpers.GetString("QuavoZo_Ob_Terms_And_Conditions");
      termsAndConditionsMessage = termsAndConditionsMessage.Replace("&amp;", "&");
      var termsAndConditionsString = new SpannableString(termsAndConditionsMessage);
      var termsAndConditionExecute = new TermsAndConditionExecute(view => { TermAndConditionTouchUpInside(); });

      // If the phrase is not found, IndexOf returns -1 and SetSpan throws. The exception is logged
      // and the sentence is still shown, only without the link.
      try {
        var eSignTermsAndCondition = LocalizationHelpers.GetString("QuavoZo_Terms_And_Conditions");
        eSignTermsAndCondition = eSignTermsAndCondition.Replace("&amp;", "&");
        var termsAndConditionFirstIndex =
          termsAndConditionsMessage.IndexOf(eSignTermsAndCondition, StringComparison.Ordinal);
        var termsAndConditionSecondIndex = termsAndConditionFirstIndex + eSignTermsAndCondition.Length;

        termsAndConditionsString.SetSpan(termsAndConditionExecute, termsAndConditionFirstIndex,
          termsAndConditionSecondIndex,
          SpanTypes.ExclusiveExclusive);
        termsAndConditionsString.SetSpan(new ForegroundColorSpan(ResourceHelpers.GetColor(this, Resource.Color.link_text)),
          termsAndConditionFirstIndex, termsAndConditionSecondIndex, SpanTypes.ExclusiveExclusive);
      } catch (Exception e) {
        MonitoringHelpers.LogError(e);
      }

      _termAndConditionTextView.TextFormatted = termsAndConditionsString;
      // LinkMovementMethod is what routes taps to the ClickableSpan, and the transparent highlight
      // removes the tint Android draws over a pressed span.
      _termAndConditionTextView.MovementMethod = LinkMovementMethod.Instance;
      _termAndConditionTextView.SetHighlightColor(Color.Transparent);
    }

    void TermAndConditionTouchUpInside() {
      // SetupControls is run again before Show so the sheet is configured the same way every time
      // it opens.
      _bottomSheet?.SetupControls(LocalizationHelpers.GetString("Done"), 2f, false);
      _bottomSheet?.Show();
    }

    /// <summary>
    /// A new adapter is built on every policy details change. If the nominee or its policy details
    /// are null, the previous adapter, if any, stays in place.
    /// </summary>
    void UpdateRecyclerViewDetails() {
      if (ViewModel?.LifeInsurancePolicyDetails?.NomineeDetails != null &&
          ViewModel?.LifeInsurancePolicyDetails?.NomineeDetails?.PolicyDetails != null) {
        var adapter = new InsurancePolicyDetailsAdapter(this);
        adapter.SetData(ViewModel?.LifeInsurancePolicyDetails?.NomineeDetails?.PolicyDetails);
        _nomineePolicyDetailsRecyclerView.SetAdapter(adapter);
      }
    }

    void SetupValuePropsRecyclerView() {
      // Without the RecyclerView there is nothing to configure, so the method returns early.
      if (_nomineePolicyDetailsRecyclerView == null) {
        return;
      }

      var layoutManager = new LinearLayoutManager(this);

      _nomineePolicyDetailsRecyclerView?.SetLayoutManager(layoutManager);
    }

    /// <summary>
    /// Decodes the Base64 certificate and writes it to the app-specific external Downloads folder.
    /// It then inserts an entry into MediaStore Downloads and copies the same bytes into it, so the
    /// file also appears in the shared Downloads collection. After that it opens the in-app preview
    /// of the app-specific copy and shows a success toast. Any exception along the way, such as
    /// null or malformed Base64 data or a null folder, ends in a failure toast plus an error log
    /// and an event log.
    /// </summary>
    async Task SaveDownloadedPdfFileToDeviceStorage() {
      try {
        var pdfContentInBase64String = ViewModel?.LifeInsuranceCertificateDetails?.Data;
        var pdfBytes = Convert.FromBase64String(pdfContentInBase64String!);
        // GetExternalFilesDir can return null, for example when storage is unavailable.
        // Path.Combine then throws, and the catch block reports the failure.
        var downloadPath = this.GetExternalFilesDir(Environment.DirectoryDownloads)?.AbsolutePath;
        var fileName = fileNamePrefix + ViewModel?.GetFileName() + fileExtensionName;
        _filePath = Path.Combine(downloadPath!, fileNamePrefix + ViewModel?.GetFileName() + fileExtensionName);

        await File.WriteAllBytesAsync(_filePath!, pdfBytes);

        var contentValues = new ContentValues();
        contentValues.Put(MediaStore.IMediaColumns.Title, fileName);
        contentValues.Put(MediaStore.IMediaColumns.MimeType, fileMimeType);
        contentValues.Put(MediaStore.IMediaColumns.RelativePath, Environment.DirectoryDownloads);

        var externalContentUri = MediaStore.Downloads.ExternalContentUri;
        var contentResolver = this.ContentResolver;
        // Insert the file into the downloads
        var externalContentUriWithContentValues = contentResolver?.Insert(externalContentUri!, contentValues);
        // If the insert returns no Uri, or no stream can be opened, the shared copy is skipped
        // without an error, and the success path still runs.
        if (externalContentUriWithContentValues != null) {
          await using var outStream = contentResolver?.OpenOutputStream(externalContentUriWithContentValues);
          if (outStream != null) {
            await outStream.WriteAsync(pdfBytes, 0, pdfBytes.Length);
          }
        }

        var downloadSuccessfulMessage =
          LocalizationHelpers.GetString(
            "QuavoZo_Life_Insurance_Certificate_Download_Successful");
        // This method runs off the UI thread, so the navigation command is started on the UI
        // thread. The preview receives the app-specific path, not the MediaStore Uri.
        RunOnUiThread(() => {
          ViewModel?.NavigateToDocumentPreviewAsyncCommand?.ExecuteAsync(_filePath!)
            .FireAndForgetSafeAsync(ViewModel.ErrorHandler);
        });
        ShowToastMessage(downloadSuccessfulMessage);
      } catch (Exception e) {
        var downloadFailedMessage = LocalizationHelpers.GetString("QuavoZo_life_insurance_download_failed");
        ShowToastMessage(downloadFailedMessage);
        MonitoringHelpers.LogError(e);
        MonitoringHelpers.LogEvent(
          "Quavozo_lifeinsurance_nominee_details_screen_click_download_button_rendering_error");
      }
    }

    void ShowToastMessage(string message) {
      // Toasts must be created on the UI thread, and the callers here run on thread-pool threads,
      // so the call is marshalled with RunOnUiThread.
      RunOnUiThread(() => { Toast.MakeText(this, message, ToastLength.Short)?.Show(); });
    }

    /// <summary>
    /// A null path means no certificate has been saved yet, so the user is asked to download it
    /// first. Otherwise the file is passed to the Xamarin.Essentials share sheet, and any failure
    /// is logged and shown as a toast.
    /// </summary>
    async Task SharePdfFile(string? filePath) {
      try {
        if (filePath == null) {
          ShowToastMessage(LocalizationHelpers.GetString("QuavoZo_Life_Insurance_Download_certificate_to_share"));
          return;
        }

        MonitoringHelpers.LogEvent(
          "Quavozo_lifeinsurance_nominee_details_screen_click_share_button");
        var request = new ShareFileRequest(new ShareFile(filePath));
        await Share.RequestAsync(request);
      } catch (Exception e) {
        MonitoringHelpers.LogEvent(
          "Quavozo_lifeinsurance_nominee_details_screen_click_share_button_error");
        MonitoringHelpers.LogError(e);
        ShowToastMessage(LocalizationHelpers.GetString("QuavoZo_life_insurance_download_failed"));
      }
    }

    /// <summary>
    /// Each view is shown only when isBusy is exactly false; both true and null hide it.
    /// </summary>
    protected override void SetIsBusyViewState(bool? isBusy) {
      _policyOwnerNameTextView?.SetVisible(isBusy == false);
      _policyNumberTitle?.SetVisible(isBusy == false);
      _policyNumberValue?.SetVisible(isBusy == false);
      _mobileNumberTitle?.SetVisible(isBusy == false);
      _mobileNumberValue?.SetVisible(isBusy == false);
      _nomineeNameTitle?.SetVisible(isBusy == false);
      _nomineeNameValue?.SetVisible(isBusy == false);
      _nomineeMobileTitle?.SetVisible(isBusy == false);
      _nomineeMobileValue?.SetVisible(isBusy == false);
      _nomineeRelationshipTitle?.SetVisible(isBusy == false);
      _nomineeRelationshipValue?.SetVisible(isBusy == false);
      _nomineeClaimAmountTitle?.SetVisible(isBusy == false);
      _nomineeClaimAmountValue?.SetVisible(isBusy == false);
      _nomineeUpdateButton?.SetVisible(isBusy == false);
      _nomineeShareButton?.SetVisible(isBusy == false);
      _nomineePolicyDetailsTitle?.SetVisible(isBusy == false);
      _nomineePolicyDetailsRecyclerView?.SetVisible(isBusy == false);
      _addNomineeButtonCTATextView?.SetVisible(isBusy == false);
      _shareButtonCTATextView?.SetVisible(isBusy == false);
      _termAndConditionTextView?.SetVisible(isBusy == false);
      _nomineePolicyDetailsRecyclerView?.SetVisible(isBusy == false);
      _helpImageView?.SetVisible(isBusy == false);
      _toContactUsTitleTextView?.SetVisible(isBusy == false);
      _downloadButtonRelativeLayout?.SetVisible(isBusy == false);
      base.SetIsBusyViewState(isBusy);
    }

    void UpdateNomineeDetails() {
      _policyNumberValue?.SetText(this.ViewModel.LifeInsurancePolicyDetails?.PolicyNumber ?? "");
      _policyOwnerNameTextView?.SetText(this.ViewModel.LifeInsurancePolicyDetails?.PolicyHolderName ?? "");
      _nomineeNameValue?.SetText(this.ViewModel.LifeInsurancePolicyDetails?.NomineeDetails?.Name ?? "");
      // The country code and the number are joined with no separator; "+1" and "5550100" become
      // "+15550100". A null part adds nothing, so if both are null the field is cleared.
      _nomineeMobileValue?.SetText(
        this.ViewModel.LifeInsurancePolicyDetails?.NomineeDetails?.CountryCode +
        this.ViewModel.LifeInsurancePolicyDetails?.NomineeDetails?.PhoneNumber);
      _nomineeRelationshipValue?.SetText(
        this.ViewModel.GetRelationshipName(this.ViewModel.LifeInsurancePolicyDetails?.NomineeDetails
          ?.RelationshipTypeId) ??
        "");
      _nomineeClaimAmountValue?.SetText(this.ViewModel.LifeInsurancePolicyDetails?.ClaimAmount ?? "");
    }

    /// <summary>
    /// Adapts a delegate to Android's ClickableSpan so a lambda can handle taps on part of a
    /// SpannableString.
    /// </summary>
    class TermsAndConditionExecute : ClickableSpan {
      readonly Action<View?> _onClick;

      public TermsAndConditionExecute(Action<View?> onClick) {
        _onClick = onClick;
      }

      public override void OnClick(View? widget) {
        _onClick.Invoke(widget);
      }
    }
  }
}
