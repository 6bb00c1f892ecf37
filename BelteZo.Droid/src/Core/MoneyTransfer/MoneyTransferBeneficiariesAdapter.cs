/*
 * Feeds a RecyclerView with saved money-transfer beneficiaries. SetData stores the list, the
 * select and delete commands and the destination type, then asks the view to redraw.
 * OnCreateViewHolder picks the row layout from that destination and builds a
 * MoneyTransferBeneficiaryViewHolder with both commands. OnBindViewHolder hands the beneficiary at
 * a position to its holder. The layout is chosen only when a holder is created, so SetData must
 * run before rows exist for its destination to take effect.
 */
using System.Collections.Generic;

using Android.Content;
using Android.Views;

using AndroidX.RecyclerView.Widget;

using BelteZo.Base.Commands;
using BelteZo.Droid.Base;
using BelteZo.Models.Consts;
using BelteZo.Models.MoneyTransfer;

using RV = AndroidX.RecyclerView.Widget;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    public class MoneyTransferBeneficiariesAdapter : RV.RecyclerView.Adapter
    {
        private IAsyncCommand<MoneyTransferBeneficiary>? _itemSelectedAsyncCommand;
        private IAsyncCommand<MoneyTransferBeneficiary>? _itemDeletedAsyncCommand;
        private IReadOnlyList<MoneyTransferBeneficiary>? _beneficiaries;
        private Context? _context;
        /// <summary>
        /// Holds the enum's default value until SetData runs. It is read only in
        /// OnCreateViewHolder.
        /// </summary>
        private MoneyTransferDestination _moneyTransferType;

        public override int ItemCount => _beneficiaries?.Count ?? 0;

        public MoneyTransferBeneficiariesAdapter(Context context)
        {
            _context = context;
        }

        public MoneyTransferBeneficiariesAdapter(nint javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            // Required by [Register]
        }

        public override void OnBindViewHolder(RV.RecyclerView.ViewHolder holder, int position)
        {
            // Out-of-range positions are ignored. Holders are bound through the ViewHolderBase
            // type, so any holder deriving from it accepts the item.
            if (position >= 0 && position < ItemCount)
            {
                var viewHolder = holder as ViewHolderBase;
                viewHolder?.BindData(_beneficiaries![position]);
            }
        }

        public override RV.RecyclerView.ViewHolder OnCreateViewHolder(Android.Views.ViewGroup parent, int viewType)
        {
            // C3ToC3 uses its own row layout; every other destination shares the default one.
            var layoutRes = _moneyTransferType == MoneyTransferDestination.C3ToC3
                ? Resource.Layout.beneficiary_direct_list_item_layout
                : Resource.Layout.beneficiary_list_item_layout;

            var view = LayoutInflater
                .From(_context)?
                .Inflate(layoutRes, parent, false);

            return new MoneyTransferBeneficiaryViewHolder(_context!, view!, _itemSelectedAsyncCommand, _itemDeletedAsyncCommand);
        }

        public void SetData(IReadOnlyList<MoneyTransferBeneficiary> beneficiaries,
            IAsyncCommand<MoneyTransferBeneficiary>? selectItemAsyncCommand,
            IAsyncCommand<MoneyTransferBeneficiary>? deleteItemAsyncCommand,
            MoneyTransferDestination moneyTransferType)
        {
            // Stored before NotifyDataSetChanged so that holders created during the redraw use the
            // new layout choice. Holders inflated earlier keep the layout they were built with.
            _moneyTransferType = moneyTransferType;
            _beneficiaries = beneficiaries;
            _itemSelectedAsyncCommand = selectItemAsyncCommand;
            _itemDeletedAsyncCommand = deleteItemAsyncCommand;

            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _itemSelectedAsyncCommand = null;
                _beneficiaries = null;
                _context = null;
                _beneficiaries = null;
            }

            base.Dispose(disposing);
        }
    }
}
