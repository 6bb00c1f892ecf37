/*
 * Supplies MobileOperatorViewHolder rows to a RecyclerView from a list of MobileOperator. SetData
 * sets both the list and the command that each newly created holder receives. The adapter shows
 * nothing until SetData is called, and again after it is disposed. The IntPtr constructor leaves
 * the context and the command unset.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Models;

namespace BelteZo.Droid.Core.Recharge
{
    public class MobileOperatorsAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// A null list counts as zero items, so no rows are bound before SetData.
        /// </summary>
        public override int ItemCount => _operators?.Count ?? 0;

        private IAsyncCommand<MobileOperator> _itemSelectedAsyncCommand;

        private IList<MobileOperator> _operators;
        private Context _context;

        public MobileOperatorsAdapter(Context context)
        {
            _context = context;
        }

        public MobileOperatorsAdapter(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Skips positions outside the current list, such as a stale position after the list
            // has shrunk.
            if (position >= 0 && position < ItemCount)
            {
                if (holder is MobileOperatorViewHolder mobileOperatorViewHolder)
                {
                    mobileOperatorViewHolder.BindData(_operators[position]);
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(_context)?.Inflate(Resource.Layout.mobile_operator_item, parent, false);
            // Each holder keeps the command it was given here.
            return new MobileOperatorViewHolder(_context, view, _itemSelectedAsyncCommand);
        }

        /// <summary>
        /// NotifyDataSetChanged rebinds existing holders rather than recreating them. Holders
        /// created before a later SetData therefore keep the earlier command.
        /// </summary>
        public void SetData(IList<MobileOperator> operators, IAsyncCommand<MobileOperator> selectItemAsyncCommand)
        {
            _operators = operators;
            _itemSelectedAsyncCommand = selectItemAsyncCommand;

            NotifyDataSetChanged();
        }

        /// <summary>
        /// Dropping the list, the command and the context lets them be collected even while the
        /// Java peer lives on.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _itemSelectedAsyncCommand = null;
                _operators = null;
                _context = null;
            }

            base.Dispose(disposing);
        }
    }
}
