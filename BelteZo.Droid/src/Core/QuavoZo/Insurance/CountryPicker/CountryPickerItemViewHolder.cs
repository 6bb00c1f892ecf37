/*
 * Shows one country row: the name and dialling code as styled text, a flag looked up by country
 * code, and a tap that runs the select command with this row's item. The tap handler is kept in a
 * field so each rebind removes the previous one before adding a new one.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using BelteZo.Base.Commands;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Models.QuavoZo;
using System;

namespace BelteZo.Droid.Core.QuavoZo.Insurance.CountryPicker;

public class CountryPickerItemViewHolder : ViewHolderBase
{
    private readonly Context _context;

    private IAsyncCommand<CountryPickerViewListItem> _selectCountryAsyncCommand;

    private TextView _countryName;

    private AppCompatImageView _imageView;

    private ConstraintLayout _constraintLayout;

    /// <summary>
    /// Held so the handler attached in the last setup can be removed on the next one.
    /// </summary>
    private EventHandler _constraintLayoutClickHandler;

    public CountryPickerItemViewHolder(Context context, View itemView, IAsyncCommand<CountryPickerViewListItem> selectCountryAsyncCommand)
        : base(itemView)
    {
        _context = context;
        _selectCountryAsyncCommand = selectCountryAsyncCommand;
    }

    protected override void FindControls(View view)
    {
        base.FindControls(view);

        _countryName = view.FindViewById<TextView>(Resource.Id.CountryName);
        _imageView = view.FindViewById<AppCompatImageView>(Resource.Id.ImageView);
        _constraintLayout = view.FindViewById<ConstraintLayout>(Resource.Id.ConstraintLayout);
    }

    protected override void SetupControls()
    {
        base.SetupControls();

        if (Data is CountryPickerViewListItem item)
        {
            // For a country named France with IsdCode 33 this gives "France - " and "+33", which
            // become the two halves of the label.
            var titleText = item.PhoneNumberCountryData.Name + " - ";
            var isdCodeText = $"+{item.PhoneNumberCountryData.IsdCode}";

            // Each half goes through its own format string with the black colour and size 16, and
            // the two spans are then joined into one label.
            var titleWiseLabelText = SpannableHelpers.GetFormattedText(_context, Resource.String.quavozocountrypicker_item_text, titleText,
                          Resource.Color.c3black, 16, false);

            var isdWiseLabelText = SpannableHelpers.GetFormattedText(_context, Resource.String.quavozocountrypicker_description_text, isdCodeText,
                          Resource.Color.c3black, 16, false);

            _countryName.TextFormatted = SpannableHelpers.Concat(titleWiseLabelText, isdWiseLabelText);

            // With no Resources the flag is not set, so the image keeps whatever it showed before.
            if (_context.Resources is not null)
            {
                // Lower-cased code, such as "FR" becoming "fr", is the key used to find the flag
                // resource.
                var countryCode = item.PhoneNumberCountryData.Code.ToLower();

                _imageView.SetImageResource(ResourceHelpers.GetCountryFlagResourceId(_context, countryCode));
            }

            // The previous handler is detached on each setup, so a reused row holds only one handler
            // and fires the command once per tap for the current item.
            if (_constraintLayoutClickHandler is not null)
            {
                _constraintLayout.Click -= _constraintLayoutClickHandler;
            }

            // The lambda captures this setup's item, so a tap sends the item currently bound to
            // the row; with no command the tap does nothing.
            _constraintLayoutClickHandler = async (object sender, EventArgs args) =>
            {
                if (_selectCountryAsyncCommand is not null)
                {
                    await _selectCountryAsyncCommand.ExecuteAsync(item);
                }
            };
            _constraintLayout.Click += _constraintLayoutClickHandler;
        }
    }
}
