/*
 * Feeds a list of ILOEPolicyInstallment items to a RecyclerView, with one
 * ILOEOldPolicyInstallmentViewHolder row for each item. SetData replaces the whole list and
 * redraws every row, and a null list shows no rows.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Models.ILOE;

namespace BelteZo.Droid.Core.ILOE.ILOEOld
{
    internal class ILOEOldPolicyInstallmentsAdapter : RecyclerView.Adapter
    {
        private IReadOnlyList<ILOEPolicyInstallment> _installments;
        public override int ItemCount => _installments?.Count ?? 0;

        public ILOEOldPolicyInstallmentsAdapter() { }

        public ILOEOldPolicyInstallmentsAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Out-of-range positions and other holder types are skipped rather than bound.
            if (position >= 0 && position < ItemCount)
            {
                if (holder is ILOEOldPolicyInstallmentViewHolder viewHolder)
                {
                    viewHolder.BindData(_installments[position]);
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflates from Application.CurrentActivity rather than from the parent's context,
            // without attaching to parent.
            var itemView = Android.Views.LayoutInflater.From(Application.CurrentActivity)?.Inflate(Resource.Layout.item_view_ilo_e_old_policy_item, parent, false);
            return new ILOEOldPolicyInstallmentViewHolder(itemView);
        }

        public void SetData(IReadOnlyList<ILOEPolicyInstallment> installments)
        {
            _installments = installments;
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Managed disposal drops the list, so ItemCount falls to zero.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _installments = null;
            }

            base.Dispose(disposing);
        }
    }
}
