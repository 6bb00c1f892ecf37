/*
 * Shows money transfer methods as tappable rows in a RecyclerView. The adapter gets its context,
 * list and two async commands through SetData, which redraws every row. OnCreateViewHolder
 * inflates a row and gives each holder those commands. OnBindViewHolder passes the item at that
 * position to the holder. The holder's SetupControls clears the row's text and calls Setup, which
 * fills in the title, description, tag label and icon according to the method's type. Tapping the
 * row runs the select command, and the pickup-locations button runs the navigation command.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Droid.Base;
using BelteZo.Models.MoneyTransfer;
using Android.Runtime;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.AppCompat.Widget;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    /// <summary>
    /// One row of the method list. It holds references to its child views, the activity context
    /// used for resources and images, and the two commands it runs on taps.
    /// </summary>
    public class MoneyTransferMethodViewHolder : ViewHolderBase
    {
        private TextView _transferMethodTextView;
        private TextView _pickupDetailsTextView;
        private TextView _bankBranchTextView;
        private ButtonWithSpinner _pickupLocationsButton;
        private TextView _freeTransferTextView;
        private AppCompatImageView _methodimageView;
        private AppCompatImageView _arrowImageView;
        private readonly Context _context;
        private IAsyncCommand<MoneyTransferCorridorMethod> _selectMethodCommand;
        private IAsyncCommand<MoneyTransferCorridorMethod> _navigateToPickUpLocation;

        /// <summary>
        /// The commands are only stored here and may be null. Both click handlers check them before
        /// running.
        /// </summary>
        public MoneyTransferMethodViewHolder(Context context, View itemView, IList<MoneyTransferCorridorMethod> methods,
            IAsyncCommand<MoneyTransferCorridorMethod> selectMethodCommand, IAsyncCommand<MoneyTransferCorridorMethod> navigateToPickUpLocation) : base(itemView)
        {
            _context = context;
            _selectMethodCommand = selectMethodCommand;
            _navigateToPickUpLocation = navigateToPickUpLocation;
        }

        #region View Events

        protected override void FindControls(View view)
        {
            base.FindControls(view);
            _methodimageView = view.FindViewById<AppCompatImageView>(Resource.Id.method_imageview);
            _transferMethodTextView = view.FindViewById<TextView>(Resource.Id.method_textview);
            _pickupDetailsTextView = view.FindViewById<TextView>(Resource.Id.pickup_details_textview);
            _bankBranchTextView = view.FindViewById<TextView>(Resource.Id.bank_branch_textview);
            _pickupLocationsButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.pickup_locations_textview);
            _arrowImageView = view.FindViewById<AppCompatImageView>(Resource.Id.arrow_imageview);
            _freeTransferTextView = view.FindViewById<TextView>(Resource.Id.free_transfer_tag_textview);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            // The same method group is unbound in UnsubscribeFromViewEvents, so a
            // subscribe/unsubscribe cycle leaves no extra handler on a recycled row.
            _pickupLocationsButton.BindClick(PickupLocationsButtonOnClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            base.UnsubscribeFromViewEvents();
            _pickupLocationsButton.UnbindClick(PickupLocationsButtonOnClick);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            // clear
            UIHelpers.ClearText(_transferMethodTextView);
            UIHelpers.ClearText(_pickupDetailsTextView);
            UIHelpers.ClearText(_bankBranchTextView);
            UIHelpers.ClearText(_pickupLocationsButton);
            UIHelpers.ClearText(_freeTransferTextView);

            // set up
            Setup(Data);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Picks the row icon by a case-insensitive type match. Bank transfer always uses the
        /// bundled bank drawable. Cash pickup and wallet use the provider logo URL when it is not
        /// blank, and fall back to bundled drawables otherwise. A blank or unrecognised type
        /// returns without touching the image, so the view keeps whatever it already shows.
        /// </summary>
        private void SetupImageViewByMoneyTransferType(string type, string providerLogoUrl)
        {

            if (string.IsNullOrWhiteSpace(type))
                return;

            if (type.EqualsCI("BANKTRANSFER"))
            {
                _methodimageView?.SetImageResourceEx(_context, Resource.Drawable.ic_bank_building, 0, 0);
            }
            else if (type.EqualsCI("CASHPICKUP"))
            {
                if (!string.IsNullOrWhiteSpace(providerLogoUrl))
                {
                    _methodimageView.SetImageResourceEx(_context, providerLogoUrl, ImageUrlTypes.Url, 0, 0);
                }
                else
                {
                    _methodimageView?.SetImageResourceEx(_context, Resource.Drawable.ic_cash_in_office, 0, 0);
                }
            }
            else if (type.EqualsCI("WALLET"))
            {
                if (!string.IsNullOrWhiteSpace(providerLogoUrl))
                {
                    _methodimageView.SetImageResourceEx(_context, providerLogoUrl, ImageUrlTypes.Url, 0, 0);
                }
                else
                {
                    _methodimageView?.SetImageResourceEx(_context, Resource.Drawable.mmdd_ic_deposit_account, 0, 0);
                }
            }

        }

        /// <summary>
        /// Releases the holder's view references and the select command before the base cleanup
        /// runs.
        /// </summary>
        protected override void Cleanup()
        {
            _selectMethodCommand = null;
            _methodimageView = null;
            _transferMethodTextView = null;
            _pickupDetailsTextView = null;
            _bankBranchTextView = null;
            _pickupLocationsButton = null;
            _freeTransferTextView = null;
            base.Cleanup();
        }

        #endregion

        #region Events

        /// <summary>
        /// Runs the select command only when the bound data really is a corridor method and a
        /// command was supplied. It is fire-and-forget, so the click handler returns immediately
        /// while the command runs.
        /// </summary>
        protected override void OnItemViewClick()
        {
            if (Data is MoneyTransferCorridorMethod data && _selectMethodCommand != null)
                TaskUtilities.FireAndForgetSafeAsync(_selectMethodCommand.ExecuteAsync(data));
        }

        private void PickupLocationsButtonOnClick(object sender, EventArgs e)
        {
            if (_navigateToPickUpLocation == null)
                return;
            // The cast assumes the row was bound to a MoneyTransferCorridorMethod, which
            // OnBindViewHolder does for every row.
            TaskUtilities.FireAndForgetSafeAsync(_navigateToPickUpLocation.ExecuteAsync((MoneyTransferCorridorMethod)Data));
        }

        /// <summary>
        /// Resets the pickup button, branch text, tag and pickup details first. Holders are reused
        /// for other positions, so values left from a previous item would otherwise remain on
        /// screen.
        /// </summary>
        private void Setup(object data)
        {
            UIHelpers.ClearText(_pickupLocationsButton);
            UIHelpers.ClearText(_bankBranchTextView);
            UIHelpers.SetVisible(_freeTransferTextView, false);
            UIHelpers.SetVisible(_pickupDetailsTextView, false);

            if (data is MoneyTransferCorridorMethod method)
            {
                UIHelpers.SetVisible(_pickupLocationsButton, false);
                UIHelpers.SetText(_transferMethodTextView, method.Title);

                // The tag is visible only when the method has a non-blank tag label. A null Tag or
                // a null Label counts as blank.
                UIHelpers.SetVisible(_freeTransferTextView, string.IsNullOrWhiteSpace(method?.Tag?.Label).Equals(false));

                // With no tag shown, the title gets a fixed top margin. GetDimension returns
                // pixels, so at a density of 3, space_10dp gives 30.0, and Convert.ToInt32 turns
                // that into 30.
                if (_freeTransferTextView.Visibility != ViewStates.Visible)
                {
                    var marginTop = _context.Resources.GetDimension(Resource.Dimension.space_10dp);
                    var layoutParams = (ConstraintLayout.LayoutParams)_transferMethodTextView.LayoutParameters;
                    layoutParams.SetMargins(0, System.Convert.ToInt32(marginTop), 0, 0);
                    _transferMethodTextView.LayoutParameters = layoutParams;
                }
                else
                    UIHelpers.SetText(_freeTransferTextView, method?.Tag?.Label);

                // Cash pickup and bank transfer show the title and put the description in the
                // branch line. Wallet replaces the title with the provider name, or an empty
                // string when there are no provider details.
                if (method.MoneyTransferMethodType.EqualsCI("CASHPICKUP"))
                {
                    UIHelpers.SetText(_transferMethodTextView, method.Title);
                    UIHelpers.SetText(_bankBranchTextView, method.Description);
                }
                else if (method.MoneyTransferMethodType.EqualsCI("BANKTRANSFER"))
                {
                    UIHelpers.SetText(_transferMethodTextView, method.Title);
                    UIHelpers.SetText(_bankBranchTextView, method.Description);
                    var cLayoutParams = _transferMethodTextView.LayoutParameters as ConstraintLayout.LayoutParams;
                    cLayoutParams.BottomToBottom = 20;
                    // Changing constraint fields on the existing LayoutParams does not re-measure
                    // the view by itself, so a layout pass is requested.
                    _transferMethodTextView.RequestLayout();
                }
                else if (method.MoneyTransferMethodType.EqualsCI("WALLET"))
                {
                    UIHelpers.SetText(_transferMethodTextView, method?.ProviderDetails?.ProviderName ?? string.Empty);
                    var cLayoutParams = _transferMethodTextView.LayoutParameters as ConstraintLayout.LayoutParams;
                    cLayoutParams.BottomToBottom = 0;
                    _transferMethodTextView.RequestLayout();
                }

                // Missing provider details arrive as an empty string, which sends cash pickup and
                // wallet to their bundled fallback icons.
                SetupImageViewByMoneyTransferType(method?.MoneyTransferMethodType, method?.ProviderDetails?.ProviderLogoUrl ?? string.Empty);

                _arrowImageView?.SetBackgroundResource(Resource.Drawable.ic_right_grey_chevron);
            }
        }

        #endregion
    }

    /// <summary>
    /// Feeds the method list to a RecyclerView. It has no data, and a count of zero, until SetData
    /// is called.
    /// </summary>
    public class MoneyTransferMethodAdapter : RecyclerView.Adapter
    {
        #region Fields

        private IAsyncCommand<MoneyTransferCorridorMethod> _itemSelectedAsyncCommand;
        private IAsyncCommand<MoneyTransferCorridorMethod> _navigateToPickUpLocation;
        private Context _context;
        private IList<MoneyTransferCorridorMethod> _methods;
        #endregion
        #region Ctor Dispose

        public MoneyTransferMethodAdapter()
        {
        }

        public MoneyTransferMethodAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference,
            transfer)
        {
        }

        #endregion
        #region Properties

        /// <summary>
        /// A null list means zero rows, so binding never indexes into a missing list.
        /// </summary>
        public override int ItemCount => _methods?.Count ?? 0;

        #endregion

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Only holders of the method type get data. Any other holder is left untouched.
            if (holder is MoneyTransferMethodViewHolder viewHolder)
                viewHolder.BindData(_methods[position]);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflating with attachToRoot false lets the RecyclerView attach the row itself.
            var view = LayoutInflater.From(_context)?.Inflate(Resource.Layout.item_money_transfer_method, parent, false);
            // Each holder keeps the commands present when it was created. A later SetData call
            // changes the list but not the commands held by existing holders.
            return new MoneyTransferMethodViewHolder(_context, view, _methods, _itemSelectedAsyncCommand, _navigateToPickUpLocation);
        }

        /// <summary>
        /// Replaces the context, list and commands together, then notifies the view so that every
        /// visible row is rebound against the new list.
        /// </summary>
        public void SetData(Context context, IList<MoneyTransferCorridorMethod> methods,
            IAsyncCommand<MoneyTransferCorridorMethod> selectItemAsyncCommand, IAsyncCommand<MoneyTransferCorridorMethod> navigateToPickUpLocation)
        {
            _context = context;
            _methods = methods;
            _itemSelectedAsyncCommand = selectItemAsyncCommand;
            _navigateToPickUpLocation = navigateToPickUpLocation;
            NotifyDataSetChanged();
        }

        /// <summary>
        /// On an explicit dispose, drops the select command and context before the Java peer is
        /// released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _itemSelectedAsyncCommand = null;
                _context = null;
            }

            base.Dispose(disposing);
        }
    }
}
