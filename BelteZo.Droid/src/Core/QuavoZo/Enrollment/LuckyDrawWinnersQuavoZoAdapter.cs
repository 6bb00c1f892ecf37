/*
 * Shows lucky draw winners in a RecyclerView with two row layouts chosen by prize type.
 * GetItemViewType maps each item's PrizeTypeId to a view holder's ViewType constant.
 * OnCreateViewHolder inflates the matching layout and holder for that value, and OnBindViewHolder
 * passes the item to whichever holder it receives. SetData replaces the whole list and redraws.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Droid.Core.QuavoZo.Enrollment.ViewHolder;
using BelteZo.Models.QuavoZo;

namespace BelteZo.Droid.Core.QuavoZo.Enrollment
{
    public class LuckyDrawWinnersQuavoZoAdapter : RecyclerView.Adapter
    {
        private Context _context;
        private IReadOnlyList<LuckyDrawWinnersDetails> _luckyDrawDetails;

        public LuckyDrawWinnersQuavoZoAdapter(Context context)
        {
            _context = context;
        }

        public LuckyDrawWinnersQuavoZoAdapter(System.IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Zero before SetData is called or after disposal.
        /// </summary>
        public override int ItemCount => _luckyDrawDetails?.Count ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (position >= 0 && position < ItemCount)
            {
                var item = _luckyDrawDetails[position];
                // The holder's class, chosen in OnCreateViewHolder from the view type, decides
                // which BindData is called.
                if (holder is LuckyDrawCashWinnerViewHolder cashHolder)
                {
                    cashHolder.BindData(item);
                }
                else if (holder is LuckyDrawGoldenCoinWinnerViewHolder goldenCoinHolder)
                {
                    goldenCoinHolder.BindData(item);
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var inflater = LayoutInflater.From(_context);

            // Stays null for a view type outside the two cases, or when inflating or creating the
            // holder throws, since the catch block discards the exception.
            RecyclerView.ViewHolder holder = null;
            View view;

            try
            {
                switch (viewType)
                {
                    // These case values must equal what GetItemViewType returns: 1 for golden
                    // coin, 2 for cash.
                    case LuckyDrawGoldenCoinWinnerViewHolder.ViewType:
                        view = inflater.Inflate(Resource.Layout.item_lucky_draw_winner_goldencoin, parent, false);
                        holder = new LuckyDrawGoldenCoinWinnerViewHolder(_context, view);
                        break;
                    case LuckyDrawCashWinnerViewHolder.ViewType:
                        view = inflater.Inflate(Resource.Layout.item_lucky_draw_winner_cash, parent, false);
                        holder = new LuckyDrawCashWinnerViewHolder(_context, view);
                        break;
                }
            }
            catch
            {
            }

            return holder;
        }

        public void SetData(IReadOnlyList<LuckyDrawWinnersDetails> luckyDrawDetails)
        {
            // A null list becomes an empty one, so ItemCount is zero and no row is requested.
            _luckyDrawDetails = luckyDrawDetails ?? new List<LuckyDrawWinnersDetails>().AsReadOnly();
            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _luckyDrawDetails = null;
            }
            base.Dispose(disposing);
        }

        public override int GetItemViewType(int position)
        {
            var item = _luckyDrawDetails[position];
            // PrizeTypeId 1 selects the golden coin row; any other value, including one not listed
            // here, selects the cash row.
            switch (item.PrizeTypeId)
            {
                case 1:
                    return LuckyDrawGoldenCoinWinnerViewHolder.ViewType;
                default:
                    return LuckyDrawCashWinnerViewHolder.ViewType;
            }
        }
    }
}
