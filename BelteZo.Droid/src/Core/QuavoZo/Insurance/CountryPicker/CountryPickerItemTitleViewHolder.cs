/*
 * Shows a header row in the country picker by filling its title text from the bound item during
 * SetupControls.
 */
using Android.Views;
using Android.Widget;
using BelteZo.Base.Commands;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Models.QuavoZo;

namespace BelteZo.Droid.Core.QuavoZo.Insurance.CountryPicker;

public class CountryPickerItemTitleViewHolder : ViewHolderBase
{
    private IAsyncCommand<CountryPickerViewListItem> _selectCountryAsyncCommand;

    private TextView _titleTextView;

    public CountryPickerItemTitleViewHolder(View itemView, IAsyncCommand<CountryPickerViewListItem> selectCountryAsyncCommand) 
        : base(itemView)
    {
        _selectCountryAsyncCommand = selectCountryAsyncCommand;
    }

    protected override void FindControls(View view)
    {
        base.FindControls(view);

        // The title view comes from the row layout passed in by the adapter.
        _titleTextView = view.FindViewById<TextView>(Resource.Id.TitleTextView);
    }

    protected override void SetupControls()
    {
        base.SetupControls();

        // Only a CountryPickerViewListItem sets the text; other data leaves whatever text the row
        // already had.
        if (Data is CountryPickerViewListItem item)
        {
            _titleTextView.SetText(item.Title);
        }
    }
}
