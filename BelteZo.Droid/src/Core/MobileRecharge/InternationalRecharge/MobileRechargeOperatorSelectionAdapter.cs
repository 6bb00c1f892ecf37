/*
 * RecyclerView adapter for the operator list. SetData stores the operator list and the selection
 * command, then calls NotifyDataSetChanged so the list redraws. Each new row inflates
 * item_operator and gets a MobileRechargeOperatorSelectionViewHolder carrying the command held at
 * that moment. Binding hands the operator at that position to the holder.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Models.MobileRecharge;

namespace BelteZo.Droid.Core.MobileRecharge.InternationalRecharge
{
    public class MobileRechargeOperatorSelectionAdapter : RecyclerView.Adapter
    {
        private Context _context;
        private IAsyncCommand<MobileRechargeOperator> _selectOperatorAsyncCommand;
        private IReadOnlyList<MobileRechargeOperator> _operators;

        /// <summary>
        /// A null list reports zero items, so nothing is bound before SetData.
        /// </summary>
        public override int ItemCount => _operators?.Count ?? 0;

        public MobileRechargeOperatorSelectionAdapter(Context context)
        {
            _context = context;
        }

        public MobileRechargeOperatorSelectionAdapter(
            IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Positions outside the current list are skipped, and holders not derived from
            // ViewHolderBase get no data.
            if (position < 0 || position >= ItemCount)
            {
                return;
            }

            if (holder is Base.ViewHolderBase viewHolder)
            {
                viewHolder.BindData(_operators?[position]);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater
                .From(Application.Context)?
                .Inflate(Resource.Layout.item_operator, parent, false);
            // Each holder keeps the command present when it was created; a later SetData with
            // another command only affects holders created afterwards.
            return new MobileRechargeOperatorSelectionViewHolder(_context, view, _selectOperatorAsyncCommand);
        }

        public void SetData(
            IReadOnlyList<MobileRechargeOperator> operators,
            IAsyncCommand<MobileRechargeOperator> selectOperatorAsyncCommand)
        {
            // Both fields are set before NotifyDataSetChanged, so the rebind sees the new data.
            _selectOperatorAsyncCommand = selectOperatorAsyncCommand;
            _operators = operators;
            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dropping the list on dispose makes ItemCount return zero.
                _operators = null;
            }
            base.Dispose(disposing);
        }
    }
}
