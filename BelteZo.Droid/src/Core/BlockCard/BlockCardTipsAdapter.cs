/*
 * Feeds a RecyclerView with tip rows. SetData replaces the list and forces a full refresh. Each
 * row is inflated from the tip cell layout and wrapped in a BlockCardTipsViewHolder, and binding
 * hands that holder the tip at its position. A null list counts as zero rows.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Core.Modules.Profile;
using Android.App;
using Android.Runtime;

namespace BelteZo.Droid.Core.BlockCard
{
    public class BlockCardTipsAdapter : RecyclerView.Adapter
    {
        private IList<RequestNewCardTipCellViewModel> _tips;
        private Context _context;

        public BlockCardTipsAdapter(Context context)
        {
            _context = context;
        }

        public override int ItemCount => _tips?.Count ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Positions outside the current list are ignored instead of being indexed, and a
            // holder of any other type is skipped by the as-cast.
            if (position >= 0 && position < ItemCount)
            {
                (holder as BlockCardTipsViewHolder)?.BindData(_tips[position]);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(_context)?.Inflate(Resource.Layout.cell_block_card_tip, parent, false);
            return new BlockCardTipsViewHolder(_context, itemView);
        }

        public void SetData(IList<RequestNewCardTipCellViewModel> tips)
        {
            _tips = tips;
            // Raises a full data change, because the whole list reference is replaced rather than
            // edited.
            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _tips = null;
                _context = null;
            }

            base.Dispose(disposing);
        }
    }
}
