/*
 * Binds one beneficiary row in a RecyclerView list to a MoneyTransferBeneficiary held in Data. The
 * base class drives the calls in turn: FindControls, SetupControls, subscribing and unsubscribing
 * view events, clearing and cleanup. A tap on the whole row and a tap on the delete button each
 * pass the row's beneficiary to an async command given to the constructor. Those commands run
 * without being awaited, so the code that builds the holder decides what selecting or deleting
 * actually does.
 */
using System;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Helpers;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Base.Utilities;

namespace BelteZo.Droid.Core.MoneyTransfer.DirectTransfer
{
    public class DirectTransferBeneficiariesViewHolder : ViewHolderBase
    {
        #region Fields

        TextView _nameTextView;
        TextView _descriptionTextView;
        ImageView _rightArrow;
        ButtonWithSpinner _deleteButton;

        /// <summary>
        /// Either command may be null: a null select command makes OnItemViewClick return early,
        /// and a null delete command makes the ?. in DeleteButtonOnClick skip the call.
        /// </summary>
        IAsyncCommand<MoneyTransferBeneficiary> _itemSelectedAsyncCommand;
        IAsyncCommand<MoneyTransferBeneficiary> _itemDeletedAsyncCommand;
        string _wizardFlow;
        Context _context;
        #endregion

        #region Constructors
        public DirectTransferBeneficiariesViewHolder(Context context, View itemView, IAsyncCommand<MoneyTransferBeneficiary> itemSelectedCommand, IAsyncCommand<MoneyTransferBeneficiary> itemDeletedCommand, string wizardFlow) : base(itemView)
        {
            _itemSelectedAsyncCommand = itemSelectedCommand;
            _itemDeletedAsyncCommand = itemDeletedCommand;
            _wizardFlow = wizardFlow;
            _context = context;
        }
        #endregion

        #region Methods
        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _nameTextView = view.FindViewById<TextView>(Resource.Id.nameTextView);
            _descriptionTextView = view.FindViewById<TextView>(Resource.Id.descriptionTextView);
            _rightArrow = view.FindViewById<ImageView>(Resource.Id.linkedAccount_rightArrow_imageView);
            _deleteButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.allBeneficiaries_deleteButton);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            // The delete icon is set again on every bind, so the button always shows it, whatever
            // row the view last held.
            _deleteButton.SetLeftDrawable(Resource.Drawable.criticalButtonIcon);

            // If Data is not a MoneyTransferBeneficiary, nothing is written, and both texts keep
            // whatever they held before.
            if (Data is MoneyTransferBeneficiary beneficiaryCellViewModel)
            {
                _nameTextView.SetText(beneficiaryCellViewModel.GetFullName());
                // A missing phone number is passed as an empty string rather than null, so the
                // description line shows blank.
                _descriptionTextView.SetText(beneficiaryCellViewModel.PhoneNumber ?? "");
            }
        }

        protected override void ClearControls()
        {
            base.ClearControls();

            // The ?. keeps this from throwing if the views were not found in the layout or were
            // already set to null by Cleanup.
            _nameTextView?.ClearText();
            _descriptionTextView?.ClearText();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // The same method group is bound here and unbound in UnsubscribeFromViewEvents, so the
            // handler removed there is exactly the one added here.
            _deleteButton.BindClick(DeleteButtonOnClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _deleteButton.UnbindClick(DeleteButtonOnClick);
            base.UnsubscribeFromViewEvents();
        }

        void DeleteButtonOnClick(object sender, System.EventArgs e)
        {
            // Data is cast directly, so this relies on the row being bound to a beneficiary. The
            // task goes to FireAndForgetSafeAsync rather than being awaited, so the click handler
            // returns at once.
            _itemDeletedAsyncCommand?.ExecuteAsync((MoneyTransferBeneficiary)Data).FireAndForgetSafeAsync();
        }

        /// <summary>
        /// Drops the select command, the context and the view references before the base cleanup
        /// runs, so the holder no longer holds on to them.
        /// </summary>
        protected override void Cleanup()
        {
            _itemSelectedAsyncCommand = null;
            _nameTextView = null;
            _descriptionTextView = null;
            _context = null;
            _rightArrow = null;
            _deleteButton = null;
            base.Cleanup();
        }

        protected override void OnItemViewClick()
        {
            if(_itemSelectedAsyncCommand == null)
            {
                return;
            }
            _itemSelectedAsyncCommand.ExecuteAsync((MoneyTransferBeneficiary)Data).FireAndForgetSafeAsync();
        }
        #endregion
    }
}
