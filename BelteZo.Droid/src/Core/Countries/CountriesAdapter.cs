/*
 * Feeds a RecyclerView with country cells. SetData stores the list and the selection command and
 * asks for a full rebind. OnCreateViewHolder inflates a cell layout picked by the navigation
 * origin, and OnBindViewHolder hands each CountryCellViewModel to a CountryViewHolder. The command
 * is given to each holder when it is created, so holders made before a later SetData keep the
 * earlier command.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Core.Modules;
using BelteZo.Models;
using BelteZo.Models.Api;

namespace BelteZo.Droid.Core.Countries
{
    public class CountriesAdapter : RecyclerView.Adapter
    {
        private IAsyncCommand<Country> _itemSelectedAsyncCommand;
        private IList<CountryCellViewModel> _countries;
        private readonly Context _context;

        /// <summary>
        /// A null list counts as zero items, so no position passes the bind guard before SetData
        /// runs.
        /// </summary>
        public override int ItemCount => _countries?.Count ?? 0;

        public CountriesAdapter(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// Used when the runtime wraps an existing Java object; _context stays null on this path.
        /// </summary>
        public CountriesAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public void SetData(IList<CountryCellViewModel> countries, IAsyncCommand<Country> selectItemAsyncCommand)
        {
            _countries = countries;
            _itemSelectedAsyncCommand = selectItemAsyncCommand;
            NotifyDataSetChanged();
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (position < 0 || position >= ItemCount)
            {
                return;
            }

            if (holder is CountryViewHolder viewHolder)
            {
                viewHolder.BindData(_countries[position]);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            int cellId = Resource.Layout.CountryCell;
            // Bill-payment screens use their own cell layout; every other origin gets the default
            // country cell.
            if (NavigationServiceParameters.CountrySelectionOrigin == "BillPaymentsAllBills")
            {
                 cellId = Resource.Layout.BillPaymentCountryCell;
            }

            View view = LayoutInflater.From(_context)?.Inflate(cellId, parent, false);
            return new CountryViewHolder(_context, view, _itemSelectedAsyncCommand);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _itemSelectedAsyncCommand = null;
                _countries = null;
            }

            base.Dispose(disposing);
        }
    }
}
