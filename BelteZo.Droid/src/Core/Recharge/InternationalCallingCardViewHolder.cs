using Android.Views;
using Android.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Core.Helpers;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Api.Products;

namespace BelteZo.Droid.Core.Recharge;
/// <summary>
/// Represents a custom view holder for the international calling cards recycler view.
/// </summary>
public class InternationalCallingCardViewHolder : ViewHolderBase
{
    // Field representing the TextView used to display the name of the international calling card.
    private TextView? _nameTextView;
    // Field representing the TextView used to display the description of the international calling card.
    private TextView? _descriptionTextView;
    // Field representing the asynchronous command Invoked when the view holder is selected by the user.
    private IAsyncCommand<MobileRechargeProduct>? _itemSelectedAsyncCommand;
    /// <summary>
    /// Initializes a new instance of the <see cref="InternationalCallingCardViewHolder"/> class.
    /// </summary>
    /// <param name="itemView">The root view.</param>
    /// <param name="itemSelectedCommand">The command invoked whenever the card is clicked.</param>
    public InternationalCallingCardViewHolder(View itemView, IAsyncCommand<MobileRechargeProduct>? itemSelectedCommand) : base(itemView)
    {
        // The command may be null, in which case clicking a card does nothing.
        _itemSelectedAsyncCommand = itemSelectedCommand;
    }
    /// <summary>
    /// Finds and assigns child views for later use.
    /// </summary>
    /// <param name="view">The root view.</param>
    protected override void FindControls(View view)
    {
        base.FindControls(view);
        _nameTextView = view.FindViewById<TextView>(Resource.Id.nameTextView);
        _descriptionTextView = view.FindViewById<TextView>(Resource.Id.descriptionTextView);
    }
    /// <summary>
    /// Binds controls with their corresponding data source and/or attaches events.
    /// </summary>
    protected override void SetupControls()
    {
        base.SetupControls();
        // Text is set only when the bound data is a product; any other data leaves the previous
        // text in place.
        if (Data is MobileRechargeProduct card)
        {
            _nameTextView?.SetText(card.DisplayName?.Trim());
            // The description is the localized validity label followed directly by the validity
            // period formatted in days, with no separator added here.
            _descriptionTextView?.SetText(LocalizationHelpers.GetString("MobileRecharge_BundleDetails_Validity") + StringsHelpers.GetFormattedValidityInDays(card.ValidityPeriodIso));
        }
    }
    /// <summary>
    /// Clears controls with their corresponding data source and/or attaches events.
    /// </summary>
    protected override void ClearControls()
    {
        base.ClearControls();
        // Both texts are cleared so a recycled holder never shows the previous card while it waits
        // to be rebound.
        _nameTextView.ClearText();
        _descriptionTextView.ClearText();
    }
    /// <summary>
    /// Performs necessary cleanup operations.
    /// </summary>
    protected override void Cleanup()
    {
        // Set the _itemSelectedAsyncCommand and the control fields to null to release resources.
        _itemSelectedAsyncCommand = null;
        _nameTextView = null;
        _descriptionTextView = null;
        base.Cleanup();
    }
    /// <summary>
    /// Invoked when the item view is clicked.
    /// </summary>
    protected override void OnItemViewClick()
    {
        // Execute the item selected command with the current data.
        _itemSelectedAsyncCommand?.ExecuteAsync((MobileRechargeProduct)Data!).FireAndForgetSafeAsync();
    }
}
