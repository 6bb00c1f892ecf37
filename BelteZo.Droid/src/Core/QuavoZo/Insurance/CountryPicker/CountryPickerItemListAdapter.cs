/*
 * Supplies the country picker list with two kinds of rows, header rows and country rows, chosen by
 * each item's ViewType. SetData stores the item list and the select command together and refreshes
 * the whole list. Each view holder receives the command when it is created. ItemCount is zero
 * until data is set.
 */
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Droid.Base;
using BelteZo.Models.QuavoZo;
using System.Collections.Generic;

namespace BelteZo.Droid.Core.QuavoZo.Insurance.CountryPicker;

public class CountryPickerItemListAdapter : RecyclerView.Adapter
{
    private readonly Context _context;

    private IReadOnlyList<CountryPickerViewListItem> _listOfItems;

    /// <summary>
    /// Handed to each holder in its constructor, so holders created before a later SetData keep the
    /// command they were built with.
    /// </summary>
    private IAsyncCommand<CountryPickerViewListItem> _selectCountryAsyncCommand;

    /// <summary>
    /// A null list counts as empty.
    /// </summary>
    public override int ItemCount => _listOfItems?.Count ?? 0;

    public CountryPickerItemListAdapter(Context context)
    {
        _context = context;
    }

    /// <summary>
    /// Constructor the Android runtime uses to wrap an existing Java object; _context stays null on
    /// this path.
    /// </summary>
    public CountryPickerItemListAdapter(nint javaReference, Android.Runtime.JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public override int GetItemViewType(int position)
    {
        var item = _listOfItems[position];
        // The enum value becomes the view type that OnCreateViewHolder compares against Header.
        return (int)item.ViewType;
    }

    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
        // Out-of-range positions bind nothing, and a holder that is not a ViewHolderBase is
        // skipped.
        if (position >= 0 && position < ItemCount)
        {
            (holder as ViewHolderBase)?.BindData(_listOfItems?[position]);
        }
    }

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
        // Header gets the title layout; any other view type falls through to a country row.
        if (viewType == (int)CountryPickerViewType.Header)
        {
            var cardView = LayoutInflater.From(_context)
                                        ?.Inflate(Resource.Layout.con3_paypluscountrypicker_item_title, parent, false);

            return new CountryPickerItemTitleViewHolder(cardView, _selectCountryAsyncCommand);
        }

        // attachToRoot is false because RecyclerView attaches the row itself; the parent only
        // supplies layout parameters.
        var itemView = LayoutInflater.From(_context)
                                        ?.Inflate(Resource.Layout.con3_paypluscountrypicker_item, parent, false);

        return new CountryPickerItemViewHolder(_context, itemView, _selectCountryAsyncCommand);
    }

    public void SetData(IReadOnlyList<CountryPickerViewListItem> listOfItems, IAsyncCommand<CountryPickerViewListItem> selectCountryAsyncCommand)
    {
        _listOfItems = listOfItems;
        _selectCountryAsyncCommand = selectCountryAsyncCommand;
        // Rebinds every visible row rather than signalling individual item changes.
        NotifyDataSetChanged();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Drops the list reference when disposing managed state; the base dispose still runs
            // in both cases.
            _listOfItems = null;
        }

        base.Dispose(disposing);
    }
}
