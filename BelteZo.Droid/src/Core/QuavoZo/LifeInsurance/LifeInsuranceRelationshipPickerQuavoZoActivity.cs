/*
 * Portrait screen where the user picks a relationship from a vertical list and saves it. When the
 * view model's LifeInsuranceRelationshipQuavoZo changes, a new adapter is built from its Data and
 * the view model's select command, then attached. The list's height is then fixed to fit the rows
 * at 56 dp each. Changes to CanContinue re-evaluate the Save button, which is enabled only when
 * continuing is allowed and the view model is not busy.
 */
using BelteZo.Base.ErrorManagement;
using BelteZo.Core.Modules.QuavoZo;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.QuavoZo;

using Android.App;
using Android.Content.PM;
using Android.OS;

using AndroidX.RecyclerView.Widget;
using Android.Content.Res;
using Android.Views;

namespace BelteZo.Droid.Core.QuavoZo.LifeInsurance;

[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
public class LifeInsuranceRelationshipPickerQuavoZoActivity : ActivityBase<LifeInsuranceRelationshipPickerQuavoZoViewModel>
{
    private RecyclerView _nomineeRelationshipRecyclerView;

    protected override int LayoutId
        => Resource.Layout.activity_life_insurance_relationship_picker_quavozo;

    protected override int GetToolbarLayoutId()
        => Resource.Layout.toolbar_basic_title;

    protected override void FindControls()
    {
        base.FindControls();

        _nomineeRelationshipRecyclerView = FindViewById<RecyclerView>(Resource.Id.relationshipPickerRecyclerView);
    }

    protected override void SetupControls()
    {
        base.SetupControls();

        ContinueButton.SetText(LocalizationHelpers.GetString("Save"));
        // Only the layout manager is set here. The adapter is attached later, when the
        // relationship data property changes.
        SetupValuePropsRecyclerView();
    }

    protected override void OnViewModelPropertyChanged(string propertyName)
    {
        base.OnViewModelPropertyChanged(propertyName);

        switch (propertyName)
        {
            case nameof(LifeInsuranceRelationshipPickerQuavoZoViewModel.LifeInsuranceRelationshipQuavoZo):
                UpdateRelationShipDetails();
                break;

            case nameof(ViewModel.CanContinue):
                UpdateContinueButton();
                break;
        }
    }

    private void SetupValuePropsRecyclerView()
    {
        if (_nomineeRelationshipRecyclerView == null)
            return;

        var layoutManager = new LinearLayoutManager(this);
        _nomineeRelationshipRecyclerView.SetLayoutManager(layoutManager);
    }

    private void UpdateRelationShipDetails()
    {
        var lifeInsuranceRelationshipQuavoZo = ViewModel?.LifeInsuranceRelationshipQuavoZo;
        if (lifeInsuranceRelationshipQuavoZo != null)
        {
            // A fresh adapter is created on every change, so a selection made in an earlier
            // adapter is not carried over.
            var adapter = new LifeInsuranceRelationshipPickerAdapter(this);
            adapter.SetData(lifeInsuranceRelationshipQuavoZo?.Data, ViewModel?.SelectRelationshipAsyncCommand);
            _nomineeRelationshipRecyclerView.SetAdapter(adapter);
            // 56 is the row height in dp that is used to size the list.
            SetRecyclerViewHeightBasedOnItemCount(_nomineeRelationshipRecyclerView, 56, adapter.ItemCount);
        }
    }

    /// <summary>
    /// Sets the list height to itemCount rows plus top and bottom padding. Example: 56 dp at
    /// density 2.0 gives 112 px per row, so 4 rows give 448 px, plus 8 px top and 8 px bottom
    /// padding for 464 px. The int cast truncates the per-row pixels. Any exception, such as a null
    /// Context or LayoutParameters, is swallowed and the height is left as it was.
    /// </summary>
    public static void SetRecyclerViewHeightBasedOnItemCount(RecyclerView recyclerView, int itemHeightDp, int itemCount)
    {
        try
        {
            float density = recyclerView.Context.Resources.DisplayMetrics.Density;
            int itemHeightPx = (int)(itemHeightDp * density);
            int newHeight = itemHeightPx * itemCount;
            newHeight += recyclerView.PaddingTop + recyclerView.PaddingBottom;
            ViewGroup.LayoutParams layoutParams = recyclerView.LayoutParameters;
            layoutParams.Height = newHeight;
            recyclerView.LayoutParameters = layoutParams;
            recyclerView.RequestLayout();
        }
        catch
        {
        }
    }

    /// <summary>
    /// While the view model is busy, the button shows its spinner and stays disabled even if
    /// CanContinue is true.
    /// </summary>
    private void UpdateContinueButton()
    {
        var isBusy = ViewModel?.IsBusy ?? false;
        var canContinue = ViewModel?.CanContinue ?? false;

        ContinueButton?.SetEnabled((canContinue) && !isBusy);
        ContinueButton.SetIsBusy(isBusy);
    }
}
