/*
 * Renders one country row as a flag and a name, and turns a tap into a call of the selection
 * command with that row's Country. Bound data arrives as Data from ViewHolderBase; SetupControls
 * and OnItemViewClick both ignore anything that is not a CountryCellViewModel. The stored context
 * is used to look up the flag drawable by the country's Code2 value.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;

namespace BelteZo.Droid.Core.Countries
{
    public class CountryViewHolder : ViewHolderBase
    {
        private TextView _textView;
        private AppCompatImageView _imageView;
        private IAsyncCommand<Country> _itemSelectedAsyncCommand;
        private Context _context;
        private View _separatorView;
        /// <summary>
        /// The command comes from the adapter at creation time and stays with this holder until
        /// Cleanup clears it.
        /// </summary>
        public CountryViewHolder(Context context, View itemView, IAsyncCommand<Country> itemSelectedCommand) : base(itemView)
        {
            _context = context;
            _itemSelectedAsyncCommand = itemSelectedCommand;
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);
            _imageView = view.FindViewById<AppCompatImageView>(Resource.Id.img_country_flag);
            _textView = view.FindViewById<TextView>(Resource.Id.lbl_country_name);
            _separatorView = view.FindViewById<View>(Resource.Id.v_separator);
            var index = AbsoluteAdapterPosition;

            // The separator is hidden only for the bill-payment origin and only when the position
            // read at this point is 0.
            if (NavigationServiceParameters.CountrySelectionOrigin == "BillPaymentsAllBills" && index == 0)
            {
                UIHelpers.SetVisible(_separatorView, false);
            }
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            if (!(Data is CountryCellViewModel countryCellViewModel))
            {
                return;
            }

            // The row label is the cell view model's ToString result.
            UIHelpers.SetText(_textView, countryCellViewModel.ToString());

            SetImageViewResource(countryCellViewModel.Country.Code2);
        }

        protected override void ClearControls()
        {
            base.ClearControls();

            // Only the text is cleared; the flag image keeps its last drawable until a later bind
            // replaces it.
            if (_textView != null)
                UIHelpers.ClearText(_textView);
        }

        protected override void Cleanup()
        {
            _itemSelectedAsyncCommand = null;
            _textView = null;
            _imageView = null;
            _context = null;

            base.Cleanup();
        }

        protected override void OnItemViewClick()
        {
            if (!(Data is CountryCellViewModel countryCellViewModel))
            {
                return;
            }

            // The command runs with the row's Country and is not awaited; its task is passed to
            // FireAndForgetSafeAsync, and the click handler returns without waiting for it.
            _itemSelectedAsyncCommand?.ExecuteAsync(countryCellViewModel.Country).FireAndForgetSafeAsync();
        }

        private void SetImageViewResource(string countryCode)
        {
            if (_imageView == null)
                return;

            // ResourceHelpers maps the context and the country code to a drawable id, which
            // SetImageResourceEx then applies.
            var imageDrawableId = ResourceHelpers.GetCountryFlagResourceId(_context, countryCode);
            var nonNullableImageView = _imageView;
            if (nonNullableImageView != null)
                ImageHelpers.SetImageResourceEx(nonNullableImageView, _context, imageDrawableId);
        }
    }
}
