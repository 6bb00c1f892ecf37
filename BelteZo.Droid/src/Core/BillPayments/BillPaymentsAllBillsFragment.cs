/*
 * Lists saved billers and an "add new bill" option in two nested lists, with a progress bar and a
 * help-video thumbnail. View model changes arrive as property names, and each change rebuilds the
 * affected list with a fresh adapter. UpdateBindings does the same for both lists at once. The
 * thumbnail shows only when the profile has a video URL and the billers list exists but is empty.
 * Tapping it runs the view model's fullscreen video command. Cleanup drops the view references,
 * after which the list helpers return early.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.BillPayments;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using AndroidX.RecyclerView.Widget;

namespace BelteZo.Droid.Core.BillPayments
{
    public class BillPaymentsAllBillsFragment : FragmentBase<BillPaymentsAllBillsViewModel>
    {
        #region Public Properties

        protected override int LayoutId => Resource.Layout.Core_BillPayments_AllBillsFragment;

        protected override bool ManualStart => true;

        #endregion

        #region Private Variables

        private AppCompatImageView _videoThumbnailImageView;
        private NestedRecyclerView _billersRecyclerView;
        private NestedRecyclerView _optionsRecyclerView;
        private ElriFen _billersProgressBar;
        private Android.Widget.LinearLayout _separatorView;
        private OffsetDecorator _offsetDecorator;

        #endregion

        #region Constructors

        public BillPaymentsAllBillsFragment()
        {

        }

        protected BillPaymentsAllBillsFragment(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #endregion

        #region Overrides

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _videoThumbnailImageView = view.FindViewById<AppCompatImageView>(Resource.Id.VideoThumbnailImageView);
            _billersRecyclerView = view.FindViewById<NestedRecyclerView>(Resource.Id.BillersRecyclerView);
            _optionsRecyclerView = view.FindViewById<NestedRecyclerView>(Resource.Id.BeneficiaryOptionsRecyclerView);
            _billersProgressBar = view.FindViewById<ElriFen>(Resource.Id.BillersProgressBar);
            _separatorView = view.FindViewById<Android.Widget.LinearLayout>(Resource.Id.SeparatorView);
        }

        public override void Cleanup()
        {
            // _separatorView and _offsetDecorator are left set here.
            _videoThumbnailImageView = null;
            _billersRecyclerView = null;
            _optionsRecyclerView = null;
            _billersProgressBar = null;

            base.Cleanup();
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            // Billers are set up before options, and this order matters for the shared
            // _offsetDecorator: the first setup that finds its list view non-null adds the
            // decorator.
            SetupBillersRecyclerView();

            SetupOptionsRecyclerView();

            // The options list is filled at once, while the billers list waits for UpdateBindings
            // or a Billers change.
            UpdateBillOptions();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // UnbindClick receives the same method group. Delegates built from one target and
            // method compare equal, so the handler is removed again.
            UIHelpers.BindClick(_videoThumbnailImageView, PlayHelpVideo);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            UIHelpers.UnbindClick(_videoThumbnailImageView, PlayHelpVideo);

            base.UnsubscribeFromViewEvents();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                // Property names are matched as literal strings, so renaming a view model property
                // also needs a change here.
                case "UserProfile":

                    UpdateVideoHelpViews();
                    break;

                case "Billers":

                    UpdateBillers();
                    UpdateVideoHelpViews();
                    break;

                case "BillOptions":

                    UpdateVideoHelpViews();
                    UpdateBillOptions();
                    break;
                // IsBusy only toggles the progress bar and the separator.
                case "IsBusy":

                    SetProgressBarVisibility();
                    break;
            }
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            // The progress state is applied before the lists are rebuilt from the current view
            // model.
            SetProgressBarVisibility();
            UpdateBillers();
            UpdateBillOptions();
        }

        #endregion

        #region Helpers

        private void SetupOptionsRecyclerView()
        {
            if (_optionsRecyclerView == null) return;

            var layoutManager = new LinearLayoutManager(Activity);
            _optionsRecyclerView.SetLayoutManager(layoutManager);

            // Once either setup has created the decorator, the other setup skips
            // AddItemDecoration, so only one of the two lists receives it.
            if (_offsetDecorator == null)
            {
                _offsetDecorator = new OffsetDecorator(Activity, 3);
                _optionsRecyclerView.AddItemDecoration(_offsetDecorator);
            }
        }

        private void SetupBillersRecyclerView()
        {
            if (_billersRecyclerView == null) return;

            var layoutManager = new LinearLayoutManager(Activity);
            _billersRecyclerView.SetLayoutManager(layoutManager);

            if (_offsetDecorator == null)
            {
                _offsetDecorator = new OffsetDecorator(Activity, 3);
                _billersRecyclerView.AddItemDecoration(_offsetDecorator);
            }
        }

        private void UpdateVideoHelpViews()
        {
            // The thumbnail is hidden first, so every early return leaves it hidden.
            UIHelpers.SetVisible(_videoThumbnailImageView, false);

            // While Billers is null, the thumbnail stays hidden even when a video URL exists.
            if (ViewModel?.Billers == null) return;

            bool videoUrlExists = !string.IsNullOrWhiteSpace(ViewModel?.UserProfile?.BillPaymentVideoURL);
            int count = ViewModel?.Billers?.Count ?? 0;

            // With a URL and 0 billers, the thumbnail is shown and loaded. The same URL with 2
            // billers hides it, and a blank URL hides it at any count.
            UIHelpers.SetVisible(_videoThumbnailImageView, videoUrlExists && count == 0);

            if (videoUrlExists && count == 0)
            {
                // Visibility depends on the video URL, but the image is loaded from the separate
                // thumbnail URL.
                ImageHelpers.SetImageResourceEx(_videoThumbnailImageView, Activity, ViewModel.UserProfile.BillPaymentVideoThumbnailURL, ImageUrlTypes.Url);
            }
        }

        private void UpdateBillers()
        {
            if (_billersRecyclerView == null) return;

            UpdateVideoHelpViews();

            // A new adapter on each call means every biller row is bound from scratch.
            var adapter = new BillPaymentsBillerAdapter(Activity);
            adapter.SetData(ViewModel?.Billers, ViewModel?.SelectBillerAsyncCommand, ViewModel?.DeleteBillerAsyncCommand);
            _billersRecyclerView.SetAdapter(adapter);
        }

        private void UpdateBillOptions()
        {
            if (_optionsRecyclerView == null) return;

            var adapter = new BillPaymentsAllBillsOptionsAdapter(Activity);
            adapter.SetData(ViewModel?.BillOptions, ViewModel?.AddBillerAsyncCommand);
            _optionsRecyclerView.SetAdapter(adapter);
        }

        private void PlayHelpVideo(object sender, EventArgs e)
        {
            PlayVideo();
        }

        private void PlayVideo()
        {
            var playVideoCommand = ViewModel?.PlayVideoFullscreenAsyncCommand;
            // Nothing runs when the command is null. The task is not awaited, and ErrorHandler is
            // passed to FireAndForgetSafeAsync.
            playVideoCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        private void SetProgressBarVisibility()
        {
            // With no view model, the screen is treated as not busy.
            bool isBusy = ViewModel?.IsBusy ?? false;

            _billersProgressBar?.Show(isBusy);

            // The separator is shown exactly when the screen is not busy.
            UIHelpers.SetVisible(_separatorView, !isBusy);
        }

        #endregion
    }
}
