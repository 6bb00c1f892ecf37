/*
 * Binds one country row in the money transfer lists. It shows the cell's text and a flag image
 * resolved from Country.Code2. It hides the separator on the first row when the screen was opened
 * from the BillPaymentsAllBills origin. Tapping the row runs the item command with the cell's
 * Country, and Cleanup drops the references the holder keeps.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Base;
using BelteZo.Core.Modules;
using BelteZo.Models;
using BelteZo.Models.MoneyTransfer;
using static BelteZo.Droid.Helpers.UIHelpers;
using static BelteZo.Droid.Helpers.ResourceHelpers;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    public class MoneyTransferCountryViewHolder : ViewHolderBase
    {
        #region Fields

        private TextView _textView;
        private AppCompatImageView _imageView;
        private IAsyncCommand<Corridor> _itemSelectedAsyncCommand;
        private Context _context;
        private View _separatorView;

        #endregion

        #region Constructors

        public MoneyTransferCountryViewHolder(Context context, View itemView, IAsyncCommand<Corridor> itemSelectedCommand) : base(itemView)
        {
            _context = context;
            _itemSelectedAsyncCommand = itemSelectedCommand;
        }

        #endregion

        #region ViewHolderBase Implementation

        protected override void FindControls(View view)
        {
            base.FindControls(view);
            _imageView = view.FindViewById<AppCompatImageView>(Resource.Id.imageView);
            _textView = view.FindViewById<TextView>(Resource.Id.nameTextView);
            _separatorView = view.FindViewById<View>(Resource.Id.separator_view);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // AbsoluteAdapterPosition is the row's position in the whole adapter, so position 0 is
            // the first row.
            var position = AbsoluteAdapterPosition;

            // The separator is only ever hidden here; this method never sets it visible again.
            if (NavigationServiceParameters.CountrySelectionOrigin.Equals("BillPaymentsAllBills") && position == 0)
            {
                _separatorView.SetVisible(false);
            }
            if (Data is CorridorCellViewModel corridorCellViewModel)
            {
                // The label is whatever the cell view model's ToString returns.
                _textView.SetText(corridorCellViewModel.ToString());
                SetImageViewResource(corridorCellViewModel.Country?.Code2);
            }
        }

        protected override void ClearControls()
        {
            base.ClearControls();
            _textView?.ClearText();
        }

        protected override void Cleanup()
        {
            _itemSelectedAsyncCommand = null;
            _textView = null;
            _imageView = null;
            _context = null;
            base.Cleanup();
        }

        /// <summary>
        /// Rows whose Data is not a CorridorCellViewModel do nothing on click. The command is
        /// started without being awaited, and no error handler argument is passed.
        /// </summary>
        protected override void OnItemViewClick()
        {
            if (Data is CorridorCellViewModel corridorCellViewModel)
            {
                _itemSelectedAsyncCommand?.ExecuteAsync(corridorCellViewModel.Country).FireAndForgetSafeAsync();
            }
        }

        #endregion

        #region Private Methods

        private void SetImageViewResource(string countryCode)
        {
            if (_imageView == null)
            {
                return;
            }

            // The context kept from the constructor resolves the flag resource, so this runs only
            // while _context is still set, before Cleanup clears it.
            var resourceId = _context.GetCountryFlagResourceId(countryCode);

            _imageView?.SetImageResourceEx(_context, resourceId, 0, 0);
        }

        #endregion
    }
}
