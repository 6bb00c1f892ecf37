using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Core.Modules.MobileRecharge.InternationalCallingCards;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.Recharge;
/// <summary>
/// Represents an Android activity that allows users to select their mobile operator for international calling cards.
/// </summary>
[Activity(ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
public class InternationalCallingCardSelectOperatorActivity : ActivityBase<InternationalCallingCardSelectOperatorViewModel>
{
    // Field representing the TextView that displays the "Select Operator" label.
    private TextView? _selectOperatorTextView;
    // Field representing the NestedRecyclerView that displays the list of mobile operators.
    private NestedRecyclerView? _operatorsRecyclerView;
    // Field representing the TextView that displays the "Tips" label.
    private TextView? _tipsTextView;
    // Field representing the OffsetDecorator that adds spacing between items in the operatorsRecyclerView.
    private OffsetDecorator? _operatorsOffsetDecorator;
    // Field representing the OffsetDecorator that adds spacing between items in the tipsRecyclerView.
    private OffsetDecorator? _tipsOffsetDecorator;
    // Field representing the NestedRecyclerView that displays the list of tips.
    private NestedRecyclerView? _tipsRecyclerView;
    /// <summary>
    /// Gets the layout resource identifier for the activity.
    /// </summary>
    /// <returns>The layout resource identifier for the activity.</returns>
    protected override int LayoutId => Resource.Layout.International_Calling_Card_Select_Operator_Screen;
    /// <summary>
    /// Gets the color resource Id used for the status bar.
    /// </summary>
    /// <returns>The status bar color resource Id.</returns>
    protected override int StatusBarColorResourceId => Resource.Color.lightly_primary_color;
    /// <summary>
    /// Gets the main menu item name for Android.
    /// </summary>
    protected override string MainMenuItem => "/mobilerecharge";
    /// <summary>
    /// Initializes a new instance of the <see cref="InternationalCallingCardSelectOperatorActivity"/> class.
    /// </summary>
    public InternationalCallingCardSelectOperatorActivity()
    {
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="InternationalCallingCardSelectOperatorActivity"/> class.
    /// </summary>
    /// <param name="handle">The handle.</param>
    /// <param name="transfer">The JNI handle ownership.</param>
    public InternationalCallingCardSelectOperatorActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
    {
    }
    /// <summary>
    /// Finds the controls in the activity layout by their Id and assigns them to the corresponding fields.
    /// </summary>
    protected override void FindControls()
    {
        // The base call runs first so any views it looks up exist before this screen's own
        // lookups; each field here stays null if its id is missing from the layout, and every
        // later use checks for that.
        base.FindControls();
        _selectOperatorTextView = FindViewById<TextView>(Resource.Id.selectOperatorTextView);
        _operatorsRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.operatorsRecyclerView);
        _tipsTextView = FindViewById<TextView>(Resource.Id.tipsTextView);
        _tipsRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.tipsRecyclerView);
    }
    /// <summary>
    /// Sets up the controls in the activity.
    /// </summary>
    protected override void SetupControls()
    {
        base.SetupControls();
        // Set the text of the selectOperatorTextView to the localized value.
        _selectOperatorTextView?.SetText(LocalizationHelpers.GetString("MobileRecharge_SelectOperator"));
        // Set the text of the tipsTextView to the localized value.
        _tipsTextView?.SetText(LocalizationHelpers.GetString("InternationalCallingCard_Tips_Title"));
        // Layout managers and decorators are set up once here, while adapters are swapped in later
        // by UpdateBindings and property changes.
        SetupOperatorsRecyclerView();
        SetupTipsRecyclerView();
    }
    /// <summary>
    /// Updates the bindings for the activity.
    /// </summary>
    protected override void UpdateBindings()
    {
        base.UpdateBindings();
        // Both lists are filled at binding time and again whenever their view model property
        // changes, so the screen shows data that was already loaded before the views existed.
        UpdateOperators();
        UpdateTips();
    }
    /// <summary>
    /// Handles the change of a Data-bound property in the ViewModel.
    /// </summary>
    /// <param name="propertyName">The name of the changed property.</param>
    protected override void OnViewModelPropertyChanged(string propertyName)
    {
        base.OnViewModelPropertyChanged(propertyName);
        switch (propertyName)
        {
            // Only these two property names refresh a list; a change to any other property leaves
            // the lists as they are.
            case nameof(InternationalCallingCardSelectOperatorViewModel.Operators):
                UpdateOperators();
                break;
            case nameof(InternationalCallingCardSelectOperatorViewModel.Tips):
                UpdateTips();
                break;
        }
    }
    /// <summary>
    /// Clean-up when activity is destroyed.
    /// </summary>
    protected override void Cleanup()
    {
        // Set the view fields to null.
        _selectOperatorTextView = null;
        // The decorator fields are not reset, so a later SetupControls on the same instance keeps
        // the existing decorators instead of adding a second spacing pass.
        _operatorsRecyclerView = null;
        _tipsTextView = null;
        _tipsRecyclerView = null;
        base.Cleanup();
    }
    private void SetupOperatorsRecyclerView()
    {
        if (_operatorsRecyclerView is null)
        {
            return;
        }
        // Create a LinearLayoutManager to arrange the items vertically and set it as the LayoutManager for the operatorsRecyclerView.
        var layoutManager = new LinearLayoutManager(this);
        _operatorsRecyclerView.SetLayoutManager(layoutManager);
        // The layout manager is replaced on every call, but the decorator is added only once;
        // adding it again would double the spacing between operators.
        if (_operatorsOffsetDecorator is not null)
        {
            return;
        }
        // Create an OffsetDecorator to add spacing between items in the Operators list and add it as an ItemDecoration to the operatorsRecyclerView.
        _operatorsOffsetDecorator = new OffsetDecorator(this, 8);
        _operatorsRecyclerView.AddItemDecoration(_operatorsOffsetDecorator);
    }
    /// <summary>
    /// Each call builds a new adapter rather than reusing one, so the list is fully rebound and
    /// scroll position resets whenever Operators changes.
    /// </summary>
    private void UpdateOperators()
    {
        if (_operatorsRecyclerView is null)
        {
            return;
        }
        // Create a new instance of the MobileOperatorsAdapter with the provided context.
        var adapter = new MobileOperatorsAdapter(this);
        // Set the data for the adapter with the updated operators and selection command.
        adapter.SetData(ViewModel?.Operators, ViewModel?.SelectOperatorAsyncCommand);
        // Set the newly created adapter as the Adapter for the operatorsRecyclerView.
        _operatorsRecyclerView.SetAdapter(adapter);
    }
    private void UpdateTips()
    {
        if (_tipsRecyclerView is null)
        {
            return;
        }
        // Initialize the NumberedInstructionTipsAdapter with the current context and set the tips data.
        var adapter = new NumberedInstructionTipsAdapter(this, ViewModel?.Tips, false, string.Empty, null);
        // Set the NumberedInstructionTipsAdapter as the adapter for the tipsRecyclerView.
        _tipsRecyclerView.SetAdapter(adapter);
    }
    private void SetupTipsRecyclerView()
    {
        if (_tipsRecyclerView is null)
        {
            return;
        }
        // Create a LinearLayoutManager to arrange the items vertically and set it as the LayoutManager for the tipsRecyclerView.
        var tipsLayoutManager = new LinearLayoutManager(this);
        _tipsRecyclerView.SetLayoutManager(tipsLayoutManager);
        // This guard keeps repeated setup from stacking a second 8-unit decorator on the tips
        // list.
        if (_tipsOffsetDecorator is not null)
        {
            return;
        }
        // Create an OffsetDecorator to add spacing between items in the Tips list and add it as an ItemDecoration to the tipsRecyclerView.
        _tipsOffsetDecorator = new OffsetDecorator(this, 8);
        _tipsRecyclerView.AddItemDecoration(_tipsOffsetDecorator);
    }
}
