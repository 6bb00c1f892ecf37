/*
 * Lists recharge methods, given as plain strings, in a RecyclerView and gives each row the async
 * command to run when that method is selected. SetData stores the list and the command together
 * and rebinds all rows. Each holder keeps the command that was current when it was created, so
 * SetData has to run before the adapter is attached.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.Recharge
{
    public class MobileRechargeMethodsAdapter : RecyclerView.Adapter
    {
        IAsyncCommand<string> _itemSelectedAsyncCommand;
        IReadOnlyList<string> _rechargeOptions;
        Context _context;

        /// <summary>
        /// A null list, as before SetData or after Dispose, reports zero rows.
        /// </summary>
        public override int ItemCount { get => _rechargeOptions?.Count ?? 0; }

        public MobileRechargeMethodsAdapter(Context context)
        {
            _context = context;
        }

        public MobileRechargeMethodsAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Guards the index into _rechargeOptions; a position outside the list leaves the
            // holder unchanged.
            if (position >= 0 && position < ItemCount)
            {
                if (holder is MobileRechargeMethodViewHolder mobileRechargeMethodViewHolder)
                {
                    mobileRechargeMethodViewHolder.BindData(_rechargeOptions[position]);
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(_context)?.Inflate(Resource.Layout.view_mobile_recharge_methos_item, parent, false);
            // The holder copies the command held at this moment; later SetData calls do not change
            // it.
            return new MobileRechargeMethodViewHolder(_context, itemView, _itemSelectedAsyncCommand);
        }

        public void SetData(IReadOnlyList<string> rechargeOptions, IAsyncCommand<string> selectItemAsyncCommand)
        {
            _rechargeOptions = rechargeOptions;
            _itemSelectedAsyncCommand = selectItemAsyncCommand;
            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            // References are cleared only on managed disposal, before the base class disposes.
            if (disposing)
            {
                _itemSelectedAsyncCommand = null;
                _rechargeOptions = null;
                _context = null;
            }

            base.Dispose(disposing);
        }
    }

}
