/*
 * Hosts the money-transfer screen as a two-page view pager, beneficiaries and transfer status,
 * with a tab layout kept in step through TabSelected. On every resume it reads a requested tab
 * index from static navigation parameters, selects that tab, and resets the value to -1 so each
 * request applies only once. The toolbar help icon opens the video help page only when
 * IsMTStoriesEnabled is set. Activity results are handed to the page that is currently shown.
 * Event unsubscription and cleanup run in the reverse order of setup, with the base class last.
 */
using System;
using Android.App;
using Android.Content;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using Android.Views;
using Android.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Controls.ViewPagers;
using BelteZo.Droid.Helpers;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class MoneyTransferMainActivity : ActivityBase<MoneyTransferMainViewModel>, IC3ViewPagerTabLayoutListener
    {
        private FragmentViewPager _fragmentViewPager;
        private C3ViewPagerTabLayout _tabLayout;
        private TextView _titleTextView;
        private AppCompatImageView _questionImageView;

        protected override int LayoutId => Resource.Layout.activity_base_with_viewpager;

        protected override int GetToolbarLayoutId() => Resource.Layout.view_base_toolbar;

        protected override int StatusBarColorResourceId => Resource.Color.c3_status_bar;

        protected override string MainMenuItem => "/moneytransfer";

        public MoneyTransferMainActivity()
        {
        }

        public MoneyTransferMainActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        /// <summary>
        /// The tab layout listener calls this when a tab is chosen. The pager then scrolls to the
        /// matching page with animation.
        /// </summary>
        public void TabSelected(int tabIndex)
        {
            _fragmentViewPager?.SetCurrentItem(tabIndex, true);
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // The view model decides whether the tab strip is shown at all.
            if (propertyName == nameof(ViewModel.ShowTabLayout))
            {
                _tabLayout.SetVisible(ViewModel.ShowTabLayout);
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            SelectTabFromNavigationParameters();
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            _titleTextView.SetText(ViewModel?.Title);
        }

        protected override void FindControls()
        {
            base.FindControls();

            _titleTextView = FindViewById<TextView>(Resource.Id.main_toolbar_title);
            _fragmentViewPager = FindViewById<FragmentViewPager>(Resource.Id.viewPager);
            _tabLayout = FindViewById<C3ViewPagerTabLayout>(Resource.Id.viewPagerTabLayout);
            _questionImageView = FindViewById<AppCompatImageView>(Resource.Id.main_toolbar_imageButton_right);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            SetupViewPager();

            SetupQuestionImageView();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            _fragmentViewPager?.SubscribeToViewEvents();

            _tabLayout?.SubscribeToViewEvents();
            _tabLayout?.AddListener(this);

            _questionImageView.BindClick(OnHelpImageViewClicked);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            // Listeners are removed in the reverse order of SubscribeToViewEvents, and the base
            // class runs last.
            _tabLayout?.UnsubscribeFromViewEvents();
            _tabLayout?.RemoveListener(this);

            _fragmentViewPager?.UnsubscribeFromViewEvents();

            _questionImageView.UnbindClick(OnHelpImageViewClicked);

            base.UnsubscribeFromViewEvents();
        }

        protected override void Cleanup()
        {
            // Each control releases its own resources before its reference is dropped.
            _tabLayout?.Cleanup();
            _tabLayout = null;

            _fragmentViewPager?.Cleanup();
            _fragmentViewPager = null;
            _titleTextView = null;

            base.Cleanup();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Only the page currently shown receives the result. The result code is cast to int to
            // match the fragment overload.
            if (_fragmentViewPager?.Adapter is FragmentViewPagerAdapter { } adapter)
            {
                var fragment = adapter.GetItem(_fragmentViewPager.CurrentItem);
                fragment.OnActivityResult(requestCode, (int)resultCode, data);
            }
        }

        private void SetupViewPager()
        {
            // The array order fixes the page indexes: 0 is beneficiaries and 1 is history. The tab
            // labels below follow the same order, and the cast to C3ViewPagerTabs in
            // SelectTabFromNavigationParameters relies on that match.
            _fragmentViewPager?.Setup(null,
                new FragmentBase[]
                {
                    new MoneyTransferBeneficiariesFragment(),
                    new MoneyTransferHistoryFragment()
                },
                null,
                Resource.Font.font_regular,
                Resource.Color.c3_cool_gray,
                Resource.Drawable.c3_check_active,
                Resource.Font.font_semibold,
                Resource.Color.c3_deep_space_blue,
                Resource.Drawable.separator_horizontal_light_blue_cerulean,
                Resource.Layout.fragment_viewpager,
                false
            );

            _tabLayout?.Setup(LocalizationHelpers.GetString("MyBeneficiaries"),
                LocalizationHelpers.GetString("TransferStatus"),
                Resource.Font.font_regular,
                Resource.Color.c3_cool_gray,
                Resource.Drawable.c3_check_active,
                Resource.Font.font_semibold,
                Resource.Color.c3_deep_space_blue,
                Resource.Drawable.separator_horizontal_light_blue_cerulean);
        }

        private void SelectTabFromNavigationParameters()
        {
            var selectedTopTab = NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab;

            // -1 means no tab was requested, so the screen keeps the page it is already showing
            // (the first tab, beneficiaries, when nothing has been shown yet).
            if (selectedTopTab == -1)
            {
                selectedTopTab = _fragmentViewPager?.CurrentItem ?? 0;
            }

            // The tab strip and the pager are both moved, since selecting a tab here is not
            // assumed to notify the listener. The parameter is then reset so that returning from
            // another screen keeps the current page.
            _tabLayout?.SelectTab((C3ViewPagerTabs)selectedTopTab);
            TabSelected(selectedTopTab);
            NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = -1;
        }

        private void SetupQuestionImageView()
        {
            // The icon is only resized and animated when stories are enabled. Otherwise it keeps
            // its default layout.
            if (_questionImageView == null || _questionImageView.LayoutParameters == null ||
                !NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled)
            {
                return;
            }

            _questionImageView.LayoutParameters.Height = (int)Resources.GetDimension(Resource.Dimension.standard_spacing_main);
            _questionImageView.LayoutParameters.Width = (int)Resources.GetDimension(Resource.Dimension.standard_spacing_1sp);
            _questionImageView.LoadGIF(this, Resource.Drawable.ic_question_mark);

            if (_titleTextView == null || _titleTextView.LayoutParameters == null)
            {
                return;
            }

            // The title is given the same height as the icon and centred vertically so that the
            // two line up in the toolbar.
            _titleTextView.LayoutParameters.Height = (int)Resources.GetDimension(Resource.Dimension.standard_spacing_main);
            _titleTextView.Gravity = GravityFlags.CenterVertical;
        }

        private void OnHelpImageViewClicked(object sender, EventArgs e)
        {
            if (ViewModel == null || !NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled)
            {
                return;
            }

            // This source string is passed to the help-page command to identify where the request
            // came from.
            var source = "AddBeneficiary_Main_Help";

            ViewModel.NavigateToVideoHelpPageAsyncCommand.ExecuteAsync(source)
                .FireAndForgetSafeAsync(ViewModel.ErrorHandler);
        }
    }
}
