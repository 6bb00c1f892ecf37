/*
 * Feeds a RecyclerView with one row per corridor cell view model, inflating one country layout and
 * binding each row through MoneyTransferCountryViewHolder. SetData replaces the list and the
 * selection command together, then reports the whole data set as changed. Each holder receives the
 * command that is held when it is inflated. Dispose drops both references when disposing
 * explicitly.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Core.Modules;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    public class MoneyTransferCountriesAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Handed to each view holder at creation, so holders created before a later SetData keep
        /// the command they were first given.
        /// </summary>
        private IAsyncCommand<Corridor> _moneyTransferItemSelectedAsyncCommand;

        private IList<CorridorCellViewModel> _countries;

        private readonly Context _context;

        /// <summary>
        /// Zero when no list has been set or after disposal, so an unset adapter shows no rows.
        /// </summary>
        public override int ItemCount
            => _countries?.Count ?? 0;

        public MoneyTransferCountriesAdapter(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// Constructor used by the Android runtime to wrap an existing Java peer; it leaves the
        /// context and the data unset.
        /// </summary>
        public MoneyTransferCountriesAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {

        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Guards against a stale position once the list has been replaced or cleared; for
            // example, with three countries position 3 returns without binding.
            if (position < 0 || position >= ItemCount)
            {
                return;
            }

            // Holders of any other type are left unbound.
            if (holder is MoneyTransferCountryViewHolder viewHolder)
            {
                viewHolder.BindData(_countries[position]);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            int layoutId = Resource.Layout.item_money_transfer_country;

            // Passing false for attachToRoot lets the RecyclerView add the view itself while the
            // parent still supplies the layout params.
            View itemView = LayoutInflater.From(_context)?.Inflate(layoutId, parent, false);

            return new MoneyTransferCountryViewHolder(_context, itemView, _moneyTransferItemSelectedAsyncCommand);
        }

        public void SetData(IList<CorridorCellViewModel> countries, IAsyncCommand<Corridor> selectItemAsyncCommand)
        {
            _countries = countries;

            _moneyTransferItemSelectedAsyncCommand = selectItemAsyncCommand;

            // Full refresh with no item-level diffing, so every visible row is rebound.
            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            // Managed references are dropped only on explicit disposal; the base call runs in both
            // cases.
            if (disposing)
            {
                _moneyTransferItemSelectedAsyncCommand = null;
                _countries = null;
            }

            base.Dispose(disposing);
        }
    }
}
