/*
 * Lets the user pick a bill payment category from a four-column grid and change the country the
 * categories belong to. Setup gives the grid a GridLayoutManager and a spacing decoration once.
 * Each Categories change builds a new SelectCategoryAdapter whose cell size is computed from the
 * screen width, and each Country change refreshes the country code text and flag. Taps on the
 * change-country view and on a category cell go to the view model's async commands, and IsBusy
 * drives the progress indicator.
 */
using System;
using System.Text;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;

using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules.BillPayments;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Core.BillPayments;
using BelteZo.Droid.Core.MobileRecharge.LocalRecharge;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.BillPayments;

namespace BelteZo.Droid.Core.BillPayments;

[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
public class SelectCategoryActivity : ActivityBase<SelectCategoryViewModel>
{
    private TextView _titleTextView;
    private RecyclerView _categoriesRecyclerView;
    private TextView _changeCountryTextView;
    private AppCompatImageView _changeCountryImageView;
    private AppCompatImageView _selectCountryDropDownImageView;
    private View _changeCountryView;
    private ElriFen _categoryProgressBar;
    private GridSpacingItemDecoration _amountsItemDecoration;
    /// <summary>
    /// The span count and spacing feed both the grid decoration and CalculateCellSize. Changing one
    /// without the other makes the computed cells disagree with the real gaps.
    /// </summary>
    private const int AmountsGridSpanCount = 4;
    private const int AmountsGridCellSpacing = 10;

    #region Base Setup

    protected override int LayoutId
    {
        get { return Resource.Layout.activity_bill_payment_select_category; }
    }

    protected override int StatusBarColorResourceId
    {
        get { return Resource.Color.white; }
    }

    protected override string MainMenuItem
    {
        get { return "/billpayments"; }
    }

    public SelectCategoryActivity() : base()
    {
    }
    
    public SelectCategoryActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
    {
    }

    protected override void FindControls()
    {
        base.FindControls();
        _titleTextView = FindViewById<TextView>(Resource.Id.textView_title);
        _categoriesRecyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView_categories);
        _changeCountryTextView = FindViewById<TextView>(Resource.Id.textView_change_country);
        _changeCountryImageView = FindViewById<AppCompatImageView>(Resource.Id.imageView_change_country);
        _selectCountryDropDownImageView = FindViewById<AppCompatImageView>(Resource.Id.imageView_drop_down);
        _changeCountryView = FindViewById<View>(Resource.Id.view_change_country);
        _categoryProgressBar = FindViewById<ElriFen>(Resource.Id.categories_elrifen);
    }

    protected override void Cleanup()
    {
        _titleTextView = null;
        _categoriesRecyclerView = null;
        _changeCountryTextView = null;
        _changeCountryImageView = null;
        _selectCountryDropDownImageView = null;
        _changeCountryView = null;
        _categoryProgressBar = null;

        base.Cleanup();
    }

    protected override void SetupControls()
    {
        base.SetupControls();
        SetupCategoriesRecyclerView();
        _titleTextView.SetText(LocalizationHelpers.GetString("BillPayments_SelectCategory_Title"));
        _selectCountryDropDownImageView?.SetImageResourceEx(this, Resource.Drawable.ic_arrow_down);
    }

    /// <summary>
    /// Applies the current categories and country on each binding pass; later changes arrive
    /// through OnViewModelPropertyChanged.
    /// </summary>
    protected override void UpdateBindings()
    {
        base.UpdateBindings();
        UpdateCategoriesRecyclerView();
        UpdateCountry();
    }

    protected override void OnViewModelPropertyChanged(string propertyName)
    {
        base.OnViewModelPropertyChanged(propertyName);

        switch (propertyName)
        {
            case nameof(ViewModel.Categories):
                UpdateCategoriesRecyclerView();
                break;

            case nameof(ViewModel.Country):
                UpdateCountry();
                break;
            case nameof(ViewModel.IsBusy):
                SetProgressBarVisibility();
                break;
        }
    }

    protected override void SubscribeToViewEvents()
    {
        base.SubscribeToViewEvents();

        if (_changeCountryView != null)
        {
            _changeCountryView.Click += OnChangeCountryViewClick;
        }
    }

    /// <summary>
    /// Detaches the click handler before the base runs, mirroring SubscribeToViewEvents, so the
    /// handler is not attached twice when view events are subscribed again.
    /// </summary>
    protected override void UnsubscribeFromViewEvents()
    {
        if (_changeCountryView != null) 
        {
            _changeCountryView.Click -= OnChangeCountryViewClick;
        }

        base.UnsubscribeFromViewEvents();
    }


    #endregion
    #region Control Events


    private void OnChangeCountryViewClick(object sender, EventArgs e)
    {
        // The command is not awaited; the view model's ErrorHandler is passed to
        // FireAndForgetSafeAsync, so the click handler returns at once.
        ViewModel?.ChangeCountryAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
    }


    #endregion
    #region Control Event Handlers



    #endregion
    #region Control Setup



    #endregion
    #region Update Controls


    private void SetupCategoriesRecyclerView()
    {
        if (_categoriesRecyclerView == null)
        {
            return;
        }
        GridLayoutManager gridLayoutManager = new GridLayoutManager(this, AmountsGridSpanCount);


        _categoriesRecyclerView.SetLayoutManager(gridLayoutManager);
        // The decoration is added only once; adding it on every setup call would add the spacing
        // again.
        if (_amountsItemDecoration == null)
        {
            _amountsItemDecoration = new GridSpacingItemDecoration(this, AmountsGridSpanCount, AmountsGridCellSpacing, false);
            _categoriesRecyclerView.AddItemDecoration(_amountsItemDecoration);
        }
    }

    /// <summary>
    /// Derives the square cell edge in pixels. It takes the screen width, subtracts the list's left
    /// and right margins and paddings, subtracts three cell spacings for the gaps between the four
    /// columns, and divides by the span count using integer division. Example: a width of 1080,
    /// margins of 16+16, zero padding and a spacing that converts to 30 px give (1080 - 32 - 90) /
    /// 4 = 958 / 4 = 239.
    /// </summary>
    private int CalculateCellSize()
    {
        const int cellSpacingMarginMultiplier = 3;
        DisplaySize size = this.GetDisplaySize();
        int screenWidth = size.Width;
        // The cast requires the list to sit in a LinearLayout, whose layout params carry the
        // margins.
        var layoutParams = (Android.Widget.LinearLayout.LayoutParams)_categoriesRecyclerView.LayoutParameters;
        int mergeMargin = layoutParams.LeftMargin + layoutParams.RightMargin;
        int recyclerViewPadding = _categoriesRecyclerView.PaddingLeft + _categoriesRecyclerView.PaddingRight;
        int totalPadding = mergeMargin + recyclerViewPadding;
        int cellMargin = this.ConvertDpToPixelsByXdpi(AmountsGridCellSpacing);

        return (screenWidth - totalPadding - cellMargin * cellSpacingMarginMultiplier) / AmountsGridSpanCount;
    }

    private void UpdateCategoriesRecyclerView()
    {
        if (_categoriesRecyclerView == null)
        {
            return;
        }
        // The cell size is measured when the adapter is created, so each Categories change uses
        // the display size of that moment.
        SelectCategoryAdapter adapter = new SelectCategoryAdapter(this, CalculateCellSize());
        adapter.SetData(ViewModel?.Categories, ViewModel?.SelectCategoryAsyncCommand);
        _categoriesRecyclerView.SetAdapter(adapter);
    }

    private void UpdateCountry()
    {
        // When EqualsCI matches the three-letter code to "ARE", the label shows "UAE"; any other
        // country shows its Code3 as is. The flag always comes from Code2.
        if (ViewModel?.Country?.Code3.EqualsCI("ARE") == true)
        {
            _changeCountryTextView?.SetText("UAE");
        }
        else 
        {
            _changeCountryTextView?.SetText(ViewModel?.Country?.Code3);
        }

        int flagResourceId = this.GetCountryFlagResourceId(ViewModel?.Country?.Code2);
        _changeCountryImageView?.SetImageResourceEx(this, flagResourceId);
    }

    private void SetProgressBarVisibility()
    {
        // IsBusy is passed as a nullable value; a missing view model hands Show a null.
        _categoryProgressBar?.Show(ViewModel?.IsBusy);
    }

    #endregion
    #region Control Utilities



    #endregion
}
