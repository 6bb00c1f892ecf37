/*
 * Feeds a RecyclerView with the FX rate offers in a MoneyTransferRates object. SetData supplies
 * the context, the rates and the send command, and derives the loyalty flag. OnCreateViewHolder
 * inflates a rate row and builds a MoneyTransferRateViewHolder with that command and flag.
 * OnBindViewHolder hands the rate at a position to its holder. The context used for inflation
 * comes only from SetData, so SetData must run before rows are created.
 */
using Android.Content;
using Android.Views;

using AndroidX.RecyclerView.Widget;

using BelteZo.Base.Commands;
using BelteZo.Models.MoneyTransfer;

using RV = AndroidX.RecyclerView.Widget;

namespace BelteZo.Droid.Core.MoneyTransfer
{
	public class MoneyTransferRatesAdapter : RV.RecyclerView.Adapter
	{
        private IAsyncCommand<MoneyTransferRate>? _itemSelectedAsyncCommand;
        private bool _isLoyalty;
        private Context? _context;
        private MoneyTransferRates? _rates;

        /// <summary>
        /// Zero until SetData runs, and also when the rates object has no FxRates list.
        /// </summary>
        public override int ItemCount => _rates?.FxRates?.Count ?? 0;

        public MoneyTransferRatesAdapter()
        {
        }

        public MoneyTransferRatesAdapter(nint javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            // Required by [Register]
        }

        public override void OnBindViewHolder(RV.RecyclerView.ViewHolder holder, int position)
        {
            // Nothing is bound before SetData has stored a rates object.
            if (_rates == null || ItemCount < position)
            {
                return;
            }

            var viewHolder = holder as MoneyTransferRateViewHolder;

            viewHolder?.BindData(_rates.FxRates[position]);
        }

        public override RV.RecyclerView.ViewHolder OnCreateViewHolder(Android.Views.ViewGroup parent, int viewType)
        {
            var viewRate = LayoutInflater.From(_context)?.Inflate(Resource.Layout.money_transfer_rate_list_item_layout, parent, false);

            return new MoneyTransferRateViewHolder(_context!, viewRate!, _itemSelectedAsyncCommand, _isLoyalty);
        }

        public void SetData(Context context, MoneyTransferRates rates, IAsyncCommand<MoneyTransferRate>? selectItemAsyncCommand)
        {
            _context = context;
            _rates = rates;
            _itemSelectedAsyncCommand = selectItemAsyncCommand;
            // Loyalty is on when IsFirstTransfer or IsLoyalty is true, and a null rates object
            // counts as false. For example, IsFirstTransfer true with IsLoyalty false gives true,
            // so every holder created afterwards shows a zero fee.
            _isLoyalty = rates?.IsFirstTransfer == true || rates?.IsLoyalty == true;

            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _itemSelectedAsyncCommand = null;
                _rates = null;
                _context = null;
            }

            base.Dispose(disposing);
        }
    }
}
