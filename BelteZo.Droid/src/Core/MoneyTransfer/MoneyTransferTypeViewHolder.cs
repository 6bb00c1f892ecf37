/*
 * Displays one row of the destination list and reports taps on it. It overrides hooks of
 * ViewHolderBase: FindControls looks up the title, arrow and icon views, SetupControls sets the
 * arrow and fills the row from Data, and OnItemViewClick runs the selection command with the row's
 * destination. Only the C3ToC3 and International destinations get an icon and title; other values
 * leave the views unchanged.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Consts;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    public class MoneyTransferTypeViewHolder : ViewHolderBase
    {
        #region Fields

        /// <summary>
        /// Supplied by the adapter at construction and shared by every row it creates.
        /// </summary>
        private IAsyncCommand<MoneyTransferDestination> _selectTypeCommand;
        private Context _context;
        private TextView _transferTypeTextView;
        private AppCompatImageView _arrowImageView, _typeImageView;

        #endregion

        #region Constructors

        public MoneyTransferTypeViewHolder(Context context,
                                           View itemView,
                                           IAsyncCommand<MoneyTransferDestination> selectTypeCommand)
            : base(itemView)
        {
            _context = context;
            _selectTypeCommand = selectTypeCommand;
        }

        #endregion

        #region Override Methods

        protected override void OnItemViewClick()
        {
            // FireAndForgetSafeAsync lets the command run without the click handler awaiting it;
            // Data is cast to the destination the row was bound with.
            _selectTypeCommand?.ExecuteAsync((MoneyTransferDestination)Data).FireAndForgetSafeAsync();
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _transferTypeTextView = view.FindViewById<TextView>(Resource.Id.moneyTransferTypeTextView);
            _arrowImageView = view.FindViewById<AppCompatImageView>(Resource.Id.arrowImageView);
            _typeImageView = view.FindViewById<AppCompatImageView>(Resource.Id.typeImageView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // The arrow is the same for every row and does not depend on Data.
            _arrowImageView?.SetBackgroundResource(Resource.Drawable.arrow);

            // Fills the icon and title from whatever Data holds when SetupControls runs.
            Setup(Data);
        }

        #endregion

        #region Methods

        private void Setup(object data)
        {
            // Data that is not a destination, including null, leaves the row untouched.
            if (data is not MoneyTransferDestination destinationTyoe)
            {
                return;
            }

            // For example, International sets the international icon and its localized title; a
            // destination with no case here keeps the previous image and text.
            switch (destinationTyoe)
            {
                case MoneyTransferDestination.C3ToC3:
                    _typeImageView.SetImageResourceEx(_context, Resource.Drawable.icon_drawer_local_money_transfer);
                    _transferTypeTextView.SetText(LocalizationHelpers.GetString("MoneyTransfer_Type_C3_Title"));
                    break;

                case MoneyTransferDestination.International:
                    _typeImageView.SetImageResourceEx(_context, Resource.Drawable.icon_drawer_international_money_transfer);
                    _transferTypeTextView.SetText(LocalizationHelpers.GetString("MoneyTransfer_Type_International_Title"));
                    break;
            }
        }

        #endregion
    }
}
