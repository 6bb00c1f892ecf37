/*
 * Feeds a RecyclerView with beneficiary option rows. SetData stores the option list and the
 * selection command, then asks the view to redraw. OnCreateViewHolder inflates one row layout and
 * hands the new BeneficiaryOptionViewHolder that command. OnBindViewHolder passes the option at a
 * position to its holder. Dispose drops the list, command and context references.
 */
using System.Collections.Generic;

using Android.Content;
using Android.Views;

using AndroidX.RecyclerView.Widget;

using BelteZo.Base.Commands;
using BelteZo.Models.MoneyTransfer;

using RV = AndroidX.RecyclerView.Widget;

namespace BelteZo.Droid.Core.MoneyTransfer
{
	public class BeneficiaryOptionsAdapter : RV.RecyclerView.Adapter
	{
		/// <summary>
		/// Passed to each holder when it is created. A holder made before a later SetData keeps the
		/// command it was built with.
		/// </summary>
		private IAsyncCommand<MoneyTransferBeneficiaryOptionType>? _itemSelectedAsyncCommand;
        private List<MoneyTransferBeneficiaryOptionType>? _options;
        private Context? _context;

        /// <summary>
        /// Zero until SetData has stored a list, and again after Dispose clears it.
        /// </summary>
        public override int ItemCount => _options?.Count ?? 0;

        public BeneficiaryOptionsAdapter(Context context)
        {
            _context = context;
        }

        public BeneficiaryOptionsAdapter(nint javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            // Required by [Register]
        }

        public override void OnBindViewHolder(RV.RecyclerView.ViewHolder holder, int position)
        {
            // Positions outside 0 to ItemCount - 1 are skipped, so binding never indexes past the
            // list. A holder of another type is skipped by the as-cast.
            if (position >= 0 && position < ItemCount)
            {
                var viewHolder = holder as BeneficiaryOptionViewHolder;
                viewHolder?.BindData(_options![position]);
            }
        }

        public override RV.RecyclerView.ViewHolder OnCreateViewHolder(Android.Views.ViewGroup parent, int viewType)
        {
            var view = LayoutInflater
                .From(_context)?
                .Inflate(Resource.Layout.beneficiary_options_item_layout, parent, false);

            return new BeneficiaryOptionViewHolder(_context!, view!, _itemSelectedAsyncCommand);
        }

        public void SetData(IReadOnlyList<MoneyTransferBeneficiaryOptionType> options,
            IAsyncCommand<MoneyTransferBeneficiaryOptionType>? selectItemAsyncCommand)
        {
            // The caller's list is stored by reference, not copied, so later changes to it show up
            // at the next bind.
            _options = (List<MoneyTransferBeneficiaryOptionType>)options;
            _itemSelectedAsyncCommand = selectItemAsyncCommand;

            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _itemSelectedAsyncCommand = null;
                _options = null;
                _context = null;
            }

            base.Dispose(disposing);
        }
    }
}
