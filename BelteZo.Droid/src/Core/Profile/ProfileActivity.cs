/*
 * Shows the signed-in user's profile screen: name, phone, email and flag from ProfileViewModel, a
 * banner for the Emirates ID status, a RecyclerView of ProfileSettings entries and the app
 * version. View references are looked up in FindControls and filled in SetupControls and
 * UpdateBindings. After that, OnViewModelPropertyChanged refreshes only the views a change
 * affects, and Cleanup sets the references to null. The settings list is driven by
 * ProfileSettingsAdapter, which gives each ProfileSettingViewHolder the view model's navigation
 * command so a tapped row runs it with its ProfileSettings value. Logout and the banner button
 * start view model commands without awaiting them and pass the view model's ErrorHandler along.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using AndroidX.AppCompat.Widget;
using Android.Content.PM;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Android.Widget;
using System.Linq;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Utilities;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.MainMenu;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Configurations;
using global::Android.Views;
using BelteZo.Base.Services.Helpers;
using BelteZo.Models.Consts;

namespace BelteZo.Droid.Core.Profile
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class ProfileActivity : ActivityBase<ProfileViewModel>
    {
        private TextView _titleTextView;
        private TextView _logoutTextView;
        private AppCompatImageView _flagImageView;
        private TextView _nameTextView;
        private TextView _phoneNumberTextView;
        private TextView _emailTextView;
        private ElriFen _userProfileProgressBar;

        private View _invalidBorderView;
        private ConstraintLayout _invalidConstraintLayout;
        private AppCompatImageView _invalidImageView;
        private TextView _invalidTitleTextView;
        private ButtonWithSpinner _invalidAlertButton;
        private LinearLayout _validLinearLayout;
        private TextView _validTitleTextView;

        private NestedRecyclerView _settingsRecyclerView;

        private TextView _appVersionTextView;

        #region Properties

        protected override int LayoutId => Resource.Layout.activity_profile;
        protected override int StatusBarColorResourceId => Resource.Color.primary;
        /// <summary>
        /// Marks the "/profile" bottom-menu entry only when the user's roles include an item with
        /// that deeplink; otherwise "/home" is marked.
        /// </summary>
        protected override string MainMenuItem => Globals.UserRoles.BottomNavigationItems.Contains(item => item.Deeplink == "/profile")
            ? "/profile"
            : "/home";

        #endregion

        #region Constructor

        public ProfileActivity()
        {
        }

        public ProfileActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Drops the view references set in FindControls, except _userProfileProgressBar, which is
        /// not cleared here.
        /// </summary>
        protected override void Cleanup()
        {
            _titleTextView = null;
            _logoutTextView = null;
            _flagImageView = null;
            _nameTextView = null;
            _phoneNumberTextView = null;
            _emailTextView = null;

            _invalidBorderView = null;
            _invalidConstraintLayout = null;
            _invalidImageView = null;
            _invalidTitleTextView = null;
            _invalidAlertButton = null;
            _validLinearLayout = null;
            _validTitleTextView = null;

            _settingsRecyclerView = null;

            _appVersionTextView = null;

            base.Cleanup();
        }

        protected override void FindControls()
        {
            base.FindControls();

            _titleTextView = FindViewById<TextView>(Resource.Id.title_text_view);
            _logoutTextView = FindViewById<TextView>(Resource.Id.logout_text_view);
            _flagImageView = FindViewById<AppCompatImageView>(Resource.Id.flag_image_view);
            _nameTextView = FindViewById<TextView>(Resource.Id.name_text_view);
            _phoneNumberTextView = FindViewById<TextView>(Resource.Id.phone_number_text_view);
            _emailTextView = FindViewById<TextView>(Resource.Id.email_text_view);

            _invalidBorderView = FindViewById<View>(Resource.Id.invalid_border_view);
            _invalidConstraintLayout = FindViewById<ConstraintLayout>(Resource.Id.invalid_constraint_layout);
            _invalidImageView = FindViewById<AppCompatImageView>(Resource.Id.invalid_image_view);
            _invalidTitleTextView = FindViewById<TextView>(Resource.Id.invalid_title_text_view);
            _invalidAlertButton = FindViewById<ButtonWithSpinner>(Resource.Id.invalid_alert_button);
            _validLinearLayout = FindViewById<LinearLayout>(Resource.Id.valid_linear_layout);
            _validTitleTextView = FindViewById<TextView>(Resource.Id.valid_title_text_view);

            _settingsRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.settings_recycler_view);

            _appVersionTextView = FindViewById<TextView>(Resource.Id.version_text_view);

            _userProfileProgressBar = FindViewById<ElriFen>(Resource.Id.user_progress_bar);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            _titleTextView.SetText(LocalizationHelpers.GetString("Profile"));
            _logoutTextView.SetText(LocalizationHelpers.GetString("LogOut"));
            // Both banners start hidden. The validating banner is then shown as the default until
            // a user profile arrives and UpdateIdentificationStatus picks the real state.
            _invalidConstraintLayout.SetVisible(false);
            _validLinearLayout.SetVisible(false);
            _invalidAlertButton.SetText(LocalizationHelpers.GetString("AddEmiratesId_Alert_Button_Text"));
            _userProfileProgressBar?.Show(false);

            UpdateValidatingEmiratesIdStatus();

            var version = VersionTracking.GetCurrentVersionFull();
            _appVersionTextView.SetText($"v{version}");
        }

        /// <summary>
        /// BindClick and UnbindClick take the same method groups, so unsubscribing matches
        /// subscribing. UnsubscribeFromViewEvents detaches them before calling base, the reverse of
        /// the order used here.
        /// </summary>
        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            _invalidAlertButton.BindClick(AlertButtonClick);
            _logoutTextView.BindClick(LogoutTextViewClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _invalidAlertButton.UnbindClick(AlertButtonClick);
            _logoutTextView.UnbindClick(LogoutTextViewClick);
            base.UnsubscribeFromViewEvents();
        }

        /// <summary>
        /// Refreshes the flag, the settings list and the busy indicator from the current view
        /// model. In this class the name, phone, email and ID banner are filled only from the
        /// UserProfile change notification.
        /// </summary>
        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            UpdateUserNationality();
            UpdateProfileSettings();
            _userProfileProgressBar?.Show(ViewModel?.IsBusy);
        }

        /// <summary>
        /// Routes each change notification to the one view update it affects. Any other property
        /// name only reaches the base handler.
        /// </summary>
        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(ProfileViewModel.UserCountryCode2):
                    UpdateUserNationality();
                    break;
                case nameof(ProfileViewModel.UserProfile):
                    UpdateUserProfile();
                    break;
                case nameof(ProfileViewModel.ProfileSettings):
                    UpdateProfileSettings();
                    break;
                case nameof(ProfileViewModel.IsBusy):
                    _userProfileProgressBar?.Show(ViewModel?.IsBusy);
                    break;
            }
        }

        /// <summary>
        /// Picks the banner from UserProfile.EmiratesIdStatus. "Valid" or "ValidUpdatable" shows
        /// the valid row, and "Validating", "Expired" and "Missing" each have their own banner. A
        /// null profile, a null status (the { } pattern does not match null) or any other value
        /// falls back to the validating banner.
        /// </summary>
        private void UpdateIdentificationStatus()
        {
            if (ViewModel?.UserProfile is null)
            {
                UpdateValidatingEmiratesIdStatus();
                return;
            }

            var emiratesIdStatus = ViewModel.UserProfile.EmiratesIdStatus;

            switch (emiratesIdStatus)
            {
                case { } value when (value.EqualsCI("Valid") || value.EqualsCI("ValidUpdatable")):
                    _validTitleTextView.SetText(LocalizationHelpers.GetString("EmiratesId_Valid"));
                    _invalidConstraintLayout.SetVisible(false);
                    _validLinearLayout.SetVisible(true);
                    break;

                case { } value when value.EqualsCI("Validating"):
                    UpdateValidatingEmiratesIdStatus();
                    break;

                case { } value when value.EqualsCI("Expired"):
                    UpdateExpiredEmiratesIdStatus();
                    break;

                case { } value when value.EqualsCI("Missing"):
                    UpdateMissingEmiratesIdStatus();
                    break;

                default:
                    UpdateValidatingEmiratesIdStatus();
                    break;
            }
        }

        /// <summary>
        /// Rebuilds every profile-derived view in one pass. The flag is refreshed here too,
        /// although it reads UserCountryCode2 rather than UserProfile.
        /// </summary>
        private void UpdateUserProfile()
        {
            UpdateName();
            UpdatePhoneNumber();
            UpdateEmail();
            UpdateIdentificationStatus();
            UpdateUserNationality();
        }

        private void UpdateUserNationality()
        {
            // The null-conditional call skips setting the image when the flag view was not found.
            var resourceId = this.GetCountryFlagResourceId(ViewModel?.UserCountryCode2);
            _flagImageView?.SetImageResourceEx(this, resourceId);
        }

        private void UpdateName()
        {
            var fullName = ViewModel?.UserProfile?.GetFullName();
            _nameTextView.SetText(fullName);
        }

        private void UpdatePhoneNumber()
        {
            // When the helper's result is null, empty or whitespace, the text view is hidden
            // rather than shown blank.
            var formattedPhoneNumber = BelteZo.Core.Helpers.StringsHelpers.FormatUserPhoneNumberForDisplay(ViewModel?.UserProfile?.PhoneNumber);
            var hasPhoneNumber = !string.IsNullOrWhiteSpace(formattedPhoneNumber);
            _phoneNumberTextView.SetVisible(hasPhoneNumber);
            _phoneNumberTextView.SetText(formattedPhoneNumber);
        }

        private void UpdateEmail()
        {
            // Uses the same visibility rule as the phone number: an email that is null or
            // whitespace hides the view.
            var email = ViewModel?.UserProfile?.Email;
            var hasEmail = !string.IsNullOrWhiteSpace(email);
            _emailTextView?.SetVisible(hasEmail);
            _emailTextView.SetText(email);
        }

        /// <summary>
        /// Builds a fresh adapter on each call so the list reflects the current ProfileSettings and
        /// command. Returns early when the recycler view was not found.
        /// </summary>
        private void UpdateProfileSettings()
        {
            if (_settingsRecyclerView is null)
            {
                return;
            }

            var adapter = new ProfileSettingsAdapter(this);
            // The adapter is attached before SetData, so the data-set-changed notice that SetData
            // raises goes to an adapter already set on the recycler view.
            _settingsRecyclerView.SetAdapter(adapter);
            adapter.SetData(ViewModel?.ProfileSettings, ViewModel?.NavigateToProfileSettingAsyncCommand);

            _settingsRecyclerView.SetLayoutManager(new LinearLayoutManager(this));
            _settingsRecyclerView.AddItemDecoration(new SimpleDividerItemDecoration(this, Resource.Drawable.divider_white, true));
        }

        /// <summary>
        /// Starts the update-ID command without awaiting it and passes the view model's
        /// ErrorHandler to FireAndForgetSafeAsync.
        /// </summary>
        private void AlertButtonClick(object sender, EventArgs e)
        {
            ViewModel?.UpdateEmiratesIdAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        /// <summary>
        /// Uses the same fire-and-forget pattern as AlertButtonClick, with the logout command.
        /// </summary>
        private void LogoutTextViewClick(object sender, EventArgs e)
        {
            ViewModel?.LogoutAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        /// <summary>
        /// The missing and expired states share the red border, warning icon and visible button;
        /// only the button caption and title text differ. The caption set here matches the one set
        /// in SetupControls.
        /// </summary>
        private void UpdateMissingEmiratesIdStatus()
        {
            _invalidConstraintLayout.SetVisible(true);
            _invalidImageView.SetImageResourceEx(this, Resource.Drawable.ic_warning);
            _invalidAlertButton.SetVisible(true);
            _invalidAlertButton.SetText(LocalizationHelpers.GetString("AddEmiratesId_Alert_Button_Text"));
            _invalidTitleTextView.SetText(LocalizationHelpers.GetString("AddEmiratesId_Alert_Text"));
            _invalidBorderView.SetBackgroundResource(Resource.Drawable.border_red);
            _validLinearLayout.SetVisible(false);
        }

        private void UpdateExpiredEmiratesIdStatus()
        {
            _invalidConstraintLayout.SetVisible(true);
            _invalidImageView.SetImageResourceEx(this, Resource.Drawable.ic_warning);
            _invalidAlertButton.SetVisible(true);
            _invalidAlertButton.SetText(LocalizationHelpers.GetString("KYC_UpdateEmiratesId"));
            _invalidTitleTextView.SetText(LocalizationHelpers.GetString("EmiratesId_Expired_Alert_Text"));
            _invalidBorderView.SetBackgroundResource(Resource.Drawable.border_red);
            _validLinearLayout.SetVisible(false);
        }

        /// <summary>
        /// The validating state hides the action button and uses an orange border and a different
        /// warning icon. It is also the default shown before any profile is known.
        /// </summary>
        private void UpdateValidatingEmiratesIdStatus()
        {
            _invalidConstraintLayout.SetVisible(true);
            _invalidImageView.SetImageResourceEx(this, Resource.Drawable.ic_warning_absolute);
            _invalidAlertButton.SetVisible(false);
            _invalidTitleTextView.SetText(LocalizationHelpers.GetString("EmiratesId_Validating_Alert_Text"));
            _invalidBorderView.SetBackgroundResource(Resource.Drawable.border_orange);
            _validLinearLayout.SetVisible(false);
        }

        #endregion
    }

    /// <summary>
    /// Supplies ProfileSettings rows to the settings RecyclerView. The list and the selection
    /// command arrive together through SetData, and the command is handed to each holder as it is
    /// created.
    /// </summary>
    public class ProfileSettingsAdapter : RecyclerView.Adapter
    {
        #region Properties

        /// <summary>
        /// A null list gives zero rows, so the adapter can be attached before SetData is called.
        /// </summary>
        public override int ItemCount => _profileSettings?.Count ?? 0;

        #endregion

        #region Fields

        private IAsyncCommand<ProfileSettings> _itemSelectedAsyncCommand;
        private IList<ProfileSettings> _profileSettings;
        private Context _context;

        #endregion

        #region Constructors

        public ProfileSettingsAdapter(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// Constructor for an existing Java peer. No context, list or command is set here.
        /// </summary>
        public ProfileSettingsAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
        #endregion

        #region Methods

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Positions outside 0 to ItemCount - 1 are ignored, and holders of another type are
            // skipped by the as-cast.
            if (position >= 0 && position < ItemCount)
                (holder as ProfileSettingViewHolder)?.BindData(_profileSettings[position]);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflated with attachToRoot false: RecyclerView adds the row view itself, while
            // parent still supplies the layout params.
            var view = LayoutInflater.From(_context)
                       ?.Inflate(Resource.Layout.cell_profile_item, parent, false);

            // Each holder keeps the command that was current when it was created. A later SetData
            // with a different command does not reach holders that already exist.
            return new ProfileSettingViewHolder(_context, view, _itemSelectedAsyncCommand);
        }

        /// <summary>
        /// Replaces both the list and the command, then reports the whole data set as changed so
        /// every shown row is bound again.
        /// </summary>
        public void SetData(IList<ProfileSettings> profileSettings, IAsyncCommand<ProfileSettings> selectItemAsyncCommand)
        {
            _profileSettings = profileSettings;
            _itemSelectedAsyncCommand = selectItemAsyncCommand;

            NotifyDataSetChanged();
        }

        /// <summary>
        /// On an explicit dispose, drops the list, command and context references before base
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _itemSelectedAsyncCommand = null;
                _profileSettings = null;
                _context = null;
            }

            base.Dispose(disposing);
        }

        #endregion
    }

    /// <summary>
    /// Row for one ProfileSettings value. It shows the caption and icon and runs the selection
    /// command with that value when the row is tapped.
    /// </summary>
    public class ProfileSettingViewHolder : ViewHolderBase
    {
        #region Fields

        private TextView _textView;
        private AppCompatImageView _imageView;
        private IAsyncCommand<ProfileSettings> _itemSelectedAsyncCommand;
        private Context _context;

        #endregion

        #region Constructors

        public ProfileSettingViewHolder(Context context, View itemView, IAsyncCommand<ProfileSettings> itemSelectedCommand) : base(itemView)
        {
            _context = context;
            _itemSelectedAsyncCommand = itemSelectedCommand;
        }

        #endregion

        #region Methods

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _imageView = view.FindViewById<AppCompatImageView>(Resource.Id._imageView);
            _textView = view.FindViewById<TextView>(Resource.Id._textView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Only a ProfileSettings payload fills the row; any other Data leaves the caption and
            // icon as they were.
            if (Data is ProfileSettings profileSettingType)
            {
                var profileSettingCaption = ProfileSettingsHelpers.GetProfileSettingCaption(profileSettingType);

                _textView.SetText(profileSettingCaption);

                SetImageViewResource(profileSettingType);
            }
        }

        /// <summary>
        /// Clears only the caption text; the icon is left as it is.
        /// </summary>
        protected override void ClearControls()
        {
            base.ClearControls();
            _textView.ClearText();
        }

        protected override void Cleanup()
        {
            _itemSelectedAsyncCommand = null;
            _textView = null;
            _imageView = null;
            _context = null;

            base.Cleanup();
        }

        protected override void OnItemViewClick()
        {
            // Data is cast straight to ProfileSettings. Unlike the activity's commands,
            // FireAndForgetSafeAsync gets no error handler here.
            _itemSelectedAsyncCommand?.ExecuteAsync((ProfileSettings)Data).FireAndForgetSafeAsync();
        }

        /// <summary>
        /// Maps each setting to its icon: MyDetails and MyDependents share one, as do AddEmail and
        /// UpdateEmail. A value not listed leaves resourceId at 0 when it is passed to
        /// SetImageResourceEx.
        /// </summary>
        private void SetImageViewResource(ProfileSettings profileSettingType)
        {
            var resourceId = 0;
            switch (profileSettingType)
            {
                case ProfileSettings.ChangePassword:
                    resourceId = Resource.Drawable.ic_profile_setting_password;
                    break;

                case ProfileSettings.ManageSubscriptions:
                    resourceId = Resource.Drawable.ic_profile_setting_notification;
                    break;

                case ProfileSettings.MyDetails:
                case ProfileSettings.MyDependents:
                    resourceId = Resource.Drawable.ic_profile_setting_details;
                    break;

                case ProfileSettings.FeesAndCharges:
                    resourceId = Resource.Drawable.ic_profile_setting_rate_network_fees;
                    break;

                case ProfileSettings.ChangeLanguage:
                    resourceId = Resource.Drawable.ic_profile_setting_language;
                    break;

                case ProfileSettings.AddressOnFile:
                    resourceId = Resource.Drawable.ic_profile_setting_address;
                    break;

                case ProfileSettings.MembershipTierDetails:
                    resourceId = Resource.Drawable.ic_profile_setting_tier_details;
                    break;

                case ProfileSettings.FaceIdTouchId:
                    resourceId = Resource.Drawable.ic_profile_setting_face_id;
                    break;

                case ProfileSettings.Nationality:
                    resourceId = Resource.Drawable.ic_profile_setting_nationality;
                    break;

                case ProfileSettings.UpdateEmiratesId:
                    resourceId = Resource.Drawable.ic_profile_setting_details_emirates_id;
                    break;

                case ProfileSettings.NetworkFeesRates:
                    resourceId = Resource.Drawable.ic_profile_setting_network_fees_rate;
                    break;

                case ProfileSettings.ActiveSessions:
                    resourceId = Resource.Drawable.ic_profile_setting_session;
                    break;

                case ProfileSettings.DeleteAccount:
                    resourceId = Resource.Drawable.ic_profile_setting_delete_account;
                    break;

                case ProfileSettings.PreferredCurrency:
                    resourceId = Resource.Drawable.ic_profile_setting_preferred_currency;
                    break;

                case ProfileSettings.DeviceInformation:
                    resourceId = Resource.Drawable.ic_profile_setting_device_information;
                    break;

                case ProfileSettings.AddEmail:
                case ProfileSettings.UpdateEmail:
                    resourceId = Resource.Drawable.ic_profile_setting_primary_email_address;
                    break;
            }

            _imageView.SetImageResourceEx(_context, resourceId);
        }

        #endregion
    }
}
