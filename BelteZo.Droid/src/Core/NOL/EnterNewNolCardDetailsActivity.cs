/*
 * Shows the form for entering a new card number: a header with the provider logo, a card image and
 * a list of input fields built from the view model's Details. The RecyclerView gets its layout
 * manager and spacing decoration in SetupControls. Its adapter is replaced by a new
 * EnterNewNolCardDetailsAdapter both in UpdateBindings and whenever Details changes. A change to
 * NolCardImageUrl reloads the card image, using a bundled drawable when the URL is blank.
 */
using Android.Content.Res;
using Android.Text;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;

using Microsoft.AppCenter.Crashes;
using BelteZo.Base.Utilities;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Core.Modules.NOL;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;

using Resource = BelteZo.Droid.Resource;

namespace BelteZo.Droid.Core.NOL
{
    [Android.App.Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class EnterNewNolCardDetailsActivity : ActivityBase<EnterNewNolCardDetailsViewModel>
    {
        #region Variables and Properties

        private NestedRecyclerView? _nolDetailRecyclerView;
        private TextView? _providerNameTextView;
        private AppCompatImageView? _providerImageView;
        private OffsetDecorator? _nolDetailsOffsetDecorator;
        private AppCompatImageView? _nolCardImageView;

        protected override int LayoutId => Resource.Layout.page_new_nol_card_details;
        protected override int StatusBarColorResourceId => Resource.Color.white;

        #endregion
        public EnterNewNolCardDetailsActivity()
        {
        }

        public EnterNewNolCardDetailsActivity(System.IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        protected override void FindControls()
        {
            base.FindControls();

            _nolDetailRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.nolDetailRecyclerView);
            _providerNameTextView = FindViewById<TextView>(Resource.Id.CategoryNameTextView);
            _providerImageView = FindViewById<AppCompatImageView>(Resource.Id.providerImageView);
            _nolCardImageView = FindViewById<AppCompatImageView>(Resource.Id.nolCardImageView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            // Setup only prepares the list; rows appear once an adapter is set from Details.
            SetupNolCardDetailsRecyclerView();
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            UpdateNolCardDetailsRecyclerView();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // A Details change refreshes both the input rows and the header, because the header
            // logo comes from the first detail.
            if (propertyName == nameof(ViewModel.Details))
            {
                UpdateNolCardDetailsRecyclerView();
                UpdateProviderInfo();
            }
            else if(propertyName == nameof(ViewModel.NolCardImageUrl))
            {
                UpdateNolCardImage();
            }
        }

        private void UpdateProviderInfo()
        {
            // With no details there is no Details[0] to read a logo from, so the header is left as
            // it was.
            if (ViewModel == null || ViewModel?.Details.Count == 0) 
                return;

            // The header text is a fixed localized string and is not taken from the details.
            _providerNameTextView?.SetText(LocalizationHelpers.GetString("Nol_Enter_Card_Number"));

            if (_providerImageView != null && !string.IsNullOrWhiteSpace(ViewModel?.Details[0].ProviderLogoUrl))
            {
                _providerImageView.SetImageResourceEx(this, ViewModel?.Details[0].ProviderLogoUrl, ImageUrlTypes.Url);
            }
        }
        private void SetupNolCardDetailsRecyclerView()
        {
            if (_nolDetailRecyclerView == null)
            {
                return;
            }

            // FocusedByDefault exists on views only from API 26, so it is set only when the
            // version helper allows it.
            if (SdkVersionHelpers.RunningAboveApi26())
            {
                _nolDetailRecyclerView.FocusedByDefault = true;
            }

            var layoutManager = new LinearLayoutManager(this);
            _nolDetailRecyclerView.SetLayoutManager(layoutManager);

            // The layout manager is replaced on every call, but the decoration is added only once
            // and kept in a field; without this guard each call would stack another offset on
            // every item.
            if (_nolDetailsOffsetDecorator != null)
            {
                return;
            }

            _nolDetailsOffsetDecorator = new OffsetDecorator(this, 3);
            _nolDetailRecyclerView.AddItemDecoration(_nolDetailsOffsetDecorator);
        }

        private void UpdateNolCardDetailsRecyclerView()
        {
            if (_nolDetailRecyclerView == null)
            {
                return;
            }

            // A new adapter is built on every call with the current Details list, so the rows are
            // recreated from the model and not updated in place.
            var moneyTransferDetailsRecyclerViewAdapter = new EnterNewNolCardDetailsAdapter(this, ViewModel?.Details);
            _nolDetailRecyclerView.SetAdapter(moneyTransferDetailsRecyclerViewAdapter);
        }

        private void UpdateNolCardImage()
        {
            // A blank URL falls back to the bundled card image instead of leaving the view as it
            // was.
            if (!string.IsNullOrWhiteSpace(ViewModel.NolCardImageUrl))
            {
                _nolCardImageView.SetImageResourceEx(this, ViewModel.NolCardImageUrl, ImageUrlTypes.Url);
            }
            else
            {
                // Set default image here
                _nolCardImageView.SetImageResourceEx(this, Resource.Drawable.white_card_iphone_xr_nol);
            }
        }
    }
}
