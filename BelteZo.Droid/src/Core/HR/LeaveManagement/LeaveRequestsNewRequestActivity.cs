/*
 * Lets the user compose a leave request: pick a leave type, start and end dates, an optional note
 * of up to 120 characters and an optional photo attachment. FindControls grabs the views and
 * SetupControls fills labels and disables submit. UpdateBindings and OnViewModelPropertyChanged
 * then refresh the spinner, dates, duration, balance and submit state from the view model. Date
 * and leave-type choices go through view model commands, while the note and attachment stay in the
 * activity until SubmitRequestClicked copies them onto LeaveRequest. Click handlers are bound in
 * SubscribeToViewModelEvents and unbound in UnsubscribeFromViewEvents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Java.IO;
using Java.Lang;
using BelteZo.Core.Modules.HR.LeaveManagement;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using Xamarin.Essentials;

namespace BelteZo.Droid.Core.HR.LeaveManagement
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class LeaveRequestsNewRequestActivity : Base.ActivityBase<LeaveRequestsNewRequestViewModel>
    {
        #region Variables

        private TextInputLayoutEx _startDateTextView;
        private TextInputLayoutEx _endDateTextView;
        private TextView _leaveTypeTitleTextView;
        private Spinner _leaveTypeSpinner;
        private AppCompatImageView _startDateCalendarImageView;
        private AppCompatImageView _endDateCalendarImageView;
        private TextView _durationTextView;
        private TextView _durationValueTextView;
        private TextView _balanceTextView;
        private TextView _balanceValueTextView;
        private TextView _notesTitleTextView;
        private ButtonWithSpinner _submitRequestButton;
        private TextView _attachmentTitleTextView;
        private Button _clickToUploadButton;
        private EditText _addnotesTextView;
        private LinearLayout _startDateLayout;
        private LinearLayout _endDateLayout;
        private LinearLayout _fileuploadedLayout;
        private Button _startDateLayoutButton;
        private Button _endDateLayoutButton;
        private TextView _fileNameTextView;
        private TextView _charactersCountTextView;
        private TextView _fileSizeTextView;
        private AppCompatImageView _fileimage;
        private ButtonWithSpinner _deleteFileButton;
        private Button _noteLayoutButton;
        /// <summary>
        /// Bytes of the picked photo, possibly recompressed, or null when nothing is attached; they
        /// reach the request only at submit time.
        /// </summary>
        byte[] uploadedAttachment;
        /// <summary>
        /// Name of the most recently picked file, or null after the picker returns nothing;
        /// submitted as AttachmentName.
        /// </summary>
        private string _fileName;
        /// <summary>
        /// Once true, UpdateLeaveTypeView stops rebuilding the spinner adapter; it is set the first
        /// time the adapter is built.
        /// </summary>
        private bool _isCalendarOpen;
        #endregion

        #region Controls init methods

        protected override int LayoutId => Resource.Layout.activity_leaveRequestsNewRequest;

        protected override int StatusBarColorResourceId => Resource.Color.white;
        
        protected override void FindControls()
        {
            base.FindControls();

            _startDateTextView = FindViewById<TextInputLayoutEx>(Resource.Id.startDateTextView);
            _endDateTextView = FindViewById<TextInputLayoutEx>(Resource.Id.endDateTextView);
            _leaveTypeSpinner = FindViewById<Spinner>(Resource.Id.leaveTypeSpinner);
            _leaveTypeTitleTextView = FindViewById<TextView>(Resource.Id.leaveTypeTitleTextView);
            _startDateCalendarImageView = FindViewById<AppCompatImageView>(Resource.Id.startDateCalendarImageView);
            _endDateCalendarImageView = FindViewById<AppCompatImageView>(Resource.Id.endDateCalendarImageView);
            _durationTextView = FindViewById<TextView>(Resource.Id.durationTitleTextView);
            _durationValueTextView = FindViewById<TextView>(Resource.Id.durationValueTextView);
            _balanceTextView = FindViewById<TextView>(Resource.Id.balanceTextView);
            _balanceValueTextView = FindViewById<TextView>(Resource.Id.balanceValueTextView);
            _notesTitleTextView = FindViewById<TextView>(Resource.Id.notesTitleTextView);
            _submitRequestButton = FindViewById<ButtonWithSpinner>(Resource.Id.submitRequestButton);
            _attachmentTitleTextView = FindViewById<TextView>(Resource.Id.attachmentTitleTextView);
            _clickToUploadButton = FindViewById<Button>(Resource.Id.clickToUploadButton);
            _addnotesTextView = FindViewById<EditText>(Resource.Id.addnotesTextView);
            _startDateLayout = FindViewById<LinearLayout>(Resource.Id.startDateLayout);
            _endDateLayout = FindViewById<LinearLayout>(Resource.Id.endDateLayout);
            // The spinner handler is attached here in FindControls, not in
            // SubscribeToViewModelEvents with the click bindings.
            _leaveTypeSpinner.ItemSelected += LeaveTypeSpinnerItemSelected;
            _fileuploadedLayout = FindViewById<LinearLayout>(Resource.Id.fileuploadedLayout);
            _startDateLayoutButton = FindViewById<Button>(Resource.Id.startDateLayoutButton);
            _endDateLayoutButton = FindViewById<Button>(Resource.Id.endDateLayoutButton);
            _fileNameTextView = FindViewById<TextView>(Resource.Id.fileNameTextView);
            _fileSizeTextView = FindViewById<TextView>(Resource.Id.fileSizeTextView);
            _charactersCountTextView = FindViewById<TextView>(Resource.Id.charactersCountTextView);
            _fileimage = FindViewById<AppCompatImageView>(Resource.Id.fileimage);
            _deleteFileButton = FindViewById<ButtonWithSpinner>(Resource.Id.deleteFileButton);
            _noteLayoutButton= FindViewById<Button>(Resource.Id.noteLayoutButton);
        }

        private void LeaveTypeSpinnerItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // The position indexes straight into LeavesBalance because UpdateLeaveTypeView lists
            // one name per balance in the same order; for example, the third row passes
            // LeavesBalance[2]. The returned task is not awaited.
            ViewModel?.SelectLeaveTypeAsyncCommand?.ExecuteAsync(ViewModel.LeavesBalance[e.Position]);
        }
        

        protected override void SetupControls()
        {
            base.SetupControls();
            SetupLabels();

            SetupImages();
            // Caps each overlay button at the current width of its containing date layout, so the
            // button never extends past the field it covers.
            _startDateLayoutButton.SetMaxWidth(_startDateLayout.Width);
            _endDateLayoutButton.SetMaxWidth(_endDateLayout.Width);

           
            // Submit starts disabled; UpdateBindings and later CanContinue changes set its real
            // state.
            UIHelpers.SetEnabled(_submitRequestButton, false);
        }

        #endregion

        #region Binding data

        protected override void UpdateBindings()
        {
            // Runs a full refresh of every view-model-driven part of the screen: submit state,
            // leave types, balance, then dates, which also refresh duration and balance again.
            base.UpdateBindings();

            UIHelpers.SetEnabled(_submitRequestButton, ViewModel?.CanContinue);
            UpdateLeaveTypeView();

            UpdateBalance();
            UpdateDates();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            // Only these three property names are handled here; any other change is left to the
            // base class.
            switch (propertyName)
            {
                case nameof(ViewModel.SelectedLeaveBalance):

                    // A new leave type changes the remaining balance; the spinner rebuild is
                    // skipped once it has been built.
                    UpdateLeaveTypeView();
                    UpdateBalance();
                    break;

                case nameof(ViewModel.LeaveRequest):

                    // A replaced LeaveRequest refreshes the date fields, and through UpdateDates
                    // also the duration and balance.
                    UpdateDates();
                    break;

                case nameof(ViewModel.CanContinue):
                    UIHelpers.SetEnabled(_submitRequestButton, ViewModel?.CanContinue);

                    break;
            }
        }

        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);

            // The submit button's own spinner mirrors the screen's busy state.
            _submitRequestButton.SetIsBusy(isBusy);
        }

        protected void UpdateDates()
        {
            // DateTime.MinValue marks an unset date. An unset start date leaves the field and icon
            // as they are, while an unset end date clears its field.
            if (ViewModel?.LeaveRequest.StartDate != DateTime.MinValue)
            {
                _startDateTextView.SetText(ViewModel?.LeaveRequest.StartDate.ToString("dd/MM/yyyy"));
                // The calendar icon is swapped for the filled variant once a date is shown.
                ImageHelpers.SetImageResourceEx(_startDateCalendarImageView, this, Resource.Drawable.calenderattact);
            }

            if (ViewModel?.LeaveRequest.EndDate == DateTime.MinValue)
            {
                _endDateTextView.EditText.Text = string.Empty;
            }
            else
            {
                _endDateTextView.SetText(ViewModel?.LeaveRequest.EndDate.ToString("dd/MM/yyyy"));
                ImageHelpers.SetImageResourceEx(_endDateCalendarImageView, this, Resource.Drawable.calenderattact);
            }

            UpdateDurationLabel();
            UpdateBalance();
        }

        private void UpdateDurationLabel()
        {
            // Null when there is no view model or no request, which leaves the text at "-".
            int? duration = ViewModel?.LeaveRequest?.GetDuration();

            // Defaults to "-", which also covers a null or negative duration when only some dates
            // are set; for example, a duration of 3 gives "3 " followed by the localized days
            // word.
            var durationText = "-";

            if (ViewModel?.LeaveRequest?.StartDate == DateTime.MinValue &&
                ViewModel?.LeaveRequest?.EndDate == DateTime.MinValue)
            {
                durationText = "-";
            }
            else if (duration == 0 || duration == 1)
            {
                // Durations of 0 and 1 are both shown as one day.
                durationText = "1 " + LocalizationHelpers.GetString("MobileRecharge_BundleDetails_Days");
            }
            else if (duration > 1)
            {
                durationText = $"{duration} {LocalizationHelpers.GetString("MobileRecharge_BundleDetails_Days")}";
            }

            _durationValueTextView.SetText(durationText);
        }

        #endregion

        #region View events interaction

        protected override void UnsubscribeFromViewEvents()
        {
            // Mirrors every binding made in SubscribeToViewModelEvents, including the notes
            // TextChanged handler.
            _startDateLayout.UnbindClick(SelectStartDateButtonClick);
            _startDateLayoutButton.UnbindClick(SelectStartDateButtonClick);
            _endDateLayout.UnbindClick(SelectEndDateButtonClick);
            _endDateLayoutButton.UnbindClick(SelectEndDateButtonClick);
            _clickToUploadButton.UnbindClick(UploadAttachmentClicked);
            _submitRequestButton.UnbindClick(SubmitRequestClicked);
            _noteLayoutButton.UnbindClick(AddNoteClicked);
            _deleteFileButton.UnbindClick(DeleteAttachedFileClicked);
            _addnotesTextView.TextChanged -= AddNotesTextView_TextChanged;
            base.UnsubscribeFromViewEvents();
        }

        #endregion

        private void AddNoteClicked(object sender, EventArgs e)
        {
            // Swaps the add-note button for the note text box, limits input to 120 characters,
            // focuses the box and opens the soft keyboard.
            _noteLayoutButton.SetVisible(false);

            _addnotesTextView.SetVisible(true);
            // The 120-character limit matches the "/120" shown by the counter in
            // AddNotesTextView_TextChanged.
            _addnotesTextView.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(120) });
            _addnotesTextView.RequestFocus();

            InputMethodManager manager = (InputMethodManager)GetSystemService(Context.InputMethodService);
            manager.ShowSoftInput(_addnotesTextView, 0);
        }

        protected override void SubscribeToViewModelEvents()
        {
            base.SubscribeToViewModelEvents();

            _startDateLayout.BindClick(SelectStartDateButtonClick);
            _startDateLayoutButton.BindClick(SelectStartDateButtonClick);
            _endDateLayoutButton.BindClick(SelectEndDateButtonClick);
            _endDateLayout.BindClick(SelectEndDateButtonClick);
            _clickToUploadButton.BindClick(UploadAttachmentClicked);
            _submitRequestButton.BindClick(SubmitRequestClicked);
            _noteLayoutButton.BindClick(AddNoteClicked);
            _deleteFileButton.BindClick(DeleteAttachedFileClicked);
            _addnotesTextView.TextChanged += AddNotesTextView_TextChanged;
        }

        private void AddNotesTextView_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Shows the current length, for example "37/120 Characters"; this suffix is a fixed
            // string, not localized.
            _charactersCountTextView.Text = e.Text.ToString().Length + "/120 Characters";
        }

        private void DeleteAttachedFileClicked(object sender, EventArgs e)
        {
            // Only the bytes and the visibility of the two views are reset here.
            uploadedAttachment = null;
            _fileuploadedLayout.SetVisible(false);
            _clickToUploadButton.SetVisible(true);

        }

        private byte[] CompressImage(byte[] imageData)
        {
            // Decodes once, then repeatedly scales the original bitmap by a cumulative 0.7 per
            // side and re-encodes it as JPEG at quality 100 until the result is at most 1,048,576
            // bytes. For example, 4000x3000 becomes 2800x2100, then 1960x1470, and so on. Data
            // already within the limit is returned as the same array.
            byte[] compressedImageData = imageData;
            Bitmap originalBitmap = BitmapFactory.DecodeByteArray(imageData, 0, imageData.Length);
            Bitmap compressedBitmap = originalBitmap;

            double width = originalBitmap.Width;
            double height = originalBitmap.Height;

            // Compress until the data is under 1 MB
            while (compressedImageData.Length > 1 * 1024 * 1024)
            {
                width *= 0.7;
                height *= 0.7;

                // Each pass scales from the original bitmap rather than the previous result; false
                // turns off bilinear filtering.
                compressedBitmap = Bitmap.CreateScaledBitmap(originalBitmap, (int)width, (int)height, false);

                using (MemoryStream stream = new MemoryStream())
                {
                    compressedBitmap.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
                    compressedImageData = stream.ToArray();
                }
            }

            return compressedImageData;
        }
        private void UploadAttachmentClicked(object sender, EventArgs e)
        {
            // Runs on the main thread so the view updates after the awaited picker touch the UI
            // from the UI thread.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                var mediaImage = await Xamarin.Essentials.MediaPicker.PickPhotoAsync();
                
                // A null result from the picker, meaning no photo was chosen, leads to the else
                // branch.
                var pickedFileName = mediaImage?.FileName;
                // Stored even when null, so cancelling the picker clears the previous name and
                // the else branch below clears the old bytes.
                _fileName = pickedFileName;
                if (!string.IsNullOrWhiteSpace(pickedFileName))
                {
                    using (FileStream fs = new FileStream(mediaImage.FullPath, FileMode.Open, FileAccess.Read))
                    {
                        this.uploadedAttachment = System.IO.File.ReadAllBytes(mediaImage.FullPath);
                        fs.Read(this.uploadedAttachment, 0, System.Convert.ToInt32(fs.Length));
                        fs.Close();
                    }
                    var file = new Java.IO.File(mediaImage?.FullPath);
                    // Size on disk in whole KB by integer division; for example, 2,560,000 bytes
                    // gives 2500 KB, which exceeds 1024 and triggers compression.
                    long fileSizeInKB = file.Length() / 1024;

                    if (fileSizeInKB > 1 * 1024)
                    {
                        this.uploadedAttachment = this.CompressImage(this.uploadedAttachment);
                        // After compression, the displayed size comes from the compressed bytes,
                        // not the file.
                        fileSizeInKB = this.uploadedAttachment.Length / 1024;
                    }

                    _fileNameTextView.SetText(pickedFileName);
                    // The unit suffix is a fixed "Kb" string.
                    _fileSizeTextView.SetText($"{fileSizeInKB} Kb");
                    _fileimage.SetImageResource(Resource.Drawable.imgatc);
                    _fileuploadedLayout.SetVisible(true);
                    _clickToUploadButton.SetVisible(false);
                }
                else
                {
                    this.uploadedAttachment = null;
                    _fileuploadedLayout.SetVisible(false);
                    _clickToUploadButton.SetVisible(true);
                }
            });
        }

        private void SelectStartDateButtonClick(object sender, EventArgs e)
        {
            // Date picking is left to the view model; the fields only show dates through
            // UpdateDates.
            ViewModel?.SelectStartDateAsyncCommand?.ExecuteAsync();
        }

        private void SelectEndDateButtonClick(object sender, EventArgs e)
        {
            ViewModel?.SelectEndDateAsyncCommand?.ExecuteAsync();
        }

        private void SubmitRequestClicked(object sender, EventArgs e)
        {
            // Nothing is submitted without a LeaveRequest. Otherwise the attachment, the note text
            // (empty if the box was never opened) and the file name are copied onto it just before
            // the command runs.
            if (ViewModel?.LeaveRequest != null)
            {
                ViewModel.LeaveRequest.Attachment = (this.uploadedAttachment);
                ViewModel.LeaveRequest.Note = _addnotesTextView.Text;
                ViewModel.LeaveRequest.AttachmentName = _fileName;
                ViewModel?.SubmitRequestCommand?.ExecuteAsync();
            }
        }

        private void SetupImages()
        {
            // Both date fields start with the plain calendar icon; UpdateDates swaps it once a
            // date is set.
            ImageHelpers.SetImageResourceEx(_startDateCalendarImageView, this, Resource.Drawable.calender);
            ImageHelpers.SetImageResourceEx(_endDateCalendarImageView, this, Resource.Drawable.calender);
        }

        private void SetupLabels()
        {
            _leaveTypeTitleTextView.SetText(LocalizationHelpers.GetString("LeaveRequests_LeaveTypeTitle"));
            _startDateTextView.SetHintWhenFocused(LocalizationHelpers.GetString("LeaveRequests_StartDate"));
            _startDateTextView.SetHint(LocalizationHelpers.GetString("LeaveRequests_StartDate"));
            // InputTypes.Null blocks typing, so dates can only arrive through the view model
            // commands.
            _startDateTextView.SetInputType(InputTypes.Null);
            _endDateTextView.SetHintWhenFocused(LocalizationHelpers.GetString("LeaveRequests_EndDate"));
            _endDateTextView.SetHint(LocalizationHelpers.GetString("LeaveRequests_EndDate"));
            _endDateTextView.SetInputType(InputTypes.Null);
            _durationTextView.SetText(LocalizationHelpers.GetString("LeaveRequests_Duration"));
            _durationValueTextView.SetText("-");
            _balanceTextView.SetText(LocalizationHelpers.GetString("LeaveRequests_LeaveBalanceTitle"));
            _deleteFileButton.SetText(LocalizationHelpers.GetString("CTA_Delete"));
            _deleteFileButton.SetLeftDrawable(Resource.Drawable.removeicon);
            _noteLayoutButton.SetVisible(true);
            _addnotesTextView.SetVisible(false);
            _addnotesTextView.SetHint(LocalizationHelpers.GetString($"LeaveRequests_AddNote_Textview"));
            _submitRequestButton.SetText(LocalizationHelpers.GetString("LeaveRequests_SubmitRequest"));
            _noteLayoutButton.SetText(LocalizationHelpers.GetString("LeaveRequests_AddNote"));
            _attachmentTitleTextView.SetText(LocalizationHelpers.GetString("LeaveRequests_Attachment"));
            _clickToUploadButton.SetText(LocalizationHelpers.GetString("LeaveRequests_ClicktoUpload"));
            _fileuploadedLayout.SetVisible(false);
          
            // Each section title is two spans: a medium 14 tacao title plus a regular 10 grey
            // "(Optional)" suffix. The same optional span is reused for both titles.
            var noteTitleText = SpannableHelpers.GetFormattedText(this, Resource.Font.RoomsType_RobotoMedium, LocalizationHelpers.GetString("LeaveRequests_Note"), Resource.Color.tacao, 14, isUnderlined: false);
            var optionalText = SpannableHelpers.GetFormattedText(this, Resource.Font.RoomsType_RobotoRegular, " (" + LocalizationHelpers.GetString("Optional") + ")", Resource.Color.DisabledColor, 10, isUnderlined: false);
            var attachmentTitleText = SpannableHelpers.GetFormattedText(this, Resource.Font.RoomsType_RobotoMedium, LocalizationHelpers.GetString("LeaveRequests_Attachment"), Resource.Color.tacao, 14, isUnderlined: false);
          
            _notesTitleTextView.SetTextFormatted(SpannableHelpers.Concat(noteTitleText, optionalText));
            _attachmentTitleTextView.SetTextFormatted(SpannableHelpers.Concat(attachmentTitleText, optionalText));
        }

        private void UpdateBalance()
        {
            // The remaining balance is shown with the localized days word; a negative value such
            // as -2 turns dark grey, and zero or more stays tacao.
            var balance = GetRemainingBalance();
            var balanceText = LocalizationHelpers.GetString("MobileRecharge_BundleDetails_Days");
            _balanceValueTextView.SetText($"{balance} {balanceText}");
            var color = balance < 0 ? Resource.Color.dark_grey : Resource.Color.tacao;

            _balanceValueTextView.SetTextColor(ResourceHelpers.GetColor(this, color));
        }

        private void UpdateLeaveTypeView()
        {
            // The spinner is built only once: the first call with a view model fills the adapter
            // from LeavesBalance names (null names included), opens the dropdown through
            // PerformClick and sets the flag. Later calls do nothing.
            if (!this._isCalendarOpen)
            {
                var leaveTypes = new List<string>();
                if (ViewModel != null)
                {
                    foreach (Models.HR.LeaveManagement.LeaveBalance leaveBalance in ViewModel?.LeavesBalance)
                    {
                        leaveTypes.Add(leaveBalance.LeaveType?.Name);
                    }

                    var adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, leaveTypes);
                    adapter.SetDropDownViewResource(Resource.Layout.spinner_dropdown_item);
                    _leaveTypeSpinner.Adapter = adapter;

                    _leaveTypeSpinner.ItemSelected += LeaveTypeSpinnerItemSelected;
                    _leaveTypeSpinner.PerformClick();
                    this._isCalendarOpen = true;
                }
                
            }
        }

        private float GetRemainingBalance()
        {
            // With a selected balance and a request, the result comes from the balance's own
            // GetRemainingBalance for the request dates. With a balance but no request, the raw
            // Balance is returned; with no selected balance, 0.
            var balance = ViewModel?.SelectedLeaveBalance;
            var availableBalance = balance?.Balance ?? 0;

            if (balance != null)
            {
                var leaveRequest = ViewModel?.LeaveRequest;
                if (leaveRequest != null)
                {
                    return balance.GetRemainingBalance(leaveRequest.StartDate, leaveRequest.EndDate);
                }
            }

            return availableBalance;
        }
    }
}
