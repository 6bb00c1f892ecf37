/*
 * Lists lucky-draw winners in a two-column grid once the view model supplies them. FindControls
 * fetches the list, a title view and an image view. SetupControls puts a golden crown on that
 * image view and gives the list a grid layout with spacing. Each change of LuckyDrawWinnerQuavoZo
 * builds a new adapter from the winners' data and sets the title text. The screen is fixed to
 * portrait with a transparent status bar, and Cleanup drops the view references before the base
 * cleanup.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Core.Modules.QuavoZo;
using BelteZo.Droid.Core.MobileRecharge.LocalRecharge;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.QuavoZo.Enrollment
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]

    public class LuckyDrawWinnerQuavoZoActivity : BelteZo.Droid.Base.ActivityBase<LuckyDrawWinnerQuavoZoViewModel>
    {
        #region Local variables

        private RecyclerView _luckyDrawWinnersRecyclerView;
        private GridSpacingItemDecoration _luckyDrawWinnerItemDecoration;

        /// <summary>
        /// The layout manager and the spacing decoration both use this span count, so the
        /// decoration's column count matches the grid's.
        /// </summary>
        private const int AmountsGridSpanCount = 2;
        private const int AmountsGridCellSpacing = 10;
        private TextView _winnersMonthTitleTextView;
        private AppCompatImageView _goldenCrownImageView = null;

        #endregion

        #region Constructors
        #endregion

        #region Override methods and properties
        protected override int LayoutId => Resource.Layout.LuckyDrawWinnerActivity;

        protected override int StatusBarColorResourceId => Resource.Color.colorTransparent;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Runs after base creation. The null checks skip this step when the window or its
            // decor view is not available.
            if (this.Window != null && this.Window.DecorView != null)
                this.Window.DecorView.SystemUiVisibility = StatusBarVisibility.Visible;
        }

        protected override void FindControls()
        {
            base.FindControls();

            _luckyDrawWinnersRecyclerView = FindViewById<RecyclerView>(Resource.Id.ActiveQuavoZo_RecyclerView);
            _winnersMonthTitleTextView = FindViewById<TextView>(Resource.Id.ActiveDataPlanAddOn_TitleTextView);
            // The crown is shown on the view that has the back-button id in this layout.
            _goldenCrownImageView = FindViewById<AppCompatImageView>(Resource.Id.Base_BackButton);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            if (_goldenCrownImageView != null)
            {
                _goldenCrownImageView.SetImageResource(Resource.Drawable.ic_golden_crown);
            }

            SetupLuckyDrawWinnerRecyclerView();
        }

        protected override int GetToolbarLayoutId()
        {
            return Resource.Layout.ToolbarWithJustBackButtonStyle;
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            if (propertyName == nameof(ViewModel.LuckyDrawWinnerQuavoZo))
            {
                UpdateLuckyDrawWinner();
            }
        }

        private void SetupLuckyDrawWinnerRecyclerView()
        {
            if (_luckyDrawWinnersRecyclerView == null)
                return;

            var layoutManager = new GridLayoutManager(this, AmountsGridSpanCount);
            _luckyDrawWinnersRecyclerView.SetLayoutManager(layoutManager);

            // The decoration is created and added only once. Adding it again on a later setup
            // would stack a second set of offsets on the cells.
            if (_luckyDrawWinnerItemDecoration == null)
            {
                _luckyDrawWinnerItemDecoration = new GridSpacingItemDecoration(this,
                                                                              spanCount: AmountsGridSpanCount,
                                                                              spacing: AmountsGridCellSpacing,
                                                                              includeEdge: false);
                _luckyDrawWinnersRecyclerView.AddItemDecoration(_luckyDrawWinnerItemDecoration);
            }
        }

        private void UpdateLuckyDrawWinner()
        {
            // Returns early until both the list and the winners object exist.
            if (_luckyDrawWinnersRecyclerView == null || ViewModel?.LuckyDrawWinnerQuavoZo == null)
                return;

            // A new adapter is built on each change and replaces the previous one.
            var winnersAdapter = new LuckyDrawWinnersQuavoZoAdapter(this);

            // The data list can still be null even when its parent object is not. SetData receives
            // it as is.
            winnersAdapter.SetData(ViewModel?.LuckyDrawWinnerQuavoZo?.data);
            _luckyDrawWinnersRecyclerView.SetAdapter(winnersAdapter);

            if (_winnersMonthTitleTextView != null) UIHelpers.SetText(_winnersMonthTitleTextView, LocalizationHelpers.GetString("QuavoZo_LuckyDrawTitle_Winners"));
        }

        protected override void Cleanup()
        {
            // After these fields are cleared, a late property change stops at the null check in
            // UpdateLuckyDrawWinner.
            _luckyDrawWinnersRecyclerView = null;
            _winnersMonthTitleTextView = null;
            _goldenCrownImageView = null;
            base.Cleanup();
        }
        #endregion
    }
}
